/*
 * Holds one upgrade row keyed by id, skillID, level and nextlevel, followed by the same stat block
 * as SkillJoinAtkStar and SkillStarAchieve. Unlike its neighbours it derives from CsvData and has
 * neither a Serializable attribute nor a CopyData method, so nothing here produces a copy of it.
 */
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    public class SkillJoinAtkUpgrade : CsvData
    {
        public int id;
        public int skillID;
        public int level;
        public int nextlevel;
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
    }
}
