// Stand-in for the game server: the real-time KOF fights. Two roles paired by the KOF match (20,13), or by the duel
// (142,53) on the KOF's map or the 3v3's (or by the moba's sign-up, Server.Moba.cs), enter that map; the server relays
// what each client sends of its fight to the other (moves, skills and the hits it dealt, card switches, its ready) and
// ends the fight when one side's team has fallen by the other's hits, it left, or the fight's time is up.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A real-time fight under way: its two sides (camp 1 and 2), which sent their ready, the cards (uids) each side lost, the damage each dealt, its time limit.</summary>
    public class RealtimeFight
    {
        public Actor[] sides = new Actor[2];
        public bool[] ready = new bool[2];
        public HashSet<int>[] fallen = { new HashSet<int>(), new HashSet<int>() };
        public int[] damage = new int[2];
        public System.Threading.Timer limit;
    }

    public partial class Server
    {
        /// <summary>
        /// The KOF's map (the sign-up id of KofMatching and of the duel's SoloMatchUI, a MapDesc row of function system 6), the
        /// 3v3's (SoloMatch3v3UI's, function system 24) and their camps' points (GameDB's player and enemy points).
        /// </summary>
        private const int KofMap = 440, Kof3v3Map = 864;
        private static readonly float[][] KofCampPoints = { new[] { 0f, 0f }, new[] { 0f, 8f } };
        /// <summary>A fight's time from its start, in seconds (the client's GlobalConfigure PVP_time; a test may shorten it).</summary>
        public int RealtimeSeconds = 90;
        private readonly Dictionary<Actor, RealtimeFight> mRealtimeFights = new Dictionary<Actor, RealtimeFight>();

        /// <summary>A pair of a real-time queue (Server.Modes.cs, their target info sent): the KOF match's, or the duel's of the KOF's or the 3v3's map, enter their fight; the moba's its map's (Server.Moba.cs); the team challenge's its beast's (Server.TeamBoss.cs).</summary>
        private void RealtimePaired(Session first, Session second, List<Session> queue)
        {
            foreach (KeyValuePair<int, List<Session>> kof in mKofQueues)
            {
                if (queue == kof.Value && kof.Key == KofMap) EnterRealtimeFight(first, second, KofMap);
                else if (queue == kof.Value) TeamBossMatched(first, second, kof.Key);
            }
            foreach (int map in new[] { KofMap, Kof3v3Map })
            {
                if (mDuelQueues.TryGetValue(map, out List<Session> duel) && queue == duel) EnterRealtimeFight(first, second, map);
            }
            foreach (KeyValuePair<int, List<Session>> moba in mMobaQueues)
            {
                if (queue == moba.Value) EnterMobaFight(first, second, moba.Key);
            }
        }

        /// <summary>
        /// sRealTimePK1v1TargetInfo: the side's camp and its cards' handles, one target: its id, no robot, its camp and its
        /// cards' handles. Only in the 3v3s (the duel's, the moba's) does each card fight under its own handle (the team's, in order); elsewhere none.
        /// </summary>
        private Writer RealtimeTargetInfo(Session self, Session target, int camp, List<Session> queue)
        {
            bool cards = mDuelQueues.TryGetValue(Kof3v3Map, out List<Session> q) && q == queue || mMobaQueues.TryGetValue(Moba3v3Map, out q) && q == queue;
            Writer w = CardHandles(new Writer().I32(camp), self.actor, cards).I32(1).I32(target.actor.id).I32(0).I32(3 - camp);
            return CardHandles(w, target.actor, cards);
        }

        private static Writer CardHandles(Writer w, Actor a, bool cards)
        {
            List<Pet> team = a.pets.FindAll(p => cards && (p.teamlist & 0xFF) != 0);
            team.Sort((x, y) => (x.teamlist & 0xFF).CompareTo(y.teamlist & 0xFF));
            w.U8(team.Count);
            foreach (Pet p in team) w.U64((ulong)a.id << 8 | (uint)p.uid);
            return w;
        }

        /// <summary>
        /// A KOF pair: each side enters the map at its camp's point (sEnterScene 0,13) and hears the other appear at its
        /// own (sOtherActorAppear 0,4: handle and id the role's id); the client asks its view (26,5).
        /// </summary>
        private void EnterRealtimeFight(Session first, Session second, int map, RealtimeFight fight = null)
        {
            fight = fight ?? new RealtimeFight();
            fight.sides[0] = first.actor;
            fight.sides[1] = second.actor;
            for (int i = 0; i < 2; i++)
            {
                mRealtimeFights[fight.sides[i]] = fight;
                fight.sides[i].fubenMap = map;
            }
            Send(first, 0, 13, new Writer().U16(map).U16(map).F32(KofCampPoints[0][0]).F32(KofCampPoints[0][1]));
            Send(second, 0, 13, new Writer().U16(map).U16(map).F32(KofCampPoints[1][0]).F32(KofCampPoints[1][1]));
            Send(first, 0, 4, new Writer().U64((ulong)second.actor.id).U32((uint)second.actor.id).F32(KofCampPoints[1][0]).F32(KofCampPoints[1][1]));
            Send(second, 0, 4, new Writer().U64((ulong)first.actor.id).U32((uint)first.actor.id).F32(KofCampPoints[0][0]).F32(KofCampPoints[0][1]));
        }

        /// <summary>The other side of the role's fight, connected; null when none (it left).</summary>
        private Session RealtimeOpponent(Session s, out RealtimeFight fight)
        {
            if (s.actor == null || !mRealtimeFights.TryGetValue(s.actor, out fight)) { fight = null; return null; }
            Session other = Online(fight.sides[fight.sides[0] == s.actor ? 1 : 0]);
            return other != null && other.socket.Connected ? other : null;
        }

        /// <summary>
        /// cRealTimePK1v1Ready (142,62): the client has loaded its opponent; once both have, each hears the other's (sRealTimePK1v1Ready 142,65: its id; a moba's 142,73)
        /// and the fight's time runs: at its end the side that dealt more damage (camp 1 at a tie) has won, a time's end (kind 1).
        /// </summary>
        [Msg(142, 62)]
        private void OnRealtimeReady(Session s, Reader r)
        {
            Session other = RealtimeOpponent(s, out RealtimeFight fight);
            if (fight == null) return;
            fight.ready[fight.sides[0] == s.actor ? 0 : 1] = true;
            if (!fight.ready[0] || !fight.ready[1] || other == null) return;
            int type = fight is MobaFight ? 73 : 65;
            Send(s, 142, type, new Writer().U32((uint)other.actor.id));
            Send(other, 142, type, new Writer().U32((uint)s.actor.id));
            fight.limit = new System.Threading.Timer(_ => { lock (mLock) if (mRealtimeFights.ContainsValue(fight)) FinishRealtime(fight, fight.damage[0] >= fight.damage[1] ? 0 : 1, 1); },
                null, RealtimeSeconds * 1000, System.Threading.Timeout.Infinite);
        }

        /// <summary>cMove (1,1): scene, place, facing, destination, kind, handle (the card's, 0 for the role's); the opponent hears sEntityMove (1,1): the mover's handle, place, facing, destination.</summary>
        [Msg(1, 1)]
        private void OnRealtimeMove(Session s, Reader r)
        {
            Session other = RealtimeOpponent(s, out RealtimeFight fight);
            if (other == null) return;
            r.U16();
            int[] place = { r.I32(), r.I32(), r.I32(), r.I32(), r.I32() };
            r.U8();
            uint low = (uint)r.I32(), high = (uint)r.I32();
            Writer w = low != 0 || high != 0 ? new Writer().U32(low).U32(high) : new Writer().U64((ulong)s.actor.id);
            foreach (int v in place) w.I32(v);
            Send(other, 1, 1, w);
        }

        /// <summary>cSwitchCard (0,19): the card now fighting; the opponent hears sSwitchCard (0,50): the role's handle and the card.</summary>
        [Msg(0, 19)]
        private void OnRealtimeSwitchCard(Session s, Reader r)
        {
            Session other = RealtimeOpponent(s, out RealtimeFight fight);
            if (other != null) Send(other, 0, 50, new Writer().U64((ulong)s.actor.id).U8(r.U8()));
        }

        /// <summary>
        /// cUseSkill (5,2) in a real-time fight: the opponent hears it as sSkillResult (5,10), the sender's handle first.
        /// A hit (ReplicatedDamage) on one of the opponent's cards (its role's handle, or in the 3v3 the card's) counts its damage; one that left it with no hp is that card's fall; once every card of
        /// the opponent's team has fallen the sender has won; a moba is lost by the side whose hero or tower a hit left with no hp (Server.Moba.cs).
        /// </summary>
        private void OnRealtimeSkill(Session s, Reader r)
        {
            Session other = RealtimeOpponent(s, out RealtimeFight fight);
            if (fight == null) return;
            int side = fight.sides[0] == s.actor ? 0 : 1;
            Actor enemy = fight.sides[1 - side];
            MobaFight moba = fight as MobaFight;
            Writer w = new Writer().U64((ulong)s.actor.id).I32(r.I32()).I32(r.I32()).U8(r.U8());
            int skill = r.I32();
            w.I32(skill).I32(r.I32()).I32(r.I32()).I32(r.I32());
            int count = r.U8();
            w.U8(count);
            for (int i = 0; i < count; i++)
            {
                int low = r.I32(), high = r.I32(), uid = r.U8(), hp = r.I32(), damage = r.I32();
                w.I32(low).I32(high).U8(uid).I32(hp).I32(damage).U8(r.U8()).I32(r.I32());
                long handle = (uint)low | (long)high << 32;
                if (skill == ReplicatedDamage && hp <= 0 && moba != null && moba.loser < 0) moba.loser = MobaFallen(moba, handle);
                if (skill != ReplicatedDamage || handle != enemy.id && handle >> 8 != enemy.id) continue;
                fight.damage[side] += damage;
                if (hp <= 0) fight.fallen[1 - side].Add(uid);
            }
            if (other != null) Send(other, 5, 10, w);
            if (moba != null)
            {
                if (moba.loser >= 0) FinishRealtime(fight, 1 - moba.loser);
            }
            else if (enemy.pets.FindAll(p => (p.teamlist & 0xFF) != 0).TrueForAll(p => fight.fallen[1 - side].Contains(p.uid))) FinishRealtime(fight, side);
        }

        /// <summary>
        /// A side whose client has left (the other's client takes its card away, sEntityDisappear) loses a begun fight; one
        /// not begun (both ready) is called off, as its connection ends.
        /// </summary>
        private void RealtimeLeft()
        {
            foreach (RealtimeFight fight in new HashSet<RealtimeFight>(mRealtimeFights.Values))
            {
                for (int i = 0; i < 2; i++)
                {
                    Session s = Online(fight.sides[i]);
                    if (s != null && s.socket.Connected) continue;
                    if (fight.ready[0] && fight.ready[1]) FinishRealtime(fight, 1 - i);
                    else foreach (Actor a in fight.sides) mRealtimeFights.Remove(a);
                    break;
                }
            }
        }

        /// <summary>The fight's end: each side hears sRealTimePK1v1Finish (142,58; a moba's 142,72): won, the opponent's id and name, no items, kind (1 the time's end, else 0); the winner's victories count.</summary>
        private void FinishRealtime(RealtimeFight fight, int winner, int kind = 0)
        {
            fight.sides[winner].pk1v1Victory++;
            for (int i = 0; i < 2; i++)
            {
                Actor a = fight.sides[i], o = fight.sides[1 - i];
                mRealtimeFights.Remove(a);
                a.pk1v1Times++;
                Session s = Online(a);
                if (s != null && s.socket.Connected) Send(s, 142, fight is MobaFight ? 72 : 58, new Writer().U8(i == winner ? 1 : 0).I32(o.id).Str(o.name).I32(0).I32(kind));
            }
        }
    }
}
