// Stand-in for the game server: the siege duel's fight (issue 13, bf7): a match (142,50) that is allowed puts the role
// into the duel's map, whose end (the stage's goals, 20,20) the result screen settles (142,51) with the win's awards;
// and the beasts' fight: a room's start (20,43) puts its members into the beast's map, their hits (5,2) take the
// beast's blood, its fall ends the fight (142,60) with the awards by hurt.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A beast's fight under way: its blood left, each member's hurt, the last blow, the cards (uids) fallen.</summary>
    public class TeamBossFight
    {
        public int blood = Server.TeamBossBlood;
        public Dictionary<Actor, int> hurt = new Dictionary<Actor, int>();
        public Actor lastHit;
        public HashSet<Pet> fallen = new HashSet<Pet>();
    }

    /// <summary>Whether the role's siege fight waits for its settling.</summary>
    public partial class Actor
    {
        public bool zhanchangPending;
    }

    public partial class Server
    {
        /// <summary>The siege duel's map (the client's MapDesc row of function system 8).</summary>
        private const int BattlefieldMap = 578;
        /// <summary>A won siege fight's awards (the client's ExpChar GongChengWinItemID_0/_1 and their counts): item, count.</summary>
        private static readonly int[][] GongChengWinItems = { new[] { 302, 2 }, new[] { 301, 1 } };

        /// <summary>An allowed match: the role enters the duel's map (sEnterScene 0,13), which the duel's screen loads once its challenge is pressed.</summary>
        private void EnterBattlefield(Session s)
        {
            s.actor.zhanchangPending = true;
            EnterFightMap(s, BattlefieldMap);
        }

        /// <summary>
        /// cReqZhanchangFinish (142,51): the result screen's settling of the fight in the duel's map, once. Won when the
        /// map's main goal was reported done (20,21); a win counts and gives GongChengWinItems. sZhanchangFinish (142,56):
        /// win, the items, the siege points (none kept).
        /// </summary>
        [Msg(142, 51)]
        private void OnZhanchangFinish(Session s, Reader r)
        {
            if (s.actor == null || !s.actor.zhanchangPending || s.actor.fubenMap != BattlefieldMap) return;
            r.U8();
            s.actor.zhanchangPending = false;
            bool win = (s.actor.fubenTargets & 1) != 0;
            int[][] items = win ? GongChengWinItems : new int[0][];
            if (win) s.actor.zhanchangVictory++;
            Writer w = new Writer().U8(win ? 1 : 0).I32(items.Length);
            foreach (int[] it in items) w.I32(it[0]).I32(it[1]);
            Send(s, 142, 56, w.I32(0));
            foreach (int[] it in items) GiveItem(s, it[0], it[1]);
        }

        /// <summary>The beast (the client's creature 9101, its CreatureDescNum maxHP) and the hits the team boss fight sends (ReplicatedDamageWithSkill).</summary>
        internal const int TeamBossBlood = 1000;
        private const int TeamBossCreature = 9101, ReplicatedDamage = -10000;

        /// <summary>A room's beast's entity handle (above the roles' handles).</summary>
        private static long BeastHandle(TeamBossRoom room)
        {
            return 0x70000000L + room.id;
        }
        /// <summary>The client's Teamboss rows: the Libao of the first, second and third by hurt (AwrdID, tier 0), the last blow's (LaststrawAwrdID).</summary>
        private static readonly int[] TeamBossRankAwards = { 3, 1, 1 };
        private const int TeamBossLastHitAward = 2;
        private readonly Dictionary<TeamBossRoom, TeamBossFight> mTeamBossFights = new Dictionary<TeamBossRoom, TeamBossFight>();

        /// <summary>
        /// cReqStartTeamBoss (20,43): the host of a room whose members all have a run left starts its fight: each member
        /// enters the beast's map (sEnterScene 0,13), where the beast appears (sEntityAppear 0,2: its handle, creature, blood). Else no answer.
        /// </summary>
        [Msg(20, 43)]
        private void OnTeamBossStart(Session s, Reader r)
        {
            TeamBossRoom room = s.actor != null ? RoomOf(s.actor) : null;
            if (room == null || room.members[0] != s.actor || mTeamBossFights.ContainsKey(room) || room.members.Exists(m => m.teamBossRuns < 1)) return;
            mTeamBossFights[room] = new TeamBossFight();
            foreach (Actor m in room.members)
            {
                m.fubenMap = room.map;
                Session o = Online(m);
                if (o == null) continue;
                Send(o, 0, 13, new Writer().U16(room.map).U16(room.map).F32(0).F32(0));
                long h = BeastHandle(room);
                Send(o, 0, 2, new Writer().U32((uint)h).U32((uint)(h >> 32)).U32(TeamBossCreature).I32(0).Str(string.Empty).F32(0).F32(6).U16(TeamBossCreature)
                    .U8(0).U8(1).U32(TeamBossBlood).U32(0).U32(TeamBossBlood).U32(0).U16(0).U16(0).U32(0).U32(0).U32(0).U8(0).U8(0).U8(0));
            }
        }

        /// <summary>
        /// cUseSkill (5,2): attacker handle, card, skill, place, the hit units (handle, card, hp, damage, kind, creature).
        /// In a beast's fight (out of one, a real-time fight's: Server.Realtime9.cs) a member's hits on the beast take its blood, at none the fight is won; the hits its own cards
        /// took tell which fell: once every member's cards sent have fallen it is lost.
        /// </summary>
        [Msg(5, 2)]
        private void OnUseSkill(Session s, Reader r)
        {
            TeamBossRoom room = s.actor != null ? RoomOf(s.actor) : null;
            TeamBossFight fight;
            if (room == null || !mTeamBossFights.TryGetValue(room, out fight)) { OnRealtimeSkill(s, r); return; }
            r.I32(); r.I32(); r.U8();
            int skill = r.I32();
            r.I32(); r.I32(); r.I32();
            int count = r.U8();
            for (int i = 0; i < count; i++)
            {
                long handle = (uint)r.I32() | (long)r.I32() << 32;
                int uid = r.U8(), hp = r.I32(), damage = r.I32();
                r.U8();
                r.I32();
                if (skill != ReplicatedDamage || fight.blood <= 0) continue;
                if (handle != BeastHandle(room))
                {
                    // A hit the member's own card took: at no hp it has fallen.
                    Pet pet = s.actor.pets.Find(p => p.uid == uid);
                    if (pet != null && hp <= 0) fight.fallen.Add(pet);
                    continue;
                }
                if (damage <= 0) continue;
                fight.blood -= damage;
                fight.hurt.TryGetValue(s.actor, out int hurt);
                fight.hurt[s.actor] = hurt + damage;
                fight.lastHit = s.actor;
            }
            if (fight.blood <= 0) FinishTeamBoss(room, fight);
            else if (room.members.TrueForAll(m => m.teamBossJoins.TrueForAll(card => m.pets.Exists(p => p.petid == card && fight.fallen.Contains(p)))))
            {
                // Every member's cards sent have fallen: the fight is lost (sTeamBossFinish 0), no run is used.
                mTeamBossFights.Remove(room);
                foreach (Actor m in room.members)
                {
                    Session o = Online(m);
                    if (o != null) Send(o, 142, 60, new Writer().U8(0).U8(0).U8(0).Str(string.Empty).Str(string.Empty).Str(string.Empty).Str(string.Empty).U8(0));
                }
            }
        }

        /// <summary>
        /// The beast fallen: each member uses a run and hears sTeamBossFinish (142,60): won, tier 0, its place by hurt,
        /// the first three's names, the last blow's, no extra; its place's Libao and the last blow's are given. The room closes.
        /// </summary>
        private void FinishTeamBoss(TeamBossRoom room, TeamBossFight fight)
        {
            List<Actor> ranked = new List<Actor>(fight.hurt.Keys);
            ranked.Sort((a, b) => fight.hurt[b].CompareTo(fight.hurt[a]));
            mTeamBossFights.Remove(room);
            mTeamBossRooms.Remove(room.id);
            foreach (Actor m in room.members)
            {
                m.teamBossRuns--;
                Session o = Online(m);
                if (o == null) continue;
                int place = ranked.IndexOf(m);
                Writer w = new Writer().U8(1).U8(0).U8(place + 1);
                for (int i = 0; i < 3; i++) w.Str(i < ranked.Count ? ranked[i].name : string.Empty);
                Send(o, 142, 60, w.Str(fight.lastHit.name).U8(0));
                List<int> awards = new List<int>();
                if (place >= 0 && place < TeamBossRankAwards.Length) awards.Add(TeamBossRankAwards[place]);
                if (m == fight.lastHit) awards.Add(TeamBossLastHitAward);
                foreach (int id in awards)
                {
                    int[] libao = System.Array.Find(StageLibao, x => x[0] == id);
                    for (int k = 1; k + 1 < libao.Length; k += 2) GiveItem(o, libao[k], libao[k + 1]);
                }
            }
        }
    }
}
