/*
 * Describes one character in the card table. It holds identity and display data: name,
 * description, icons, and ids for the fragment, artwork and source. It also holds small sbyte
 * codes such as element, job, camp, sex, rarity and quality, a block of float stat parameters, and
 * three fixed-size arrays for country talents, star-up attributes and starting equipment. CopyData
 * builds a new Card and copies it field by field. Value fields and string references are assigned
 * directly, while each array is copied element by element into the copy's own array. The copy's
 * arrays can be edited without changing this card, but the strings it holds are the same objects.
 */
using System;

namespace Configs{

    /// <summary>
    /// Marked serializable so formatters honouring the attribute can persist its public fields,
    /// including the arrays.
    /// </summary>
    [Serializable]
    public class Card{
        /// <summary>武将ID</summary>
        public int id;
        /// <summary>武将名称</summary>
        public string name;
        /// <summary>武将初始星级</summary>
        public sbyte baseStarLevel;
        /// <summary>武将碎片ID</summary>
        public int fragmentId;
        /// <summary>武将原画ID</summary>
        public int creatureID;
        /// <summary>武将属性：金木水火土</summary>
        public sbyte element;
        /// <summary>武将职业</summary>
        public sbyte cardJob;
        /// <summary>武将势力：魏蜀吴群</summary>
        public sbyte cardCamp;
        /// <summary>武将性别：男女</summary>
        public sbyte cardSex;
        /// <summary>武将描述</summary>
        public string cardDescr;
        /// <summary>武将稀有度</summary>
        public sbyte rare;
        /// <summary>武将是否显示</summary>
        public sbyte display;
        /// <summary>生命（固定值加成）</summary>
        public float maxHPPara;
        /// <summary>生命（百分比数值加成）</summary>
        public float maxHPPercentPara;
        /// <summary>物攻</summary>
        public float basePAtkPara;
        /// <summary>物攻（百分比数值加成）</summary>
        public float basePAtkPercentPara;
        /// <summary>物防</summary>
        public float basePDefPara;
        /// <summary>物防（百分比数值加成）</summary>
        public float basePDefPercentPara;
        /// <summary>魔攻</summary>
        public float baseMAtkPara;
        /// <summary>魔攻（百分比数值加成）</summary>
        public float baseMAtkPercentPara;
        /// <summary>魔防</summary>
        public float baseMDefPara;
        /// <summary>魔防（百分比数值加成）</summary>
        public float baseMDefPercentPara;
        /// <summary>速度</summary>
        public float baseSpeedPara;
        /// <summary>速度（百分比数值加成）</summary>
        public float speedPercentPara;
        /// <summary>暴击率</summary>
        public float cRIRatePara;
        /// <summary>无视暴击率</summary>
        public float freeCRIRatePara;
        /// <summary>暴击时伤害提升的百分比</summary>
        public float cRIDmgRatePara;
        /// <summary>伤害加成（百分比数值加成）</summary>
        public float dmgRatePercentPara;
        /// <summary>伤害减免（百分比数值加成）</summary>
        public float dmgResistRatePercentPara;
        /// <summary>攻速</summary>
        public float atkSpeedPara;
        /// <summary>攻速加成（百分比加成）</summary>
        public float atkSpeedPercentPara;
        /// <summary>吸血</summary>
        public float suckPercentPara;
        /// <summary>反射物理伤害</summary>
        public float pBouncePercentPara;
        /// <summary>反射法术伤害</summary>
        public float mBouncePercentPara;
        /// <summary>治疗效果</summary>
        public float healPara;
        /// <summary>命中</summary>
        public float hitPara;
        /// <summary>闪避值</summary>
        public float evadePara;
        /// <summary>闪避恢复</summary>
        public float evadeRecoverPara;
        /// <summary>无视格挡</summary>
        public float ignorePara;
        /// <summary>武将落位置</summary>
        public string cardDingWei;
        /// <summary>武将解锁时传送带文字颜色</summary>
        public int color;
        /// <summary>武将品质</summary>
        public sbyte quality;
        /// <summary>武将原始ID</summary>
        public int sourceId;
        /// <summary>觉醒所需物品id</summary>
        public int awakeItem;
        /// <summary>品质角标</summary>
        public string qualityIcon;
        /// <summary>
        /// newDingWei is a string like cardDingWei and is copied by reference in CopyData.
        /// </summary>
        public string newDingWei;
        /// <summary>武将国家天赋</summary>
        public int[] countryTalent = new int[5];
        /// <summary>武将星辰升阶属性</summary>
        public string[] starAttr = new string[5];
        /// <summary>武将的初始装备</summary>
        public int[] initequip = new int[4];
        /// <summary>浅拷贝</summary>
        public Card CopyData()
        {
            // Creating the copy runs the field initializers, so it already owns new arrays of
            // lengths 5, 5 and 4; the loops below fill those rather than sharing this card's
            // arrays.
            Card copy = new Card();
            copy.id = this.id;
            // Strings are assigned by reference; because .NET strings are immutable, sharing them
            // cannot let one card change the other's text.
            copy.name = this.name;
            copy.baseStarLevel = this.baseStarLevel;
            copy.fragmentId = this.fragmentId;
            copy.creatureID = this.creatureID;
            copy.element = this.element;
            copy.cardJob = this.cardJob;
            copy.cardCamp = this.cardCamp;
            copy.cardSex = this.cardSex;
            copy.cardDescr = this.cardDescr;
            copy.rare = this.rare;
            copy.display = this.display;
            // Every stat parameter here is a float, unlike the int fixed values in CardBase, and
            // is copied without conversion.
            copy.maxHPPara = this.maxHPPara;
            copy.maxHPPercentPara = this.maxHPPercentPara;
            copy.basePAtkPara = this.basePAtkPara;
            copy.basePAtkPercentPara = this.basePAtkPercentPara;
            copy.basePDefPara = this.basePDefPara;
            copy.basePDefPercentPara = this.basePDefPercentPara;
            copy.baseMAtkPara = this.baseMAtkPara;
            copy.baseMAtkPercentPara = this.baseMAtkPercentPara;
            copy.baseMDefPara = this.baseMDefPara;
            copy.baseMDefPercentPara = this.baseMDefPercentPara;
            copy.baseSpeedPara = this.baseSpeedPara;
            copy.speedPercentPara = this.speedPercentPara;
            copy.cRIRatePara = this.cRIRatePara;
            copy.freeCRIRatePara = this.freeCRIRatePara;
            copy.cRIDmgRatePara = this.cRIDmgRatePara;
            copy.dmgRatePercentPara = this.dmgRatePercentPara;
            copy.dmgResistRatePercentPara = this.dmgResistRatePercentPara;
            copy.atkSpeedPara = this.atkSpeedPara;
            copy.atkSpeedPercentPara = this.atkSpeedPercentPara;
            copy.suckPercentPara = this.suckPercentPara;
            copy.pBouncePercentPara = this.pBouncePercentPara;
            copy.mBouncePercentPara = this.mBouncePercentPara;
            copy.healPara = this.healPara;
            copy.hitPara = this.hitPara;
            copy.evadePara = this.evadePara;
            copy.evadeRecoverPara = this.evadeRecoverPara;
            copy.ignorePara = this.ignorePara;
            copy.cardDingWei = this.cardDingWei;
            copy.color = this.color;
            copy.quality = this.quality;
            copy.sourceId = this.sourceId;
            copy.awakeItem = this.awakeItem;
            copy.qualityIcon = this.qualityIcon;
            copy.newDingWei = this.newDingWei;
            // The loop bound is the source array's length while the destination has the
            // initializer's fixed length, so the two must match. A shorter source leaves the last
            // slots at 0, a longer one throws IndexOutOfRangeException, and a null source array
            // throws NullReferenceException. For example, with a source countryTalent of length 5,
            // the loop copies indices 0 to 4 exactly.
            for (int countryTalent0 = 0; countryTalent0 < this.countryTalent.Length; countryTalent0++) {
              copy.countryTalent[countryTalent0] = this.countryTalent[countryTalent0];
            }
            // The same length rule holds for starAttr, with length 5; the string elements
            // themselves are shared and only the array is new.
            for (int starAttr0 = 0; starAttr0 < this.starAttr.Length; starAttr0++) {
              copy.starAttr[starAttr0] = this.starAttr[starAttr0];
            }
            // initequip has room for 4 entries; a source of length 4 copies indices 0 to 3.
            for (int initequip0 = 0; initequip0 < this.initequip.Length; initequip0++) {
              copy.initequip[initequip0] = this.initequip[initequip0];
            }
             // The returned card is owned by the caller; its arrays are distinct from this card's,
             // so edits to them stay local.
             return copy;
        }

    }
}
