// Stand-in for the game server: the league's champion (45,22), its worship (45,20 the worship's state, 45,21 a worship) and
// the guesses of the last sixteen's rooms (45,18), answered from the finals' rooms decided (Server.League7.cs) and the
// worships and guesses kept here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The day of the role's last worship of the league's champion, and how often it was worshipped.</summary>
        public DateTime worshippedOn;
        public int worshipped;
        /// <summary>The side (1 or 2) the role guessed to win, by room of the last sixteen.</summary>
        public Dictionary<int, int> leagueGuesses = new Dictionary<int, int>();
    }

    public partial class Server
    {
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
