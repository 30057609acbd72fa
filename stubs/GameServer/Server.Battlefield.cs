// Stand-in for the game server: the siege's fights: a match (142,50) puts the role into the duel's or the
// three against three's map, whose end (the stage's goals, 20,20) the result screen settles (142,51) with the win's awards.
namespace GameServer
{
    /// <summary>Whether the role's siege fight waits for its settling.</summary>
    public partial class Actor
    {
        public bool zhanchangPending;
    }

    public partial class Server
    {
        /// <summary>The siege duel's map and the three against three's (the client's MapDesc rows of function system 8: SoloGongChengUI's and LolGongChengUI's; BattlefieldReady loads the map it is sent).</summary>
        private const int BattlefieldMap = 578, Battlefield3v3Map = 579;
        /// <summary>A won siege fight's awards (the client's ExpChar GongChengWinItemID_0/_1 and their counts): item, count.</summary>
        private static readonly int[][] GongChengWinItems = { new[] { 302, 2 }, new[] { 301, 1 } };
        /// <summary>A won siege fight's award past the day's five full-reward ones (the client's GlobalConfigure siege): gold only, item 1 (ItemDesc's 铜钱), its count.</summary>
        private static readonly int[][] GongChengGoldItems = { new[] { 1, 1000 } };
        private const int GongChengFullRewardFights = 5;

        /// <summary>
        /// An allowed match of a kind (1 the duel, 2 the battlefield's, 3 the siege's three against three): the role enters its map
        /// (sEnterScene 0,13), which the match's screen loads once its challenge is pressed; until then (its load's 20,22) it is in the city.
        /// </summary>
        private void EnterBattlefield(Session s, int kind)
        {
            s.actor.zhanchangPending = true;
            EnterFightMap(s, kind == 1 ? BattlefieldMap : Battlefield3v3Map);
            s.actor.outOfCity = false;
        }

        /// <summary>
        /// cReqZhanchangFinish (142,51): the result screen's settling of the fight in the match's map, once: it takes one of the
        /// day's tries. Won when the map's main goal was reported done (20,21); a win counts and gives GongChengWinItems, past the day's
        /// five full-reward fights GongChengGoldItems. sZhanchangFinish (142,56):
        /// win, the items, the siege points (none kept).
        /// </summary>
        [Msg(142, 51)]
        private void OnZhanchangFinish(Session s, Reader r)
        {
            if (s.actor == null || !s.actor.zhanchangPending || s.actor.fubenMap != BattlefieldMap && s.actor.fubenMap != Battlefield3v3Map) return;
            r.U8();
            s.actor.zhanchangPending = false;
            bool full = s.actor.zhanchangTimes++ < GongChengFullRewardFights;
            bool win = (s.actor.fubenTargets & 1) != 0;
            int[][] items = !win ? new int[0][] : full ? GongChengWinItems : GongChengGoldItems;
            if (win) s.actor.zhanchangVictory++;
            Writer w = new Writer().U8(win ? 1 : 0).I32(items.Length);
            foreach (int[] it in items) w.I32(it[0]).I32(it[1]);
            Send(s, 142, 56, w.I32(0));
            foreach (int[] it in items) GiveItem(s, it[0], it[1]);
        }
    }
}
