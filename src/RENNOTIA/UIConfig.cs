/*
 * Exposes feature unlock levels as static properties. Each one looks up record 1 of the unlock
 * config table on every access and caches nothing. IsUnLock checks the player's level against one
 * of these levels, chosen by panel name.
 */
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Instances hold no state; all members are static.
    /// </summary>
    internal class UIConfig
    {
        public UIConfig()
        {
        }

        /// <summary>
        /// Every property below follows this pattern: a fresh CsvLoader lookup of record 1 that
        /// returns the field of the same name.
        /// </summary>
        public static int LVL_ZhanYi
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_ZhanYi;
            }
        }

        public static int LVL_BiWu
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_BiWu;
            }
        }

        public static int LVL_RenWu
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_RenWu;
            }
        }

        public static int LVL_BingShu
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_BingShu;
            }
        }

        public static int LVL_LianHua
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_LianHua;
            }
        }

        public static int LVL_ShangCheng
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_ShangCheng;
            }
        }

        public static int LVL_DianJingShou
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_DianJingShou;
            }
        }

        public static int LVL_JunTun
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_JunTun;
            }
        }

        public static int LVL_RankPanel
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_RankPanel;
            }
        }

        public static int LVL_MiningAreaPanel
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_MiningAreaPanel;
            }
        }

        public static int LVL_Equip_Icon
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Equip_Icon;
            }
        }

        public static int LVL_Equip_Uprade
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Equip_Uprade;
            }
        }

        public static int LVL_Equip_JinJie
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Equip_JinJie;
            }
        }

        public static int LVL_Equip_QiangHua
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Equip_QiangHua;
            }
        }

        public static int LVL_Bingshu_Uprade
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Bingshu_Uprade;
            }
        }

        public static int LVL_Bingshu_JinLian
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Bingshu_JinLian;
            }
        }

        public static int LVL_Bingshu_TuPo
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_Bingshu_TuPo;
            }
        }

        public static int LVL_ZhuZhan_SkillLvlUp
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_ZhuZhan_SkillLvlUp;
            }
        }

        public static int ZhuZhan_openLevel
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).ZhuZhan_openLevel;
            }
        }

        public static int LVL_CARD_SkillUp
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_CARD_SkillUp;
            }
        }

        public static int LVL_CARD_LevelUp
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_CARD_LevelUp;
            }
        }

        public static int LVL_CARD_UpStar
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_CARD_UpStar;
            }
        }

        public static int LVL_CARD_TuPo
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_CARD_TuPo;
            }
        }

        public static int LVL_CARD_WakeUp
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_CARD_WakeUp;
            }
        }

        public static int LVL_STRONG
        {
            get
            {
                return CsvLoader.GetRecordUnlockUIConfig(1).LVL_STRONG;
            }
        }

        /// <summary>
        /// Only MinecrackPanel is recognised; for any other name the result is false and
        /// unLockLevel keeps the caller's value. With an unlock level of 20, player level 25 gives
        /// true and level 19 gives false, and both set unLockLevel to 20.
        /// </summary>
        public static bool IsUnLock(string panelName, ref int unLockLevel)
        {
            bool flag = false;
            switch (panelName)
            {
                case "MinecrackPanel":
                    unLockLevel = LVL_MiningAreaPanel;
                    // The config record is looked up again here, separately from the read on the
                    // line above.
                    flag = (MainRole.Instance.level >= LVL_MiningAreaPanel);
                    break;
            }
            return flag;
        }
    }
}
