/*
 * Fills the three head frames of the fight screen from a list of player objects, once at start and
 * again whenever the player-list UI event fires.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class playerBloodMgr : MonoBehaviour
    {

        /// <summary>
        /// All three entries must be filled in, since SetPlayerList touches each slot.
        /// </summary>
        public PlayerBloodFrameImpl[] m_PlayerBloodArray = new PlayerBloodFrameImpl[3];

        // Use this for initialization
        void Start()
        {
            if (RENNOTIA.CoreEntry.gGameMgr.CurMapDesc != null && RENNOTIA.CoreEntry.gGameMgr.CurMapDesc.functionSystem == (byte)Configs.GameConst.MapType.MT_GUILDWAR)
            {
                // On guild-war maps the list comes from the league replay manager's PlayerList1,
                // cast from the hub entry; elsewhere it is the team's player list.
                LeagueReplayGameMgr gameMgr = (LeagueReplayGameMgr)CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem((sbyte)Configs.GameConst.MapType.MT_GUILDWAR);
                SetPlayerList(gameMgr.PlayerList1);
            }
            else
            {
                SetPlayerList(CoreEntry.gTeamMgr.playerList);
            }
        }

        void OnEnable()
        {
            EventToUI.RegisterEvent("EU_Update_PlayerList", OnUpdataPlayerList);
        }

        void OnDisable()
        {
            EventToUI.UnRegisterEvent("EU_Update_PlayerList", OnUpdataPlayerList);
        }

        /// <summary>
        /// Frame i shows entry i, and slots past the end of the list or holding null are hidden;
        /// for example, a two-player list hides the third frame.
        /// </summary>
        public void SetPlayerList(List<GameObject> playerList)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < playerList.Count && playerList[i] != null)
                {
                    // The frame is activated before its Player is set.
                    m_PlayerBloodArray[i].gameObject.SetActive(true);
                    m_PlayerBloodArray[i].Player = playerList[i];
                }
                else
                {
                    m_PlayerBloodArray[i].gameObject.SetActive(false);
                }
            }
        }

        public void OnUpdataPlayerList()
        {
            List<GameObject> info = (List<GameObject>)EventToUI.GetArg(UIEventArg.Arg1);
            SetPlayerList(info);
        }
    }
}
