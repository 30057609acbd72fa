// Stand-in for the game server: the data of each type of limited-time activity that the client asks for (cReqActivityDataCfg),
// and the login activity's days and gifts, answered from the server's schedule and the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The login activity's gifts this role took (bit index-1).</summary>
        public int loginActivityGifts;
    }

    public partial class Server
    {
        private const int LoginActivityType = 13;

        /// <summary>The login activity's gifts: index, days logged in, item, count.</summary>
        private static readonly int[][] LoginActivityGifts = { new[] { 1, 1, 301, 2 }, new[] { 2, 2, 1401, 1 }, new[] { 3, 3, 1401, 2 } };

        /// <summary>
        /// cReqActivityDataCfg (48,49): an activity type. Of the types the schedule holds, the login activity's gifts:
        /// sDengluPrizeCfg (48,53), a row a gift (index, id, the activity, days, its items); the god card boxes' data (48,49,
        /// Server.Activity.cs); the recruiting stage's (48,50, Server.RecruitingStage.cs); no other type is run here.
        /// </summary>
        [Msg(48, 49)]
        private void OnActivityData(Session s, Reader r)
        {
            int type = r.U16();
            ScheduledActivity a = Schedule().Find(x => x.type == type);
            if (a != null && type == BoxActivityType) SendGodCardBoxData(s, a);
            if (a != null && type == StageActivityType) SendStageData(s, a);
            if (a == null || type != LoginActivityType) return;
            Writer w = new Writer().U16(LoginActivityGifts.Length);
            foreach (int[] g in LoginActivityGifts) w.U32((uint)g[0]).U32((uint)g[0]).U32((uint)a.id).U32((uint)g[1]).U8(1).I32(g[2]).I32(g[3]);
            Send(s, 48, 53, w);
        }

        /// <summary>cReqTongYongLogin (48,32); sTongYongLoginRet (48,32): the days the role logged in, the gifts taken.</summary>
        [Msg(48, 32)]
        private void OnLoginActivity(Session s, Reader r)
        {
            Send(s, 48, 32, new Writer().U32((uint)s.actor.loginDays).U32((uint)s.actor.loginActivityGifts));
        }

        /// <summary>
        /// cGetTongYongLoginRewardReq (48,33): a gift's index. sGetTongYongLoginRewardRet (48,33): the index, its item and
        /// count, which go to the bag, when the role logged in on enough days and has not taken it; else the state again (48,32).
        /// </summary>
        [Msg(48, 33)]
        private void OnLoginActivityGift(Session s, Reader r)
        {
            int index = r.I32();
            int[] g = Array.Find(LoginActivityGifts, x => x[0] == index);
            int bit = 1 << (index - 1);
            if (g == null || s.actor.loginDays < g[1] || (s.actor.loginActivityGifts & bit) != 0)
            {
                OnLoginActivity(s, r);
                return;
            }
            s.actor.loginActivityGifts |= bit;
            GiveItem(s, g[2], g[3]);
            Send(s, 48, 33, new Writer().U32((uint)index).U32((uint)g[2]).U32((uint)g[3]));
        }
    }
}
