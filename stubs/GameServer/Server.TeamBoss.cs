// Stand-in for the game server: the beasts' team challenge: its day (the challenges used, whether it is open); the
// beasts' rooms: the cards a role sends, the rooms of a beast's hall, creating, entering and leaving one; and the
// beasts' fight: a room's start (20,43), or a pair of the team challenge's match, puts its members into the beast's map, their hits (5,2) take the beast's blood,
// its fall ends the fight (142,60) with the awards by hurt.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The cards (card ids) the role sends to the beasts, up to six.</summary>
        public List<int> teamBossJoins = new List<int>();
        /// <summary>The team challenges of the day.</summary>
        public int teamBossTimes;

        /// <summary>The cards of the role's team challenge: the cards it sent to the beasts, or, none sent, its main team's (team 1) in their places.</summary>
        public List<int> TeamBossCards()
        {
            if (teamBossJoins.Count > 0) return teamBossJoins;
            List<Pet> team = pets.FindAll(p => (p.teamlist & 0xFF) != 0);
            team.Sort((x, y) => (x.teamlist & 0xFF).CompareTo(y.teamlist & 0xFF));
            return team.ConvertAll(p => p.petid);
        }
    }

    /// <summary>A room of a beast's hall (or of a team challenge's match): its beast's map, its members, the host first.</summary>
    public class TeamBossRoom
    {
        public int id, map;
        public bool matched;
        public List<Actor> members = new List<Actor>();
    }

    /// <summary>A beast's fight under way: its blood left, each member's hurt, the last blow, the cards (uids) fallen.</summary>
    public class TeamBossFight
    {
        public int blood = Server.TeamBossBlood;
        public Dictionary<Actor, int> hurt = new Dictionary<Actor, int>();
        public Actor lastHit;
        public HashSet<Pet> fallen = new HashSet<Pet>();
    }

    public partial class Server
    {
        /// <summary>The team challenge of the beasts (PK row 14); its sign-up is the KOF match's (Server.Modes.cs).</summary>
        private const int TeamBossActivity = 14;

        /// <summary>The team challenge's day (142,55): sTeamBossData (142,59), the challenges used and whether it is open (PK row 14).</summary>
        [Msg(142, 55)]
        private void OnTeamBossData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 59, new Writer().I32(s.actor.teamBossTimes).U8(ClosedActivities.Contains(TeamBossActivity) ? 0 : 1));
        }

        private readonly Dictionary<int, TeamBossRoom> mTeamBossRooms = new Dictionary<int, TeamBossRoom>();
        private int mNextTeamBossRoom = 1;
        private const int TeamBossRoomSize = 3;

        /// <summary>
        /// cReqSetTeamInfoByTeamBoss (16,8): six card ids, 0 for an empty place; the role's own cards are kept.
        /// sSetTeamInfoByTeamBoss (16,8): the cards kept.
        /// </summary>
        [Msg(16, 8)]
        private void OnTeamBossAdjust(Session s, Reader r)
        {
            if (s.actor == null) return;
            int count = r.U8();
            List<int> joins = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int id = r.I32();
                if (id != 0 && joins.Count < 6 && !joins.Contains(id) && s.actor.pets.Exists(p => p.petid == id)) joins.Add(id);
            }
            s.actor.teamBossJoins = joins;
            Writer w = new Writer().U8(joins.Count);
            foreach (int id in joins) w.U32((uint)id);
            Send(s, 16, 8, w);
        }

        private TeamBossRoom RoomOf(Actor a)
        {
            foreach (TeamBossRoom room in mTeamBossRooms.Values)
                if (room.members.Contains(a)) return room;
            return null;
        }

        private void SendToRoom(TeamBossRoom room, Actor except, int type, int actorId)
        {
            foreach (Actor m in room.members)
            {
                Session other = m != except ? Online(m) : null;
                if (other != null) Send(other, 20, type, new Writer().I32(actorId));
            }
        }

        /// <summary>Takes the role out of its room: the others hear (20,38), a new host (20,39); an empty room closes.</summary>
        private bool LeaveTeamBossRoom(Actor a)
        {
            TeamBossRoom room = RoomOf(a);
            if (room == null) return false;
            bool host = room.members[0] == a;
            room.members.Remove(a);
            if (room.members.Count == 0)
            {
                mTeamBossRooms.Remove(room.id);
                return true;
            }
            SendToRoom(room, null, 38, a.id);
            if (host) SendToRoom(room, null, 39, room.members[0].id);
            return true;
        }

        /// <summary>cReqJoinDaTing (20,38): a beast's map; sJoinDaTing (20,32): its rooms, each with its host's name, guild and members.</summary>
        [Msg(20, 38)]
        private void OnTeamBossRoomList(Session s, Reader r)
        {
            if (s.actor == null) return;
            int map = r.I32();
            List<TeamBossRoom> rooms = new List<TeamBossRoom>(mTeamBossRooms.Values).FindAll(x => x.map == map);
            Writer w = new Writer().U32((uint)rooms.Count);
            foreach (TeamBossRoom room in rooms)
                w.U32((uint)room.id).Str(room.members[0].name).Str(string.Empty).U32((uint)room.members.Count);
            Send(s, 20, 32, w);
        }

        /// <summary>cReqCreatRoom (20,40): a beast's map; the role (with a card sent and a run left) leaves its room and hosts a new one, sCreatRoom (20,34); else no answer.</summary>
        [Msg(20, 40)]
        private void OnTeamBossCreate(Session s, Reader r)
        {
            if (s.actor == null) return;
            int map = r.I32();
            if (s.actor.teamBossJoins.Count == 0 || s.actor.teamBossRuns < 1) return;
            LeaveTeamBossRoom(s.actor);
            TeamBossRoom room = new TeamBossRoom { id = mNextTeamBossRoom++, map = map };
            room.members.Add(s.actor);
            mTeamBossRooms[room.id] = room;
            Send(s, 20, 34, new Writer().U32((uint)room.id));
        }

        /// <summary>
        /// cReqEnterRoom (20,41): map, room. sEnterRoom (20,35): 1 and the members already there when the room is
        /// that beast's, not full and the role has a card sent (the members hear (20,37)); else 0.
        /// </summary>
        [Msg(20, 41)]
        private void OnTeamBossEnter(Session s, Reader r)
        {
            if (s.actor == null) return;
            int map = r.I32(), id = r.I32();
            TeamBossRoom room;
            bool ok = mTeamBossRooms.TryGetValue(id, out room) && room.map == map && room.members.Count < TeamBossRoomSize
                && !room.members.Contains(s.actor) && s.actor.teamBossJoins.Count > 0;
            if (!ok)
            {
                Send(s, 20, 35, new Writer().U8(0).U8(0));
                return;
            }
            LeaveTeamBossRoom(s.actor);
            Writer w = new Writer().U8(1).U8(room.members.Count);
            foreach (Actor m in room.members) w.I32(m.id);
            SendToRoom(room, null, 37, s.actor.id);
            room.members.Add(s.actor);
            Send(s, 20, 35, w);
        }

        /// <summary>cReqLeaveRoom (20,42): sLeaveRoom (20,36), 1 when the role was in a room, else 0.</summary>
        [Msg(20, 42)]
        private void OnTeamBossLeave(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 20, 36, new Writer().U8(LeaveTeamBossRoom(s.actor) ? 1 : 0));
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

        /// <summary>cReqStartTeamBoss (20,43): the host of a room whose members all have a run left starts its fight. Else no answer.</summary>
        [Msg(20, 43)]
        private void OnTeamBossStart(Session s, Reader r)
        {
            TeamBossRoom room = s.actor != null ? RoomOf(s.actor) : null;
            if (room == null || room.members[0] != s.actor || mTeamBossFights.ContainsKey(room) || room.members.Exists(m => m.teamBossRuns < 1)) return;
            StartTeamBoss(room);
        }

        /// <summary>
        /// A pair of the team challenge's match (Server.Modes.cs) hears its cards (sGetTeamBossInfo 20,33: the fight loads them), leaves its rooms
        /// for one of its own on the challenge's map, whose fight starts at once; each hears the other appear there (sOtherActorAppear 0,4), as a KOF pair does.
        /// </summary>
        private void TeamBossMatched(Session first, Session second, int map)
        {
            SendTeamBossInfo(first, first.actor.TeamBossCards());
            SendTeamBossInfo(second, second.actor.TeamBossCards());
            LeaveTeamBossRoom(first.actor);
            LeaveTeamBossRoom(second.actor);
            TeamBossRoom room = new TeamBossRoom { id = mNextTeamBossRoom++, map = map, matched = true };
            room.members.Add(first.actor);
            room.members.Add(second.actor);
            mTeamBossRooms[room.id] = room;
            StartTeamBoss(room);
            Send(first, 0, 4, new Writer().U64((ulong)second.actor.id).U32((uint)second.actor.id).F32(0).F32(0));
            Send(second, 0, 4, new Writer().U64((ulong)first.actor.id).U32((uint)first.actor.id).F32(0).F32(0));
        }

        /// <summary>A room's fight: each member enters the beast's map (sEnterScene 0,13), where the beast appears (sEntityAppear 0,2: its handle, creature, blood).</summary>
        private void StartTeamBoss(TeamBossRoom room)
        {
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
        /// In a beast's fight (out of one, a real-time fight's: Server.Realtime.cs) a member's hits on the beast take its blood, at none the fight is won; the hits its own cards
        /// took tell which fell: once every member's cards (TeamBossCards) have fallen it is lost.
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
            else if (room.members.TrueForAll(m => m.TeamBossCards().TrueForAll(card => m.pets.Exists(p => p.petid == card && fight.fallen.Contains(p)))))
            {
                // Every member's cards (TeamBossCards) have fallen: the fight is lost (sTeamBossFinish 0), no run is used.
                mTeamBossFights.Remove(room);
                foreach (Actor m in room.members)
                {
                    Session o = Online(m);
                    if (o != null) Send(o, 142, 60, new Writer().U8(0).U8(0).U8(0).Str(string.Empty).Str(string.Empty).Str(string.Empty).Str(string.Empty).U8(0));
                }
            }
        }

        /// <summary>
        /// The beast fallen: each member uses a run (a match's: one of the day's team challenges) and hears sTeamBossFinish (142,60): won, tier 0, its place by hurt,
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
                if (room.matched) m.teamBossTimes++;
                else m.teamBossRuns--;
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
