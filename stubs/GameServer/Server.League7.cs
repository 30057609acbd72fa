// Stand-in for the game server: the league's finals: the last sixteen drawn from the roles signed up, the finals' board
// (45,16), the fight check of a finalist (45,17), a room's fights (45,19) and a fight's result (45,16), answered from the
// draw, the rooms decided and the roles' finals teams kept here; and the roles' saved lineups in their view (26,7).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The power the client gave with each saved lineup (16,1), by team type.</summary>
        public Dictionary<int, int> savedTeamPowers = new Dictionary<int, int>();
    }

    /// <summary>One round of a finals room's fight: who won (1 or 2 the side, 0 none) and each side's card (team 1 or 2).</summary>
    public class LeagueBout
    {
        public int whowin;
        public List<int[]> pets = new List<int[]>();
    }

    public partial class Server
    {
        /// <summary>The finals: sixteen seats, five one-card teams (types 8 to 12) a role, the rooms' first ids by level (16, 8, 4, final).</summary>
        private const int LeagueSeatCount = 16, LeagueRounds = 5, LeagueFinalsTeam = 8;
        private static readonly int[] LeagueRoomBase = { 1, 9, 13, 15 };

        /// <summary>The last sixteen by seat (null an empty seat), drawn at the first ask for the finals once a role signed up.</summary>
        private Actor[] mLeagueSeats;
        /// <summary>The rooms decided, by room id: one bout a round.</summary>
        private readonly Dictionary<int, List<LeagueBout>> mLeagueRooms = new Dictionary<int, List<LeagueBout>>();
        /// <summary>The winners of the rooms fought, by room id.</summary>
        private readonly Dictionary<int, Actor> mLeagueRoomWinners = new Dictionary<int, Actor>();

        /// <summary>The draw: the roles signed up, in the order they were made, seat by seat (the first two made meet in room 1).</summary>
        private Actor[] LeagueDraw()
        {
            if (mLeagueSeats == null && AllActors().Any(a => a.leagueSigned))
            {
                mLeagueSeats = new Actor[LeagueSeatCount];
                AllActors().Where(a => a.leagueSigned).Take(LeagueSeatCount).ToArray().CopyTo(mLeagueSeats, 0);
            }
            return mLeagueSeats;
        }

        /// <summary>The trial's isin16: 0 before the draw, 2 for a role drawn into the last sixteen, else 1.</summary>
        private int LeagueIn16(Actor a)
        {
            return mLeagueSeats == null ? 0 : mLeagueSeats.Contains(a) ? 2 : 1;
        }

        /// <summary>
        /// The rooms a finalist won: each room fought that it won, and each whose other half has no role drawn (won
        /// without a fight, as LeagueEnterGameMgr.CheckRound gives a round whose other side has no lineup).
        /// </summary>
        private int LeagueWinsOf(Actor a)
        {
            int seat = mLeagueSeats == null || a == null ? -1 : System.Array.IndexOf(mLeagueSeats, a), level = 0;
            for (; seat >= 0 && level < LeagueRoomBase.Length; level++)
            {
                int size = 2 << level, other = seat - seat % size + (seat % size < size / 2 ? size / 2 : 0);
                bool won = mLeagueRoomWinners.TryGetValue(LeagueRoom(seat, level), out Actor winner) ? winner == a
                    : mLeagueSeats.Skip(other).Take(size / 2).All(x => x == null);
                if (!won) break;
            }
            return level;
        }

        /// <summary>The room of a seat at a level (0 the sixteen ... 3 the final), as LeagueMgr.GetFinalInfoByRoomId reads rooms.</summary>
        private static int LeagueRoom(int seat, int level)
        {
            return LeagueRoomBase[level] + seat / (2 << level);
        }

        /// <summary>Who stands for one half of a room: the seat there that won every room before it, if any.</summary>
        private Actor LeagueSide(int room, int side)
        {
            int level = System.Array.FindLastIndex(LeagueRoomBase, b => b <= room);
            int size = 2 << level, from = (room - LeagueRoomBase[level]) * size + (side - 1) * size / 2;
            return mLeagueSeats.Skip(from).Take(size / 2).FirstOrDefault(a => a != null && LeagueWinsOf(a) >= level);
        }

        /// <summary>The role's next room and the side it holds there; 0 when it is no finalist or the champion.</summary>
        private int LeagueRoomOf(Actor a, out int side)
        {
            int seat = mLeagueSeats == null ? -1 : System.Array.IndexOf(mLeagueSeats, a), level = LeagueWinsOf(a);
            side = seat < 0 ? 0 : seat % (2 << level) < (1 << level) ? 1 : 2;
            return seat < 0 || level >= LeagueRoomBase.Length ? 0 : LeagueRoom(seat, level);
        }

        private int LeagueTeamPower(Actor a, int round)
        {
            return a != null && a.savedTeamPowers.TryGetValue(LeagueFinalsTeam + round, out int power) ? power : 0;
        }

        /// <summary>
        /// The finals (45,15): sLiansaiJuesaiInfo (45,16): the sixteen seats (id, the finals teams' power, rooms won, sex,
        /// level, name; an empty seat id 0) and the guess rooms (Server.League8.cs); none before a role signed up.
        /// </summary>
        [Msg(45, 15)]
        private void OnLeagueFinalInfo(Session s, Reader r)
        {
            Actor[] seats = LeagueDraw();
            Writer w = new Writer().U8(seats == null ? 0 : LeagueSeatCount);
            foreach (Actor a in seats ?? new Actor[0])
            {
                int power = Enumerable.Range(0, LeagueRounds).Sum(i => LeagueTeamPower(a, i));
                w.U32((uint)(a?.id ?? 0)).U32((uint)power).U32((uint)LeagueWinsOf(a)).U8(a?.sex ?? 0).U32((uint)(a?.level ?? 0)).Str(a?.name ?? string.Empty);
            }
            Send(s, 45, 16, LeagueGuessBoard(w));
        }

        /// <summary>
        /// A finalist's fight check (45,17), sent in the rounds' hours: sLiansaiJuesaiCanFight (45,17): 1 and the opponent
        /// of its next room; 2 when that room was fought; 0 (no opponent) for a role out of the finals, the champion, or one
        /// whose opponent is still to be decided.
        /// </summary>
        [Msg(45, 17)]
        private void OnLeagueFightCheck(Session s, Reader r)
        {
            int room = LeagueRoomOf(s.actor, out int side);
            Actor other = room == 0 ? null : LeagueSide(room, 3 - side);
            int canin = room == 0 || other == null ? 0 : mLeagueRoomWinners.ContainsKey(room) ? 2 : 1;
            Send(s, 45, 17, new Writer().U8(canin).U32(canin == 1 ? (uint)other.id : 0));
        }

        /// <summary>
        /// A finals fight's end (45,16): per round who won (1 this role, 2 the opponent, else none), then per round the cards
        /// that fell (1 this role's, 2 the opponent's: id, time). Taken once for the role's next room with an opponent: the
        /// side with more rounds won takes the room (a tie goes to side 2, as LeagueBattlePanel shows a tie); the board follows (45,16).
        /// </summary>
        [Msg(45, 16)]
        private void OnLeagueFightResult(Session s, Reader r)
        {
            s.actor.outOfCity = true; // the client entered the league's map itself (LeagueEnterGameMgr): its exit leads back to the city
            int[] wins = Enumerable.Range(0, r.U8()).Select(i => r.U8()).ToArray();
            List<LeagueBout> bouts = new List<LeagueBout>();
            int room = LeagueRoomOf(s.actor, out int side);
            Actor other = room == 0 ? null : LeagueSide(room, 3 - side);
            for (int i = 0, n = r.U8(); i < n; i++)
            {
                LeagueBout bout = new LeagueBout { whowin = i < wins.Length && (wins[i] == 1 || wins[i] == 2) ? (wins[i] == 1 ? side : 3 - side) : 0 };
                for (int j = 0, m = r.U8(); j < m; j++)
                {
                    int self = r.U8(), petid = r.I32(), time = r.I32();
                    Actor owner = self == 1 ? s.actor : other;
                    Pet pet = owner?.pets.Find(p => p.petid == petid);
                    if (pet != null) bout.pets.Add(new[] { self == 1 ? side : 3 - side, petid, Of(owner.petLevel, pet.uid, 1), Of(owner.petStars, pet.uid, 1), time });
                }
                bouts.Add(bout);
            }
            if (other == null || mLeagueRoomWinners.ContainsKey(room)) return;
            mLeagueRooms[room] = bouts;
            int won1 = bouts.Count(b => b.whowin == 1), won2 = bouts.Count(b => b.whowin == 2);
            mLeagueRoomWinners[room] = LeagueSide(room, won1 > won2 ? 1 : 2);
            OnLeagueFinalInfo(s, r);
        }

        /// <summary>
        /// A finals room (45,19): room id; sLiansaiJuesaiRoomInfo (45,19): its bouts once fought (who won, both sides' team
        /// power, the cards: side, id, level, stars, the time it fell), none before.
        /// </summary>
        [Msg(45, 19)]
        private void OnLeagueRoomInfo(Session s, Reader r)
        {
            int room = r.I32();
            List<LeagueBout> bouts = mLeagueRooms.TryGetValue(room, out List<LeagueBout> b) ? b : new List<LeagueBout>();
            Writer w = new Writer().U8(bouts.Count);
            for (int i = 0; i < bouts.Count; i++)
            {
                w.U8(bouts[i].whowin).U32((uint)LeagueTeamPower(LeagueSide(room, 1), i)).U32((uint)LeagueTeamPower(LeagueSide(room, 2), i)).U8(bouts[i].pets.Count);
                foreach (int[] p in bouts[i].pets) w.U32((uint)p[0]).U32((uint)p[1]).U32((uint)p[2]).U32((uint)p[3]).I32(p[4]);
            }
            Send(s, 45, 19, w);
        }

        /// <summary>A role's lineups in its view: the fifteen team types' cards (0 where none is saved) and power.</summary>
        private static Writer ViewTeams(Writer w, Actor a)
        {
            w.U8(15);
            for (int type = 1; type <= 15; type++)
            {
                int[] ids = a.savedTeams.TryGetValue(type, out int[] t) ? t : new int[3];
                w.I32(ids[0]).I32(ids[1]).I32(ids[2]).I32(a.savedTeamPowers.TryGetValue(type, out int power) ? power : 0);
            }
            return w;
        }
    }
}
