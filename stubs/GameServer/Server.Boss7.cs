// Stand-in for the game server: the beasts' fight (issue 13): the room's host starts it and every member enters the beast's
// map; the hits the clients report (cUseSkill with the replicated damage) count each member's damage to the beast and its
// blood, and the beast's fall, or the fall of every member's cards, ends it for the room (sTeamBossFinish) with the awards.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A beasts' room's fight: the damage each member did, the cards that fell, the last hit.</summary>
    public class TeamBossFight
    {
        public Dictionary<Actor, int> damage = new Dictionary<Actor, int>();
        /// <summary>Each member's cards (their uids) brought to 0.</summary>
        public Dictionary<Actor, HashSet<int>> fallen = new Dictionary<Actor, HashSet<int>>();
        public Actor lastHit;
    }

    public partial class Server
    {
        private readonly Dictionary<TeamBossRoom, TeamBossFight> mTeamBossFights = new Dictionary<TeamBossRoom, TeamBossFight>();

        /// <summary>The client's replicated hit (OnlineGameMgr's ReplicatedDamageWithSkill).</summary>
        private const int ReplicatedDamage = -10000;

        /// <summary>The beasts' awards (Teamboss rows, their Libao ids in StageLibao): by rank of damage (tier 0), the last hit's.</summary>
        private static readonly int[] TeamBossRankLibao = { 3, 1, 1 };
        private const int TeamBossLastHitLibao = 2;

        /// <summary>cReqStartTeamBoss (20,43): the host of a room starts its fight; each member spends a run and enters the beast's map (sEnterScene 0,13).</summary>
        [Msg(20, 43)]
        private void OnTeamBossStart(Session s, Reader r)
        {
            TeamBossRoom room = s.actor != null ? RoomOf(s.actor) : null;
            if (room == null || room.members[0] != s.actor || mTeamBossFights.ContainsKey(room) || room.members.Exists(m => m.teamBossRuns < 1)) return;
            TeamBossFight fight = mTeamBossFights[room] = new TeamBossFight();
            foreach (Actor m in room.members)
            {
                m.teamBossRuns--;
                m.fubenMap = room.map;
                fight.damage[m] = 0;
                fight.fallen[m] = new HashSet<int>();
                Session other = Online(m);
                if (other != null) Send(other, 0, 13, new Writer().U16(room.map).U16(room.map).F32(0).F32(0));
            }
        }

        /// <summary>
        /// cUseSkill (5,2) in a beasts' fight: a replicated hit's units (handle, card, hp left, damage); a hit on a member
        /// (its handle) that leaves its card at 0 fells that card, and once every member's cards fell the fight is lost; any
        /// other is on the beast, whose hp at 0 ends the fight won.
        /// </summary>
        [Msg(5, 2)]
        private void OnUseSkill(Session s, Reader r)
        {
            TeamBossRoom room = s.actor != null ? RoomOf(s.actor) : null;
            TeamBossFight fight;
            if (room == null || !mTeamBossFights.TryGetValue(room, out fight)) return;
            r.I32(); r.I32(); r.U8();
            int skill = r.I32();
            r.I32(); r.I32(); r.I32();
            int count = r.U8();
            for (int i = 0; i < count && skill == ReplicatedDamage && mTeamBossFights.ContainsKey(room); i++)
            {
                int handle = r.I32(); r.I32();
                int card = r.U8(), hp = r.I32(), damage = r.I32();
                r.U8(); r.I32();
                Actor hit = room.members.Find(m => m.id == handle);
                if (hit != null)
                {
                    if (hp <= 0) fight.fallen[hit].Add(card);
                    if (room.members.TrueForAll(m => fight.fallen[m].Count >= m.teamBossJoins.Count)) EndTeamBoss(room, fight, false);
                    continue;
                }
                fight.damage[s.actor] += damage;
                fight.lastHit = s.actor;
                if (hp <= 0) EndTeamBoss(room, fight, true);
            }
        }

        /// <summary>
        /// The fight's end for every member: sTeamBossFinish (142,60): won, tier 0, the member's rank, the three best by
        /// damage, the last hit's name, no extra award; a win gives each its rank's Libao and the last hit its own.
        /// </summary>
        private void EndTeamBoss(TeamBossRoom room, TeamBossFight fight, bool win)
        {
            mTeamBossFights.Remove(room);
            List<Actor> ranked = new List<Actor>(room.members);
            ranked.Sort((a, b) => fight.damage[b].CompareTo(fight.damage[a]));
            foreach (Actor m in room.members)
            {
                Session s = Online(m);
                if (s == null) continue;
                int rank = ranked.IndexOf(m);
                Writer w = new Writer().U8(win ? 1 : 0).U8(0).U8(rank + 1);
                for (int i = 0; i < 3; i++) w.Str(win && i < ranked.Count ? ranked[i].name : string.Empty);
                Send(s, 142, 60, w.Str(win && fight.lastHit != null ? fight.lastHit.name : string.Empty).U8(0));
                if (!win) continue;
                GiveLibao(s, TeamBossRankLibao[rank]);
                if (m == fight.lastHit) GiveLibao(s, TeamBossLastHitLibao);
            }
        }

        private void GiveLibao(Session s, int id)
        {
            int[] libao = Array.Find(StageLibao, x => x[0] == id);
            for (int i = 1; i + 1 < libao.Length; i += 2) GiveItem(s, libao[i], libao[i + 1]);
        }
    }
}
