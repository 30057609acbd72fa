/*
 * Runs the intro shown before a PvP-style fight, then hands control to the fight UI and the AI.
 * StaticEventRegister hooks two UI events and the end of map loading to static handlers.
 * EU_FIGHT_GO shows the frame and calls TweenStart, which fills both team panels and starts a
 * chain of Invoke-timed steps: Go, SubPanel0GoFinish, SubPanel1GoFinish, PanelLeave,
 * PanelLeaveFinish, CameraMoveEnd, EffectFinish, AIStart. m_MyPower, m_EnemyPower and
 * m_AroundCamera carry state from earlier steps to later ones.
 */
using UnityEngine;
using RENNOTIA;

namespace RENNOTIA
{
	public class ChallengeStart : MonoBehaviour 
	{
		public delegate bool	gc_MoveToPos(Vector3 pos, bool bChangeState = true);
		gc_MoveToPos			m_MoveCallback;

		public UILabel m_LabelName0;
		public UILabel m_LabelName1;
		public UILabel m_LabelPower0;
		public UILabel m_LabelPower1;
		/// <summary>
		/// Init indexes both arrays with the same counter up to m_CardTeam0.Length, so m_CardTeam1
		/// must be at least as long, and the own team may not have more members than m_CardTeam0
		/// has slots.
		/// </summary>
		public ArenaTeamItem[] m_CardTeam0;
		public ArenaTeamItem[] m_CardTeam1;
		
		public GameObject m_Panel0;
    	public GameObject m_Panel1;
        public GameObject m_SubPanel0;
        public GameObject m_SubPanel1;
		public UILabel m_LabelCountDown;
		
		public GameObject m_ZhanEffect;

		int m_iCountDown = 3;
		/// <summary>
		/// Sum of the own cards' PowerCount, set in Init and read in EffectFinish.
		/// </summary>
		int m_MyPower;
		/// <summary>
		/// Opponent power taken from player or robot data in Init, not summed from cards.
		/// </summary>
		int m_EnemyPower;
		/// <summary>
		/// Created in Go for four PvP types, started in PanelLeaveFinish and destroyed in
		/// EffectFinish; when it is null the camera step is skipped.
		/// </summary>
		JJCAroundCamera m_AroundCamera;

		public void SetCallbackMoveFun(gc_MoveToPos func)
		{
			m_MoveCallback = func;
		}
		
        /// <summary>
        /// Must run before EU_FIGHT_GO, EU_FIGHT_INIT or the loading-end event is raised; otherwise
        /// the intro never starts.
        /// </summary>
        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_FIGHT_INIT", OnStaticEvent);
            EventToUI.RegisterEvent("EU_FIGHT_GO", OnStaticEvent);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, OnFuBenLoadingEnd);
        }

        /// <summary>
        /// Only arena, duobao, yuanzheng and guild war maps start the intro automatically once loading ends;
        /// other modes must send EU_FIGHT_GO themselves.
        /// </summary>
        private static void OnFuBenLoadingEnd(GameEvent ge, EventParameter paramter)
        {
            // The GF enum value is cast to ushort so it can be compared with functionSystem like
            // the other constants.
            if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_ARENA
                || CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_DUOBAO
                || CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_YUANZHENG
                || CoreEntry.gCurrentMapDesc.functionSystem == (ushort)Configs.MapDesc.FunctionSystemEnum.GF)
            {
                EventToUI.SendEvent("EU_FIGHT_GO");
            }
        }
		
		
		/// <summary>
		/// EU_FIGHT_GO shows the ChallengeStart frame (loading it the first time); EU_FIGHT_INIT does
		/// nothing if the frame is not currently known to FrameManager.
		/// </summary>
		public static void OnStaticEvent()
		{		
			// Both events share this handler, so it branches on the current event name held in
			// EventToUI.sEvent.
			if(EventToUI.sEvent.CompareTo("EU_FIGHT_GO")==0)
			{
				GameObject gObj = null;
				// The frame is shown before the query, so the query can find it and the sequence
				// starts from TweenStart.
				FrameManager.FM.ShowUIByName("ChallengeStart");
				if(FrameManager.FM.QueryFrameWithName("ChallengeStart",out gObj))
				{
					ChallengeStart gSc =  gObj.GetComponent<ChallengeStart>();
					gSc.TweenStart();
				}
			}
			
			if(EventToUI.sEvent.CompareTo("EU_FIGHT_INIT")==0)
			{
				GameObject gObj = null;
				// A refresh only: panels are refilled, but the frame is not shown and no timed
				// step is queued.
				if(FrameManager.FM.QueryFrameWithName("ChallengeStart",out gObj))
				{
					ChallengeStart gSc =  gObj.GetComponent<ChallengeStart>();
					gSc.Init();
				}
			}
		}
		
		/// <summary>
		/// On-screen rest positions for the two main panels, with each sub panel parked 2000 units
		/// off its side; these match the values Init restores and the from values of the slide
		/// tweens.
		/// </summary>
		void Start () 
		{
			m_Panel0.transform.localPosition = new Vector3(0, 159, 0);
			m_Panel1.transform.localPosition = new Vector3(0, -159, 0);
			
			m_SubPanel0.transform.localPosition = new Vector3(-2000, -41, 0);
			m_SubPanel1.transform.localPosition = new Vector3(2000, 32, 0);
		}
		
		public void TweenStart()
		{
			Init();
			
			// Filling happens at once, and the slide-in begins one second later.
			Invoke("Go", 1.0f);
		}

		public void Init()
		{
            // Auto fight stays off during the intro; AIStart sets it again at the end.
            CoreEntry.gGameMgr.AutoFight = false;
			m_ZhanEffect.SetActive(false);
			
            m_LabelCountDown.gameObject.SetActive(false);
			
			//位置初始化
	        m_Panel0.transform.localPosition = new Vector3(0, 159, 0);
	        m_Panel1.transform.localPosition = new Vector3(0, -159, 0);
	        m_SubPanel0.transform.localPosition = new Vector3(-2000, -41, 0);
	        m_SubPanel1.transform.localPosition = new Vector3(2000, 32, 0);
	
	        // Every slot is hidden first, so a slot filled for an earlier, larger team does not
	        // stay visible.
	        for (int i = 0; i < m_CardTeam0.Length; i++)
	        {
		        m_CardTeam0[i].gameObject.SetActive(false);
		        m_CardTeam1[i].gameObject.SetActive(false);
	        }
	
	
	        int TotalPower = 0;
			
			//我方信息
	        for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
	        {
		        BaseAttr pCardAttr = CoreEntry.gTeamMgr.playerList[i].GetComponent<ActorBase>().CardAttr;
		
		        m_CardTeam0[i].gameObject.SetActive(true);
		        ItemCommonFunc.SetIconBySplitName(ref m_CardTeam0[i].m_SpriteIcon, pCardAttr.CreatureDisplayDesc.headIcon);
		        m_CardTeam0[i].m_SpriteQuality.spriteName = pCardAttr.StarLevelView;
		        // The awakening label is shown only from star level 8 upward, but its text is
		        // written in all cases.
		        m_CardTeam0[i].m_JuexingLevel.gameObject.SetActive(pCardAttr.StarLevel >= 8);
		        m_CardTeam0[i].m_JuexingLevel.text = pCardAttr.WakeupLevel.ToString();
		
                // For example, three cards with 1000, 1200 and 800 give 3000.
                TotalPower += pCardAttr.PowerCount;
	        }			
	        m_LabelPower0.text = TotalPower.ToString();
	
	        m_LabelName0.text = MainRole.Instance.name;
	        m_MyPower = TotalPower;
	
			
			//敌方信息
	        if(PvpPlayerDataSource.Instance.IsRealPlayer)
	        {
		        // For a real player, attackpower is used. In arena, a positive arena-team power
		        // replaces it: attackpower 5000 with team power 4200 shows 4200, and with team
		        // power 0 shows 5000. For a robot, its score is used.
		        TotalPower = (int)PvpPlayerDataSource.Instance.ViewActorData.attackpower;
		
		        if(CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA 
			        && PvpPlayerDataSource.Instance.ViewActorData.teams[(int)TEAM_TYPE.CHASION_ARENABATTLE_TEAM].power > 0)
		        {
			        TotalPower = PvpPlayerDataSource.Instance.ViewActorData.teams[(int)TEAM_TYPE.CHASION_ARENABATTLE_TEAM].power;
		        }
	        }
	        else
	        {
		        TotalPower = PvpPlayerDataSource.Instance.RobotPlayerDesc.score;
	        }

	        for (int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
	        {
				// At most three opponent cards (indices 0 to 2) are displayed, whatever the team
				// size.
				if (i > 2)
					break;

		        BaseAttr pCardAttr = CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<ActorBase>().CardAttr;
                
                m_CardTeam1[i].gameObject.SetActive(true);
		        ItemCommonFunc.SetIconBySplitName(ref m_CardTeam1[i].m_SpriteIcon, pCardAttr.CreatureDisplayDesc.headIcon);
		        m_CardTeam1[i].m_SpriteQuality.spriteName = pCardAttr.StarLevelView;
		        m_CardTeam1[i].m_JuexingLevel.gameObject.SetActive(pCardAttr.StarLevel >= 8);
		        m_CardTeam1[i].m_JuexingLevel.text = pCardAttr.WakeupLevel.ToString();
	        }
	        m_LabelPower1.text = TotalPower.ToString();
	        m_LabelName1.text = CoreEntry.gChallengeTeamMgr.m_ChallengeActorName;
	        m_EnemyPower = TotalPower;
		}
		
		public void Go()
		{
			// Drops any Go still pending, so two TweenStart calls within a second run the slide-in
			// only once.
			CancelInvoke("Go");
			
			//SubPanel0滑入
			TweenPosition pos = m_SubPanel0.GetComponent<TweenPosition>();
			// Old finish callbacks are removed; the next step is timed by Invoke with the same 0.3
			// s delay instead.
			pos.onFinished.Clear();
			pos.duration = 0.3f;
			pos.from = new Vector3(-2000, -41, 0);
			pos.to = new Vector3(-180, -41, 0);
			// Rewinds to from, so the slide replays even if this tween has played before.
			pos.ResetToBeginning();
			pos.PlayForward();
			
			Invoke("SubPanel0GoFinish", 0.3f);
						
			// The orbiting camera is loaded only for these four PvP types.
			if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA ||
				CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE ||
				CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE ||
				CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
			{
				//镜头摇
				GameObject aroundCamera = CoreEntry.gResLoader.Load("Prefab/JJCAroundCamera", 0, string.Empty, true) as GameObject;
				if(aroundCamera != null)
				{
					GameObject go = GameObject.Instantiate(aroundCamera) as GameObject;
					
					if(go != null)
					{
						m_AroundCamera = go.GetComponent<JJCAroundCamera>();
					}				
				}
			}
			
			//隐藏头顶血条
			EventToUI.SetArg(UIEventArg.Arg1, false);
			// The argument is set before the event is sent, because the handler reads it; false
			// here hides the bars and EffectFinish later sends true.
			EventToUI.SendEvent("EU_SHOW_ALL_TOP_BLOOD");
		}
		
		void SubPanel0GoFinish()
		{
			CancelInvoke("SubPanel0GoFinish");
			
			//SubPanel1滑入
			TweenPosition pos = m_SubPanel1.GetComponent<TweenPosition>();
			pos.onFinished.Clear();
			pos.duration = 0.3f;
			pos.from = new Vector3(2000, 32, 0);
			pos.to = new Vector3(176, 32, 0);
			pos.ResetToBeginning();
			pos.PlayForward();
			
			// The delay equals the tween duration, so the next step follows as soon as SubPanel1
			// lands.
			Invoke("SubPanel1GoFinish", 0.3f);
		}
		
		void SubPanel1GoFinish()
		{
			CancelInvoke("SubPanel1GoFinish");
			
			// Both panels stay on screen for two seconds before sliding away.
			Invoke("PanelLeave", 2.0f);
		}
		
		void PanelLeave()
		{
			CancelInvoke("PanelLeave");
			
			//Panel0滑出
			TweenPosition pos = m_Panel0.GetComponent<TweenPosition>();
			pos.onFinished.Clear();
			pos.duration = 0.3f;
			// Panel0 leaves upward and Panel1 downward, 2000 units from their rest positions, both
			// over 0.3 s.
			pos.from = new Vector3(0, 159, 0);
			pos.to = new Vector3(0, 2000, 0);
			pos.ResetToBeginning();
			pos.PlayForward();
			
			//Panel1滑出
			pos = m_Panel1.GetComponent<TweenPosition>();
			pos.duration = 0.3f;
			pos.from = new Vector3(0, -159, 0);
			pos.to = new Vector3(0, -2000, 0);
			pos.ResetToBeginning();
			pos.PlayForward();

			// Called once both 0.3 s slides have had time to end.
			Invoke("PanelLeaveFinish", 0.3f);
		}

		void PanelLeaveFinish()
		{			
			// Either the camera orbit calls CameraMoveEnd when it finishes, or CameraMoveEnd runs
			// at once.
			if(m_AroundCamera != null)
			{
				m_AroundCamera.StartMove(CameraMoveEnd);
			}
			else
			{
				CameraMoveEnd();
			}
						
			CancelInvoke("PanelLeaveFinish");
		}
		
		void CameraMoveEnd()
		{
			//战字光效
			m_ZhanEffect.SetActive(true);
			
			// The teams start walking at once, while the UI switch and AI start wait four seconds,
			// so the walk plays during the effect.
			Invoke("EffectFinish", 4);
			
			//镜头移动结束之后，主角才能向目标位置靠近
			GotoFightPoint();
		}

		/// <summary>
		/// Destroys the orbit camera, shows the head bars again, opens the fight UI, sets which
		/// widgets are visible for the mode, hides this frame, starts the AI and resets the fight
		/// timer.
		/// </summary>
		void EffectFinish()
		{		
			//销毁循环镜头
			if(m_AroundCamera != null)
			{
				GameObject.Destroy(m_AroundCamera.gameObject);
			}
			
			//显示所有头顶血条
			EventToUI.SetArg(UIEventArg.Arg1, true);
			EventToUI.SendEvent("EU_SHOW_ALL_TOP_BLOOD");
			
			//显示FightUI
			FrameManager.FM.ShowUIByName("PanelFightUI/PanelFightUI");

			//切换UI显示
            if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_DUOBAO
                || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
			{
				// The duobao layout is chosen by map type or by PvP type. It shows the skill,
				// pause, auto-fight and mission-map widgets and the joystick, and it hides the PvP
				// blood bars, summon button and kill info.
				GameObject blood = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PvpPlayerBloodMgr");
				if (blood != null)
					blood.SetActive( false );

				GameObject skill = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "SkillUI");
				if (skill != null)
					skill.SetActive( true );

				GameObject pause = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PauseBar");
				if (pause != null)
					pause.SetActive( true );

				GameObject agent = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container AutoBtn");
				if (agent != null)
					agent.SetActive( true );

				GameObject missionMap = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container map mission");
				if (missionMap != null)
					missionMap.SetActive( true );

				GameObject summonMan = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "ButtonSummon");
				if (summonMan != null)
					summonMan.SetActive( false );

				GameObject kill = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "KillInfo");
				if (kill != null)
					kill.SetActive( false );
				
				FrameManager.FM.ShowUIByName("PanelFightUI/JoystickBtn");
				// The joystick frame is shown first, so the search can find its component before
				// it is set up.
				JoystickImpl ji = GameObject.FindObjectOfType<JoystickImpl>();
				if( ji != null )
					ji.InitByCall();
				TaskMgr.Instance.ShowTaskText();

                // The pass button appears only when own power is more than 1.1 times the enemy's:
                // with enemy 10000, own 12000 shows it and own 10500 does not.
                if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_DUOBAO
                    && m_MyPower > m_EnemyPower * 1.1f)
                {
					GameObject go = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "ButtonPassDuoBao");
                    if (go != null)
                        go.SetActive( true);
                }
			}
			//切换UI显示
            else if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_ARENA
                || CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_YUANZHENG)
			{
				// Arena and yuanzheng use the reverse layout: PvP blood bars on, every player
				// control off.
				GameObject blood = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PvpPlayerBloodMgr");
				if (blood != null)
					blood.SetActive( true);

				GameObject skill = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "SkillUI");
				if (skill != null)
					skill.SetActive( false );

				GameObject pause = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PauseBar");
				if (pause != null)
                    pause.SetActive(false );

				GameObject agent = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container AutoBtn");
				if (agent != null)
					agent.SetActive( false );

				GameObject missionMap = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container map mission");
				if (missionMap != null)
					missionMap.SetActive(false );

				GameObject summonMan = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "ButtonSummon");
				if (summonMan != null)
					summonMan.SetActive( false );

				GameObject kill = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "KillInfo");
				if (kill != null)
                    kill.SetActive(false );
				
                // Sends both powers computed in Init to listeners of the two power events.
                EventParameter para = new EventParameter();
                para.intParameter = m_MyPower;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_TEAM_POWER, para);

                para = new EventParameter();
                para.intParameter = m_EnemyPower;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_CHALLENGE_TEAM_POWER, para);
			}

			//隐藏ChallengeStart
			FrameManager.FM.HideUIByName("ChallengeStart");
			
			// The fight UI must already be set up here, because the AI and the timer start now.
			AIStart();
			
			//计算时间
			TaskMgr.Instance.CurCalTime = 0;
			TaskMgr.Instance.ResetTimeText();
			TaskMgr.Instance.StartCalculateTime(-1);
		}

		
		/// <summary>
		/// Sets the fight flags, picks the auto-fight mode from the map type, and turns on AI for
		/// the own team and the PvP agent for each opponent.
		/// </summary>
		void AIStart()
		{
			//主角AI开始
			PvpPlayerDataSource.Instance.FightStart = true;
            CoreEntry.GameStart = true;

			//挑战开始自动战斗，切换时恢复
            if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_ARENA
                || CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_YUANZHENG)
            {
				// Arena and yuanzheng always fight automatically.
				CoreEntry.gGameMgr.AutoFight = true;
            }
            //斗宝，破阵不用自动战斗
            else if (CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_DUOBAO
                || CoreEntry.gCurrentMapDesc.functionSystem == FUNCTION_SYSTEM.FUNCTION_SYSTEM_BREAK_ARRAY)
            {
				CoreEntry.gGameMgr.AutoFight = false;
            }
            else
            {
                // Other modes restore RecordAutoFight; the false set in Init did not change it.
                CoreEntry.gGameMgr.AutoFight = CoreEntry.gGameMgr.RecordAutoFight;
            }
			
	        CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().m_bUseAI = true;
	
			//挑战方AI开始
			for(int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
	        {				
				// Re-enables the PvP agent that GotoFightPoint turned off while opponents walked
				// in.
				CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<PlayerPvpAgent>().enabled = true;
	        }
	        
			//其他队友AI开始
	        for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
	        {
		        CoreEntry.gTeamMgr.playerList[i].GetComponent<PlayerObject>().m_bUseAI = true;
	        }
		}
		
		/// <summary>
		/// Needs at least one member in each team. With pos1 at (0,0,0) and pos2 at (10,0,0), pos3
		/// comes to (5,0,0), the midpoint.
		/// </summary>
		private void InitCameraPos()
		{
			Vector3 pos1 = CoreEntry.gTeamMgr.playerList[0].transform.position;
			Vector3 pos2 = CoreEntry.gChallengeTeamMgr.playerList[0].transform.position;

			Vector3 dir = pos2 - pos1;
			dir.Normalize();
			float dis = Vector3.Distance(pos1, pos2); 
			
			Vector3 pos3 = pos1 + dis * 0.5f * dir;
		}
		
		void GotoFightPoint()
		{
			// With no opponents, nobody moves.
			if (CoreEntry.gChallengeTeamMgr.playerList.Count < 1)
				return;
			
			GameObject gMainPlayer = CoreEntry.gTeamMgr.MainPlayer;
			PlayerObject mainPlayerObj = gMainPlayer.GetComponent<PlayerObject>();
			
        	Vector3 src = gMainPlayer.transform.position;
 			Vector3 dst = CoreEntry.gChallengeTeamMgr.playerList[0].transform.position;

			// Both directions are taken from the main player and the first opponent, and every
			// member steps 3.5 units. Main player at (0,0,0) and opponent at (10,0,0): an ally at
			// (0,0,2) goes to (3.5,0,2) and the opponent to (6.5,0,0), closing the gap by 7.
			Vector3 dir = dst - src;
			dir.Normalize();
			Vector3 pos;

			for(int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
			{
				pos = CoreEntry.gTeamMgr.playerList[i].transform.position + dir * 3.5f;
				CoreEntry.gTeamMgr.playerList[i].GetComponent<PlayerObject>().MoveToPos(pos);
			}

			Vector3 dir2 = src - dst;
			dir2.Normalize();

			for (int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
			{
				pos = CoreEntry.gChallengeTeamMgr.playerList[i].transform.position + dir2 * 3.5f;
				CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<PlayerObject>().MoveToPos(pos);

				// Both agents are turned off so opponents only walk; AIStart turns PlayerPvpAgent
				// back on, and PlayerAgent stays off.
				CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<PlayerAgent>().enabled = false;
				CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<PlayerPvpAgent>().enabled = false;
			}
		}
		
		/// <summary>
		/// Hides the frame; when the opposing team is empty, it reports an outcome at once through
		/// the channel that matches the PvP type.
		/// </summary>
		private void HideChallengeStart()
		{
			CancelInvoke("HideChallengeStart");
			
			FrameManager.FM.HideUIByName("ChallengeStart");
			
			//没有挑战对象
			if (CoreEntry.gChallengeTeamMgr.playerList.Count < 1)
			{
				if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
				{
                    NetLogicGame.Instance.sendSkyLadderFinish(1);
				}
				else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR) 
				{
					CorpsBattleMgr.Instance.CalculateResult(0);
				}
				else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
				{
					int playerId = 0;
					// The opponent id comes from the actor data for a real player and from the
					// robot description otherwise.
					if(PvpPlayerDataSource.Instance.IsRealPlayer)
					{
						playerId = GirlMgr.Instance.ViewActorData.actorid;
					}
					else
					{
						playerId = GirlMgr.Instance.RobotPlayerDesc.robotId;
					}
					
                    NetLogicGame.Instance.sendChallengeGirlFinish(0, playerId, GirlMgr.Instance.FuckType, GirlMgr.Instance.LastFuckGirlId);
				}
				else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE)
				{
                    // Compete mode sends no request here; it raises a local result event marked as
                    // a failure.
                    MsgData_sCompeteResult resul = new MsgData_sCompeteResult();
                    resul.result = (sbyte)CHALLENGE_RESULT.CHALLENGE_FAIL;
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_COMPETE_RESULT, new EventParameter(resul));
				}
                else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
				{
                    NetLogicGame.Instance.sendReqDuoBaoFinish(1);
				}
                else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
                {
                    YuanZhengMgr.Instance.CalculateResult(true);
                }
			}
		}
	}
}
