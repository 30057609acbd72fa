/*
 * Holds one row keyed by id, skillID, star and level, with an item id, an item count and money,
 * followed by a block of stat values. Most stats come as a flat int paired with a float percent,
 * such as pAtk and pAtkPercent, while the rate fields are floats alone; this class only stores
 * them and does not say how they combine. CopyData assigns all thirty-four fields into a new
 * instance, and since every field is a value type the copy shares nothing with the source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillJoinAtkStar
    {
        public int id;
        public int skillID;
        public int star;
        public int level;
        public int itemid;
        public int itemnum;
        public int money;
        /// <summary>
        /// The stat block from maxHP to ignore has the same fields, in the same order, as
        /// SkillJoinAtkUpgrade and SkillStarAchieve, so a stat added to one of these classes does
        /// not appear in the others.
        /// </summary>
        public int maxHP;
        public float maxHpPercent;
        public int pAtk;
        public float pAtkPercent;
        public int pDef;
        public float pDefPercent;
        public int mAtk;
        public float maTkPercent;
        public int mDef;
        public float mDefPercent;
        public int speed;
        public float speedPercent;
        public float cRIRate;
        public float freeCRIRate;
        public float cRIDmgRate;
        public float dmgRatePercent;
        public float dmgResistRatePercent;
        public int atkSpeed;
        public float atkSpeedPercent;
        public float suckPercent;
        public float pBouncePercent;
        public float mBouncePercent;
        public float heal;
        public float hit;
        public float evade;
        public float evadeRecover;
        public float ignore;
        /// <summary>
        /// A field added to the class but missed here keeps its default 0 in the copy, and the
        /// compiler gives no warning.
        /// </summary>
        public SkillJoinAtkStar CopyData() {
            var result = new SkillJoinAtkStar();
            result.id = id;
            result.skillID = skillID;
            result.star = star;
            result.level = level;
            result.itemid = itemid;
            result.itemnum = itemnum;
            result.money = money;
            result.maxHP = maxHP;
            result.maxHpPercent = maxHpPercent;
            result.pAtk = pAtk;
            result.pAtkPercent = pAtkPercent;
            result.pDef = pDef;
            result.pDefPercent = pDefPercent;
            result.mAtk = mAtk;
            result.maTkPercent = maTkPercent;
            result.mDef = mDef;
            result.mDefPercent = mDefPercent;
            result.speed = speed;
            result.speedPercent = speedPercent;
            result.cRIRate = cRIRate;
            result.freeCRIRate = freeCRIRate;
            result.cRIDmgRate = cRIDmgRate;
            result.dmgRatePercent = dmgRatePercent;
            result.dmgResistRatePercent = dmgResistRatePercent;
            result.atkSpeed = atkSpeed;
            result.atkSpeedPercent = atkSpeedPercent;
            result.suckPercent = suckPercent;
            result.pBouncePercent = pBouncePercent;
            result.mBouncePercent = mBouncePercent;
            result.heal = heal;
            result.hit = hit;
            result.evade = evade;
            result.evadeRecover = evadeRecover;
            result.ignore = ignore;
            return result;
        }
    }
}
