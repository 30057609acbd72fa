// Stand-in for the game server: the stage fights (enter a stage, its goals, its end and result).
namespace GameServer
{
    /// <summary>The stage the role is in and the goals the client reported done there (bit n: goal n).</summary>
    public partial class Actor
    {
        public int fubenMap;
        public int fubenTargets;
    }

    public partial class Server
    {
        /// <summary>cEnterFuben (20,7): the role enters the stage's scene, sEnterScene (0,13).</summary>
        [Msg(20, 7)]
        private void OnEnterFuben(Session s, Reader r)
        {
            int mapid = r.I32();
            if (s.actor == null) return;
            s.actor.fubenMap = mapid;
            s.actor.fubenTargets = 0;
            Send(s, 0, 13, new Writer().U16(mapid).U16(mapid).F32(0).F32(0));
        }

        /// <summary>cCompleteFubenTarget (20,21): goal targetNo of the stage done or not.</summary>
        [Msg(20, 21)]
        private void OnCompleteFubenTarget(Session s, Reader r)
        {
            int mapid = r.I32(), targetNo = r.U8(), done = r.U8();
            if (s.actor == null || mapid != s.actor.fubenMap || targetNo > 2) return;
            if (done != 0) s.actor.fubenTargets |= 1 << targetNo;
            else s.actor.fubenTargets &= ~(1 << targetNo);
        }

        /// <summary>
        /// cFinishFuben (20,20): the result, sSynFuBenResult (20,9). The grade holds the goals done;
        /// it is 0 (lost) when no hero stood (param1 0) or the main goal (0) was not done.
        /// </summary>
        [Msg(20, 20)]
        private void OnFinishFuben(Session s, Reader r)
        {
            int mapid = r.I32(), param1 = r.I32();
            if (s.actor == null || mapid != s.actor.fubenMap) return;
            int grade = param1 != 0 && (s.actor.fubenTargets & 1) != 0 ? s.actor.fubenTargets : 0;
            Send(s, 20, 9, FubenResult(mapid, grade));
        }

        /// <summary>cGetFubenAwardInfo (20,16): what the stage's monsters may drop; none here.</summary>
        [Msg(20, 16)]
        private void OnGetFubenAwardInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 20, 16, FubenResult(s.actor.fubenMap, 0));
        }

        /// <summary>cExitFuben (20,10): back to the main city.</summary>
        [Msg(20, 10)]
        private void OnExitFuben(Session s, Reader r)
        {
            if (s.actor == null) return;
            s.actor.fubenMap = 0;
            Send(s, 0, 13, new Writer().U16(MainCityMap).U16(MainCityMap).F32(0).F32(0));
        }

        /// <summary>sSynFuBenResult: fbid, grade, use time, kills, deaths, the awards (none), no items.</summary>
        private static Writer FubenResult(int mapid, int grade)
        {
            Writer w = new Writer().U16(mapid).U8(grade).U32(0).U16(0).U16(0).I32(0).U16(0);
            for (int i = 0; i < 6; i++) w.I32(0);
            return w.U8(0).U8(0);
        }
    }
}
