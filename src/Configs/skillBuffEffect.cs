/*
 * Holds one buff effect: sbyte codes for its value type and source, string and float parameters,
 * and two float arrays of four and seven slots. CopyData returns a new instance whose arrays are
 * its own, filled element by element, while strings are shared as immutable references. BtypeEnum
 * and SourceEnum name the sbyte codes.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class skillBuffEffect
    {
        /* buff效果ID */
		public int id;
		
		/* buff作用数值类型 */
		public sbyte btype;
		
		/* 过程判定中的字符串参数1 */
		public string stringParam1;
		
		/* 过程判定中的字符串参数2 */
		public string stringParam2;
		
		/* 生效概率 */
		public float probability;
		
		/* 产生效果后多久实际影响数值表现 */
		public float buffdelayTime;
		
		/* 备注，非功能字段 */
		public string remarks;
		
		/* 详细描述 */
		public string detailDesc;
		
		/* 升级描述 */
		public string upLeveldesc;
		
		/* 气决属性1 */
		public int bufftype1;
		
		/* 气决属性2 */
		public int bufftype2;
		
		/* 技能类型
0自己 1我方队友 2我方上阵武将队友 3更换阵位可携带或交换技能的武将 4敌方所有武将

根据需要，再增加 */
		public sbyte source;
		
		/* 技能等级影响伤害参数 */
		public float[] skillLevelAdd = new float[4];
		
		/* 浮点型参数 */
		public float[] fParam = new float[7];
		
		public skillBuffEffect() {}
		public skillBuffEffect CopyData()
		{
		    skillBuffEffect result = new skillBuffEffect();
		    result.id = this.id;
		    result.btype = this.btype;
		    result.stringParam1 = this.stringParam1;
		    result.stringParam2 = this.stringParam2;
		    result.probability = this.probability;
		    result.buffdelayTime = this.buffdelayTime;
		    result.remarks = this.remarks;
		    result.detailDesc = this.detailDesc;
		    result.upLeveldesc = this.upLeveldesc;
		    result.bufftype1 = this.bufftype1;
		    result.bufftype2 = this.bufftype2;
		    result.source = this.source;
		    // Both loops rely on the source arrays keeping their initial sizes of four and seven;
		    // a longer source array would index past the end of the copy's array.
		    for(int counter1 = 0;counter1 < this.skillLevelAdd.Length;++counter1)
		    {
		        result.skillLevelAdd[counter1] = this.skillLevelAdd[counter1];
		    }
		    
		    for(int counter2 = 0;counter2 < this.fParam.Length;++counter2)
		    {
		        result.fParam[counter2] = this.fParam[counter2];
		    }
		    
		    return result;
		}
        /* buff作用数值类型 */
        public enum BtypeEnum {
			SCALE = 0, BONE = 1, EXIT = 2, ATTR_FIX = 3, ATTR_SUS = 4, ATTR_DAM = 5, ATTR_GIFTS = 6, REBORN = 7, LIMIT = 8, RECOVER = 9, STEALTH = 10, SHEEP = 11, EVENT = 12, BLOOD = 13, MAT = 14, TAUNT = 15, DUEL = 16, DEL = 17, RED = 18, TRAN = 19, FEAR = 20, CHARM = 21, DISARM = 22, ATTR_HP = 23, BOUNC = 24,
		}
		/* 技能类型
0自己 1我方队友 2我方上阵武将队友 3更换阵位可携带或交换技能的武将 4敌方所有武将

根据需要，再增加 */
        public enum SourceEnum {
			/// <summary>
			/// SourceEnum runs from 0 to 5; read source through an explicit cast, for example
			/// (SourceEnum)0 gives SELF.
			/// </summary>
			SELF = 0, TEAM = 1, FRIEND = 2, ENEMY = 3, ALL = 4, ELSE = 5,
		}
    }
}
