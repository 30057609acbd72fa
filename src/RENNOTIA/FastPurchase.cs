/*
 * Holds store state for the purchase dialogs. On first access, StoreMgr builds an item-id to
 * store-id map from the Store table. It then fills per-entry GoodsData from the server's store
 * item list and raises the buy counts when a purchase reply arrives. RegisterNetMsg must be called
 * for those two events to be handled, and GetGoodData returns null until the item list arrives.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;

namespace RENNOTIA
{
    /// <summary>
    /// Per-entry daily state: Id is the store id, and Price is the price of the next purchase.
    /// </summary>
    public class GoodsData
    {
        public int Id;

        public int AlreadyBuyTimes;
        public int MaxBuyTimes;

        public int Price;
    }

    public class StoreMgr
    {
        static StoreMgr mInstance;

        MsgData_sSendStoreItemList m_Data;
        
        /// <summary>
        /// Maps item id to store id, only for Store rows with storetype 1.
        /// </summary>
        Dictionary<int, int> m_IdMap = new Dictionary<int, int>();

        /// <summary>
        /// Maps store id to GoodsData; rebuilt on each item list message.
        /// </summary>
        Dictionary<int, GoodsData> m_Dict = new Dictionary<int, GoodsData>();

        public static StoreMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new StoreMgr();

                    mInstance.m_IdMap.Clear();

                    CsvTable table = CsvMgr.Instance.loadFile("Store");

                    for (int i = 0; i < table.Count; i++)
                    {
                        Configs.Store tmpStore = table.mList[i] as Configs.Store;

                        if (tmpStore.storetype != 1) continue;
                        // Dictionary.Add throws if two type-1 rows share an itemid.
                        mInstance.m_IdMap.Add(tmpStore.itemid, tmpStore.id);
                    }
                }
                return mInstance;
            }
        }

        public MsgData_sSendStoreItemList Data
        {
            get
            {
                return m_Data;
            }
        }

        public int GetStoreIdByItemId(int id)
        {
            if (m_IdMap.ContainsKey(id))
            {
                return m_IdMap[id];
            }
            // Returns 0 when the item has no type-1 store entry.
            return 0;
        }

        public GoodsData GetGoodData(int id)
        {
            if (m_Dict.ContainsKey(id))
            {
                return m_Dict[id];
            }
            return null;
        }

        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);
        }

        void OnGetMallItemList(GameEvent ge, EventParameter paramter)
        {
            m_Data = paramter.msgParameter as MsgData_sSendStoreItemList;

            m_Dict.Clear();

            for (int i = 0; i < m_Data.items.Count; i++)
            {
                Configs.Store tmpStore = Configs.CsvLoader.GetRecordStore(m_Data.items[i].mid);
                if (tmpStore == null)
                {
                    // Skips entries that have no Store record.
                    continue;
                }

                GoodsData data = new GoodsData();
                
                data.Id = m_Data.items[i].mid;

                data.AlreadyBuyTimes = (int)m_Data.items[i].buytimestoday;

                // The purchase dialog treats a maxtimeperday of 0 or less as no cap.
                data.MaxBuyTimes = tmpStore.maxtimeperday;

                data.Price = tmpStore.price;

                if (tmpStore.change == 1)
                {
                    // Tiered entries use the price of the next purchase number; for example, 2
                    // bought today looks up purchase 3. A result of -1 keeps the table price.
                    int tmpPrice = StorePriceMgr.Instance.GetPrice(data.Id, data.AlreadyBuyTimes+1);
                    if (tmpPrice != -1)
                    {
                        data.Price = tmpPrice;
                    }
                }

                // Throws if the message lists the same mid twice.
                m_Dict.Add(data.Id, data);
            }
        }

        void OnBuyItem(GameEvent ge, EventParameter paramter)
        {
            var recv = paramter.msgParameter as MsgData_sSendBuyStoreItem;

            if (m_Dict.ContainsKey(recv.mid))
            {
                // Adds the bought count; Price stays as computed at the last item list message.
                m_Dict[recv.mid].AlreadyBuyTimes += recv.count;
            }


            Configs.Store store = Configs.CsvLoader.GetRecordStore(recv.mid);

            Configs.ItemDesc item = null;
            if (store != null)
            {
                item = Configs.CsvLoader.GetRecordItemDesc(store.itemid);
            }

            // Unless both a store record and an item description are found, the event below is not
            // triggered.
            if (item == null) return;

            List<MsgData_sAwardItem> items = new List<MsgData_sAwardItem>();

            MsgData_sAwardItem msgItem = new MsgData_sAwardItem();
            msgItem.itemid = item.itemID;
            msgItem.itemcnt = recv.count;
            items.Add(msgItem);

           
			// Tells listeners a purchase finished, with no parameter.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_PURCHASE_FINISH, null);
        }
    }
}
