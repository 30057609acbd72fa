/*
 * Keeps one manager per online game mode in a fixed order: two existing singletons followed by
 * four new instances. Lookups by PVP type or function system return the first matching entry in
 * that order. AllDo and DoUntilTrue run a callback over every non-null entry.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{

    public class OnlineGameMgrHub
    {
        private List<OnlineGameMgr> onlineGameMgrList = new List<OnlineGameMgr>();

        public OnlineGameMgrHub()
        {
            // Instance values are read once, here; a null at this point stays in the list and is
            // skipped by every loop.
            OnlineGameMgrList.Add(KofMgr.Instance);
            OnlineGameMgrList.Add(TeamBossMgr.Instance);
            OnlineGameMgrList.Add(new PlayGroundMgr());
            OnlineGameMgrList.Add(new Moba1v1Mgr());
            OnlineGameMgrList.Add(new Moba3v3Mgr());
            OnlineGameMgrList.Add(new Kof3v3Mgr());
        }

        protected List<OnlineGameMgr> OnlineGameMgrList
        {
            get { return onlineGameMgrList; }
        }

        public int Count
        {
            get { return OnlineGameMgrList.Count; }
        }

        /// <summary>
        /// An index at or past Count gives null, but a negative index reaches the list indexer and
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public OnlineGameMgr this[int index]
        {
            get
            {
                if (index < Count)
                {
                    return OnlineGameMgrList[index];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first entry whose GameType matches, or null if none does.
        /// </summary>
        public OnlineGameMgr GetByGameType(PVP_TYPE gameType)
        {
            for (int i = 0; i < Count; i++)
            {
                OnlineGameMgr onlineGameMgr = OnlineGameMgrList[i];
                if (onlineGameMgr != null && onlineGameMgr.GameType == gameType)
                {
                    return onlineGameMgr;
                }
            }
            return null;
        }


        /// <summary>
        /// Compares after casting FunctionSystem to sbyte; the first match wins and null means no
        /// match.
        /// </summary>
        public OnlineGameMgr GetByFunctionSystem(sbyte functionSystem)
        {
            for (int i = 0; i < Count; i++)
            {
                OnlineGameMgr onlineGameMgr = OnlineGameMgrList[i];
                if (onlineGameMgr != null && (sbyte)onlineGameMgr.FunctionSystem == functionSystem)
                {
                    return onlineGameMgr;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same test as GetByFunctionSystem, answering only whether a match exists.
        /// </summary>
        public bool IsOnlineGame(sbyte functionSystem)
        {
            for (int i = 0; i < Count; i++)
            {
                OnlineGameMgr onlineGameMgr = OnlineGameMgrList[i];
                if (onlineGameMgr != null && (sbyte)onlineGameMgr.FunctionSystem == functionSystem)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A null act runs nothing.
        /// </summary>
        public void AllDo(Action<OnlineGameMgr> act)
        {
            for (int i = 0; i < Count; i++)
            {
                OnlineGameMgr onlineGameMgr = OnlineGameMgrList[i];
                if (onlineGameMgr != null&&act != null)
                {
                    act(onlineGameMgr);
                }
            }
        }

        /// <summary>
        /// Stops at the first manager for which act returns true, so later managers aren't visited.
        /// </summary>
        public void DoUntilTrue(Func<OnlineGameMgr, bool> act)
        {
            for (int i = 0; i < Count; i++)
            {
                OnlineGameMgr onlineGameMgr = OnlineGameMgrList[i];
                if (onlineGameMgr != null && act != null && act(onlineGameMgr) == true)
                {
                    break;
                }
            }
        }
    }

}
