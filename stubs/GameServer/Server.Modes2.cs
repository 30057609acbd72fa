// Stand-in for the game server: the requests of the expedition (its progress, opponents, abilities and the challenge
// of its next stage) of the campaigns' challenges and the duel's score (issue 13, second part).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's expedition.</summary>
    public partial class Actor
    {
        public int yuanzhengResets;
        public int yuanzhengProgress;
        public int yuanzhengAwards;
        public int yuanzhengChallenge;
        public int yuanzhengBuffRefreshes;
        public int pvpScore;
    }

    public partial class Server
    {
        /// <summary>The expedition's opponents, one a stage: the game's robots (actor ids 1..3, rows of its robot table).</summary>
        private static readonly int[] YuanZhengTargets = { 1, 2, 3 };

        /// <summary>The expedition's fight map (the client's MapDesc row of function system 2).</summary>
        private const int YuanZhengMap = 5001;

        /// <summary>The abilities that a challenge chooses one from (skillBuff ids); two are offered (Server.Expedition.cs).</summary>
        private static readonly int[] YuanZhengBuffs = { 801, 802, 803 };

        /// <summary>The expedition's state (142,38): sYuanZhengData (142,43); no health kept yet on either side.</summary>
        [Msg(142, 38)]
        private void OnYuanZhengData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            Writer w = new Writer().U8(a.yuanzhengResets).U8(YuanZhengTargets.Length);
            foreach (int t in YuanZhengTargets) w.I32(t);
            int[] buffs = YuanZhengBuffsOf(a);
            w.U8(0).U8(0).U8(a.yuanzhengProgress).U8(a.yuanzhengAwards).U8(buffs.Length);
            foreach (int b in buffs) w.I32(b);
            Send(s, 142, 43, w.I32(a.yuanzhengBuffRefreshes));
        }

        /// <summary>
        /// A challenge (142,39): sYuanZhengChallenge (142,44), allowed (0) for the stage after the last one passed
        /// once its prize is taken, else refused (1); allowed, the role enters the expedition's map (sEnterScene 0,13).
        /// </summary>
        [Msg(142, 39)]
        private void OnYuanZhengChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int id = r.U8();
            bool ok = id == a.yuanzhengProgress + 1 && a.yuanzhengAwards == a.yuanzhengProgress && id <= YuanZhengTargets.Length;
            a.yuanzhengChallenge = ok ? id : 0;
            Send(s, 142, 44, new Writer().U8(ok ? 0 : 1).U8(id));
            if (!ok) return;
            EnterFightMap(s, YuanZhengMap);
        }

        /// <summary>The campaigns by activity id (Activity rows 6, 7, 9, 16), in the order of their counts.</summary>
        private static readonly int[] ZhengzhanActivities = { 6, 7, 9, 16 };

        /// <summary>
        /// A campaign's challenge (142,27) actid, mapid: sZhengzhantianxiaChallengeResult (142,32), allowed (0) while the
        /// week's three takes of that campaign are not used (the take is counted), else refused (1); allowed, the role enters a map of the campaign's (Server.Audit13.cs), whose fight ends as a stage's.
        /// </summary>
        [Msg(142, 27)]
        private void OnZhengzhanChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int actid = r.I32(), mapid = r.I32();
            int i = Array.IndexOf(ZhengzhanActivities, actid);
            bool ok = i >= 0 && s.actor.zhengzhanTimes[i] < 3;
            if (ok)
            {
                s.actor.zhengzhanTimes[i]++;
                s.actor.zhengzhanTotal[i]++;
            }
            Send(s, 142, 32, new Writer().U8(ok ? 0 : 1).I32(actid).I32(mapid));
            if (ok && ZhengzhanMaps.TryGetValue(actid, out int[] maps) && Array.IndexOf(maps, mapid) >= 0) EnterFightMap(s, mapid);
        }

        /// <summary>
        /// The duel's score and place (142,74): sRetPvpScoreRankInfo (142,74) rank, score: the roles ranked by
        /// their duel score, a role with no score unranked (0).
        /// </summary>
        [Msg(142, 74)]
        private void OnPvpScoreRank(Session s, Reader r)
        {
            if (s.actor == null) return;
            int rank = 0;
            if (s.actor.pvpScore > 0)
            {
                rank = 1;
                foreach (Actor a in AllActors()) if (a.pvpScore > s.actor.pvpScore) rank++;
            }
            Send(s, 142, 74, new Writer().U32((uint)rank).U32((uint)s.actor.pvpScore));
        }
    }
}
