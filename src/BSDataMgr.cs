/*
 * Holds the shared state for the bingshu screens. It tracks which card is being edited
 * (CurCardItemID) and which of that card's bingshu slots is selected (the static nSelIndex), and
 * keeps a per-slot unlock level read from the global config. The static helpers look up the
 * current card through CardMgr and read its EquipArray, where bingshu slots sit at indices 4 to 7,
 * so UI slot n maps to array index n + 4. The Instance getter creates the singleton on first use,
 * and that first use also loads the unlock table.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;

public class BSDataMgr
    {
        /// <summary>
        /// Created by the Instance getter and never reset here.
        /// </summary>
        private static BSDataMgr s_Instance = null;
        public static int nSelIndex;//兵书选择公共变量
        public static UInt64 mOperatorIndex = 0;//兵书选择公共变量


        /// <summary>
        /// Card ID, as passed to CardMgr.getCard, of the card whose bingshu slots are being edited;
        /// it is 0 until set.
        /// </summary>
        protected int nCurCardItemID = 0;
        public ulong mIndex;
        public int mItemid;
        public int mOldStartLevel;
        public int mNewStartLevel;
        public static int nOperateType = 3;
        /// <summary>
        /// Unlock level for each bingshu slot, keyed by position in config.BingShuUnlock (0, 1, 2,
        /// ...).
        /// </summary>
        Dictionary<int,int> mLockLevel = new Dictionary<int, int>();


        public bool bBSMainPanel = false;

        /// <summary>
        /// Converts the UI slot number to an EquipArray index; for example, nSelIndex 2 gives index
        /// 6.
        /// </summary>
        public static int GetSelIndex()
        {
            return nSelIndex + 4;
        }
        public int CurCardItemID { get { return nCurCardItemID; } set { nCurCardItemID = value; } }


        /// <summary>
        /// Returns 0 when CurCardItemID does not resolve to a card.
        /// </summary>
        public static int GetCardCurrPower()
        {
            int cardID = BSDataMgr.Instance.CurCardItemID;
            PlayerAttr player = CardMgr.Instance.getCard(cardID);
            if (player == null)
            {
                return 0;
            }

            return player.PowerCount;



        }

        /// <summary>
        /// Scans EquipArray indices 4 through 7 and returns true at the first non-zero entry; a
        /// missing card counts as having no bingshu.
        /// </summary>
        public static bool isHasBingsu()
        {
            PlayerAttr pixattr = GetSelPlayInfo();
            if(pixattr!=null)
            {
                int mEquipIndex = 4;
                do
                {
                    if (pixattr.EquipArray[mEquipIndex] != 0)
                        return true;
                    mEquipIndex++;
                } while (mEquipIndex < 8);
            }
            return false;
        }

        //当前选择的兵书槽位的,正在操作的卡牌
        public static PlayerAttr GetSelPlayInfo()
        {
            int cardID = BSDataMgr.Instance.CurCardItemID;
            PlayerAttr pixattr = CardMgr.Instance.getCard(cardID);
            return pixattr;
        }

        //总是谈的兵书，有的是兵书，有的兵书0, 由当前选中的装备部位决定
        public static ulong GetItemIdBySelIndex()
        {
            // Returns 0 both when no card is found and when the selected slot is empty, so callers
            // cannot tell these two cases apart.
            int cardID = BSDataMgr.Instance.CurCardItemID;
            PlayerAttr pixattr = CardMgr.Instance.getCard(cardID);
            if (pixattr == null)
            {
                return 0;
            }
            return pixattr.EquipArray[BSDataMgr.GetSelIndex()];
        }
       
        //要装备的兵书类型，取决于，当前选中的兵书类型（选中兵书类型不同，要装备的兵书类型也不同）
        public static int getBSWearType()
        {
            // Selections 0, 1 and 2 map to themselves; every other value, negatives included, maps
            // to 3.
            if (nSelIndex == 0)
                return 0;
            else if (nSelIndex == 1)
                return 1;
            else if (nSelIndex == 2)
                return 2;
            else
                return 3;
        }

        public static BSDataMgr Instance
        {
            get
            {
                // The first access builds the manager and runs Init. Init fills mLockLevel with
                // Dictionary.Add, which throws on a duplicate key, so Init must run only once per
                // instance.
                if (s_Instance == null)
                {
                    s_Instance = new BSDataMgr();
                    s_Instance.Init();
                }
                return s_Instance;
            }
        }
        //返回0 表示不在拥有者已装备的列表中
        public int GetEquipIndex(int mRoleID,UInt64 index)
        {
            // A role ID of 0 means no owner. The result 0 also means "not found", which cannot
            // clash with a real slot because bingshu slots start at 4.
            if(mRoleID == 0)
            {
                return 0;
            }
            PlayerAttr attr = CardMgr.Instance.getCardByUID(mRoleID);
            int i = 4;
            do
            {
                if (attr.EquipArray[i] == index)
                {
                    return i;
                }
                i++;
            } while (i < 8);
            return 0;
        }
        public void Init()
        {
            Configs.GlobalConfigure config = CsvMgr.GetGlobalConfig();
            for (int i = 0; i < config.BingShuUnlock.Length;i++ )
            {
                mLockLevel.Add(i, config.BingShuUnlock[i]);
            }

        }
        /// <summary>
        /// 获取当前开放等级
        /// </summary>
        /// <param name="eqpId"></param>
        /// <returns></returns>
        public int GetLockLevel(int eqpId)
        {
            // TryGetValue leaves level at 0 for a slot with no config entry, so such a slot reads
            // as unlock level 0.
            int level = 0;
            mLockLevel.TryGetValue(eqpId, out level);
            return level;

        }
    
    }//class BSDataMgr
