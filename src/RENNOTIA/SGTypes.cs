/*
 * Core combat and game types: actor states, attach points, attributes, hit reactions, buff
 * categories and triggers, damage shapes, drops, bag kinds and small data structs, plus
 * BufErrorType error codes. BAG_TYPE.NUMBER (4) and BehitType.BT_MAX (5) each equal the count of
 * members declared before them. For example, JEWEL to OTHER are 0 to 3, which gives four members.
 */
namespace RENNOTIA
{
    public enum ACTOR_STATE
    {
        AS_NONE = 0,
        AS_ENTER = 1,
        AS_STAND = 2,
        AS_RUN = 3,
        AS_DEATH = 4,
        AS_ATTACK = 5,
        AS_BEHIT = 6,
        AS_DIZZY = 7,
        AS_LIMIT = 8,
        AS_SHEEP = 9,
        AS_RUN_TO_ATTACK = 10,
        AS_FEAR = 11,
        AS_AIMING = 12,
        AS_STONE = 13,
    }

    /// <summary>
    /// Values do not follow body order: E_Hand_L01 and E_Hand_L02 (13, 14) come after E_top (12),
    /// far from E_Hand_L (3).
    /// </summary>
    public enum AttachPoint
    {
        E_None = 0,
        E_Foot_L = 1,
        E_Foot_R = 2,
        E_Hand_L = 3,
        E_Hand_R = 4,
        E_Hand_R01 = 5,
        E_Hand_R02 = 6,
        E_head = 7,
        E_Shoulder_L = 8,
        E_Shoulder_R = 9,
        E_back = 10,
        E_Spine = 11,
        E_top = 12,
        E_Hand_L01 = 13,
        E_Hand_L02 = 14,
        E_head01 = 15,
    }

    /// <summary>
    /// From maxHP to speedPercent, each stat has a flat member on an odd value followed by its
    /// Percent form on the next even value, so pAtk is 3 and pAtkPercent is 4. After 12 this
    /// pattern stops: atkSpeed is 18 and atkSpeedPercent is 19.
    /// </summary>
    public enum AttrEnum
    {
        unKnow = 0,
        maxHP = 1,
        maxHpPercent = 2,
        pAtk = 3,
        pAtkPercent = 4,
        pDef = 5,
        pDefPercent = 6,
        mAtk = 7,
        maTkPercent = 8,
        mDef = 9,
        mDefPercent = 10,
        speed = 11,
        speedPercent = 12,
        cRIRate = 13,
        freeCRIRate = 14,
        cRIDmgRate = 15,
        dmgRatePercent = 16,
        dmgResistRatePercent = 17,
        atkSpeed = 18,
        atkSpeedPercent = 19,
        suckPercent = 20,
        pBouncePercent = 21,
        mBouncePercent = 22,
        heal = 23,
        hit = 24,
        evade = 25,
        evadeRecover = 26,
        ignore = 27,
        phyResist = 28,
        magResist = 29,
    }

    public enum BAG_TYPE
    {
        JEWEL = 0,
        BAOWU = 1,
        EQUIP = 2,
        OTHER = 3,
        NUMBER = 4,
    }

    public enum BehitType
    {
        BT_NONE = 0,
        BT_NORMAL = 1,
        BT_HITBACK = 2,
        BT_HITDOWN = 3,
        BT_HITSKY = 4,
        BT_MAX = 5,
    }

    public struct BossSkill
    {
        public int iSkillid;
        public float fLastTime;
    }

    /// <summary>
    /// Every error member is negative and only PS_NO_ERROR is 0, so checking the sign separates
    /// success from failure.
    /// </summary>
    public enum BufErrorType
    {
        PS_NO_ERROR = 0,
        PS_ERR_SHORT_BUF_FOR_WRITE = -1,
        PS_ERR_SHORT_BUF_FOR_READ = -2,
        PS_ERR_STR_LEN_TOO_BIG = -3,
        PS_ERR_STR_LEN_TOO_SMALL = -4,
        PS_ERR_STR_LEN_CONFLICT = -5,
        PS_ERR_MINUS_REFER_VALUE = -6,
        PS_ERR_REFER_SURPASS_COUNT = -7,
        PS_ERR_ARG_POINTER_IS_NULL = -8,
        PS_ERR_CUTVER_TOO_SMALL = -9,
        PS_ERR_CUTVER_CONFILICT = -10,
        PS_ERR_PARSE_TDRIP_FAILED = -11,
        PS_ERR_INVALID_TDRIP_VALUE = -12,
        PS_ERR_INVALID_TDRTIME_VALUE = -13,
        PS_ERR_INVALID_TDRDATE_VALUE = -14,
        PS_ERR_INVALID_TDRDATETIME_VALUE = -15,
        PS_ERR_FUNC_LOCALTIME_FAILED = -16,
        PS_ERR_INVALID_HEX_STR_LEN = -17,
        PS_ERR_INVALID_HEX_STR_FORMAT = -18,
        PS_ERR_NULL_POINTER_PARAMETER = -19,
        PS_ERR_NET_CUTVER_INVALID = -20,
        PS_ERR_INVALID_PROPSET_FORMAT = -21,
    }

    internal enum BuffCategory
    {
        EBBT_NEUTRAL = 0,
        EBBT_POSITIVE = 1,
        EBBT_NEGATIVE = 2,
    }

    internal enum BuffEffectTriggerType
    {
        Circuit = 0,
        Dying = 1,
        Dead = 2,
        CastingSkill = 3,
        CastedSkill = 4,
    }

    public enum ChangeSkillType
    {
        CST_DISTANCE = 1,
    }

    /// <summary>
    /// Signature for building an IModule from a UnityEngine.GameObject.
    /// </summary>
    public delegate IModule ClassNewer(UnityEngine.GameObject go);

    public enum Collider_Type
    {
        CT_NONE = 0,
        CT_CAPSULE = 1,
        CT_BOX = 2,
    }

    public enum DEBUG_TYPE
    {
        DEBUG_GM = 0,
        DEBUG_LOG = 1,
        DEBUG_ALL = 2,
    }

    /// <summary>
    /// Holds two DailyTaskItem callbacks, one for the action button and one for getting the item.
    /// ConfigData is typed object, so a reader has to cast it back to the type that was stored.
    /// </summary>
    public struct DailyItemData
    {
        public bool isDailyItemData;
        public DailyTaskItem.DelegateOnActioinBtn GoBtnCallBack;
        public DailyTaskItem.DelegateOnItemBtn GetItemCallBack;
        public int mId;
        public string des;
        public string icon;
        public string iconname;
        public int getActive;
        public object ConfigData;
    }

    public enum DamageDisplayType
    {
        DDT_NORMAL = 1,
        DDT_DOUBLE = 2,
        DDT_IMMUNE = 3,
        DDT_MISS = 4,
        DDT_SUCK = 5,
        DDT_BONCE = 6,
        DDT_BUFF = 7,
    }

    [System.Serializable]
    public enum DamageTypeID
    {
        DTID_FUN = 1,
        DTID_RECT = 2,
    }

    public enum DropCondition
    {
        DROPCOND_DEATH = 0,
        DROPCOND_BEHIT = 1,
    }

    public enum DropType
    {
        DROPTYPE_MONEY = 0,
        DROPTYPE_ITEM = 1,
        DROPTYPE_MONSTER = 2,
    }

    [System.Serializable]
    public struct FunDamageNode
    {
        public float angle;
        public float radius;
        public float offDistance;
        public float offDistanceX;
    }
}
