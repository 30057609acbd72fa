// Stand-in for the game server: the arena's fight and points. An allowed challenge (45,2) enters the arena's map 2
// (MapMgr's arena map, function system 2); the fight's end (45,9) adds the day's points, swaps the places of the role
// and a better ranked target it beat, and answers sSkyLadderResult (45,7), whose cards are the server's (the snatch's
// FlipAwards); the points' awards are claimed (45,23).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The role's arena target, from its allowed challenge to the fight's end.</summary>
    public partial class Actor
    {
        public int arenaTarget;
        public int arenaFlips;
        /// <summary>A role's arena points' claims (a bit an award id).</summary>
        public int arenaJifenClaimed;
    }

    public partial class Server
    {
        private const int ArenaMap = 2;

        /// <summary>An allowed arena challenge: the target is kept for the fight's end and the role enters the arena's map.</summary>
        private void EnterArena(Session s, int target)
        {
            s.actor.arenaTarget = target;
            EnterFightMap(s, ArenaMap);
        }

        /// <summary>
        /// The arena fight's end: won against a target ranked above, the role and the target swap places, and the role
        /// turns a card of FlipAwards (its item to the bag). sSkyLadderResult (45,7): win, the old and the new rank, the
        /// target and its name, fame, break award, the card turned and the others.
        /// </summary>
        private void SendArenaResult(Session s, bool win)
        {
            Actor a = s.actor;
            int target = a.arenaTarget, old = LadderRank(a), theirs = mLadder.IndexOf(target) + 1;
            a.arenaTarget = 0;
            if (win && theirs > 0 && theirs < old)
            {
                mLadder[theirs - 1] = a.id;
                mLadder[old - 1] = target;
            }
            Actor t = FindActor(target);
            Writer w = new Writer().U8(win ? 1 : 0).I32(old).I32(LadderRank(a)).I32(target)
                .Str(t != null ? t.name : RobotNames[(target - 1) % RobotNames.Length]).I32(0).I32(0);
            int turn = win ? a.arenaFlips++ % FlipAwards.Length : 0;
            if (win) GiveItem(s, FlipAwards[turn][0], FlipAwards[turn][1]);
            w.I32(win ? FlipAwards[turn][0] : 0).I32(win ? FlipAwards[turn][1] : 0).U8(win ? FlipAwards.Length - 1 : 0);
            for (int i = 1; win && i < FlipAwards.Length; i++) w.I32(FlipAwards[(turn + i) % FlipAwards.Length][0]).I32(FlipAwards[(turn + i) % FlipAwards.Length][1]);
            Send(s, 45, 7, w);
        }

        /// <summary>The arena's point awards (BiwuDayAward): id, the points it needs, its item and count.</summary>
        private static readonly int[][] ArenaPointAwards = { new[] { 1, 10, 301, 1 }, new[] { 2, 20, 302, 10 } };

        /// <summary>An arena fight's end (45,9): a win gives two points and a victory, a loss one point; the fight's result and the state follow.</summary>
        [Msg(45, 9)]
        private void OnSkyLadderFinish(Session s, Reader r)
        {
            if (s.actor == null) return;
            bool win = r.U8() == 1;
            s.actor.arenaJifen += win ? 2 : 1;
            if (win) s.actor.arenaVictory++;
            if (s.actor.arenaTarget != 0) SendArenaResult(s, win);
            SendSkyLadderState(s);
        }

        /// <summary>
        /// A claim of the arena's point awards (45,23), one id or 0 for all: sSkyLadderjifenAward (45,23), the ids
        /// given (none for one not reached or claimed before); their items go to the bag, the state follows.
        /// </summary>
        [Msg(45, 23)]
        private void OnSkyLadderJifenAward(Session s, Reader r)
        {
            if (s.actor == null) return;
            int id = r.I32();
            List<int> given = new List<int>();
            foreach (int[] award in ArenaPointAwards)
            {
                int bit = 1 << award[0];
                if ((id != 0 && id != award[0]) || s.actor.arenaJifen < award[1] || (s.actor.arenaJifenClaimed & bit) != 0) continue;
                s.actor.arenaJifenClaimed |= bit;
                GiveItem(s, award[2], award[3]);
                given.Add(award[0]);
            }
            Writer w = new Writer().I32(given.Count);
            foreach (int g in given) w.I32(g);
            Send(s, 45, 23, w);
            SendSkyLadderState(s);
        }
    }
}
