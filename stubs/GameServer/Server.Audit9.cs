// Stand-in for the game server: the arena's fight (issue 13). An allowed challenge (45,2) enters the arena's map 2
// (MapMgr's arena map, function system 2); the fight's end (45,9) swaps the places of the role and a better ranked
// target it beat, and answers sSkyLadderResult (45,7), whose cards are the server's (the snatch's FlipAwards).
namespace GameServer
{
    /// <summary>The role's arena target, from its allowed challenge to the fight's end.</summary>
    public partial class Actor
    {
        public int arenaTarget;
        public int arenaFlips;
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
    }
}
