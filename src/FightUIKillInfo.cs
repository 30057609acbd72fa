/*
 * Drives the battle HUD for a two-sided hero fight. It listens for hero-kill, monster-death and
 * timer-reset events, and keeps per-actor streak data and kill/death tallies. It shows a short
 * kill feed in a grid, a streak or achievement banner, a tower-destroyed tip, a match clock and
 * the main player's revive countdown. OnEnable must build the tables before OnKilling runs. When
 * either side passes the configured kill threshold, OnKilling ends the match, and three seconds
 * later DelayKillTower destroys that side's target. Timed steps use Unity's name-based Invoke and
 * CancelInvoke, so the method names in those strings must match the methods exactly.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class FightUIKillInfo : MonoBehaviour
{
    /// <summary>
    /// Kill and death tallies for one actor, stored in g_AllHeroScore and raised only by OnKilling.
    /// </summary>
    public class HeroScore
    {
        public int Kill;
        public int Dead;

        public HeroScore()
        {
            Kill = 0;
            Dead = 0;
        }
    }

    /// <summary>
    /// Chooses which sprite table BroadcastMsg reads: streak messages index m_NumberStr by
    /// StraightKills, achievement messages index m_AchieveStr by TotalKills.
    /// </summary>
    public enum HeroKillBroadcastMsgType
    { 
        MSG_TYPE_STRAIGHT_KILL = 0,
        MSG_TYPE_ACHIEVE,
    }

    /// <summary>
    /// Entry of m_MsgQueue; BroadcastMsg shows and removes the head entry.
    /// </summary>
    public class HeroKillBroadcastMsg
    {
        public ActorBase Actor;
        public HeroKillBroadcastMsgType MsgType;
        public int StraightKills;
        public int TotalKills;
    }

    /// <summary>
    /// Streak state for one actor. OnKilling sets CountDown to 6 on each kill, and each two-second
    /// UpdateKillInfo tick lowers it by 2, so StraightKills resets after about 6 seconds without
    /// another kill.
    /// </summary>
    public class HeroKillInfo
    {
        /// <summary>
        /// Capped at 7 by OnKilling and zeroed when this actor dies, so it stays within
        /// m_AchieveStr's 14 entries.
        /// </summary>
        public int TotalKills;
        public int StraightKills;
        public int CountDown;

        public HeroKillInfo()
        {
            TotalKills = 0;
            StraightKills = 0;
            CountDown = 0;
        }
    }

    public UIGrid m_Grid;
    public UILabel m_LabelKillNumber;
    /// <summary>
    /// m_KillNumber counts deaths of actors that are not the local player, and m_EnemyKillNumber
    /// counts deaths of the local player; OnKilling compares both to the victory threshold.
    /// </summary>
    private int m_KillNumber;
    private int m_EnemyKillNumber;
    public GameObject m_GodLike;
    public AtlasCircleMask m_GodLikeIcon;
    public UISprite m_GodLikeBG;
    public UISprite m_SpriteTip;
    public UILabel m_LabelMyName;
    public UILabel m_LabelEnemyName;
    public UILabel m_LabelMyScore;
    public UILabel m_LabelEnemyScore;
    public UILabel m_LabelTime;
    public UILabel m_LabelMainHeroReviveTime;
    public UILabel m_LabelKillTowerTips;
    public GameObject m_ButtonPause;

    private List<HeroKillBroadcastMsg> m_MsgQueue = new List<HeroKillBroadcastMsg>();
    /// <summary>
    /// Static so other code can read the tallies. It is recreated on each OnEnable and stays null
    /// until the first one.
    /// </summary>
    public static Dictionary<ActorBase, HeroScore> g_AllHeroScore = null;
    private Dictionary<ActorBase, HeroKillInfo> m_KillDetail;
    /// <summary>
    /// Set by OnKilling when a side wins; DelayKillTower reads it to pick whose target to destroy.
    /// </summary>
    private bool m_Win;

    /// <summary>
    /// Indexed by streak length. OnKilling clamps the index to 10, the last entry.
    /// </summary>
    string[] m_NumberStr = new string[11] {"ZD_ss_word", "ZD_ss_word", "ZD_ss_word", 
                                            "ZD_sss_word", "ZD_sss_word", "ZD_sss_word", 
                                            "ZD_sss_word", "ZD_sss_word", "ZD_sss_word", 
                                            "ZD_sss_word", "ZD_sss_word"};
    /// <summary>
    /// Indexed by TotalKills; callers only reach it with values from 3 to 7.
    /// </summary>
    string[] m_AchieveStr = new string[]{"ZD_ss_word", "ZD_ss_word", "ZD_ss_word", "ZD_dsts_word", 
                                          "ZD_wrnd_word", "ZD_zzbs_word", "ZD_sl_word", "ZD_csl_word",  
                                          "ZD_csl_word", "ZD_csl_word", "ZD_csl_word", "ZD_csl_word",  
                                          "ZD_csl_word", "ZD_csl_word"};

    // Use this for initialization
    void Start() 
    {
        // The bool cast skips wiring when no pause button is assigned.
        if ((bool)m_ButtonPause)
        {
            UIEventListener.Get(m_ButtonPause).onClick = OnPauseClick;
        }
    }

    void OnPauseClick(GameObject obj)
    {
        EventToUI.SendEvent("EU_SHOW_PAUSE_WINDOW");
        EventToUI.SendEvent("EU_SHOWEXITWINDOW");
    }

    /// <summary>
    /// Works only in MOBA gameplay. It resets every counter, label and table for a new match and
    /// starts the repeating streak timer and the clock.
    /// </summary>
    void OnEnable()
    {
        if (!CoreEntry.IsMobaGamePlay())
        {
            return;
        }

        // 注册事件
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_BATTLE_KILLED, OnKilling);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_KILL_MONSTER, MonsterDeath);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_KILLINFO_RESET_TIME, GE_MSG_KILLINFO_RESET_TIME);

        // Dictionary.Add throws if an actor appears twice across the two team lists.
        g_AllHeroScore = new Dictionary<ActorBase, HeroScore>();
        m_KillDetail = new Dictionary<ActorBase, HeroKillInfo>();
        for (int i = 0; i < CoreEntry.gTeamMgr.ActorBaseList.Count; i++)
        {
            m_KillDetail.Add(CoreEntry.gTeamMgr.ActorBaseList[i], new HeroKillInfo());
            g_AllHeroScore.Add(CoreEntry.gTeamMgr.ActorBaseList[i], new HeroScore());
        }
        for (int i = 0; i < CoreEntry.gChallengeTeamMgr.ActorBaseList.Count; i++)
        {
            m_KillDetail.Add(CoreEntry.gChallengeTeamMgr.ActorBaseList[i], new HeroKillInfo());
            g_AllHeroScore.Add(CoreEntry.gChallengeTeamMgr.ActorBaseList[i], new HeroScore());
        }

        m_Grid.DestroyAll();
        m_KillNumber = 0;
        m_EnemyKillNumber = 0;
        m_LabelKillNumber.text = "0";
        m_GodLike.SetActive(false);
        m_LabelKillTowerTips.gameObject.SetActive(false);

        // First run after 2 seconds, then every 2 seconds; UpdateKillInfo subtracts 2 per tick to
        // match this period.
        InvokeRepeating("UpdateKillInfo", 2, 2);

        m_LabelMyName.text = MainRole.Instance.name;
        m_LabelEnemyName.text = CoreEntry.gChallengeTeamMgr.m_ChallengeActorName;

        m_LabelMyScore.text = "0";
        m_LabelEnemyScore.text = "0";

        m_LabelTime.text = "00:00";
        nCurCalTime = 0;
        // This first call sets nCurCalTime to 1 and then reschedules itself every second until
        // OnDisable cancels it.
        CalculateTime();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_BATTLE_KILLED, OnKilling);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_TASK_KILL_MONSTER, MonsterDeath);

        // Stops the delayed calls started in OnEnable and OnKilling so they do not fire after the
        // HUD is off.
        CancelInvoke("UpdateKillInfo");
        CancelInvoke("HideGodLike");
        CancelInvoke("CalculateTime");

        // 保存结束时间
        PvpPlayerDataSource.Instance.FinishTimeStr = m_LabelTime.text;
    }

    /// <summary>
    /// Shows the head of m_MsgQueue in the banner and removes it; with an empty queue it hides the
    /// banner instead.
    /// </summary>
    void BroadcastMsg()
    {
        if (m_MsgQueue.Count > 0)
        {
            HeroKillBroadcastMsg msg = m_MsgQueue[0];

            // 如果建塔的提示存在，就把它隐藏
            if (m_LabelKillTowerTips.gameObject.activeInHierarchy)
            {
                m_LabelKillTowerTips.gameObject.SetActive(false);
            }

            m_GodLike.gameObject.SetActive(true);

            m_GodLikeIcon.SetSpriteName(msg.Actor.CardAttr.CreatureDisplayDesc.headIcon);
            if (msg.Actor.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                m_GodLikeBG.spriteName = "cir2";
            }
            else
            {
                m_GodLikeBG.spriteName = "cir6";
            }

            if (msg.MsgType == HeroKillBroadcastMsgType.MSG_TYPE_STRAIGHT_KILL)
            {
                m_SpriteTip.spriteName = m_NumberStr[msg.StraightKills] + "杀！";
            }
            else if (msg.MsgType == HeroKillBroadcastMsgType.MSG_TYPE_ACHIEVE)
            {
                m_SpriteTip.spriteName = m_AchieveStr[msg.TotalKills];
            }

            m_MsgQueue.RemoveAt(0);
        }
        else
        {
            m_GodLike.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Counts down each actor's streak window. When it runs out, the streak resets, and with
	/// HaremSwitch on an actor holding 3 or more total kills gets a two-second achievement banner.
	/// </summary>
	void UpdateKillInfo() 
    {
        foreach (ActorBase actor in m_KillDetail.Keys)
        {
            if (m_KillDetail[actor].CountDown > 0)
            {
                m_KillDetail[actor].CountDown -= 2;
                if (m_KillDetail[actor].CountDown <= 0)
                {
                    m_KillDetail[actor].StraightKills = 0;

                    // 程序写死
                    if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
                    {
                        if (m_KillDetail[actor].TotalKills >= 3)
                        {
                            m_GodLikeIcon.SetSpriteName(actor.CardAttr.CreatureDisplayDesc.headIcon);
                            if (actor.actorType == ActorType.AT_LOCAL_PLAYER)
                            {
                                m_GodLikeBG.spriteName = "cir2";
                            }
                            else
                            {
                                m_GodLikeBG.spriteName = "cir6";
                            }
                            // TotalKills is 3 to 7 here, so the index stays inside m_AchieveStr.
                            m_SpriteTip.spriteName = m_AchieveStr[m_KillDetail[actor].TotalKills];

                            // 如果建塔的提示存在，就把它隐藏
                            if (m_LabelKillTowerTips.gameObject.activeInHierarchy)
                            {
                                m_LabelKillTowerTips.gameObject.SetActive(false);
                            }

                            m_GodLike.SetActive(true);

                            CancelInvoke("HideGodLike");
                            Invoke("HideGodLike", 2);
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Scheduled 3 seconds after the latest kill; it empties the whole kill feed.
    /// </summary>
    void ClearRecord()
    {
        Transform[] children = m_Grid.GetChildList().ToArray();
        if (children != null)
        {
            m_Grid.DestroyAll();
        }
    }

    /// <summary>
    /// Reacts only to deaths of objects with an NpcTowerAgent. It shows the tower tip for 2 seconds
    /// and hides the kill banner, because both share the same area.
    /// </summary>
    void MonsterDeath(GameEvent ge, EventParameter paramter)
    {
        int nResID = paramter.intParameter1;
        GameObject actorObject = CoreEntry.gGameMgr.GetActorObjectByResID(nResID);
        if (actorObject == null)
        {
            return;
        }

        if (actorObject.GetComponent<NpcTowerAgent>() == null)
        {
            return;
        }

        ActorBase actor = actorObject.GetComponent<ActorBase>();
        if (actor == null)
        {
            return;
        }

        ActorBase mainPlayerActor = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
        if(mainPlayerActor == null)
        {
            return;
        }

        if (m_GodLike.activeInHierarchy)
        {
            m_GodLike.SetActive(false);
        }

        m_LabelKillTowerTips.gameObject.SetActive(true);
        CancelInvoke("HideKillTower");
        Invoke("HideKillTower", 2);

        // A tower the main player can target belongs to the enemy, so the text reports an enemy
        // tower; otherwise it reports one of ours.
        if (mainPlayerActor.IsAimActorType(actor))
        {
            m_LabelKillTowerTips.text = "敌方箭塔被摧毁！";
        }
        else
        {
            m_LabelKillTowerTips.text = "我方箭塔被摧毁！";
        }
    }

    void HideKillTower()
    {
        m_LabelKillTowerTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a hero death. It adds a feed entry, updates both scores, updates the killer's streak
    /// and banner, resets the victim's TotalKills, updates global tallies and checks for victory.
    /// </summary>
    void OnKilling(GameEvent ge, EventParameter paramter)
    {
        // 击杀报告的时候重置list和grid
        CancelInvoke("ClearRecord");
        // Each kill pushes the feed clear-out back to 3 seconds after the latest kill.
        Invoke("ClearRecord", 3);

        ActorBase defunct = paramter.objParameter as ActorBase;
        if (defunct == null)
        {
            return;
        }

        Transform[] children = m_Grid.GetChildList().ToArray();
        // Once the feed has 3 or more entries the oldest is removed before a new one is added,
        // which keeps the list short.
        if (children != null && children.Length > 2)
        {
            Destroy(children[0].gameObject);
        }

        if (defunct == null || defunct.hitActorObject == null)
        {
            return;
        }

        ActorBase killerActor = defunct.hitActorObject.GetComponent<ActorBase>();
        if (killerActor == null)
        {
            return;
        }

        if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
        {
            GameObject killItem = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/FightUIKillItem", 0) as GameObject);
            FightUIKillItem item = killItem.GetComponent<FightUIKillItem>();

            item.m_DefunctIcon.SetSpriteName(defunct.CardAttr.CreatureDisplayDesc.headIcon);
            if (defunct.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                // Background colours are set by side: the local player's icon gets cir2 and the
                // opponent's gets cir6.
                item.m_SpriteKillerBG.spriteName = "cir6";
                item.m_SpriteDefunctBG.spriteName = "cir2";
            }
            else
            {
                item.m_SpriteKillerBG.spriteName = "cir2";
                item.m_SpriteDefunctBG.spriteName = "cir6";
            }

            if (killerActor != null)
            {
                item.m_KillerIcon.SetSpriteName(killerActor.CardAttr.CreatureDisplayDesc.headIcon);
            }
        }

        // The death of the local player counts for the enemy side; any other death counts for
        // ours.
        if (defunct.actorType == ActorType.AT_LOCAL_PLAYER)
        {
            m_EnemyKillNumber++;
            m_LabelEnemyScore.text = m_EnemyKillNumber.ToString();
        }
        else
        {
            m_KillNumber++;
            m_LabelMyScore.text = m_KillNumber.ToString();
        }

        if (m_KillDetail.ContainsKey(killerActor) == true)
        {
            // Kept at 7 or below so the index into m_AchieveStr stays in range.
            if (m_KillDetail[killerActor].TotalKills < 7)
            {
                m_KillDetail[killerActor].TotalKills++;
            }
            m_KillDetail[killerActor].CountDown = 6;
            m_KillDetail[killerActor].StraightKills++;

            // 程序写死
            if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
            {
                // 连杀广播
                if (m_KillDetail[killerActor].StraightKills > 1)
                {
                    m_GodLikeIcon.SetSpriteName(killerActor.CardAttr.CreatureDisplayDesc.headIcon);
                    if (killerActor.actorType == ActorType.AT_LOCAL_PLAYER)
                    {
                        m_GodLikeBG.spriteName = "cir2";
                    }
                    else
                    {
                        m_GodLikeBG.spriteName = "cir6";
                    }
                    // A streak of 12 reads index min(12, 10) = 10.
                    m_SpriteTip.spriteName = m_NumberStr[Mathf.Min(m_KillDetail[killerActor].StraightKills, m_NumberStr.Length - 1)];

                    // 如果建塔的提示存在，就把它隐藏
                    if (m_LabelKillTowerTips.gameObject.activeInHierarchy)
                    {
                        m_LabelKillTowerTips.gameObject.SetActive(false);
                    }

                    m_GodLike.SetActive(true);
                    CancelInvoke("HideGodLike");
                    Invoke("HideGodLike", 2);
                }
                // 击杀数广播
                else if (m_KillDetail[killerActor].TotalKills > 2)
                {
                    m_GodLikeIcon.SetSpriteName(killerActor.CardAttr.CreatureDisplayDesc.headIcon);
                    m_SpriteTip.spriteName = m_AchieveStr[m_KillDetail[killerActor].TotalKills];

                    // 如果建塔的提示存在，就把它隐藏
                    if (m_LabelKillTowerTips.gameObject.activeInHierarchy)
                    {
                        m_LabelKillTowerTips.gameObject.SetActive(false);
                    }

                    m_GodLike.SetActive(true);
                    CancelInvoke("HideGodLike");
                    Invoke("HideGodLike", 2);
                }
            }
        }

        // Dying zeroes the victim's TotalKills, so its achievement count starts again.
        if (m_KillDetail.ContainsKey(defunct))
        {
            m_KillDetail[defunct].TotalKills = 0;
        }

        if (g_AllHeroScore.ContainsKey(killerActor))
        {
            g_AllHeroScore[killerActor].Kill++;
        }

        if (g_AllHeroScore.ContainsKey(defunct))
        {
            g_AllHeroScore[defunct].Dead++;
        }
        m_Grid.Reposition();

        //确定胜负
        int nKelCount = CsvMgr.GetGlobalConfig().victory_3V3 - 1;

        //如果是1V1, 则使用1V1的获胜击杀数
        if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO ||
            CoreEntry.gCurrentMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.MO)
        {
            // Example: victory_1V1 = 5 gives nKelCount 4, so the fifth kill wins.
            nKelCount = CsvMgr.GetGlobalConfig().victory_1V1 - 1;
        }

        if (m_KillNumber > nKelCount)
        {
            FrameManager.FM.HideAllUI();
            m_Win = true;
            EventToUI.SetArg(UIEventArg.Arg1, m_KillNumber);
            EventToUI.SetArg(UIEventArg.Arg2, m_EnemyKillNumber);
            EventToUI.SendEvent("GONGCHENG_KILL_FINISH");
            CoreEntry.GameStart = false;
            // Waits 3 seconds so the kill-finish UI shows before the target is destroyed.
            Invoke("DelayKillTower", 3);

        }
        else if (m_EnemyKillNumber > nKelCount)
        {
            FrameManager.FM.HideAllUI();
            m_Win = false;
            EventToUI.SetArg(UIEventArg.Arg1, m_KillNumber);
            EventToUI.SetArg(UIEventArg.Arg2, m_EnemyKillNumber);
            EventToUI.SendEvent("GONGCHENG_KILL_FINISH");
            CoreEntry.GameStart = false;
            Invoke("DelayKillTower", 3);
        }
    }

    //杀死基地
    void DelayKillTower()
    {
        // Destroys the target chosen by the result: taskParamete1 of the map's main task on a win,
        // taskParamete2 on a loss. Then it raises GE_MSG_KILLTOWER_SIMULATED_LOCALLY with 1 for a
        // win and 0 for a loss.
        FrameManager.FM.HideUIByName("Battlefield/GongChengKillFinish");
        task task_ = CsvLoader.GetRecordtask(CoreEntry.gCurrentMapDesc.mainTaskId);
        int nEnemyID = task_.taskParamete1;
        if (!m_Win) //输了
        {
            nEnemyID = task_.taskParamete2;
        }

        GameObject enemyObject = CoreEntry.gGameMgr.GetActorObjectByResID(nEnemyID);
        if (enemyObject != null)
        {
            ActorBase enemyActor = enemyObject.GetComponent<ActorBase>();
            if (enemyActor != null)
            {
                BehitParam behit = new BehitParam();
                behit.damgageInfo = new DamageParam();
                // Damage of maxHp + 1 is more than the actor can hold. Health recovery is reset
                // first, and the actor is both attacker and target.
                behit.hp = enemyActor.maxHp + 1;
                behit.damgageInfo.attackActorBase = enemyActor;
                behit.damgageInfo.behitActorBase = enemyActor;

                enemyActor.ResetRecoverHealth();
                enemyActor.OnDamage(enemyActor.maxHp + 1, 0, false, behit);

                //消息
                EventParameter param = new EventParameter();
                param.objParameter = enemyActor;
                param.goParameter = enemyActor.gameObject;
                param.intParameter = (m_Win ? 1 : 0);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_KILLTOWER_SIMULATED_LOCALLY, param);
            }
        }
    }

    int nCurCalTime = 0;
    const int PERMINUTESECONDS = 60;
    public int GameTime
    {
        get { return nCurCalTime; }
    }

    void GE_MSG_KILLINFO_RESET_TIME(GameEvent ge, EventParameter paramter) 
    {
        ResetCalTime();
    }

    public void ResetCalTime()
    {
        nCurCalTime = 0;
    }

    /// <summary>
    /// Adds one second, shows the count plus one as mm:ss, and reschedules itself after 1 second.
    /// Example: nCurCalTime 59 becomes 60, then 61 is shown as "01:01".
    /// </summary>
    public void CalculateTime()
    {
        nCurCalTime++;
        int nTime = nCurCalTime;
        nTime++;
        int nSeconds = nTime % PERMINUTESECONDS;
        int nMin = nTime / PERMINUTESECONDS;
        string strMin = string.Format("{0:d2}", nMin);
        string strSeconds = string.Format("{0:d2}", nSeconds);
        string strTimeFormat = strMin + ":" + strSeconds;
        m_LabelTime.text = strTimeFormat;
        Invoke("CalculateTime", 1);
    }

    void HideGodLike()
    {
        m_GodLike.SetActive(false);
    }

    float m_ReviveTime;

    /// <summary>
    /// Shows the main player's revive countdown whenever it is positive. The label is hidden when
    /// the player has no PlayerHeath component.
    /// </summary>
    void Update()
    {
        if (CoreEntry.gTeamMgr.MainPlayer == null)
        {
            return;
        }

        PlayerHeath tmpPlayerHealth = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerHeath>();
        if (tmpPlayerHealth == null)
        {
            m_LabelMainHeroReviveTime.gameObject.SetActive(false);
            return;
        }

        m_ReviveTime = tmpPlayerHealth.getReviveTime();
        if (m_ReviveTime > 0)
        {
            m_LabelMainHeroReviveTime.gameObject.SetActive(true);
            // Shows the whole seconds plus one, so 2.3 seconds left is shown as "3".
            m_LabelMainHeroReviveTime.text = ((int)m_ReviveTime + 1).ToString();
        }
        else
        {
            m_LabelMainHeroReviveTime.gameObject.SetActive(false);
        }
    }
}
