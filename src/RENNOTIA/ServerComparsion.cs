/*
 * Holds a flat snapshot of one unit's combat stats, a pet id, a displayed damage figure and a buff
 * list, with no behaviour of its own; other code fills and reads the public fields directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class ServerComparsion
    {
        //此类集合了手动属性和后台属性，用于最后评估
        public int maxHP;
        /// <summary>
        /// Most stats come as a flat value plus a separate percent modifier; flat HP, attack and
        /// defence are ints, while speed and every percent are floats.
        /// </summary>
        public float maxHpPercent;
        public int pAtk;
        public float pAtkPercent;
        public int pDef;
        public float pDefPercent;
        public int mAtk;
        public float maTkPercent;
        public int mDef;
        public float mDefPercent;
        public float speed;
        public float speedPercent;
        public float cRIRate;
        public float freeCRIRate;  //免暴击率
        public float cRIDmgRate;   //吸收暴击
        public float dmgRatePercent;  //技能加成
        public float dmgResistRatePercent;  //技能减免
        public int atkSpeed;             //攻击速度
        public float atkSpeedPercent;          //攻击速度百分比
        public float suckPercent;       //生命偷取 
        public float pBouncePercent;     //反弹物理伤害比例
        public float mBouncePercent;     //反弹法术伤害比例
        public float heal;              //治疗暴击率
        public float hit;              //命中率
        public float evade;            //闪避率
        public float evadeRecover;      //闪避恢复
        public float ignore;           //忽视攻击
        
        public int petid;

        //显示伤害，用于评估
        public int FinalDmg;

        //显示增益技能
        public List<MsgData_cCheckBuffItem> BuffIdList = new List<MsgData_cCheckBuffItem>();
    }

}
