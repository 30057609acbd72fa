/*
 * Shows one day's reward slot in the seven-day login window and turns a press on it into a claim
 * request or an item tip. LoadControl binds the child widgets by name. Then the panel or SetItem
 * fills them. The press handler reads the claim bitmask and login count held by SevendayLoginMgr,
 * keyed by this slot's mIndex.
 */
using UnityEngine;
using RENNOTIA;
using LitJson;
using Configs;

namespace RENNOTIA
{
    public class SevendayLoginItem : MonoBehaviour
    {
        public UISprite mIcon;
        public UISprite mQuality;
        public UILabel mName;
        public UILabel mDay;
        public UILabel mNumber;
        public GameObject mGetMask;

        public UISprite mGetAwardStatus;                        //--需要领取的 并且以领取的

        //--可以领取的奖励
        public GameObject mCanGetAward;

        //--奖励物品根据技能id
        public int mItemId;  //包括  技能 碎片 itemid本身

        //--index 1-7
        public int mIndex;

        /// <summary>
        /// Binds each widget by child name. A missing child leaves its field with the value it
        /// already had, so references set in the Inspector are kept. The panel calls this the first
        /// time it shows its info, before filling the slot.
        /// </summary>
        public void LoadControl()
        {
            Transform temp;
            temp = transform.FindChild("icon");
            if (temp != null)
            {
                this.mIcon = temp.GetComponent<UISprite>();
            }

            temp = transform.FindChild("quaity");
            if (temp != null)
            {
                this.mQuality = temp.GetComponent<UISprite>();
            }

            temp = transform.FindChild("name");
            if (temp != null)
            {
                this.mName = temp.GetComponent<UILabel>();
            }

            temp = transform.FindChild("day");
            if (temp != null)
            {
                this.mDay = temp.GetComponent<UILabel>();
            }

            temp = transform.FindChild("number");
            if (temp != null)
            {
                this.mNumber = temp.GetComponent<UILabel>();
            }

            temp = transform.FindChild("getmask");
            if (temp != null)
            {
                this.mGetMask = temp.gameObject;
            }

            temp = transform.FindChild("uf_uiguang02_gz");
            if (temp != null)
            {
                mCanGetAward = temp.gameObject;
            }

            temp = transform.FindChild("Texture");
            if (temp != null)
            {
                this.mGetAwardStatus = temp.gameObject.GetComponent<UISprite>();
            }
        }
		void Start ()
		{
            // Press events drive the slot, not clicks: the handler gets state true on press down
            // and false on release.
            UIEventListener.Get(this.gameObject).onPress = OnItemPress;
		}
		
        /// <summary>
        /// Decides in order. A claimed day does nothing. An unclaimed day within the login count
        /// sends a claim request with mIndex cast to a byte. Only days not yet reached show the tip
        /// on press and hide it on release. Example: with logindays 3, pressing day 5 shows the tip
        /// for mItemId.
        /// </summary>
        public void OnItemPress(GameObject obj, bool state)
        {
            if (SevendayLoginMgr.Instance.GetLoginAward(this.mIndex))
            {
                return;
            }

            if (!SevendayLoginMgr.Instance.GetLoginAward(this.mIndex) && this.mIndex <= SevendayLoginMgr.Instance.mData.logindays)
            {
                NetLogicGame.Instance.sendReqGetSevendayLoginPrize((byte)this.mIndex);
                return;
            }

            if (state)
            {
                ItemTips itemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
                itemTips.SetDetail(mIcon.gameObject.transform.position, mItemId);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips", true);
            }
        }

        public void OnItemClick(GameObject obj)
        {
            // Logs the object's name. Both checks below return, so logging is the only effect.
            LogMgr.UnityLog(obj.name);
            if (SevendayLoginMgr.Instance.GetLoginAward(this.mIndex))
            {
                return;
            }

            if (!SevendayLoginMgr.Instance.GetLoginAward(this.mIndex) && this.mIndex <= SevendayLoginMgr.Instance.mData.logindays)
            {
                return;
            }
        }

        /// <summary>
        /// Stores the id that the tip will show, then fills icon, quality frame and name from the
        /// item description config. An unknown id keeps the stored id but leaves the widgets as
        /// they were. itemCnt is not displayed.
        /// </summary>
        public void SetItem(int itemId, int itemCnt)
        {
            this.mItemId = itemId;
            ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(itemId);
            if (item == null)
            {
                return;
            }
            ItemCommonFunc.SetIconBySplitName(ref this.mIcon, item.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref this.mQuality, item);
            this.mName.text = item.ItemName;
        }
    }
}
