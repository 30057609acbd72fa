/*
 * Holds one buff definition: timing, chance, stacking and display settings, sbyte codes for
 * operation and buff type, and six slots of effect IDs. CopyData builds an independent instance,
 * copying buffeffect element by element into the copy's own array. The nested enums name the sbyte
 * codes; a stored sbyte becomes one only through an explicit cast.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class skillBuff
    {
        /* 唯一ID */
		public int id;
		
		/* Buff描述 */
		public string buffdesc;
		
		/* 正面或负面buff */
		public sbyte isGood;
		
		/* Buff类型
类型1：头顶状态表现
类型2：非头顶状态表现 */
		public int iType;
		
		/* Buff优先级 */
		public int priority;
		
		/* 控制行为类型
1：禁锢
2：定身
3：禁攻
4：沉默
5：攻击速度降低
6：移动速度降低
                 */
		public int action;
		
		/* 暂停并施加buff时，是否要播放硬直动作；0 为不播放，1为播放 */
		public int pauseAnim;
		
		/* Buff持续时间 */
		public float buffTime;
		
		/* Buff延迟触发时间 */
		public float buffdelayTime;
		
		/* 单元状态 */
		public int applyState;
		
		/* Buff产生几率 */
		public int buffChance;
		
		/* 死亡是否存在
0：死亡buff清空
1：死亡后buff保留
2：死亡不保留并继续计时
                 */
		public int deathmove;
		
		/* 退出方式
-1：退出时buff直接消失
≥0：退出方式为玩家切图后buff延续，表示buff延续时间
                 */
		public int exitmove;
		
		/* buff如果有特殊模型要使用，需要填写buffmodel字段，不需要使用到模型做额外表现的话可以填为0 */
		public string buffmodel;
		
		/* 消耗普通攻击触发时的技能icon，用于界面显示普通攻击buff icon内容 */
		public string buffIcon;
		
		/* 可叠加次数 */
		public int Stacking;
		
		/* 是否在UI头顶buff栏显示
0不显示，1显示 */
		public int ShowCategory;
		
		/* 备注，无实际用途 */
		public string remarks;
		
		/* 操作类型 */
		public sbyte operationType;
		
		/* buff类型 */
		public sbyte bufftype;
		
		/* 气决过滤第几个 */
		public int qijueFilter;
		
		/* skillBuffEffectID */
		public int[] buffeffect = new int[6];
		
		public skillBuff() {}
		public skillBuff CopyData()
		{
		    skillBuff result = new skillBuff();
		    result.id = this.id;
		    result.buffdesc = this.buffdesc;
		    result.isGood = this.isGood;
		    result.iType = this.iType;
		    result.priority = this.priority;
		    result.action = this.action;
		    result.pauseAnim = this.pauseAnim;
		    result.buffTime = this.buffTime;
		    result.buffdelayTime = this.buffdelayTime;
		    result.applyState = this.applyState;
		    result.buffChance = this.buffChance;
		    result.deathmove = this.deathmove;
		    result.exitmove = this.exitmove;
		    result.buffmodel = this.buffmodel;
		    result.buffIcon = this.buffIcon;
		    result.Stacking = this.Stacking;
		    result.ShowCategory = this.ShowCategory;
		    result.remarks = this.remarks;
		    result.operationType = this.operationType;
		    result.bufftype = this.bufftype;
		    result.qijueFilter = this.qijueFilter;
		    // The copy loop reads up to this.buffeffect.Length, but the target array has six
		    // slots, so a source array longer than six would throw.
		    for(int counter1 = 0;counter1 < this.buffeffect.Length;++counter1)
		    {
		        result.buffeffect[counter1] = this.buffeffect[counter1];
		    }
		    return result;
		}
        /* 正面或负面buff */
        public enum BufftypeEnum {
			/// <summary>
			/// BufftypeEnum values 0 to 2 fit the sbyte bufftype field; a stored value outside this
			/// range still casts to the enum without error but matches no named member.
			/// </summary>
			POSITIVE = 0, NEGATIVE = 1, ELSE = 2,
		}
		/* 操作类型 */
        public enum OperationTypeEnum {
			/// <summary>
			/// Values 0 to 8 fit operationType; because the enum's underlying type is int,
			/// comparisons need a cast such as (OperationTypeEnum)operationType.
			/// </summary>
			HEROES = 0, ALL = 1, MONSTER = 2, STATIC = 3, ATTACKABLE = 4, MOVINGS = 5, UNATTACKABLE = 6, MECHANIC = 7, LIVINGS = 8,
		}
    }
}
