// Stand-in for the game server: the role's month cards (ordinary, supreme, lifelong) and their daily awards, which are
// daily tasks 3, 4 and 5, done while the role holds the card. The store's stand-in answers every payment unpaid: no card is bought here.
namespace GameServer
{
    public partial class Actor
    {
        /// <summary>Days left on each of the role's month cards (0: none).</summary>
        public int[] monthCardDays = new int[3];
    }

    public partial class Server
    {
        /// <summary>The first card's daily task (the client's GlobalConfigure monthcardputuId; the others follow), and a card's term in days.</summary>
        private const int MonthCardTask = 3, MonthCardTerm = 30;

        /// <summary>Each card's daily task is done while the role holds the card.</summary>
        [AfterLogin]
        private void MarkMonthCardTasks(Session s)
        {
            for (int i = 0; i < s.actor.monthCardDays.Length; i++) s.actor.taskDone[MonthCardTask - 1 + i] = (byte)(s.actor.monthCardDays[i] > 0 ? 1 : 0);
        }

        /// <summary>
        /// cReqGetRechargeInfo (129,58): sRechargeInfo (129,54), the recharges made before (none), then each card's days:
        /// those left, or its term while the role has none.
        /// </summary>
        [Msg(129, 58)]
        private void OnRechargeInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().I32(0);
            foreach (int days in s.actor.monthCardDays) w.I32(days > 0 ? days : MonthCardTerm);
            Send(s, 129, 54, w);
        }
    }
}
