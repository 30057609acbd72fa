/*
 * Shows one experience item, chosen by m_index from the global config list jingyanshuid, together
 * with how many of it the bag holds. Start resolves the id, and setting ItemResID writes the bag
 * count into the label. The name, icon and frame fields are not filled here.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;



namespace RENNOTIA
{
    public class CUDropItemIcon : MonoBehaviour {
        private int itemID = 0;
        public UILabel itemCount;
        public UILabel lblExp;
        public UILabel itemName;
        public UISprite itemIcon;
        public UISprite headFrame;

        public int m_index;
        /// <summary>
        /// Write-only: the number goes straight to the label, with no required count or colour.
        /// </summary>
        public int ItemCount { set { itemCount.text = value.ToString(); } }
        public int ItemResID {
            get { return itemID; }
            set {
                itemID = value;
                ItemCount = BagMgr.Instance.GetItemCountByItemID(itemID);
            }
        }


        public Dictionary<int, string> campNameMap = new Dictionary<int, string>
        {
            { (int)CampType.CAMPTYPE_WEI, "wj_wei_word" },
            { (int)CampType.CAMPTYPE_SHU, "wj_shu_word" },
            { (int)CampType.CAMPTYPE_WU, "wj_wu_word" },
            { (int)CampType.CAMPTYPE_QUN, "wj_qun_word" },
        };


        public Dictionary<int, string> jobMap = new Dictionary<int, string>
        {
            { (int)CARDJOB.SOLDIER_WUJIANG, "zy1_icon" },
            { (int)CARDJOB.SOLDIER_MOUSHI, "zy2_icon" },
            { (int)CARDJOB.SOLDIER_SHEJI, "zy3_icon" },
        };

        void Start() {
            refreshData();
        }

        public void refreshData() {
            // A negative index leaves the icon unset; any other value must be a valid position in
            // jingyanshuid.
            if (m_index >= 0) {
                int ix = CsvMgr.GetGlobalConfig().jingyanshuid[m_index];
                ItemResID = ix;
            }
        }

        void Update() {

        }

        public delegate void ItemOnClickDelegate(BaseAttr cardAttr);


        private ItemOnClickDelegate mItemOnClick;



        protected virtual void OnClick() {

        }

        public void registerItemOnClick(ItemOnClickDelegate itemOnClick) {
            mItemOnClick = itemOnClick;
        }
    }
}
