/*
 * Binds a health bar and floating text to a monster or summon actor. initMonsterHealth sends
 * EventToUI init events with this GameObject as the argument, and BindTopBloodFrame and
 * BindFlyTextFrame receive the views. The HP properties read through to ActorBase, so the
 * fractions sent to the UI come from the actor's curHp and CardAttr.MaxHP. On this actor's own
 * death event, or on destroy, the bound views are handed back to the UI with uninit events.
 */
using UnityEngine;
using Configs;


namespace RENNOTIA
{
    public class MonsterHeath : HealthBase
    {
        //飘字VIEW
        private GameObject mFlyTextFrame = null;
        /// <summary>
        /// Picks the bar scale in BindTopBloodFrame: 1.0 for a boss, 0.6 otherwise.
        /// </summary>
        private bool m_bIsBoss;

        /// <summary>
        /// Listens for both monster and summon deaths; EventFunction keeps only those for this
        /// object.
        /// </summary>
        void Awake()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_SUMMON_DEATH, EventFunction);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MONSTER_DEATH, EventFunction);
        }

        /// <summary>
        /// Must run before BindTopBloodFrame, because it sets the m_actorBase that the bind reads.
        /// Reset copies the actor type so the type check in ShowTiming applies.
        /// </summary>
        public void initMonsterHealth(bool bIsBoss)
        {
            m_actorBase = GetComponent<ActorBase>();

            Reset();

            m_bIsBoss = bIsBoss;

            if (bIsBoss == false)
            {
                LogMgr.UnityLog("MonsterHeath ,boss");
            }

            EventToUI.SetArg(UIEventArg.Arg1, gameObject);
            EventToUI.SendEvent("EU_MONSTERBLOODINIT");

            EventToUI.SetArg(UIEventArg.Arg1, gameObject);
            EventToUI.SendEvent("EU_MONSTER_FLYTEXTINIT");
            ShowTiming();
        }

        /// <summary>
        /// Hands any still-bound views back to the UI before the listeners are dropped. Each uninit
        /// clears its field, so a second call sends nothing.
        /// </summary>
        void OnDestroy()
        {
            UninitMonsterBlood();
            UninitMonsterFLyText();

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_SUMMON_DEATH, EventFunction);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MONSTER_DEATH, EventFunction);
        }

        private void UninitMonsterBlood()
        {
            if (mTopBloodFrame != null)
            {
                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SendEvent("EU_MONSTERBLOOD_UNINIT");

                mTopBloodFrame = null;
            }
        }

        private void UninitMonsterFLyText()
        {
            if (mFlyTextFrame != null)
            {
                EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
                EventToUI.SendEvent("EU_MONSTER_FLYTEXT_UNINIT");

                mFlyTextFrame = null;
            }
        }

        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_MONSTER_DEATH:
                case GameEvent.GE_SUMMON_DEATH:
                    {
                        // Deaths of other actors are ignored. On this actor's death only the
                        // health bar is released; the floating-text view stays bound until
                        // destroy.
                        if (parameter.goParameter == gameObject)
                        {
                            UninitMonsterBlood();
                        }

                        break;
                    }
            }
        }

        public void BindTopBloodFrame(GameObject topBloodFrame)
        {
            mTopBloodFrame = topBloodFrame;
            mTopBloodFrame.SetActive(true);

            // TeamType 3 gives the red sprite and 1 or 2 give blue; any other value keeps the
            // current sprite.
            if (m_actorBase.TeamType == 3)
            {
                setRed();
            }
            else if (m_actorBase.TeamType == 2 || m_actorBase.TeamType == 1)
            {
                setBlue();
            }
            if (m_bIsBoss == false)
            {
                setScale(0.6f);
            }
            else
            {
                setScale(1.0f);
            }
            
        }

        public void BindFlyTextFrame(GameObject flyTextFrame)
        {
            mFlyTextFrame = flyTextFrame;
        }

        /// <summary>
        /// Arg2 is current HP divided by CardAttr.MaxHP; with curHp 300 and MaxHP 1200 the bar
        /// receives 0.25. A negative maxHp skips the update.
        /// </summary>
        public void ResetHp(int maxHp)
        {
            if (maxHp >= 0)
            {
                int hp = maxHp;
                m_curHp = hp;
                m_MaxHp = hp;

                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SetArg(UIEventArg.Arg2, m_curHp / (float)m_actorBase.CardAttr.MaxHP);
                EventToUI.SendEvent("EU_MONSTERDEMAGE");
            }
        }

        public void ResetHp(int maxHp, int curHp)
        {
            if (maxHp >= 0)
            {
                m_MaxHp = maxHp;
                m_curHp = curHp;

                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SetArg(UIEventArg.Arg2, m_curHp / (float)m_actorBase.CardAttr.MaxHP);
                EventToUI.SendEvent("EU_MONSTERDEMAGE");
            }
        }

        /// <summary>
        /// Sends the given UI event with the text view, the text and this object as its three
        /// arguments.
        /// </summary>
        public void FlyText(string msg, string text)
        {
            EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
            EventToUI.SetArg(UIEventArg.Arg2, text);
            EventToUI.SetArg(UIEventArg.Arg3, gameObject);
            EventToUI.SendEvent(msg);
        }

        /// <summary>
        /// Does nothing once current HP is zero. Floating text fires only when the main player is
        /// the attacker, and the combo event is also skipped in arena, take-love, compete and
        /// guild-war PvP.
        /// </summary>
        public void Damage(int hp, bool bIsMainPlayer, BehitParam behitParam)
        {
            if (m_curHp > 0)
            {
                if (m_curHp >= hp)
                {
                    m_curHp -= hp;
                }
                else
                {
                    m_curHp = 0;
                }

                if (TeamMgr.IsMainPlayer(behitParam.damgageInfo.attackActorBase.gameObject))
                {
                    if (!(CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA
                            || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE
                            || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE
                            || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR))
                    {
                        EventToUI.SendEvent("EU_COMBODEMAGE");
                    }
                    EventToUI.SetArg(UIEventArg.Arg1, mFlyTextFrame);
                    EventToUI.SetArg(UIEventArg.Arg2, (float)hp);
                    Configs.CreatureDescNum creatureDesc = CsvLoader.GetRecordCreatureDescNum(m_actorBase.actorCreatureInfo.numericID);
                    if (creatureDesc != null)
                    {
                        Configs.SkillDesc desc = CsvLoader.GetRecordSkillDesc(behitParam.damgageInfo.skillID);
                        // Arg3 chooses the text style. It is 0 when a physical-resist creature
                        // takes physical skill damage, 1 for a magic-resist creature taking magic
                        // damage, and 2 otherwise, including missing creature or skill records.
                        if (creatureDesc.type == (int)CreatureDescNum.TypeEnum.PHYRESIST && desc != null && desc.skillAttrib == (int)SkillDesc.SkillAttribEnum.PHYDMG)
                        {
                            EventToUI.SetArg(UIEventArg.Arg3, 0);
                        }
                        else if (creatureDesc.type == (int)CreatureDescNum.TypeEnum.MAGRESIST && desc != null && desc.skillAttrib == (int)SkillDesc.SkillAttribEnum.MAGDMG)
                        {
                            EventToUI.SetArg(UIEventArg.Arg3, 1);
                        }
                        else
                        {
                            EventToUI.SetArg(UIEventArg.Arg3, 2);
                        }
                    }
                    else
                    {
                        EventToUI.SetArg(UIEventArg.Arg3, 2);
                    }
                    // Critical and normal hits send ten times the damage as the shown value, so 25
                    // shows as 250. A suck hit keeps the raw amount set earlier in Arg2.
                    if (behitParam.displayType == DamageDisplayType.DDT_DOUBLE)
                    {
                        EventToUI.SetArg(UIEventArg.Arg2, hp * 10f);
                        EventToUI.SendEvent("EU_CRITFLYTEXT");
                    }
                    else if (behitParam.displayType == DamageDisplayType.DDT_SUCK)
                    {
                        EventToUI.SendEvent("EU_AddHp");
                    }
                    else
                    {
                        EventToUI.SetArg(UIEventArg.Arg2, hp * 10f);
                        EventToUI.SendEvent("EU_MONSTERFLYTEXT");
                    }
                }

                // The bar and task-HP updates run for every hit on a living actor, whoever the
                // attacker is.
                EventToUI.SetArg(UIEventArg.Arg1, mTopBloodFrame);
                EventToUI.SetArg(UIEventArg.Arg2, m_curHp / (float)m_actorBase.CardAttr.MaxHP);
                EventToUI.SendEvent("EU_MONSTERDEMAGE");

                EventParameter eventParameter = new EventParameter();
                eventParameter.intParameter = m_actorBase.entityid;
                eventParameter.intParameter1 = m_actorBase.m_resID;
                eventParameter.floatParameter = m_curHp / (float)m_actorBase.CardAttr.MaxHP;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_MONSTERHP, eventParameter);
            }
        }

        /// <summary>
        /// Raises the PvP recover event with the entity, resource ID and owner object, then
        /// reinitialises as a non-boss, which asks the UI for new views.
        /// </summary>
        public void DoRevive()
        {
            //Added for PVP
            EventParameter newParameter = new EventParameter();
            newParameter.intParameter = m_actorBase.entityid;
            newParameter.intParameter1 = m_actorBase.resid;
            newParameter.goParameter = m_actorBase.GetOwnObject();
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PVP_PLAYER_RECOVER, newParameter);
            initMonsterHealth(false);
        }

        /// <summary>
        /// Toggles activity only, without touching scale, unlike ShowTopBlood and HideTopBlood in
        /// HealthBase.
        /// </summary>
        public void TopBloodShow()
        {
            if (mTopBloodFrame != null)
            {
                if (!mTopBloodFrame.activeSelf)
                {
                    mTopBloodFrame.SetActive(true);
                }
            }
        }

        public void TopBloodHide()
        {
            if (mTopBloodFrame != null)
            {
                if (mTopBloodFrame.activeSelf)
                {
                    mTopBloodFrame.SetActive(false);
                }
            }
        }

        /// <summary>
        /// With int bounds Random.Range excludes the upper value, so it draws 0 to 4 and returns
        /// true one time in five.
        /// </summary>
        private bool IsCriticalAttack()
        {
            int attackPro = Random.Range(0, 5);

            if (attackPro == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads through to the actor's CardAttr.MaxHP.
        /// </summary>
        int m_MaxHp
        {
            get
            {
                return m_actorBase.CardAttr.MaxHP;
            }
            set
            {

            }
        }

        /// <summary>
        /// Reads through to the actor's curHp.
        /// </summary>
        int m_curHp
        {
            get
            {
                return m_actorBase.curHp;
            }
            set
            {

            }
        }
    }
}
