using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 伤害参数
    /// </summary>
    public class DamageParam
    {
        /// <summary>
        /// 技能ID
        /// </summary>
        public int skillID;
        /// <summary>
        /// 攻击ActorBase
        /// </summary>
        public ActorBase attackActorBase;
        /// <summary>
        /// 受击ActorBase
        /// </summary>
        public ActorBase behitActorBase;
        /// <summary>
        /// 权重
        /// </summary>
        public int weight = 0;
        /// <summary>
        /// 不使用曲线运动
        /// </summary>
        public bool isNotUseCurveMove = false;
        /// <summary>
        /// 移动总时间
        /// </summary>
        public float moveTime = 0.0f;
        /// <summary>
        /// 移动速度比
        /// </summary>
        public float moveScale = 0.0f;
        /// <summary>
        /// 后退速度比
        /// </summary>
        public float backScale = 0.0f;
        /// <summary>
        /// 击飞速度比
        /// </summary>
        public float flyScale = 0.0f;
        /// <summary>
        /// 腾空时间
        /// </summary>
        public float skyTime = 0.0f;
        /// <summary>
        /// 伤害转移
        /// </summary>
        public bool isUseDamageTransfer = false;

        /// <summary>
        /// Every field keeps its declared default: skillID 0, actor references null, weight and all
        /// times and scales zero, and both flags false. Callers must set the values a hit needs
        /// after construction.
        /// </summary>
        public DamageParam()
        {

        }
    }

}
