/*
 * Drives the four equipment slots of the card selected in EquipDataMgr. On enable it subscribes to
 * the upgrade, advance and property events, and it draws the slots 0.02 s later. Each event
 * redraws the icons, their hint dots and the selected slot. Clicking a slot stores its index in
 * EquipDataMgr.SelIndex and runs the callback set by SetChangeEquipbtn. OnAutoUpgrade raises the
 * selected item as many levels as money and the main role's level allow, in one request.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class EquipPanel : MonoBehaviour
    {
        /// <summary>
        /// Awake and ShowEquipInfo use the first four entries, while ShowSelectEquipInfo walks the
        /// whole array, so every entry needs an mToggle.
        /// </summary>
        public EquipIcon[] mEquipIcon;
        private OnJinJieBtn mChangeEquipBtn;
        private void Awake()
        {
            //点击物品  
            for (int i = 0; i < 4; ++i)
            {
                // Each icon click goes to OnItemIconClick, which reads the slot index from the
                // clicked object's name.
                UIEventListener.Get(mEquipIcon[i].gameObject).onClick += OnItemIconClick;
            }
        }
        // Use this for initialization
        void Start()
        {
        }

        void OnEnable()
        {
            BaseAttr cardProperty = CardMgr.Instance.getCard(EquipDataMgr.Instance.CurCardItemID);
            // With no card for CurCardItemID, no listeners are added and nothing is drawn.
            if (cardProperty == null)
            {
                return;
            }
             
            // Removing first keeps a second OnEnable from adding each handler twice.
            // GE_UI_EQUIP_STRONG is added and removed with onEventjinjie, so that pair cancels
            // out.
            OnDisable();
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_UP, onEvenUPGame);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_STRONG, onEventjinjie);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenUPGame);
            // The first draw is deferred by 0.02 s through Invoke, so it runs after this enable
            // pass.
            Invoke("delayShowToggle", 0.02f);
        }

        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_UP, onEvenUPGame);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_STRONG, onEventjinjie);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_EQUIP_JINJIE, onEventjinjie);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenUPGame);
        }

        public void onEvenStrongGame(GameEvent ge, EventParameter paramter)
        {
            MsgData_sPetEquipStrength netEquipProperty = paramter.msgParameter as MsgData_sPetEquipStrength; 
        }

        public void onEvenUPGame(GameEvent ge, EventParameter paramter)
        {
            ShowEquipInfo();
            ShowSelectEquipInfo();
        }

        public void onEventjinjie(GameEvent ge, EventParameter paramter)
        {
            MsgData_sPetEquipJinjie netEquipProperty = paramter.msgParameter as MsgData_sPetEquipJinjie; 
            ShowEquipInfo();
            ShowSelectEquipInfo();
        }
        public void delayShowToggle()
        {
            ShowToggle();
            GuidDataMgr.SendMsgToGuideMgr("EquipMainPanel");
        }
        public void ShowToggle()
        {
            ShowEquipInfo();
            ShowSelectEquipInfo();
        }
        void ShowEquipInfo()
        {
            // Unity's overloaded equality reports a destroyed component as null, so an event or
            // delayed call that arrives after the panel is destroyed returns here.
            if (this == null)
            {
                return;
            } 
            int cardItemId = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cardProperty = CardMgr.Instance.getCard(cardItemId);
            for (int i = 0; i < 4; ++i)
            { 
                // EquipArray holds one item id per slot, used both for the icon and for bag
                // lookups.
                ulong beishu = cardProperty.EquipArray[i];
                if (mEquipIcon[i] != null)
                {
                    mEquipIcon[i].SetEquipIcon(beishu);
                    //设置是否显示黄点
                    if (mEquipIcon[i].mHint != null)
                    {
                        GameObject go = mEquipIcon[i].mHint.gameObject;
                        // The hint dot depends on EquipOperateType: 0 checks ISCanUpgrade, 1
                        // checks ISCanJinjie and 2 checks IsCanStrong. Any other type hides the
                        // dot.
                        if ((EquipCheck.Instance.ISCanUpgrade(EquipDataMgr.Instance.CurCardItemID, i) && EquipDataMgr.EquipOperateType == 0)
                        ||(EquipCheck.Instance.ISCanJinjie(EquipDataMgr.Instance.CurCardItemID, i) && EquipDataMgr.EquipOperateType == 1)
                        ||(EquipCheck.Instance.IsCanStrong(EquipDataMgr.Instance.CurCardItemID, i) && EquipDataMgr.EquipOperateType == 2)
                        )
                        {
                            go.SetActive(true);
                        } 
                        else
                        {
                            go.SetActive(false);
                        }
                    }
                } 
            }
        }


        public static int GetCardCurrPower()
        {
            int cardItemId = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cardProperty = CardMgr.Instance.getCard(cardItemId); 
            return cardProperty.PowerCount;
        }     
        private void ShowSelectEquipInfo()
        {
            if (this == null)
            {
                return;
            } 
            int cardItemId = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cardProperty = CardMgr.Instance.getCard(cardItemId);
            int i = 0;
            for (i = 0; i < mEquipIcon.Length; ++i)
            {
                // All toggles are cleared first so that only the SelIndex slot ends up on.
                mEquipIcon[i].mToggle.value = false;
                mEquipIcon[i].SetSel();            
            }
            mEquipIcon[EquipDataMgr.SelIndex].mToggle.value = true;
            ulong beishu = cardProperty.EquipArray[EquipDataMgr.SelIndex];
            ItemDataInfo iteminfo = BagMgr.Instance.GetItemByIndex(beishu);
            if (iteminfo == null)
            {
                return;
            }
        }

        public void OnItemIconClick(GameObject obj)
        {
            // Only the last character of the name is the index, so "Equip3" selects slot 3. A
            // non-digit makes int.Parse throw.
            string temp = obj.name.Substring(obj.name.Length - 1); 
            EquipDataMgr.SelIndex = int.Parse(temp);

            //刷新装备栏界面  
            ShowEquipInfo();
            //刷新切换装备页面
            ShowSelectEquipInfo();
            //当前界面切换  
            if (mChangeEquipBtn != null)
            {
                // Runs the callback given to SetChangeEquipbtn, if any, after both redraws.
                mChangeEquipBtn();
            } 
        }  

        public void OnAutoUpgrade()
        {  
            int cardItemId = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cardProperty = CardMgr.Instance.getCard(cardItemId);
            ulong beishu = cardProperty.EquipArray[EquipDataMgr.SelIndex];
            LogMgr.UnityLog("onUPTop");

            ItemDataInfo oldEquipInfo = null;
            // Nothing happens if the selected slot holds no item known to BagMgr.
            BagMgr.Instance.GetItemByIndex(beishu, out oldEquipInfo);
            if (oldEquipInfo == null)
            {
                return;
            }

            byte roleid = (byte)oldEquipInfo.ItemEquipAttr.mRoleID;
            byte equipindex = (byte)oldEquipInfo.SmallCategory;
            // Per-job cost table: entry i of mEquipDataInfo holds the money to go from level i to
            // i + 1, and its count is the level cap.
            EquipUpDataInfo upInfo = EquipUpMgr.Instance.mDataDic[cardProperty.CardRecord.cardJob];
            int maxLevel = upInfo.mEquipDataInfo.Count;
            int oldlevel = oldEquipInfo.ItemEquipAttr.mLevel;
            int costCoin = 0;
            // An item already at or above the main role's level cannot be raised, so a tip is
            // shown and no request is sent.
            if (oldlevel >= MainRole.Instance.level)
            {
                Tips.SetTipsText("装备等级不能超过当前主公等级", "OnAutoUpgrade");
                return;         
            }

            // Adds level costs one by one while the running total stays within money and the level
            // stays below the role's level. Example: item level 5, role level 8, money 1000, cap 8
            // and each cost 300 buy levels 6, 7 and 8 for 900 in total.
            for (int i = oldEquipInfo.ItemEquipAttr.mLevel; i < maxLevel; i++)
            {
                costCoin += upInfo.mEquipDataInfo[i].moneyConsumption;
                if (costCoin <= MainRole.Instance.money && oldlevel < MainRole.Instance.level)
                {
                    oldlevel++;
                }
                else
                {
                    break;
                }
            }
            if( oldlevel > oldEquipInfo.ItemEquipAttr.mLevel)
            {
                // One unit carries both the old and the new level, so a single message covers the
                // whole jump.
                MsgData_petEquipUpLevelUnit[] PetEquipUpLevel = new MsgData_petEquipUpLevelUnit[1];
                PetEquipUpLevel[0] = new MsgData_petEquipUpLevelUnit();
                PetEquipUpLevel[0].petuid = roleid;
                PetEquipUpLevel[0].equipindex = equipindex;
                PetEquipUpLevel[0].itemguid = beishu;
                PetEquipUpLevel[0].oldlevel = (byte)oldEquipInfo.ItemEquipAttr.mLevel;
                PetEquipUpLevel[0].newlevel = (byte)oldlevel;
                NetLogicGame.Instance.sendPetEquipUpLevel(PetEquipUpLevel);
                DataAnalyser.instance.Coin_Use("装备升级", DataEvent.DE_GOLD, costCoin, MainRole.Instance.money - costCoin);
            }
            else
            {
                // When no level could be afforded, the source window is opened instead of sending
                // a request.
                sourceWindow.ShowSourceItem(1);
            } 
        }

        /// <summary>
        /// Stores the callback that OnItemIconClick runs; null turns it off.
        /// </summary>
        public void SetChangeEquipbtn(OnJinJieBtn btn)
        {
            this.mChangeEquipBtn = btn;
        }

        public delegate void OnJinJieBtn();
    }
}
