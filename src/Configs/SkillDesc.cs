/*
 * Holds one row of skill settings as a long list of public fields, with nested enums whose names
 * echo several of the sbyte fields, and a CopyData that copies every field into a new instance. No
 * field is declared with an enum type; each coded field is a plain sbyte, so code that wants an
 * enum value must cast, for example (SkillDesc.AtkTypeEnum)desc.atkType. The fields are all
 * scalars or strings, so the copy shares nothing mutable with its source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillDesc
    {
        public int ID;
        public string role;
        public int skillDisplayID;
        public int skilltype;
        public string name;
        public string icon;
        public string attackAction;
        public string attackEfxPrefab;
        public string remainEfxPrefab;
        public float effectsacle;
        public float afterAttackLen;
        public float attackEfxStartTime;
        public float skillEfxLength;
        public string behitEfxPrefab;
        /// <summary>
        /// sbyte fields like this one hold raw small numbers. Casting one to a nested enum that has
        /// no member for that value gives an unnamed enum value, not an exception.
        /// </summary>
        public sbyte behitEfxPos;
        public float behitEfxHeightOffset;
        public sbyte behitEfxIsFollow;
        public sbyte hitEfxPos;
        public float attackdistance;
        public int CD;
        public int weight;
        public sbyte isIgnoreEndure;
        public sbyte isHideSelf;
        public float hideSelfStartTime;
        public sbyte isNotLookAtSelTarget;
        public int hitMoveDistance;
        public int hitMoveScale;
        public int hitMoveTime;
        public int hitBackScale;
        public int hitFlyScale;
        public float hitSkyOriginV;
        public float hitSkyAngle;
        public sbyte isUseEndure;
        public int startEndure;
        public int endEndure;
        public int skillEndTime;
        public int dieweight;
        public int weaponSound;
        public int actorSound;
        public int nextSkillID;
        public int nextSkillCastTime;
        public sbyte aimEffectObjectType;
        public sbyte atkType;
        public sbyte operationType;
        public int needAnchor;
        public sbyte skillAttrib;
        public int dist;
        public int phyDmg;
        public float phyAttackPercent;
        public int atknum;
        public int magicDmg;
        public float magicAttackPercent;
        public float monsterAttackPercent;
        public sbyte rangeType;
        public float range;
        public sbyte effectObjectType;
        public int maxTotleHitCount;
        public int maxSingleHitCount;
        public int effect;
        public int effectParam;
        public int behitShow;
        public int SkillKillEffect;
        public int OwnerBuffID;
        public int TargetBuffID;
        public int IsAddHp;
        public int passive;
        public int qiJue;
        public string desc;
        public string addon;
        public int additiveSkill;
        public int additiveSkillPr;
        public sbyte openStarLevel;
        public int rage;
        public sbyte TargetFilter;
        public sbyte typefilter;
        public int version1;
        public int version2;
        public float breakTime;
        public int nearesttarget;
        public sbyte fieldfilter;
        public int reset;
        /// <summary>
        /// OperationTypeEnum has fifteen members numbered 0 to 14 without gaps, so any sbyte from 0
        /// to 14 casts to a named member.
        /// </summary>
        public enum OperationTypeEnum
        {
            SELF = 0,
            TARGET = 1,
            MINHP = 2,
            HEROES = 3,
            FAR = 4,
            ALL = 5,
            MONSTER = 6,
            STATIC = 7,
            ATTACKABLE = 8,
            MOVINGS = 9,
            UNATTACKABLE = 10,
            NONE = 11,
            ELSE = 12,
            MECHANIC = 13,
            LIVINGS = 14,
        }
        /// <summary>
        /// SINGLE is 0 and AOE is 1; an sbyte of 2 or more cast to this enum has no name.
        /// </summary>
        public enum AtkTypeEnum
        {
            SINGLE = 0,
            AOE = 1,
        }
        /// <summary>
        /// ALL is 2 here, 5 in OperationTypeEnum and 2 in FieldfilterEnum, so members with the same
        /// name cannot be compared as numbers across enums.
        /// </summary>
        public enum SkillAttribEnum
        {
            PHYDMG = 0,
            MAGDMG = 1,
            ALL = 2,
            NONE = 3,
        }
        /// <summary>
        /// The three shapes are numbered 0, 1 and 2; nothing in this class ties range or rangeType
        /// to each other.
        /// </summary>
        public enum RangeTypeEnum
        {
            RECTANGLE = 0,
            SECTOR = 1,
            CIRCLE = 2,
        }
        /// <summary>
        /// EffectObjectTypeEnum and AimEffectObjectTypeEnum have the same two members with the same
        /// values, ENEMY 0 and FRIEND 1, but as distinct types they need a cast to convert between
        /// them.
        /// </summary>
        public enum EffectObjectTypeEnum
        {
            ENEMY = 0,
            FRIEND = 1,
        }
        /// <summary>
        /// Eight members numbered 0 to 7; SELF is 7 here but 0 in OperationTypeEnum.
        /// </summary>
        public enum TargetFilterEnum
        {
            MAXHP = 0,
            MINHP = 1,
            MAXHPPERCENT = 2,
            MINHPPERCENT = 3,
            MINDISTANCE = 4,
            RANDOM = 5,
            MAXDISTANCE = 6,
            SELF = 7,
        }
        public enum AimEffectObjectTypeEnum
        {
            ENEMY = 0,
            FRIEND = 1,
        }
        /// <summary>
        /// NONE is 2 here, 3 in SkillAttribEnum and 11 in OperationTypeEnum. A default field value
        /// of 0 therefore reads as HEROESFIRST, PHYDMG or SELF respectively, and never as NONE.
        /// </summary>
        public enum TypefilterEnum
        {
            HEROESFIRST = 0,
            MONSTERFIRST = 1,
            NONE = 2,
        }
        /// <summary>
        /// BehitEfxPosEnum and HitEfxPosEnum match in members and values (GROUND 0, FOOT 1, BIP 2)
        /// yet are separate types.
        /// </summary>
        public enum BehitEfxPosEnum
        {
            GROUND = 0,
            FOOT = 1,
            BIP = 2,
        }
        public enum HitEfxPosEnum
        {
            GROUND = 0,
            FOOT = 1,
            BIP = 2,
        }
        /// <summary>
        /// A default fieldfilter of 0 reads as PVP, not ALL, which is 2.
        /// </summary>
        public enum FieldfilterEnum
        {
            PVP = 0,
            PVE = 1,
            ALL = 2,
        }
        /// <summary>
        /// Assigns every field in declaration order. A field added to the class but not here stays
        /// at its default (0, 0f or null) in the copy, and the compiler gives no warning.
        /// </summary>
        public SkillDesc CopyData() {
            var result = new SkillDesc();
            result.ID = ID;
            result.role = role;
            result.skillDisplayID = skillDisplayID;
            result.skilltype = skilltype;
            result.name = name;
            result.icon = icon;
            result.attackAction = attackAction;
            result.attackEfxPrefab = attackEfxPrefab;
            result.remainEfxPrefab = remainEfxPrefab;
            result.effectsacle = effectsacle;
            result.afterAttackLen = afterAttackLen;
            result.attackEfxStartTime = attackEfxStartTime;
            result.skillEfxLength = skillEfxLength;
            result.behitEfxPrefab = behitEfxPrefab;
            result.behitEfxPos = behitEfxPos;
            result.behitEfxHeightOffset = behitEfxHeightOffset;
            result.behitEfxIsFollow = behitEfxIsFollow;
            result.hitEfxPos = hitEfxPos;
            result.attackdistance = attackdistance;
            result.CD = CD;
            result.weight = weight;
            result.isIgnoreEndure = isIgnoreEndure;
            result.isHideSelf = isHideSelf;
            result.hideSelfStartTime = hideSelfStartTime;
            result.isNotLookAtSelTarget = isNotLookAtSelTarget;
            result.hitMoveDistance = hitMoveDistance;
            result.hitMoveScale = hitMoveScale;
            result.hitMoveTime = hitMoveTime;
            result.hitBackScale = hitBackScale;
            result.hitFlyScale = hitFlyScale;
            result.hitSkyOriginV = hitSkyOriginV;
            result.hitSkyAngle = hitSkyAngle;
            result.isUseEndure = isUseEndure;
            result.startEndure = startEndure;
            result.endEndure = endEndure;
            result.skillEndTime = skillEndTime;
            result.dieweight = dieweight;
            result.weaponSound = weaponSound;
            result.actorSound = actorSound;
            result.nextSkillID = nextSkillID;
            result.nextSkillCastTime = nextSkillCastTime;
            result.aimEffectObjectType = aimEffectObjectType;
            result.atkType = atkType;
            result.operationType = operationType;
            result.needAnchor = needAnchor;
            result.skillAttrib = skillAttrib;
            result.dist = dist;
            result.phyDmg = phyDmg;
            result.phyAttackPercent = phyAttackPercent;
            result.atknum = atknum;
            result.magicDmg = magicDmg;
            result.magicAttackPercent = magicAttackPercent;
            result.monsterAttackPercent = monsterAttackPercent;
            result.rangeType = rangeType;
            result.range = range;
            result.effectObjectType = effectObjectType;
            result.maxTotleHitCount = maxTotleHitCount;
            result.maxSingleHitCount = maxSingleHitCount;
            result.effect = effect;
            result.effectParam = effectParam;
            result.behitShow = behitShow;
            result.SkillKillEffect = SkillKillEffect;
            result.OwnerBuffID = OwnerBuffID;
            result.TargetBuffID = TargetBuffID;
            result.IsAddHp = IsAddHp;
            result.passive = passive;
            result.qiJue = qiJue;
            // desc and addon, like the other strings, are shared by reference, which is harmless
            // because .NET strings are immutable.
            result.desc = desc;
            result.addon = addon;
            result.additiveSkill = additiveSkill;
            result.additiveSkillPr = additiveSkillPr;
            result.openStarLevel = openStarLevel;
            result.rage = rage;
            result.TargetFilter = TargetFilter;
            result.typefilter = typefilter;
            result.version1 = version1;
            result.version2 = version2;
            result.breakTime = breakTime;
            result.nearesttarget = nearesttarget;
            result.fieldfilter = fieldfilter;
            result.reset = reset;
            return result;
        }
    }
}
