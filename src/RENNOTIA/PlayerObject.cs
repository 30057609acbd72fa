using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The body of a hero: a local player whose attributes are those of the team's card for its
    /// creature. Its PlayerAgent plays it while m_bUseAI is set (auto fight, or a hero that is
    /// not the main one); m_bAutoMove lets it walk on its own to its targets.
    /// </summary>
    public class PlayerObject : IActorObject
    {
        public bool m_bUseAI = true;
        public bool m_bAutoMove = false;
        /// <summary>Set while the hero is led to a place (MoveToUIMgr).</summary>
        public bool NavGate = false;
        /// <summary>The hero's place in the team as it was loaded.</summary>
        public int LoadIndex;
        /// <summary>The slot of the hero's blood bar in the fight screen.</summary>
        public int UIIndex = -1;

        private bool m_bMainPlayer;

        public PlayerAgent PlayerAgent
        {
            get { return GetComponent<PlayerAgent>(); }
        }

        public bool IsMainPlayer
        {
            get { return m_bMainPlayer; }
        }

        /// <summary>The role's own hero; a challenged team's (spawned as an NPC) a PVP player.</summary>
        public override ActorType GetActorType(bool isNpc)
        {
            return isNpc ? ActorType.AT_PVP_PLAYER : ActorType.AT_LOCAL_PLAYER;
        }

        /// <summary>
        /// A hero of a challenged team (ChallengeTeamManager spawns them as NPCs) takes its card's attributes in that
        /// team (its ChallengeHero of the creature), not the role's card of the same creature, and is played by its PVP tree;
        /// so does the league's other side (LeagueHeroes), and a league replay's side 1 takes its card's attributes.
        /// </summary>
        public override void Init(int resID, int entityID, string strEnterAction = "", bool isNpc = false)
        {
            System.Collections.Generic.List<ChallengeHero> heroes = LeagueHeroes(isNpc);
            if (heroes == null && isNpc && CoreEntry.gChallengeTeamMgr != null)
            {
                heroes = CoreEntry.gChallengeTeamMgr.m_HeroesList;
            }
            ChallengeHero hero = heroes != null ? heroes.Find(h => h.m_iCreatureID == resID) : null;
            if (hero != null)
            {
                CardAttr = hero.m_Attr;
            }
            base.Init(resID, entityID, strEnterAction, isNpc);
            if (hero != null && isNpc)
            {
                // The other side (as the moba's enemies): the heroes of each side fight those of the other.
                actorBase.TeamType = 3;
                InitPlayerPVPAgent();
            }
        }

        /// <summary>
        /// The league's heroes of a side: the other side's lineup in its fight (LeagueGameMgr, spawned as NPCs), a replay's
        /// side 2 (spawned as NPCs) or side 1 (LeagueReplayGameMgr); null on other maps. Their cards' ResID is what the fight's
        /// result and a replay name.
        /// </summary>
        private static System.Collections.Generic.List<ChallengeHero> LeagueHeroes(bool isNpc)
        {
            StandaloneGameMgr mgr = CoreEntry.GetCurrentStandaloneMgr();
            LeagueReplayGameMgr replay = mgr as LeagueReplayGameMgr;
            if (replay != null)
            {
                return isNpc ? replay.HeroList2 : replay.HeroList1;
            }
            LeagueGameMgr fight = mgr as LeagueGameMgr;
            return fight != null && isNpc ? fight.m_OtherHeroList : null;
        }

        /// <summary>The team's card of the creature, else the creature's own attributes.</summary>
        protected override BaseAttr CreateAttr(int resID)
        {
            BaseAttr attr = CardMgr.Instance.getTeamCard(resID);
            return attr != null ? attr : base.CreateAttr(resID);
        }

        /// <summary>The main hero is the one the player controls: its AI runs only with auto fight.</summary>
        public void setMainPlayer(bool bMain)
        {
            m_bMainPlayer = bMain;
            if (!bMain)
            {
                m_bUseAI = true;
                m_bAutoMove = true;
            }
        }

        /// <summary>The skill buttons of the fight screen now cast the main hero's skills.</summary>
        public void RebindSkillButton()
        {
            if (actorBase == null || CardAttr == null)
            {
                return;
            }
            Object[] buttons = FindObjectsOfType(typeof(SkillButtonImpl));
            for (int i = 0; i < buttons.Length; i++)
            {
                ((SkillButtonImpl)buttons[i]).Bind(gameObject);
            }
        }

        /// <summary>A hero that follows the main one walks to its targets by itself.</summary>
        public void InitAutoMove()
        {
            m_bAutoMove = true;
            m_bUseAI = true;
            PlayerAutoMove autoMove = GetComponent<PlayerAutoMove>();
            if (autoMove != null)
            {
                autoMove.SetAgentEnable(true);
            }
        }

        /// <summary>Leads the main hero by hand (a touch on the joystick): the AI lets go until auto fight takes it again.</summary>
        public void CancleAutoSet()
        {
            m_bUseAI = false;
            m_bAutoMove = false;
            StopMove(true);
        }

        public void setAutoMove()
        {
            m_bAutoMove = true;
        }

        /// <summary>Back on its feet after a death: full hp, standing, its agent running again.</summary>
        public void DoRevive()
        {
            if (actorBase == null)
            {
                return;
            }
            actorBase.Revive();
            PlayerAgent agent = PlayerAgent;
            if (agent != null)
            {
                agent.enabled = true;
            }
        }

        /// <summary>The hero is played by its PVP tree (PlayerPvpAgent) instead of the level one.</summary>
        public void InitPlayerPVPAgent()
        {
            PlayerAgent agent = PlayerAgent;
            if (agent != null)
            {
                agent.enabled = false;
            }
            PlayerPvpAgent pvpAgent = GetComponent<PlayerPvpAgent>();
            if (pvpAgent == null)
            {
                pvpAgent = gameObject.AddComponent<PlayerPvpAgent>();
            }
            pvpAgent.enabled = true;
        }
    }
}
