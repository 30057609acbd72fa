/*
 * Holds one row keyed by id and star, followed by the stat block it shares with SkillJoinAtkStar:
 * flat ints paired with float percents, plus float rates. CopyData assigns every field to a new
 * instance; all fields are value types, so the copy and the source never affect each other.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillStarAchieve
    {
        public int id;
        public int star;
        /// <summary>
        /// maxHP through ignore match SkillJoinAtkStar's stat fields in name, type and order, but
        /// the two classes share no base type, so code written for one cannot accept the other.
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
        /// Copies in declaration order; a field added above but not here keeps its default 0 or 0f
        /// in the copy.
        /// </summary>
        public SkillStarAchieve CopyData() {
            var result = new SkillStarAchieve();
            result.id = id;
            result.star = star;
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
