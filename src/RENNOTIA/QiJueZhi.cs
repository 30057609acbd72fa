/*
 * Tracks a boss's qijue gauge through UI events. A show event binds to the boss actor, sets the
 * gauge to a maximum scaled by how far the player's fight power falls below the map's recommended
 * score, and turns tracking on only if the creature has a qiJueBuff. Each hit event subtracts the
 * skill's qiJue and sends the remaining fraction to the UI. At zero the buff is applied and a
 * countdown starts, which Update runs down before refilling the gauge and removing the buff.
 */
using System;
using Configs;
using UnityEngine;
namespace RENNOTIA
{
    public class QiJueZhi : MonoBehaviour
    {
        /// <summary>
        /// Counts down from RealQiJue() as hits arrive and is clamped at 0; the initial 100 is
        /// replaced on each show event that has a boss object.
        /// </summary>
        public int m_QiJueZhi = 100;        //气绝值
        /// <summary>
        /// Length of the zero state in seconds; it is overwritten with buff.buffTime + 1 whenever
        /// the buff record is found.
        /// </summary>
        public float m_fReSetTime = 4;      //切换持续时间
        /// <summary>
        /// Remaining countdown; 0 means no zero state is running.
        /// </summary>
        public float m_fRateTime = 0.0f;
        protected ActorBase m_actorBase = null;
        /// <summary>
        /// Set only by a show event whose creature has a nonzero qiJueBuff, and cleared at the
        /// start of every show or hide event.
        /// </summary>
        protected bool  m_enabled = false;
        /// <summary>
        /// 是否开启
        /// </summary>
        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
        public void Awake()
        {
            // Show and hide share one handler that branches on EventToUI.sEvent; every
            // registration here is undone in OnDestroy.
            EventToUI.RegisterEvent("EU_BOSSBLOOD_SHOW", this.OnStaticEvent);
            EventToUI.RegisterEvent("EU_BOSSBLOOD_HIDE", this.OnStaticEvent);
            EventToUI.RegisterEvent("EU_BOSSBLOOD_SETVALUE", this.OnEvent);
        }

        private void OnDestroy()
        {
            EventToUI.UnRegisterEvent("EU_BOSSBLOOD_SHOW", this.OnStaticEvent);
            EventToUI.UnRegisterEvent("EU_BOSSBLOOD_HIDE", this.OnStaticEvent);
            EventToUI.UnRegisterEvent("EU_BOSSBLOOD_SETVALUE", this.OnEvent);
        }

        int RealQiJue()
        {
            // Base maximum from the creature info, returned unchanged when no map is current or
            // the player is at or above the recommended score.
            int rValue = m_actorBase.actorCreatureInfo.qijue;

            if(CoreEntry.gCurrentMapDesc == null)
            {
                return rValue;
            }


            MapDescNum recordMapDescNum = CsvLoader.GetRecordMapDescNum(CoreEntry.gCurrentMapDesc.iD);
            if(null != recordMapDescNum && CardMgr.Instance.getFightPower() < recordMapDescNum.recommendationScore)
            {
                float recommendationScore = recordMapDescNum.recommendationScore;
                float fightPower = CardMgr.Instance.getFightPower();

                GlobalConfigure configs = CsvMgr.GetGlobalConfig();

                // Raises the maximum in proportion to the power shortfall, e.g. base 100,
                // bossqijue 0.5, recommended 2000, power 1000 gives 100 * (1 + 0.5 * 1000 / 1000)
                // = 150.
                rValue = (int)(rValue * (1 + (configs.bossqijue * (recommendationScore - fightPower) / fightPower)));
            }

            return rValue;
        }
       
        /// <summary>
        /// 处理静态消息响应
        ///  "EU_" + _addr
        /// </summary>
        public void OnStaticEvent()
        {
            // Clearing first means a hide event, or a show event without a boss or buff, leaves
            // hits ignored.
            m_enabled = false;
            if (EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_SHOW") == 0)
            {
                this.m_QiJueZhi = 100;
                this.m_fRateTime = 0;

                // Arg3 carries the boss object, and its IActorObject supplies the actor that later
                // calls need.
                GameObject _gameObject = (GameObject)EventToUI.GetArg(UIEventArg.Arg3);
                if (_gameObject != null)
                {
                    IActorObject _actObj = _gameObject.GetComponent<IActorObject>();
                    m_actorBase = _actObj.actorBase;
                    m_QiJueZhi = RealQiJue();
                    if (m_actorBase.actorCreatureInfo.qiJueBuff != 0)
                    {
                        m_enabled = true;
                    }
                }
                else
                {
                    m_actorBase = null;
                }
            }
            else if (EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_HIDE") == 0)
            {
                m_actorBase = null;
            }
        }

         /// <summary>
        /// 处理动态消息响应
        /// "EU_" + _addr;
        /// </summary>
        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_SETVALUE") == 0)
            {
                // While the gauge sits at 0, further hits are ignored until Update refills it.
                if (m_QiJueZhi == 0 || !m_enabled)
                {
                    return;
                }

                float _bloodbefor = (float)EventToUI.GetArg(UIEventArg.Arg1);
                BehitParam behitParam = (BehitParam)EventToUI.GetArg(UIEventArg.Arg2);
                if (behitParam == null || behitParam.damgageInfo == null)
                {
                    return;
                }

                // Hits whose skill has no record leave the gauge unchanged.
                SkillDesc skillDesc = CsvLoader.GetRecordSkillDesc(behitParam.damgageInfo.skillID);
                if (skillDesc != null)
                {
                    m_QiJueZhi -= skillDesc.qiJue;
                    if (m_QiJueZhi <= 0)
                    {
                        m_QiJueZhi = 0;
                    }

                    // The UI receives a fraction of the maximum, e.g. 30 left of 150 sends 0.2.
                    EventToUI.SetArg(UIEventArg.Arg3, m_QiJueZhi / (float)RealQiJue());
                    EventToUI.SendEvent("EU_BOSSBLOOD_QIJUE_SETVALUE");
                    if (m_QiJueZhi <= 0)
                    {
                        int buffid = m_actorBase.actorCreatureInfo.qiJueBuff;
                        //气绝状态
                        m_actorBase.Addbuff(buffid, m_actorBase);
                        m_actorBase.SetQiJue(true);

                        skillBuff buff = CsvLoader.GetRecordskillBuff(buffid);
                        if (buff != null)
                        {
                            // The extra second makes the zero state outlast the buff itself.
                            m_fReSetTime = buff.buffTime + 1;
                        }
                        // Starting the countdown here is what makes Update restore the gauge
                        // later.
                        m_fRateTime = m_fReSetTime;
                    }
                }
            }
        }

        void Update()
        {
            if (!m_enabled)
            {
                return;
            }

            if (m_fRateTime != 0)
            {
                m_fRateTime -= Time.deltaTime;
                // Only a countdown that passes below zero triggers the refill, which sends a ratio
                // of 1, removes the buff and clears the zero flag.
                if (m_fRateTime < 0)
                {
                    m_fRateTime = 0;
                    m_QiJueZhi = RealQiJue();
                    EventToUI.SetArg(UIEventArg.Arg3, m_QiJueZhi / (float)RealQiJue());
                    EventToUI.SendEvent("EU_BOSSBLOOD_QIJUE_SETVALUE");
                    m_actorBase.RemoveBuff(m_actorBase.actorCreatureInfo.qiJueBuff, m_actorBase);
                    m_actorBase.SetQiJue(false);
                }
            }
        }
    }
}
