                                   /*
                                    * Groups the rows of the "EquipUp" config table by card type
                                    * and exposes the grouping through a singleton that is built on
                                    * first access. Each row goes into one EquipUpDataInfo per
                                    * cardtype and is keyed there by its levelUp value. The five
                                    * cast methods look up the group for an item's CardJob and pass
                                    * the item to the same-named method on that group, returning 0
                                    * when no group matches.
                                    */
                                   using System.Collections.Generic;
using Configs;

                                    namespace RENNOTIA
{

                                    public class EquipUpMgr
    {
        /// <summary>
        /// Checked by Instance. Once it is true, Init is not run again, so the table is read only
        /// on the first access.
        /// </summary>
        private static bool bInited;
        private static EquipUpMgr mEquipMgr;

                                        /// <summary>
                                        /// Card type to its group of rows; inside each group, rows
                                        /// are keyed by levelUp.
                                        /// </summary>
                                        public Dictionary<int, EquipUpDataInfo> mDataDic = new Dictionary<int, EquipUpDataInfo>();

                                        public static EquipUpMgr Instance
        {
            get
            {
                if (!bInited)
                {
                    Init();
                }
                return mEquipMgr;
            }
        }

                                        private static void Init()
        {
            bInited = true;
            mEquipMgr = new EquipUpMgr();
            mEquipMgr.InitData();
        }

                                        public void InitData()
        {
            // If the table or its int map is missing, the dictionary stays empty and every cast
            // method returns 0.
            var csv = CsvMgr.Instance.getTable("EquipUp");
            if (csv != null && csv.mIntMap != null)
            {
                List<int> keyList = new List<int>(csv.mIntMap.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    var rowData = Configs.CsvLoader.GetRecordEquipUp(keyList[i]);
                    EquipUpDataInfo info = null;
                    // The first row of a card type creates its group; later rows of the same type
                    // reuse it.
                    if (!mDataDic.TryGetValue(rowData.cardtype, out info))
                    {
                        info = new EquipUpDataInfo();
                        mDataDic[rowData.cardtype] = info;
                    }
                    // Dictionary.Add throws if two rows share both cardtype and levelUp, and also
                    // if InitData runs twice on the same instance.
                    mDataDic[rowData.cardtype].mEquipDataInfo.Add(rowData.levelUp, rowData);
                }
            }
        }

                                        /// <summary>
                                        /// Returns 0 when the item has no card job or its type has
                                        /// no rows; otherwise returns whatever the group computes
                                        /// for the item. The other four cast methods follow the
                                        /// same pattern.
                                        /// </summary>
                                        public int castMaxHP(ref ItemDataInfo item)
        {
            int value = 0;
            EquipUpDataInfo upDataInfo = GetUpDataInfo(item);
            if (upDataInfo != null)
            {
                value = upDataInfo.castMaxHP(ref item);
            }
            return value;
        }

                                        public int castPAtk(ref ItemDataInfo item)
        {
            int value = 0;
            EquipUpDataInfo upDataInfo = GetUpDataInfo(item);
            if (upDataInfo != null)
            {
                value = upDataInfo.castPAtk(ref item);
            }
            return value;
        }

                                        public int castPDef(ref ItemDataInfo item)
        {
            int value = 0;
            EquipUpDataInfo upDataInfo = GetUpDataInfo(item);
            if (upDataInfo != null)
            {
                value = upDataInfo.castPDef(ref item);
            }
            return value;
        }

                                        public int castMAtk(ref ItemDataInfo item)
        {
            int value = 0;
            EquipUpDataInfo upDataInfo = GetUpDataInfo(item);
            if (upDataInfo != null)
            {
                value = upDataInfo.castMAtk(ref item);
            }
            return value;
        }

                                        public int castMDef(ref ItemDataInfo item)
        {
            int value = 0;
            EquipUpDataInfo upDataInfo = GetUpDataInfo(item);
            if (upDataInfo != null)
            {
                value = upDataInfo.castMDef(ref item);
            }
            return value;
        }

                                        public EquipUpDataInfo GetUpDataInfo(ItemDataInfo item)
        {
            EquipUpDataInfo result = null;
            // A CardJob of -1 skips the lookup. An unknown key also leaves result null, because
            // TryGetValue sets it to its default.
            int key = item.CardJob;
            if (key != -1)
            {
                mDataDic.TryGetValue(key, out result);
            }
            return result;
        }
    }
}
