/*
 * Shows where an item can be obtained, as one row per source type. setSource follows the chain
 * from item id to item config to its source id and then to the ItemSource record. It adds one grid
 * row for each non-zero source type, stopping at the first zero, and records whether any row was
 * added. Rows are removed and the flag is reset only when the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
namespace RENNOTIA
{
    public class ItemLaiYuan : MonoBehaviour
    {
        public GameObject mGrid;
        /// <summary>
        /// Holds the rows added by setSource so that OnEnable can destroy them.
        /// </summary>
        public List<GameObject> mListCache = new List<GameObject>();

        Configs.ItemSource itemsource;
        protected bool bHaveLaiYuan = false;

        public bool IsHaveLaiYuan()
        {
            return bHaveLaiYuan;

        }
        // Use this for initialization
        void Start()
        {
        }
        void OnEnable()
        {
            for (int i = 0; i < mListCache.Count; i++)
            {
                NGUITools.Destroy(mListCache[i]);
            }

            mListCache.Clear();
            // Cleared together with the rows; callers read it through IsHaveLaiYuan.
            bHaveLaiYuan = false;
        }

        void OnDisable()
        {

        }

        /// <summary>
        /// A missing item or source record is logged and returns early, leaving the flag false.
        /// Earlier rows are not removed here. For sourceType {3, 5, 0, 7}, two rows are made with
        /// indices 0 and 1, and 7 is never reached.
        /// </summary>
        public void setSource(int itemID)
        {

            ItemDataInfo itemInfo = BagMgr.GetItemFromItemDescConfig(itemID);

            if (null == itemInfo)
            {
                LogMgr.UnityLog("没找到此物品");

                return;
            }

            int sourceID = itemInfo.ItemConfig.sourceId;

            itemsource = Configs.CsvLoader.GetRecordItemSource(sourceID);

            if (itemsource == null)
            {
                LogMgr.UnityLog("没找到此物品来源");

                return;
            }

            Configs.GlobalConfigure c = Configs.CsvLoader.GetRecordGlobalConfigure(1);

            UIGrid grid = mGrid.GetComponent<UIGrid>();

            for (int i = 0; i < itemsource.sourceType.Length; i++)
            {
                int Type = itemsource.sourceType[i];
                if (0 == Type)
                {
                    break;
                }
                GameObject item = NGUITools.AddChild(mGrid, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/itemLaiYuanGrid", typeof(GameObject)));
                mListCache.Add(item);
                bHaveLaiYuan = true;
                sourceItem si = item.GetComponent<sourceItem>();
                si.mItemOnClick = new sourceItem.ItemOnClickDelegate(OnItemClick);
                si.index = i;
            }
            grid.Reposition();
        }

        /// <summary>
        /// Receives the row index given to sourceItem, and only logs it.
        /// </summary>
        public void OnItemClick(int index)
        {
            Debug.Log(index);
        }

        public void show()
        {

        }
    }
}
