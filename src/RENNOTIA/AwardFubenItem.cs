/*
 * Two list-row components for an award view. AwardFubenItem is a row whose action sprite, when
 * clicked, reports the row's mIndex through mDelegateOnActioinBtn, so the owner must assign both
 * the delegate and the index. Each row holds AwardmetrailItem cells. SetItem fills a cell by
 * looking the item up in the item config and drawing its icon, quality, name and count. Holding a
 * cell's quality sprite opens the ItemTips dialog next to the icon, and releasing it hides the
 * dialog.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class AwardFubenItem : MonoBehaviour
    {
        #region 属性
        public GameObject mEffTexutre;
        public UISprite mAction;
        public UILabel mActionName;
        public UILabel mChapterName;
        public GameObject mGetStatus;
        public int mItemId = 0;
        public int mIndex;

        public AwardmetrailItem[] items;
        #endregion

        #region 方法

        private void Awake()
        {

        }

        private void Start()
        {
            UIEventListener.Get(this.mAction.gameObject).onClick += this.OnActioinBtn;
        }

        public void OnItemClick(GameObject obj)
        {
            sourceWindow.ShowSourceItem(mItemId);
        }
        #endregion

        #region 自定义函数

        private void OnActioinBtn(GameObject obj)
        {
            if(mDelegateOnActioinBtn != null)
            {
                mDelegateOnActioinBtn(mIndex);
            }
        }
        #endregion

        #region 委托

        public delegate void DelegateOnActioinBtn(int index);
        public DelegateOnActioinBtn mDelegateOnActioinBtn;
        #endregion
    }

    public class AwardmetrailItem : MonoBehaviour
    {
        public int mItemId = 0;

        public UISprite mIcon;
        public UISprite mQuality;
        public UILabel mName;
        public UILabel mNumber;

        #region 系统函数
        private void Awake()
        {

        }
        private void Start()
        {
            // Assigns rather than adds, so this replaces any press handler already set on the
            // quality sprite.
            UIEventListener.Get(this.mQuality.gameObject).onPress = this.OnItemPress;
        }

        #endregion

        #region 自定义函数
        public void OnItemPress(GameObject obj, bool state)
        {
            // An id of 0 marks an empty cell, which shows no tips.
            if (mItemId == 0) return;

            if (state)
            {
                ItemTips itemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
                itemTips.SetDetail(mIcon.gameObject.transform.position, mItemId);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips", true);
            }
        }

        public void OnItemClick(GameObject obj)
        {
            sourceWindow.ShowSourceItem(mItemId);
        }

        public void SetItem(int itemId, int itemCnt)
        {
            // The id is stored before the lookup, so an unknown id still enables press and click
            // handling while leaving the icon and labels unchanged.
            this.mItemId = itemId;

            ItemDataInfo itemDataInfo = BagMgr.GetItemFromItemDescConfig(itemId);
            if (itemDataInfo == null) return;

            ItemCommonFunc.SetIconBySplitName(ref mIcon, itemDataInfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, itemDataInfo);
            if(null != mName)
            {
                mName.text = itemDataInfo.ItemName;
            }
            if (null != mNumber)
            {
                mNumber.text = itemCnt.ToString();
            }
        }
        #endregion
    }
}
