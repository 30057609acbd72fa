/*
 * Drives a player actor's health display and revive timing by sending UI events through EventToUI.
 * Each UI event is built by setting numbered args and then calling SendEvent, so the args set just
 * before a SendEvent are the ones it carries. Current and max HP are read from the actor's
 * actorBase, and every blood-bar update sends the ratio curHp / CardAttr.MaxHP. When a death event
 * names this GameObject in MOBA play, a revive is scheduled with Invoke after a delay that grows
 * with game time. DoRevive then re-enables the actor and asks the UI for new fly-text and
 * top-blood frames. The frames used by later events are stored by BindFlyTextFrame and
 * BindTopBloodFrame.
 */
using UnityEngine;
using Configs;
namespace RENNOTIA
{
    public class PlayerHeath : HealthBase
    {
        /// <summary>
        /// Gates every top-blood event: init, damage update and release.
        /// </summary>
        bool isShowTopBlood = true;
        public bool IsShowTopBlood
        {
            get { return isShowTopBlood; }
            set { isShowTopBlood = value; }
        }
        /// <summary>
        /// Cached in Awake and dereferenced by every HP method, so the GameObject needs an
        /// IActorObject component.
        /// </summary>
        IActorObject mActorObj = null;
        void Awake()
        {
            mActorObj = this.gameObject.GetComponent<IActorObject>();
            // m_actorBase goes out as Arg3 of every EU_SETPLAYERBLOODVALUE event.
            m_actorBase = mActorObj.actorBase;
            Reset();

            EventToUI.SetArg(UIEventArg.Arg1, this.gameObject);
            EventToUI.SendEvent("EU_PLAYER_FLYTEXTINIT");

            if (isShowTopBlood)
            {
                EventToUI.SetArg(UIEventArg.Arg1, this.gameObject);
                EventToUI.SetArg(UIEventArg.Arg2, m_ActorType);
                EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_INIT");
            }
        }

        void OnEnable()
        {
            // Paired with the removals in OnDisable; OnDestroy also removes the GE_PLAYER_DEATH
            // listener.
            EventToUI.RegisterEvent("EU_Update_PlayerList", new UIOnEvent(OnPlayerChange));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_DEATH, EventFunction);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_SUMMON_DEATH, EventFunction);
        }

        void OnDisable()
        {
            EventToUI.UnRegisterEvent("EU_Update_PlayerList", new UIOnEvent(OnPlayerChange));
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_PLAYER_DEATH, EventFunction);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_SUMMON_DEATH, EventFunction);
        }

        public void OnPlayerChange()
        {
            // Only local-player actors are recolored: green when TeamMgr reports this object as
            // the main player, blue otherwise. ShowTiming(4) runs for every actor type.
            if (this.m_ActorType == ActorType.AT_LOCAL_PLAYER)
            {
                bool isGreen = TeamMgr.IsMainPlayer(this.gameObject);
                if (isGreen)
                {
                    setGreen();
                    setScale(1f);
                }
                else
                {
                    setBlue();
                    setScale(1f);
                }
            }
            ShowTiming(4);
        }

        /// <summary>
        /// Keeps the frame, makes it visible and applies the current color and scale through
        /// OnPlayerChange.
        /// </summary>
        public void BindTopBloodFrame(GameObject topBloodFrame)
        {
            mTopBloodFrame = topBloodFrame;
            mTopBloodFrame.SetActive(true);
            OnPlayerChange();
        }

        GameObject mFlyTextFrame = null;
        void OnDestroy()
        {
            // Sends whatever frame BindFlyTextFrame stored, which is null if none was bound.
            EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
            EventToUI.SendEvent("EU_PLAYER_FLYTEXT_UNINIT");
            UninitPlayerTopBlood();
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_PLAYER_DEATH, EventFunction);
        }

        float m_ReviveStartTime;
        float m_ReviveTimeCount;
        public float ReviveTimeCount
        {
            get { return m_ReviveTimeCount; }
        }
        /// <summary>
        /// Remaining revive seconds: with a count of 14 started at Time.time 100, a call at 106
        /// returns 8.
        /// </summary>
        public float getReviveTime()
        {
            return m_ReviveTimeCount - (Time.time - m_ReviveStartTime);
        }

        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_SUMMON_DEATH:
                case GameEvent.GE_PLAYER_DEATH:
                    // Both death events are handled alike, and only when the event's object is
                    // this GameObject.
                    if (parameter.goParameter == this.gameObject)
                    {
                        if (CoreEntry.IsMobaGamePlay())
                        {
                            // Arg1 defaults to a revive time of 0 and is overwritten only when a
                            // revive is scheduled.
                            EventToUI.SetArg(UIEventArg.Arg1, 0f);
                            ActorBase loginActor = this.gameObject.GetComponent<ActorBase>();
                            // Summoned monsters, and actors the game manager refuses to
                            // auto-revive, get no timer; with no game manager the revive is
                            // allowed.
                            if (loginActor != null && loginActor.m_bSummonMonster == false)
                            {
                                bool bAddToReviveGroup = true;
                                GameMgr gamemgr = CoreEntry.GetCurrentGameMgr();
                                //判断是否在复活黑名单.
                                if (gamemgr != null && !gamemgr.CanAutoRevive(loginActor))
                                {
                                    bAddToReviveGroup = false;
                                }

                                if (bAddToReviveGroup == true)
                                {
                                    //复活时间5秒，关卡时间每增加30秒 增加3秒;
                                    int nCurGameTime = 0;
                                    FightUIKillInfo fightuikillInfo = GameObject.FindObjectOfType<FightUIKillInfo>();
                                    if (fightuikillInfo != null)
                                    {
                                        nCurGameTime = fightuikillInfo.GameTime;
                                    }
                                    // Integer division: a GameTime of 95 gives 95 / 30 = 3, so the
                                    // delay is 5 + 3 * 3 = 14 seconds. With no FightUIKillInfo in
                                    // the scene it stays at 5.
                                    int nDeltaTime = nCurGameTime / 30; 
                                    m_ReviveStartTime = Time.time;
                                    m_ReviveTimeCount = (5 + nDeltaTime * 3);
                                    // Invoke looks the method up by name, so renaming DoRevive
                                    // breaks the revive without a compile error.
                                    Invoke("DoRevive", m_ReviveTimeCount);
                                    // The UI receives the same delay as the scheduled timer.
                                    EventToUI.SetArg(UIEventArg.Arg1, (float)(5 + nDeltaTime * 3));
                                }
                            }
                        }
                        else
                        {
                            EventToUI.SetArg(UIEventArg.Arg1, 0f);
                        }

                        //转器复活时间事件
                        EventToUI.SetArg(UIEventArg.Arg2, this.gameObject);
                        EventToUI.SendEvent("EU_PLAYER_DEATH");
                        // The frame is released on death and requested again in DoRevive.
                        UninitPlayerTopBlood();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears mTopBloodFrame after notifying the UI, so later top-blood events carry null until
        /// a frame is bound again.
        /// </summary>
        public void UninitPlayerTopBlood()
        {
            if (isShowTopBlood)
            {
                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_UINIT");
                mTopBloodFrame = null;
            }
        }

        /// <summary>
        /// Sends the same request Awake and DoRevive send.
        /// </summary>
        public void InitPlayerTopBlood()
        {
            if (isShowTopBlood)
            {
                EventToUI.SetArg(UIEventArg.Arg1, this.gameObject);
                EventToUI.SetArg(UIEventArg.Arg2, m_ActorType);
                EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_INIT");
            }
        }

        public void DoRevive()
        {
            // Cancels a pending timed call, so calling DoRevive directly before the timer fires
            // does not revive twice.
            CancelInvoke("DoRevive");
            mActorObj.enabled = true;

            PlayerObject obj = this.gameObject.GetComponent<PlayerObject>();
            if (obj)
            {
                obj.DoRevive();
            }

            EventToUI.SetArg(UIEventArg.Arg1, this.gameObject);
            EventToUI.SendEvent("EU_PLAYER_FLYTEXTINIT");

            if (isShowTopBlood)
            {
                EventToUI.SetArg(UIEventArg.Arg1, this.gameObject);
                EventToUI.SetArg(UIEventArg.Arg2, m_ActorType);
                EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_INIT");
            }

            // A PvP player gets its agent component enabled and its object activated; a local
            // player only has its object activated.
            if (m_ActorType == ActorType.AT_PVP_PLAYER)
            {
                PlayerPvpAgent playerPvpAgent = GetComponent<PlayerPvpAgent>();
                if (playerPvpAgent)
                {
                    playerPvpAgent.enabled = true;
                    playerPvpAgent.gameObject.SetActive(true);
                }
            }
            else if (m_ActorType == ActorType.AT_LOCAL_PLAYER)
            {
                PlayerAgent playerAgent = GetComponent<PlayerAgent>();
                if (playerAgent)
                {
                    playerAgent.gameObject.SetActive(true);
                }
            }
        }

        public void BindFlyTextFrame(GameObject flyTextFrame)
        {
            mFlyTextFrame = flyTextFrame;
        }

        /// <summary>
        /// A negative maxHp is ignored and sends no events.
        /// </summary>
        public void ResetHp(int maxHp)
        {
            if (maxHp >= 0)
            {
                m_MaxHp = m_curHp = maxHp;
                // The ratio comes from CardAttr.MaxHP: curHp 300 of MaxHP 1200 sends 0.25.
                EventToUI.SetArg(UIEventArg.Arg1, (float)(1f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
                EventToUI.SetArg(UIEventArg.Arg2, this.gameObject);
                EventToUI.SetArg(UIEventArg.Arg3, m_actorBase);
                EventToUI.SendEvent("EU_SETPLAYERBLOODVALUE");
                if (isShowTopBlood)
                {
                    EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                    EventToUI.SetArg(UIEventArg.Arg2, (float)(1.0f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
                    EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_DAMAGE");
                }
            }
        }   

        /// <summary>
        /// Re-sends the current ratio to both the main blood display and the top bar without
        /// touching HP.
        /// </summary>
        public void RefreshHp()
        {
            EventToUI.SetArg(UIEventArg.Arg1, (float)(1f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
            EventToUI.SetArg(UIEventArg.Arg2, this.gameObject);
            EventToUI.SetArg(UIEventArg.Arg3, m_actorBase);
            EventToUI.SendEvent("EU_SETPLAYERBLOODVALUE");
            if (isShowTopBlood)
            {
                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SetArg(UIEventArg.Arg2, (float)(1.0f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
                EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_DAMAGE");
            }
        }

        public void SetMaxMp(int maxMp)
        {
        }

        public void ResetMp(int initMP)
        {
        }

        /// <summary>
        /// Sends the named event with the fly-text frame, the text and this object as its three
        /// args.
        /// </summary>
        public void FlyText(string msg, string text)
        {
            EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
            EventToUI.SetArg(UIEventArg.Arg2, text);
            EventToUI.SetArg(UIEventArg.Arg3, this.gameObject);
            EventToUI.SendEvent(msg);
        }

        /// <summary>
        /// //1.血条
        /// //2.飘血
        /// </summary>
        public void Damage(BehitParam behitParam, bool bIsMainPlayer)
        {
            // Nothing is sent unless current HP is above zero.
            int hp = behitParam.hp;
            if (m_curHp > 0)
            {
                if (m_curHp >= hp)
                    m_curHp -= hp;
                else
                    m_curHp = 0;

                if (isShowTopBlood)
                {
                    EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                    EventToUI.SetArg(UIEventArg.Arg2, (float)(1.0f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
                    EventToUI.SendEvent("EU_PLAYER_TOP_BLOOD_DAMAGE");
                }

                EventToUI.SetArg(UIEventArg.Arg1, (float)(1.0f * m_curHp / mActorObj.actorBase.CardAttr.MaxHP));
                EventToUI.SetArg(UIEventArg.Arg2, this.gameObject);
                EventToUI.SetArg(UIEventArg.Arg3, m_actorBase);
                EventToUI.SendEvent("EU_SETPLAYERBLOODVALUE");
                
                // These three args stay in place for every event sent below, including
                // EU_COMBODEMAGE.
                EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
                EventToUI.SetArg(UIEventArg.Arg2, (float)hp);
                EventToUI.SetArg(UIEventArg.Arg3, this.gameObject);

                // Combo damage is shown only when the main player is the attacker, the top bar is
                // on, and the PvP type is not arena, take-love, compete or guild war.
                if (TeamMgr.IsMainPlayer(behitParam.damgageInfo.attackActorBase.gameObject))
                {
                    if (isShowTopBlood)
                    {
                        if (CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_ARENA &&
                            CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_TAKE_LOVE &&
                            CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_COMPETE &&
                            CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_GUILDWAR)
                            EventToUI.SendEvent("EU_COMBODEMAGE");  
                    }
                }

                // When this actor is the main player, a DDT_DOUBLE hit shows crit text, DDT_SUCK
                // or a non-positive hp shows a heal, and anything else shows player fly text. When
                // the attacker is the main player, the same rules apply with monster fly text. In
                // any other case no fly text is sent.
                if (bIsMainPlayer)
                {
                    if (behitParam.displayType == DamageDisplayType.DDT_DOUBLE)
                    {
                        EventToUI.SendEvent("EU_CRITFLYTEXT");
                    }
                    else if (behitParam.displayType == DamageDisplayType.DDT_SUCK)
                    {
                        EventToUI.SendEvent("EU_AddHp");
                    }
                    else if(hp > 0)
                    {
                        EventToUI.SendEvent("EU_PLAYERFLYTEXT");
                    }
                    else
                    {
                        EventToUI.SendEvent("EU_AddHp");
                    }
                }
                else if  (TeamMgr.IsMainPlayer(behitParam.damgageInfo.attackActorBase.gameObject))
                {
                    if (behitParam.displayType == DamageDisplayType.DDT_DOUBLE)
                    {
                        EventToUI.SendEvent("EU_CRITFLYTEXT");
                    }
                    else if (behitParam.displayType == DamageDisplayType.DDT_SUCK)
                    {
                        EventToUI.SendEvent("EU_AddHp");
                    }
                    else if (hp > 0)
                    {
                        EventToUI.SendEvent("EU_MONSTERFLYTEXT");
                    }
                    else
                    {
                        EventToUI.SendEvent("EU_AddHp");
                    }
                }
            }
        }
        /// <summary>
        /// Float division: 450 of 900 returns 0.5.
        /// </summary>
        public float GetHpPecent()
        {
            return m_curHp / (float)m_MaxHp;
        }

        /// <summary>
        /// Read from CardAttr.MaxHP on every access.
        /// </summary>
        private int m_MaxHp
        {
            get { return mActorObj.actorBase.CardAttr.MaxHP; }
            set { }
        }

        /// <summary>
        /// Read from actorBase.curHp on every access.
        /// </summary>
        private int m_curHp
        {
            get { return mActorObj.actorBase.curHp; }
            set { }
        }
    }
} 
