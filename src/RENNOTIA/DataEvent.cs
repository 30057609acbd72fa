/*
 * Defines the string keys for data events as public static fields, grouped by recruitment, pet
 * growth, tasks, sign-in, purchases, VIP and currencies. It also builds a lazily created map from
 * item-type ids to their display names.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
	public class DataEvent
	{
		/// <summary>
		/// These fields are static but neither const nor readonly, so any code can reassign them at
		/// runtime and change what later readers receive.
		/// </summary>
		public static string DE_LAST_ENTER_SCENE = "请求进入的场景";

        /// <summary>
        /// Recruit tiers, pet gain by recruit or chip synthesis, and pet level, star, TUPO and
        /// BINGSHU/BAOSHI actions.
        /// </summary>
        public static string DE_NORMAL_RECRUIT = "普通招募";
        public static string DE_MID_RECRUIT = "中级招募";
        public static string DE_HIGHT_RECRUIT = "高级招募";
        public static string DE_GET_PET_BY_RECRUIT = "招募获得武将";
        public static string DE_GET_PET_BY_CHIP = "将魂合成获得武将";
        public static string DE_PET_LEVEL_UP = "武将升级";
        public static string DE_PET_UP_STAR = "武将升星";
        public static string DE_PET_TUPO = "武将突破";
        public static string DE_PET_BINGSHU_TUPO = "宝物突破";
        public static string DE_PET_BINGSHU_UP = "宝物升级";
        public static string DE_PET_BINGSHU_REFINE = "宝物精练";
        public static string DE_PET_BINGSHU_USE = "宝物使用";
        public static string DE_PET_BAOSHI_USE = "宝石使用";
        public static string DE_PET_BAOSHI_UP = "宝石升级";

        /// <summary>
        /// Main, daily and achievement task events.
        /// </summary>
        public static string DE_TASK_MAIN = "主线任务";
        public static string DE_TASK_DAY = "日常任务";
        public static string DE_TASK_ACHIEVE = "成就任务";

        /// <summary>
        /// Stamina claim, weekly and monthly sign-in, then the three purchase types.
        /// </summary>
        public static string DE_FOOD = "领体力";
        public static string DE_SIGN_WEEK = "签到_周签到";
        public static string DE_SIGN_MONTH = "签到_月签到";

        public static string DE_SHOUCHONG = "购买_首充";
        public static string DE_FOUND = "购买_开服基金";
        public static string DE_MONTHCARD = "购买_月卡";

        public static string DE_VIPUPGRADE = "VIP提升";

        public static string DE_COUNT_FICTITIOUS_COIN = "虚拟币购买次数统计";

        /// <summary>
        /// Currency names.
        /// </summary>
        public static string DE_YUANBAO = "元宝";
        public static string DE_TILI = "体力";
        public static string DE_JINLI = "精力";
        public static string DE_GOLD = "金币";

        /// <summary>
        /// Finish events for the 1V1 and 3V3 KOF modes.
        /// </summary>
        public static string DE_KOF_1V1_FINISH = "1V1血战台结束";
        public static string DE_KOF_3V3_FINISH = "3V3血战台结束";

		/// <summary>
		/// Stays null until ItemType is first read.
		/// </summary>
		private static Dictionary<int, string> m_ItemType;
		public static Dictionary<int, string> ItemType
		{
			get
			{
				// The first read fills ids 1 through 15. Every caller then shares this one mutable
				// dictionary, and indexing a missing id throws KeyNotFoundException.
				if ( m_ItemType == null )
				{
					m_ItemType = new Dictionary<int, string>();
					m_ItemType.Add(1,"其他");
					m_ItemType.Add(2,"经文");
					m_ItemType.Add(3,"材料");
					m_ItemType.Add(4,"消耗品");
					m_ItemType.Add(5,"装备");
					m_ItemType.Add(6,"货币");
					m_ItemType.Add(7,"经验");
					m_ItemType.Add(8,"将魂");
					m_ItemType.Add(9,"装备碎片");
					m_ItemType.Add(10,"宝物碎片");
					m_ItemType.Add(11,"宝物");
					m_ItemType.Add(12,"道具");
                    m_ItemType.Add(13, "龙珠");
                    m_ItemType.Add(14, "宝石");
                    m_ItemType.Add(15, "武将");
				}

				return m_ItemType;
			}
		}
	}
}
