/*
 * StandaloneGameMgr gives GameMgr default answers: the COMMON function system, no PVP type, an
 * empty pre-entry panel name, monsters loaded, IsStart true, and empty hooks for network
 * listeners, custom player loading, main-character changes, monster wipe and server deaths that
 * subclasses override. StandaloneGameMgrHub builds one instance each of TreasureGameMgr,
 * LeagueGameMgr and LeagueReplayGameMgr and lets callers find one by its FunctionSystem value, run
 * an action on each, or stop at the first one an action accepts.
 */
using System;
using System.Collections.Generic;
using Configs;
using UnityEngine;


namespace RENNOTIA
{
    public class StandaloneGameMgr : GameMgr
    {
        public StandaloneGameMgr()
        {
        }

        public override MapDesc.FunctionSystemEnum FunctionSystem
        {
            get { return MapDesc.FunctionSystemEnum.COMMON; }
        }

        public override PVP_TYPE GameType
        {
            get { return PVP_TYPE.PVP_TYPE_NOPE; }
        }

        public override string PanelNameBeforeEnterGame
        {
            get { return string.Empty; }
        }

        public override bool IsNeedLoadMonster
        {
            get { return true; }
        }

        /// <summary>
        /// Registers nothing by default; the league managers override it to subscribe to their
        /// events.
        /// </summary>
        public virtual void RegisterNetMsg()
        {
        }

        protected override void StartGame()
        {

        }

        public override bool IsStart()
        {
            return true;
        }

        /// <summary>
        /// False means the default player loading is used; the replay manager returns true and
        /// supplies its own OnLoadPlayer.
        /// </summary>
        public virtual bool IsUsingCustomLoadPlayer()
        {
            return false;
        }

        /// <summary>
        /// Default returns null for the result and both out values.
        /// </summary>
        public virtual BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            obj = null;
            outActorBase = null;
            return null;
        }
        /// <summary>
        /// Stores mapId in MapId and returns the stored value.
        /// </summary>
        public virtual int RecordMapId(int mapId)
        {
            MapId = mapId;
            return MapId;
        }
        public virtual void OnChangeMainCharacter(ActorBase actorBase)
        {

        }

        public virtual void OnAllMonsterDeath()
        {
        }

        /// <summary>
        /// False by default; the replay manager returns true for every actor outside its kill list.
        /// </summary>
        public virtual bool IsUsingServerDeath(ActorBase actorBase)
        {
            return false;
        }
    }

    public class StandaloneGameMgrHub
    {
        /// <summary>
        /// Order is fixed by the constructor, and the lookups below return the first match in that
        /// order.
        /// </summary>
        private List<StandaloneGameMgr> gameMgrList = new List<StandaloneGameMgr>();
        public StandaloneGameMgrHub()
        {
            GameMgrList.Add(new TreasureGameMgr());
           GameMgrList.Add(new LeagueGameMgr());
            GameMgrList.Add(new LeagueReplayGameMgr());
        }

        protected List<StandaloneGameMgr> GameMgrList
        {
            get { return this.gameMgrList; }
        }

        public int Count
        {
            get { return this.gameMgrList.Count; }
        }

        public StandaloneGameMgr this[int index]
        {
            get
            {
                // An index at or above Count returns null; a negative index reaches the List
                // indexer, which throws ArgumentOutOfRangeException.
                if (index < this.Count)
                {
                    return this.gameMgrList[index];
                }
                return null;
            }
        }

        /// <summary>
        /// Matches by casting each manager's FunctionSystem to sbyte; passing the LG value returns
        /// the LeagueGameMgr instance, and no match returns null.
        /// </summary>
        public StandaloneGameMgr GetByFunctionSystem(sbyte functionSystem)
        {
            for (int i = 0; i < Count; i++)
            {
                StandaloneGameMgr mgr = this.GameMgrList[i];
                if (mgr == null)
                {
                    continue;
                }
                if ((sbyte)mgr.FunctionSystem == functionSystem)
                {
                    return mgr;
                }
            }
            return null;
        }

        /// <summary>
        /// Same match as GetByFunctionSystem, but reports only whether a manager exists.
        /// </summary>
        public bool IsStandaloneGame(sbyte functionSystem)
        {
            for (int i = 0; i < this.Count; i++)
            {
                StandaloneGameMgr gameMnr = this.GameMgrList[i];
                if (gameMnr == null)
                {
                    continue;
                }
                if ((sbyte)gameMnr.FunctionSystem == functionSystem)
                {
                    return true;
                }
            }
            return false;
        }

        public void AllDo(Action<StandaloneGameMgr> act)
        {
            for (int i = 0; i < Count; i++)
            {
                StandaloneGameMgr mgr = this.GameMgrList[i];
                if (mgr == null)
                {
                    continue;
                }

                // A null action runs nothing, yet the loop still visits each manager.
                if (act != null)
                {
                    act(mgr);
                }
            }
        }

        public void DoUntilTrue(Func<StandaloneGameMgr, bool> act)
        {
            for (int i = 0; i < Count; i++)
            {
                StandaloneGameMgr mgr = this.GameMgrList[i];
                if (mgr == null)
                {
                    continue;
                }

                // Stops after the first manager for which act returns true; a null act visits all
                // and calls none.
                if (act != null && act(mgr))
                {
                    break;
                }
            }
        }

    }
}
