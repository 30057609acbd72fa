/*
 * One scrollable row that shows either a daily task or an achievement, chosen by the DailyItemData
 * passed to Init. Init fills the text, icons, progress count and up to two reward slots from the
 * matching config record. It then sets the button state from DailyTaskMgr or AchieveMgr flags. The
 * row keeps its task or achievement id in mPosIndex and passes it to the owner's callbacks when
 * the action button or the row itself is clicked.
 */
using UnityEngine;
using Configs;
namespace RENNOTIA
{
    public class DailyTaskItem : BaseDragChild
    {
        public UISprite mBackground;
        public UISprite mIcon;

        public UISprite mIconName;
        public UILabel mName;
        public UISprite mNameBg;
        public UISprite mSel;
        public UILabel mCount;
        public UISprite mActionbutton;
        public UILabel mActionLabel;

        public UITable mTable;
        public UISprite mStatus;

        public GameObject mLingqiEff;

        public UISprite mAwardIcon1;
        public UILabel mAwardNumber1;

        public UISprite mAwardIcon2;
        public UILabel mAwardNumber2;

        public UILabel mActiveGetLabel;

        public int mPosIndex;
        public DelegateOnActioinBtn mDelegateOnActioinBtn;
        public DelegateOnItemBtn mDelegateOnItemBtn;

        public UIDragScrollView mUIDragScrollView;
        void Awake()
        {
            // Cached here so RefrenceDragScrollView can point it at whichever scroll view the row
            // currently sits under.
            mUIDragScrollView = GetComponent<UIDragScrollView>();
        }

        public void RefrenceDragScrollView()
        {
            mUIDragScrollView.scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        }

        void Start()
        {
            // Handlers are added with +=, so they are attached once here rather than in InitItem,
            // which runs again each time the row is refilled.
            UIEventListener.Get(mActionbutton.gameObject).onClick += OnActioinBtn;
            UIEventListener.Get(this.gameObject).onClick += OnItemBtn;
        }

        /// <summary>
        /// Reward slots are hidden first so a reused row does not keep icons from its previous
        /// data; SetRewardItem shows them again. getActive only feeds the "活跃+" label.
        /// </summary>
        public void InitItem(DelegateOnActioinBtn GoBtnCallBack, DelegateOnItemBtn GetItemCallBack, int mId, string des,string icon, string iconname,int getActive=0)
        {
            mAwardIcon1.gameObject.SetActive(false);
            mAwardNumber1.gameObject.SetActive(false);

            mAwardIcon2.gameObject.SetActive(false);
            mAwardNumber2.gameObject.SetActive(false);

            mDelegateOnActioinBtn = GoBtnCallBack;
            mDelegateOnItemBtn = GetItemCallBack;

            gameObject.SetActive(true);
            mPosIndex = mId;
            mName.text = des;

            mIcon.spriteName = icon;

            mIconName.spriteName = iconname;
            mIconName.MakePixelPerfect();

            // Set after MakePixelPerfect so the 0.8 shrink applies on top of the sprite's native
            // size.
            mIconName.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            CommonTools.SetText(mActiveGetLabel, "活跃+" + getActive.ToString());
        }
        
        void OnActioinBtn(GameObject obj)
        {
            if (mDelegateOnActioinBtn != null)
            {
                mDelegateOnActioinBtn(mPosIndex);
            }
        }
        void OnItemBtn(GameObject obj)
        {
            if (mDelegateOnItemBtn != null)
            {
                mDelegateOnItemBtn(mPosIndex);
            }
        }

        /// <summary>
        /// Achievement version of UpdateStatus: same states, but it reads AchieveMgr and hides the
        /// activity label. Claimed hides the action button and shows mSel and mStatus. Finished
        /// shows "领取" at y 0. Otherwise the row shows the count and "前往" at y -20.
        /// </summary>
        public void UpdateAchieveStatus()
        {
            mActiveGetLabel.gameObject.SetActive(false);
            
            bool get = AchieveMgr.Instance.GetAward(mPosIndex);
            bool flag = AchieveMgr.Instance.GetFlag(mPosIndex);
            mSel.gameObject.SetActive(false);
            mActionbutton.gameObject.SetActive(!get);
            mCount.gameObject.SetActive(!flag && !get);
            mStatus.gameObject.SetActive(false);
            if (flag)
            {
                mActionbutton.transform.localPosition = new Vector3(308.6f, 0, 0);
                mActionbutton.spriteName = "Ofter_Button_01B";
                mActionLabel.text = "领取";
            }
            else
            {
                mActionbutton.spriteName = "Ofter_Button_01";
                mActionLabel.text = "前往";
                mActionbutton.transform.localPosition = new Vector3(308.6f, -20f,0f);
            }
            if (get)
            {
                mSel.gameObject.SetActive(true);
                mStatus.gameObject.SetActive(true);
            }
            // The glow follows the label text, so it is on whenever the flag is set.
            mLingqiEff.SetActive(mActionLabel.text.Equals("领取"));
        }

        /// <summary>
        /// Daily-task version; the flags come from DailyTaskMgr and the activity label stays
        /// visible.
        /// </summary>
        public void UpdateStatus()
        {
            mActiveGetLabel.gameObject.SetActive(true);
            
            bool get = DailyTaskMgr.Instance.GetAward(mPosIndex);
            bool flag = DailyTaskMgr.Instance.GetFlag(mPosIndex);
            mSel.gameObject.SetActive(false);
            mActionbutton.gameObject.SetActive(!get);
            mCount.gameObject.SetActive(!flag && !get);
            mStatus.gameObject.SetActive(false);
            if (flag)
            {
                mActionbutton.spriteName = "Ofter_Button_01B";
                mActionbutton.transform.localPosition = new Vector3(308.6f, 0, 0);
                mActionLabel.text = "领取";
            }
            else
            {
                mActionbutton.spriteName = "Ofter_Button_01";
                mActionLabel.text = "前往";
                mActionbutton.transform.localPosition = new Vector3(308.6f, -20f, 0f);
            }
            if (get)
            {
                mSel.gameObject.SetActive(true);
                mStatus.gameObject.SetActive(true);
            }
            mLingqiEff.SetActive(mActionLabel.text.Equals("领取"));
        }

        public void SetRewardItem(ref int index,int getNum,string iconName)
        {
            // Index 1 picks the first slot and any other value picks the second; a count of 0 or
            // less hides the slot.
            UILabel label = (index == 1) ? mAwardNumber1 : mAwardNumber2;
            UISprite sprite = (index == 1) ? mAwardIcon1 : mAwardIcon2;
            label.gameObject.SetActive(getNum > 0);
            sprite.gameObject.SetActive(getNum > 0);
            if (getNum > 0)
            {
                label.text = string.Format("{0}", getNum.ToString());
                ItemCommonFunc.SetIconBySplitName(ref sprite, iconName);
            }
            // The caller's counter advances, so successive nonzero rewards fill slot 1 and then
            // slot 2.
            index++;
       }

        public override void Init(object obj)
        {
            // A direct cast, so obj must be a DailyItemData.
            DailyItemData data = (DailyItemData)obj;
            if (data.isDailyItemData)
            {
                ShowDailyData(data);
            }
            else
            {
                ShowAchievementData(data);
            }
        }


        /// <summary>
        /// 显示成就数据
        /// </summary>
        void ShowAchievementData(DailyItemData data)
        {
            // ConfigData holds an AchieveData here, but in the daily case it holds a boxed int id.
            var achieveData = data.ConfigData as AchieveData;
            Configs.Achieve recodAchieve = CsvLoader.GetRecordAchieve(achieveData.id);
            InitItem(data.GoBtnCallBack, data.GetItemCallBack, achieveData.id, recodAchieve.desc, recodAchieve.systemIcon, recodAchieve.systemWord);

            // Achievements with eventid 3 always show a fixed 0/1 instead of live progress.
            if (recodAchieve.eventid == 3)
            {
                mCount.text = string.Format("{0}/{1}", 0, 1);
            }
            else
            {
                mCount.text = string.Format("{0}/{1}", AchieveMgr.Instance.GetParam1(achieveData.id), recodAchieve.param1);
            }
            UpdateAchieveStatus();
            // Rewards are tried in the order exp, gold, yuanbao, then item, and only nonzero
            // amounts use a slot.
            int index = 1;
            if (recodAchieve.exp != 0)
            {
                SetRewardItem(ref index, recodAchieve.exp, "UI/Atlas/itemIcon/itemIcons|RW_exp_icon");
            }
            if (recodAchieve.gold != 0)
            {
                SetRewardItem(ref index, recodAchieve.gold, "UI/Atlas/itemIcon/itemIcons|tb_icon");
            }
            if (recodAchieve.yuanbao != 0)
            {
                SetRewardItem(ref index, recodAchieve.yuanbao, "UI/Atlas/itemIcon/itemIcons|jb_icon"); 
            }
            // An item reward needs both a nonzero id and a nonzero count.
            if (recodAchieve.itemid != 0 && recodAchieve.itemcnt != 0)
            {
                ItemDataInfo itemInfo = BagMgr.GetItemFromItemDescConfig(recodAchieve.itemid);
                SetRewardItem(ref index, recodAchieve.itemcnt, itemInfo.ItemIcon);
            }
        }

        /// <summary>
        /// 显示每日数据
        /// </summary>
        void ShowDailyData(DailyItemData data)
        { 
            int id = (int)data.ConfigData;
            Configs.DailyTask recodDialTask = CsvLoader.GetRecordDailyTask(id);
            InitItem(data.GoBtnCallBack, data.GetItemCallBack, id, recodDialTask.desc, recodDialTask.systemIcon, recodDialTask.systemWord,recodDialTask.activepoints);
            
            // The count uses the row id cast to byte, matching GetFinishCnt's parameter, and shows
            // it against the configured target.
            mCount.text = string.Format("{0}/{1}", DailyTaskMgr.Instance.GetFinishCnt( (byte)mPosIndex), recodDialTask.param);

            UpdateStatus();
            int index = 1;
            if (recodDialTask.exp != 0)
            {
                SetRewardItem(ref index, recodDialTask.exp, "UI/Atlas/itemIcon/itemIcons|RW_exp_icon");
            }
            if (recodDialTask.gold != 0)
            {
                SetRewardItem(ref index, recodDialTask.gold, "UI/Atlas/itemIcon/itemIcons|tb_icon");
            }
            if (recodDialTask.yuanbao != 0)
            {
                SetRewardItem(ref index, recodDialTask.yuanbao, "UI/Atlas/itemIcon/itemIcons|jb_icon");
            }
            if (recodDialTask.itemid != 0 && recodDialTask.itemcnt != 0)
            {
                ItemDataInfo itemInfo = BagMgr.GetItemFromItemDescConfig(recodDialTask.itemid);
                SetRewardItem(ref index, recodDialTask.itemcnt, itemInfo.ItemIcon);
            }

            
        }
        
        /// <summary>
        /// Both callbacks receive the row's mPosIndex, the task or achievement id, rather than its
        /// position in the list.
        /// </summary>
        public delegate void DelegateOnActioinBtn(int index);

        public delegate void DelegateOnItemBtn(int index);
    }
}
