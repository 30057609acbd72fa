/*
 * Holds one card's level, star level and static config record, and derives its final combat stats
 * from them. Setting ResID looks up the card record and recomputes the stats. Changing Level or
 * StarLevel to a new value also recomputes, but only once a record exists, so the stats stay zero
 * until ResID is set. The recomputation picks a star-attribute row from the card record's starAttr
 * entry for the current star level, then applies linear per-level growth.
 */
using UnityEngine;

using Configs;

namespace RENNOTIA
{
    public class CardData
    {
        private int resId;
        private int serverID;

        //等级 
        private int mLevel = 0;

        //星级
        private int mStarLevel = 0;
   
        //当前等级的经验
        private uint exp = 0; 

        //武将的静态数据
        private Configs.Card mCardRecord = null;

        //武将星级数据
        private Configs.CardStarAttr mCardStarAttr = null;

        // 身上装备列表
        private EquipDataInfo mEuiipDict = null;
        public EquipDataInfo EuiipDict
        {
            set { mEuiipDict = value; }
            get { return mEuiipDict; }
        }

        // 最终属性值（物理攻击、魔法攻击等等）
        private int mMaxHP;        //HP
        private int mPAtk;        //物理攻击力
        private int mPDef;        //物理防御
        private int mMAtk;
        private int mMDef;
        private int mSpeed;

        public int MaxHP
        {
            set { mMaxHP = value; }
            get { return mMaxHP; }
        }
        public int PAtk
        {
            set { mPAtk = value; }
            get { return mPAtk; }
        }
        public int PDef
        {
            set { mPDef = value; }
            get { return mPDef; }
        }
        public int MAtk
        {
            set { mMAtk = value; }
            get { return mMAtk; }
        }
        public int MDef
        {
            set { mMDef = value; }
            get { return mMDef; }
        }
        public int Speed
        {
            set { mSpeed = value; }
            get { return mSpeed; }
        }

        /// 等级
        public int Level
        {
            set
            {
                // Assigning the same level does nothing, which skips a needless config lookup and
                // recompute.
                if (value == mLevel)
                {
                    return;
                }
                mLevel = value;
                refreshAttrs();
            }
            get
            {
                return mLevel;
            }
        }

        /// 星级
        public int StarLevel
        {
            set
            {
                if (value == mStarLevel)
                {
                    return;
                }
                mStarLevel = value;
                refreshAttrs();
            }
            get
            {
                return mStarLevel;
            }
        }

        /// <summary>
        /// 为测试阶段用的临时方法, 临时为武将赋予了某一等级，等级相关测试数据
        /// </summary>
        public void initTestData()
        {
            // Unity's integer Random.Range excludes its max, so level lands in 5–9 and star level
            // in 2–4.
            Level = Random.Range(5, 10);
            StarLevel = Random.Range(2, 5);
            exp = 10008;
            serverID = 10086;
        }

        /// <summary>
        /// 刷新武将属性（根据星级、等级等信息刷新）
        /// </summary>
        public void refreshAttrs()
        {
            // With no card record (ResID not yet set), the stats are left unchanged. Setting ResID
            // later recomputes them with whatever Level and StarLevel hold by then.
            if( mCardRecord == null)
            {
                return;
            }

            // StarLevel is used directly as an index, so it must be a valid position in the
            // record's starAttr collection.
            string charStarAttrID = mCardRecord.starAttr[StarLevel];
            mCardStarAttr = CsvLoader.GetRecordCardStarAttr(charStarAttrID);

            // Growth is linear from level 1. For example, base 100 and add 10 at level 5 give 100
            // + 4*10 = 140. At the default level 0, the result is the base minus one step.
            mMaxHP = mCardStarAttr.baseMaxHP + (mLevel - 1) * mCardStarAttr.maxHPAdd;

            mPAtk = mCardStarAttr.basePAtk + (mLevel - 1) * mCardStarAttr.pAtkAdd;
            mPDef = mCardStarAttr.basePDef + (mLevel - 1) * mCardStarAttr.pDefAdd;

            mMAtk = mCardStarAttr.baseMAtk + (mLevel - 1) * mCardStarAttr.mAtkAdd;
            mMDef = mCardStarAttr.baseMDef + (mLevel - 1) * mCardStarAttr.mDefAdd;

            // Speed takes only the base value and has no per-level growth.
            mSpeed = mCardStarAttr.baseSpeed;

            if (mEuiipDict != null)
            {
                foreach (ItemDataInfo itemDataInfo in mEuiipDict.mEquipDataInfo.Values)
                {
                }
            }

        }

        public int ResID
        {
            set
            {
                // The record is loaded before refreshAttrs runs, because refreshAttrs returns
                // early without it.
                mCardRecord = CsvLoader.GetRecordCard(value);
                resId = value;
                refreshAttrs();
            }
            get
            {
                return resId;
            }
        }

        public int ServerID
        {
            set; get;
        }
    }
}
