// Stand-in for the game server: the league: the role's saved lineups (the league's teams), the league's trial and
// sign-up; its finals: the last sixteen drawn from the roles signed up, the finals' board (45,16), the fight check of a
// finalist (45,17), a room's fights (45,19) and a fight's result (45,16); the league's champion (45,22), its worship
// (45,20 the worship's state, 45,21 a worship) and the guesses of the last sixteen's rooms (45,18), answered from the
// draw, the rooms decided, the roles' finals teams and the worships and guesses kept here; and the roles' saved lineups
// in their view (26,7).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The role's saved lineups by team type (7 the league's trial, 8 to 12 its finals ...): three card ids, 0 where empty.</summary>
        public Dictionary<int, int[]> savedTeams = new Dictionary<int, int[]>();
        /// <summary>Whether the role signed up for the league.</summary>
        public bool leagueSigned;
        /// <summary>The power the client gave with each saved lineup (16,1), by team type.</summary>
        public Dictionary<int, int> savedTeamPowers = new Dictionary<int, int>();
        /// <summary>The day of the role's last worship of the league's champion, and how often it was worshipped.</summary>
        public DateTime worshippedOn;
        public int worshipped;
        /// <summary>The side (1 or 2) the role guessed to win, by room of the last sixteen.</summary>
        public Dictionary<int, int> leagueGuesses = new Dictionary<int, int>();
    }

    /// <summary>One round of a finals room's fight: who won (1 or 2 the side, 0 none) and each side's card (team 1 or 2).</summary>
    public class LeagueBout
    {
        public int whowin;
        public List<int[]> pets = new List<int[]>();
    }

    public partial class Server
    {
        /// <summary>
        /// A lineup's save (16,1): team type, three card ids, power; kept (the power too) when each card is one of the role's (0 empty) and
        /// one is there, then sCreateTeam (16,1) with the team type; nothing is answered to another.
        /// </summary>
        [Msg(16, 1)]
        private void OnTeamSave(Session s, Reader r)
        {
            int type = r.I32();
            int[] ids = { r.I32(), r.I32(), r.I32() };
            int power = r.I32();
            if (s.actor == null || Array.TrueForAll(ids, id => id == 0)) return;
            if (!Array.TrueForAll(ids, id => id == 0 || s.actor.pets.Exists(p => p.petid == id))) return;
            s.actor.savedTeams[type] = ids;
            s.actor.savedTeamPowers[type] = power;
            Send(s, 16, 1, new Writer().I32(type));
        }

        /// <summary>
        /// The league's trial (45,13): sGetLiansaistep1 (45,15): whether the role signed up, group step 1, whether it was drawn
        /// into the last sixteen and no trial fights reported.
        /// </summary>
        [Msg(45, 13)]
        private void OnLeagueTrialInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 45, 15, new Writer().U8(s.actor.leagueSigned ? 1 : 0).U8(1).U8(LeagueIn16(s.actor)).U16(0));
        }

        /// <summary>The league's sign-up (45,14): taken for a role with a card; the trial's state (45,15) follows.</summary>
        [Msg(45, 14)]
        private void OnLeagueSignIn(Session s, Reader r)
        {
            if (s.actor == null) return;
            if (s.actor.pets.Count > 0) s.actor.leagueSigned = true;
            OnLeagueTrialInfo(s, r);
        }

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
        /// level, name; an empty seat id 0) and the guess rooms; none before a role signed up.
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

        /// <summary>A worship's gift in gold (LeagueAward's mobaiitem 1, gold, and mobaicount), and the final's room.</summary>
        private const int LeagueWorshipGold = 1000, LeagueFinalRoom = 15;

        /// <summary>The finalist who won every room up to the final; null before.</summary>
        private Actor LeagueChampion()
        {
            return mLeagueSeats?.FirstOrDefault(a => a != null && LeagueWinsOf(a) >= LeagueRoomBase.Length);
        }

        /// <summary>The league's champion (45,22): sLiansaiWinActor (45,22): its id and rooms won (0, 0 before one is known).</summary>
        [Msg(45, 22)]
        private void OnLeagueChampion(Session s, Reader r)
        {
            Actor champion = LeagueChampion();
            Send(s, 45, 22, new Writer().U32((uint)(champion?.id ?? 0)).U32((uint)LeagueWinsOf(champion)));
        }

        /// <summary>
        /// The worship's state: sLiansaiMobaiInfo: the champion, the final's loser, the champion's rooms won, its worships,
        /// the role's worships today (all 0 before there is a champion).
        /// </summary>
        private Writer LeagueWorshipInfo(Actor a)
        {
            Actor champion = LeagueChampion();
            Actor second = champion == null ? null : LeagueSide(LeagueFinalRoom, LeagueSide(LeagueFinalRoom, 1) == champion ? 2 : 1);
            return new Writer().U32((uint)(champion?.id ?? 0)).U32((uint)(second?.id ?? 0)).U32((uint)LeagueWinsOf(champion))
                .U32((uint)(champion?.worshipped ?? 0)).U32(a.worshippedOn == DateTime.Today ? 1u : 0u);
        }

        /// <summary>The worship's state (45,20): answered (45,20) with LeagueWorshipInfo.</summary>
        [Msg(45, 20)]
        private void OnLeagueWorshipInfo(Session s, Reader r)
        {
            if (s.actor != null) Send(s, 45, 20, LeagueWorshipInfo(s.actor));
        }

        /// <summary>
        /// A worship of the champion (45,21): once a day a role worships it: the champion's count grows, the role gets the
        /// worship's gold, and the state follows (45,21); nothing is answered with no champion or after the day's worship.
        /// </summary>
        [Msg(45, 21)]
        private void OnLeagueWorship(Session s, Reader r)
        {
            Actor champion = LeagueChampion();
            if (s.actor == null || champion == null || s.actor.worshippedOn == DateTime.Today) return;
            s.actor.worshippedOn = DateTime.Today;
            champion.worshipped++;
            s.actor.money += LeagueWorshipGold;
            SendProps(s, PropMoney, s.actor.money);
            Send(s, 45, 21, LeagueWorshipInfo(s.actor));
        }

        /// <summary>The rooms of the last sixteen, whose winners are guessed.</summary>
        private const int LeagueGuessRooms = 8;

        /// <summary>
        /// The board's guess rooms (after its seats, 45,16): once drawn, each room of the last sixteen: 0, and the guesses for
        /// each side (the roles who guessed it); none before the draw.
        /// </summary>
        private Writer LeagueGuessBoard(Writer w)
        {
            if (mLeagueSeats == null) return w.U8(0);
            w.U8(LeagueGuessRooms);
            for (int room = 1; room <= LeagueGuessRooms; room++)
            {
                w.U8(0).U32((uint)AllActors().Count(a => a.leagueGuesses.TryGetValue(room, out int side) && side == 1))
                    .U32((uint)AllActors().Count(a => a.leagueGuesses.TryGetValue(room, out int side) && side == 2));
            }
            return w;
        }

        /// <summary>
        /// A guess (45,18): count, then room and side (1 or 2) each; taken before the room is fought, for a room of the last
        /// sixteen with a role on both sides, once a room a role; the board follows (45,16).
        /// </summary>
        [Msg(45, 18)]
        private void OnLeagueGuess(Session s, Reader r)
        {
            for (int i = 0, n = r.U8(); i < n; i++)
            {
                int room = r.U8(), side = r.U8();
                bool open = mLeagueSeats != null && room >= 1 && room <= LeagueGuessRooms && !mLeagueRoomWinners.ContainsKey(room)
                    && LeagueSide(room, 1) != null && LeagueSide(room, 2) != null;
                if (s.actor != null && open && (side == 1 || side == 2) && !s.actor.leagueGuesses.ContainsKey(room)) s.actor.leagueGuesses[room] = side;
            }
            OnLeagueFinalInfo(s, r);
        }
    }
}
