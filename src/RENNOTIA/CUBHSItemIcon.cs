/*
 * Shows one required item. The name is coloured by quality, the icon and frame are set, and a
 * "have / need" count label is drawn. Setting ItemResID or ItemCount redraws the label, and an id
 * of 0 hides the whole object. Each enable refreshes the count again after one second, and a click
 * opens the source window for the item.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;



namespace RENNOTIA
{
    public class CUBHSItemIcon : MonoBehaviour {
        private int itemID ;
        public UILabel itemCount;
        public UILabel lblExp;
        public UILabel itemName;
        public UISprite itemIcon;
        public UISprite headFrame;

        public int m_index;
        /// <summary>
        /// Setting the required count redraws the label at once.
        /// </summary>
        public int ItemCount { get { return m_itemCount; } set { m_itemCount = value; RefreshItemCountUI(); } }
        public int ItemResID {
            get { return itemID; }
            set {
                itemID = value;

                // Id 0 means no item, so the icon hides itself.
                if (itemID == 0) {
                    gameObject.SetActive(false);
                    return;
                }

                gameObject.SetActive(true);

                ItemDesc d = CsvLoader.GetRecordItemDesc(value);
                itemName.text = d.itemName;
                // The quality is clamped to the colour table range; quality 0 or below uses the first colour.
                int starNum = Mathf.Max(1, Mathf.Min(AttrViewUtil.colorStarLevel.Length, d.itemQuality));
                // With five colours, quality 7 clamps to 5 and reads entry 4.
                itemName.color = NGUIMath.UIntToColor(AttrViewUtil.colorStarLevel[starNum - 1]);
                ItemCommonFunc.SetIconBySplitName(ref itemIcon, d.itemIcon);
                RefreshItemCountUI();
            }
        }

        public void OnItemClick(GameObject obj) {
            sourceWindow.ShowSourceItem(ItemResID);
        }

        private int m_itemCount;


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


        private void RefreshItemCountUI() {
            if (itemID == 0) {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            ItemDataInfo itemdatainfo = BagMgr.GetItemFromItemDescConfig(itemID);
            if (itemdatainfo.Category == (int)ItemCategory.ITEM_CLASS_CRACK) {
                ItemCommonFunc.setQuartyByItemDataInfo(ref headFrame, itemdatainfo);
            } else {
                ItemCommonFunc.setQuartyByItemDataInfo(ref headFrame, itemdatainfo);
            }


            int bagCount = BagMgr.Instance.GetItemCountByItemID(itemID);
            string color = "[00ff00] ";
            // Fewer owned than required turns the count red: 3 owned of 5 gives "[ff0000] 3 / 5".
            if (bagCount < m_itemCount) {
                color = "[ff0000] ";
            }
            itemCount.text = color + bagCount + " / " + m_itemCount.ToString();
        }

        void Start() {
            UIEventListener.Get(gameObject).onClick = OnItemClick;
        }

        public delegate void ItemOnClickDelegate(BaseAttr cardAttr);


        private ItemOnClickDelegate mItemOnClick;



        protected virtual void OnClick() {

        }

        private void OnEnable() {
            // The delayed refresh picks up bag counts that change after the icon is shown.
            Invoke("RefreshItemCountUI", 1.0f);
        }

        public void registerItemOnClick(ItemOnClickDelegate itemOnClick) {
            mItemOnClick = itemOnClick;
        }
    }
}
