// Stand-in for the game server: the stage fights (enter a stage, its goals, its end and result, the stages passed).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The stage the role is in and the goals the client reported done there (bit n: goal n); the
    /// role's experience; the stages it passed: stage id, its best grade and how often it was passed; whether the stage
    /// entered has paid its awards (once an entry); whether it left the main city (a fight map was set) and has not exited since.
    /// </summary>
    public partial class Actor
    {
        public int fubenMap { get { return mFubenMap; } set { mFubenMap = value; if (value != 0) outOfCity = true; } }
        private int mFubenMap;
        public bool outOfCity;
        public int fubenTargets;
        public bool fubenPaid;
        public int exp;
        public Dictionary<int, int[]> passedStages = new Dictionary<int, int[]>();
    }

    /// <summary>The server's row of a stage's awards (the client's MapDescNum names the same): role and card exp, gold, drops; and the stamina a win takes (MapDesc's energyCost).</summary>
    public class StageRow
    {
        public int tili;
        public int roleExp;
        public int cardExp;
        public int gold;
        /// <summary>Item id, count, chance in percent.</summary>
        public int[][] items = new int[0][];
    }

    public partial class Server
    {
        private const int PropExp = 2;

        private static readonly Dictionary<int, StageRow> StageRows = new Dictionary<int, StageRow>
        {
            { 101, new StageRow { tili = 6, roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 2, 100 }, new[] { 302, 1, 100 } } } },
            { 102, new StageRow { tili = 6, roleExp = 12, cardExp = 12, gold = 60, items = new[] { new[] { 301, 2, 100 } } } },
            { 3001, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 2, 100 } } } },
            { 3002, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 3, 100 } } } },
            { 3003, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 4, 100 } } } },
            { 4001, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 5, 100 } } } },
            { 4002, new StageRow { roleExp = 20, cardExp = 20, gold = 0, items = new[] { new[] { 301, 2, 100 } } } },
            { 4003, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 5, 100 } } } },
            { 4101, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 302, 5, 100 } } } },
            { 4102, new StageRow { roleExp = 20, cardExp = 20, gold = 0, items = new[] { new[] { 301, 2, 100 } } } },
            // The invasion's maps (Nanmanruqin's rows: their itemid/itemcnt, MapDescNum's exp).
            { 3101, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 301, 1, 100 }, new[] { 302, 5, 100 } } } },
            { 3102, new StageRow { roleExp = 10, cardExp = 10, gold = 0, items = new[] { new[] { 301, 2, 100 }, new[] { 302, 10, 100 } } } },
            { 3103, new StageRow { roleExp = 20, cardExp = 20, gold = 0, items = new[] { new[] { 301, 1, 100 }, new[] { 302, 5, 100 } } } },
            { 3104, new StageRow { roleExp = 20, cardExp = 20, gold = 0, items = new[] { new[] { 301, 2, 100 }, new[] { 302, 10, 100 } } } },
            { 9, new StageRow { tili = 6, roleExp = 15, cardExp = 15, gold = 80, items = new[] { new[] { 302, 1, 100 } } } },
            { 15001, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15002, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15003, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15004, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15005, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15006, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15007, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
            { 15008, new StageRow { roleExp = 10, cardExp = 10, gold = 50, items = new[] { new[] { 301, 1, 100 } } } },
        };

        /// <summary>cEnterFuben (20,7): the role enters the stage's scene, sEnterScene (0,13).</summary>
        [Msg(20, 7)]
        private void OnEnterFuben(Session s, Reader r)
        {
            int mapid = r.I32();
            if (s.actor == null || !MayEnter(s.actor, mapid)) return;
            EnterFightMap(s, mapid);
        }

        /// <summary>The role enters a fight's map, its goals not done and its awards not paid yet: sEnterScene (0,13).</summary>
        private void EnterFightMap(Session s, int map)
        {
            s.actor.fubenPaid = false;
            s.actor.fubenMap = map;
            s.actor.fubenTargets = 0;
            Send(s, 0, 13, new Writer().U16(map).U16(map).F32(0).F32(0));
        }

        /// <summary>cCompleteFubenTarget (20,21): goal targetNo of the stage done or not.</summary>
        [Msg(20, 21)]
        private void OnCompleteFubenTarget(Session s, Reader r)
        {
            int mapid = r.I32(), targetNo = r.U8(), done = r.U8();
            if (s.actor == null || mapid != s.actor.fubenMap || targetNo > 2) return;
            if (done != 0) s.actor.fubenTargets |= 1 << targetNo;
            else s.actor.fubenTargets &= ~(1 << targetNo);
        }

        /// <summary>
        /// cFinishFuben (20,20): the result, sSynFuBenResult (20,9). The grade holds the goals done;
        /// it is 0 (lost) when no hero stood (param1 0) or the main goal (0) was not done. A won stage pays once an entry (a second end is not answered) and takes its stamina.
        /// </summary>
        [Msg(20, 20)]
        private void OnFinishFuben(Session s, Reader r)
        {
            int mapid = r.I32(), param1 = r.I32();
            if (s.actor == null || mapid != s.actor.fubenMap) return;
            int grade = param1 != 0 && (s.actor.fubenTargets & 1) != 0 ? s.actor.fubenTargets : 0;
            if (mapid == WangzheMap) { FinishWangzheFight(s, grade); return; }
            if (grade == 0 || !StageRows.TryGetValue(mapid, out StageRow row))
            {
                Send(s, 20, 9, FubenResult(mapid, grade));
                return;
            }
            if (s.actor.fubenPaid) return;
            s.actor.fubenPaid = true;
            int[] passed;
            if (!s.actor.passedStages.TryGetValue(mapid, out passed)) s.actor.passedStages[mapid] = passed = new int[2];
            if (Stars(grade) > Stars(passed[0])) passed[0] = grade;
            passed[1]++;
            List<int[]> drops = new List<int[]>();
            foreach (int[] it in row.items)
            {
                if (mRandom.Next(100) < it[2]) drops.Add(it);
            }
            Writer w = new Writer().U16(mapid).U8(grade).U32(0).U16(0).U16(0).I32(row.roleExp).U16(0).I32(0).I32(row.cardExp).I32(row.gold).I32(0).I32(0).I32(0).U8(drops.Count);
            foreach (int[] it in drops) w.I32(it[0]).I32(it[1]);
            Send(s, 20, 9, w.U8(0));
            s.actor.exp += row.roleExp;
            s.actor.money += row.gold;
            s.actor.tili -= row.tili;
            SendProps(s, PropMoney, s.actor.money, PropTili, s.actor.tili);
            LevelRole(s);
            GiveTeamCardExp(s, row.cardExp);
            foreach (int[] it in drops) GiveItem(s, it[0], it[1]);
        }

        private static int Stars(int grade)
        {
            return (grade & 1) + (grade >> 1 & 1) + (grade >> 2 & 1);
        }

        /// <summary>cGetFubenPassList (20,12): the stages the role passed, sFuBenPassData (20,11).</summary>
        private void OnFubenPassList(Session s)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U16(0).U16(0).U16(s.actor.conquerSwept).U16(s.actor.passedStages.Count);
            foreach (KeyValuePair<int, int[]> p in s.actor.passedStages)
            {
                // fbid, grade, passtimes, resettimes, totaltimes, score, passprize
                s.actor.conquerScores.TryGetValue(p.Key, out int score);
                w.U16(p.Key).U8(p.Value[0]).U8(p.Value[1]).U8(0).U8(p.Value[1]).U16(score).U8(s.actor.conquerBoxes.Contains(p.Key) ? 1 : 0);
            }
            Send(s, 20, 11, w);
        }

        /// <summary>cGetFubenAwardInfo (20,16): what the stage's monsters may drop; none here.</summary>
        [Msg(20, 16)]
        private void OnGetFubenAwardInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 20, 16, FubenResult(s.actor.fubenMap, 0));
        }

        /// <summary>
        /// cExitFuben (20,10): back to the main city, whose roles it is told of again (sOtherActorAppear 0,4, as EnterCity tells
        /// them: its client dropped them with the city; theirs still show it); a role in the city (a mode's screen sends it as it
        /// shows) is not sent there again.
        /// </summary>
        [Msg(20, 10)]
        private void OnExitFuben(Session s, Reader r)
        {
            if (s.actor == null || !s.actor.outOfCity) return;
            s.actor.outOfCity = false;
            s.actor.fubenMap = 0;
            Send(s, 0, 13, new Writer().U16(MainCityMap).U16(MainCityMap).F32(0).F32(0));
            foreach (Session o in mCity) if (o != s) Send(s, 0, 4, Appear(o.actor));
        }

        /// <summary>sSynFuBenResult: fbid, grade, use time, kills, deaths, the awards (none), the items given (item, count pairs).</summary>
        private static Writer FubenResult(int mapid, int grade, params int[] items)
        {
            Writer w = new Writer().U16(mapid).U8(grade).U32(0).U16(0).U16(0).I32(0).U16(0);
            for (int i = 0; i < 6; i++) w.I32(0);
            w.U8(items.Length / 2);
            foreach (int v in items) w.I32(v);
            return w.U8(0);
        }
    }
}
