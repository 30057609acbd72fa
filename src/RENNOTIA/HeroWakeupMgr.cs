/*
 * Keeps two static lookups between wakeup stone item ids and the buff ids they grant, both built
 * from the Awakenskill table the first time Instance is read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class HeroWakeupMgr {
        private static HeroWakeupMgr mInstance;
        public static Dictionary<int, int> m_ItemBuffMap = new Dictionary<int, int>();
        public static Dictionary<int, int> m_BuffItemMap = new Dictionary<int, int>();
        public void ResisterMsg() {
        }
        /// <summary>
        /// Dictionary.Add throws on a repeated item id or buff id in the table. mInstance is then
        /// still null, so the next read clears both maps and reloads them.
        /// </summary>
        public static HeroWakeupMgr Instance {
            get {
                if (mInstance == null) {
                    m_ItemBuffMap.Clear();
                    m_BuffItemMap.Clear();
                    CsvTable table = CsvMgr.Instance.loadFile("Awakenskill");
                    for (int i = 0; i < table.Count; ++i) {
                        Configs.Awakenskill record = table.mList[i] as Configs.Awakenskill;
                        m_ItemBuffMap.Add(record.Itemid, record.Buffid);
                        m_BuffItemMap.Add(record.Buffid, record.Itemid);
                    }

                    mInstance = new HeroWakeupMgr();
                }
                return mInstance;
            }
        }
        /// <summary>
        /// Both lookups return 0 for an unknown id, and also before Instance has filled the maps.
        /// </summary>
        public static int GetBuffByItem(int id) {
            if (m_ItemBuffMap.ContainsKey(id)) {
                return m_ItemBuffMap[id];
            }
            return 0;
        }
        public static int GetItemByBuff(int id) {
            if (m_BuffItemMap.ContainsKey(id)) {
                return m_BuffItemMap[id];
            }
            return 0;
        }
    }
}
