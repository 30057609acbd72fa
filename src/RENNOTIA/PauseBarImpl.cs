using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The fight UI's bar with the gold and item counters picked up in this run. Picked drops fly to
    /// goldPos and itemPos (DropMgr); each landing sends UI_GoldAndItemChange with the drop type in
    /// Arg1 and its value (gold amount or item id) in Arg2, and DROPTYPE_UNK starts a new run.
    /// </summary>
    public class PauseBarImpl : MonoBehaviour
    {
        public GameObject goldPos;
        public GameObject itemPos;
        public UILabel goldLabel;
        public UILabel itemLabel;

        private int mGold;
        private int mItemCount;

        void OnEnable()
        {
            EventToUI.RegisterEvent("UI_GoldAndItemChange", OnGoldAndItemChange);
        }

        void OnDisable()
        {
            EventToUI.UnRegisterEvent("UI_GoldAndItemChange", OnGoldAndItemChange);
        }

        void OnGoldAndItemChange()
        {
            DropMgr.DROP_TYPE type = (DropMgr.DROP_TYPE)EventToUI.GetArg(UIEventArg.Arg1);
            if (type == DropMgr.DROP_TYPE.DROPTYPE_UNK)
            {
                mGold = 0;
                mItemCount = 0;
            }
            else if (type == DropMgr.DROP_TYPE.DROPTYPE_MONEY)
            {
                mGold += (int)EventToUI.GetArg(UIEventArg.Arg2);
            }
            else if (type == DropMgr.DROP_TYPE.DROPTYPE_ITEM)
            {
                mItemCount++;
            }
            if (goldLabel != null)
            {
                goldLabel.text = mGold.ToString();
            }
            if (itemLabel != null)
            {
                itemLabel.text = mItemCount.ToString();
            }
        }
    }
}
