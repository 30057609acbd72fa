// Stand-in for the game server: the treasure hunt: its data, a treasure combined from its pieces, and the snatches: the
// targets that hold a piece (other roles, then the robots of Resources/Config/robot.txt), the snatch and its fight's
// end, the sweep, the truce tokens, the battle records and the day's points and their awards, answered from the role's
// state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's snatch state.</summary>
    public partial class Actor
    {
        public int duobaoJifen;
        public int huoli = 100;
        public DateTime duobaoNotWarUntil;
        public DateTime duobaoDay;
        public int duobaoJifenTaken;
        public int duobaoChance;
        public int duobaoFlips;
        public int[] duobaoPending;
        public List<DuobaoRecord> duobaoRecords = new List<DuobaoRecord>();
    }

    /// <summary>One snatch: won or lost, 0 the role's own, 1 made on it; the piece, the other side, the time.</summary>
    public class DuobaoRecord
    {
        public int iswin, type, itemid, target, time;
        public string name;
    }

    public partial class Server
    {
        private const int PropHuoli = 6;
        /// <summary>GlobalConfigure's duobaohuoli (a snatch's cost) and DuoBao_fen (a snatch's points).</summary>
        private const int DuobaoHuoli = 2, DuobaoFen = 50;
        /// <summary>robot.txt: each robot's level and score (its power); robot n is actor id n.</summary>
        private static readonly int[][] Robots = { new[] { 30, 5000 }, new[] { 28, 4700 }, new[] { 26, 4400 }, new[] { 24, 4100 }, new[] { 22, 3800 }, new[] { 20, 3500 }, new[] { 18, 3200 }, new[] { 16, 2900 }, new[] { 14, 2600 }, new[] { 12, 900 } };
        /// <summary>DuobaoRate (quality 4): the chance in percent that a won snatch takes the piece from a robot, from a role.</summary>
        private const int RobotRate = 50, RoleRate = 30;
        /// <summary>DuobaoMianzhan: token item, seconds of truce, price in yuanbao.</summary>
        private static readonly int[][] Truces = { new[] { 1201, 3600, 20 }, new[] { 1202, 14400, 50 } };
        /// <summary>DuobaoDayAward: id, points, item (1 money), count.</summary>
        private static readonly int[][] DuobaoAwards = { new[] { 1, 100, 1, 1000 } };
        /// <summary>The cards a won fight lets the role turn: item, count.</summary>
        private static readonly int[][] FlipAwards = { new[] { 302, 2 }, new[] { 301, 1 }, new[] { 1401, 1 } };
        private const int TargetsShown = 4;
        /// <summary>The snatch's fight map (the client's MapDesc row of function system 10).</summary>
        private const int DuobaoMap = 6001;

        private void DayReset(Actor a)
        {
            if (a.duobaoDay == DateTime.Today) return;
            a.duobaoDay = DateTime.Today;
            a.duobaoJifen = 0;
            a.duobaoJifenTaken = 0;
        }

        private static int NotWarLeft(Actor a)
        {
            return Math.Max(0, (int)(a.duobaoNotWarUntil - DateTime.Now).TotalSeconds);
        }

        /// <summary>sDuoBaoData (130,9): the truce's seconds left, the point awards taken (bit n: award n), the day's points.</summary>
        private void SendDuoBaoData(Session s)
        {
            DayReset(s.actor);
            Send(s, 130, 9, new Writer().I32(NotWarLeft(s.actor)).I32(s.actor.duobaoJifenTaken).I32(s.actor.duobaoJifen));
        }

        /// <summary>
        /// cReqDuoBaoTarget (130,4): sDuoBaoTarget (130,7), those that the piece may be taken from: up to four other
        /// roles that hold it and are not under truce, then the robots, the nearest the role's level first (the weaker
        /// ones too, which a stronger role sweeps).
        /// </summary>
        [Msg(130, 4)]
        private void OnDuoBaoTarget(Session s, Reader r)
        {
            if (s.actor == null) return;
            int itemid = r.I32();
            Writer w = new Writer();
            int n = 0;
            foreach (Account account in mAccounts.Values)
                foreach (Actor a in account.actors)
                    if (n < TargetsShown && a != s.actor && Holds(a, itemid, 1) && NotWarLeft(a) == 0)
                    {
                        w.I32(a.id).Str(a.name).U8(a.level).I32(Power(a));
                        n++;
                    }
            List<int> robots = new List<int>();
            for (int i = 1; i <= Robots.Length; i++) robots.Add(i);
            robots.Sort((x, y) => Math.Abs(Robots[x - 1][0] - s.actor.level).CompareTo(Math.Abs(Robots[y - 1][0] - s.actor.level)));
            for (int i = 0; i < robots.Count; i++, n++)
                w.I32(robots[i]).Str(RobotNames[robots[i] - 1]).U8(Robots[robots[i] - 1][0]).I32(Robots[robots[i] - 1][1]);
            Writer all = new Writer().U8(n);
            foreach (byte b in w.ToArray()) all.U8(b);
            Send(s, 130, 7, all);
        }

        /// <summary>Whether the role may snatch the piece from the target: a robot, or a role that holds it and is not under truce; the role lacks it and has the huoli.</summary>
        private bool MaySnatch(Actor a, int itemid, int target)
        {
            Actor t = target > Robots.Length ? FindActor(target) : null;
            bool targetOk = target >= 1 && (target <= Robots.Length || (t != null && t != a && Holds(t, itemid, 1) && NotWarLeft(t) == 0));
            bool piece = false;
            foreach (int[] pieces in DuobaoPieces.Values) piece |= Array.IndexOf(pieces, itemid) >= 0;
            return targetOk && piece && !Holds(a, itemid, 1) && a.huoli >= DuobaoHuoli;
        }

        /// <summary>
        /// cReqDuoBao (130,5): sDuoBaoStartResult (130,12), 0 and the target when the fight may start (the role's truce
        /// ends), else 1; allowed, the role enters the snatch's map (sEnterScene 0,13), whose fight's end (130,10) settles it.
        /// </summary>
        [Msg(130, 5)]
        private void OnDuoBao(Session s, Reader r)
        {
            if (s.actor == null) return;
            int itemid = r.I32(), target = r.I32();
            bool ok = MaySnatch(s.actor, itemid, target);
            s.actor.duobaoPending = ok ? new[] { itemid, target } : null;
            if (ok) s.actor.duobaoNotWarUntil = DateTime.MinValue;
            Send(s, 130, 12, new Writer().U8(ok ? 0 : 1).I32(target));
            if (!ok) return;
            EnterFightMap(s, DuobaoMap);
        }

        /// <summary>cReqDuoBaoFinish (130,10): the end of the fight that (130,5) started; its result follows.</summary>
        [Msg(130, 10)]
        private void OnDuoBaoFinish(Session s, Reader r)
        {
            if (s.actor == null || s.actor.duobaoPending == null) return;
            int[] p = s.actor.duobaoPending;
            s.actor.duobaoPending = null;
            Snatch(s, p[0], p[1], r.U8() == 1);
        }

        /// <summary>cReqDuoBaoSweep (130,9): a snatch won without a fight (the role is the stronger), refused (no answer) as (130,5) refuses.</summary>
        [Msg(130, 9)]
        private void OnDuoBaoSweep(Session s, Reader r)
        {
            if (s.actor == null) return;
            int itemid = r.I32(), target = r.I32();
            if (!MaySnatch(s.actor, itemid, target)) return;
            s.actor.duobaoNotWarUntil = DateTime.MinValue;
            Snatch(s, itemid, target, true);
        }

        /// <summary>
        /// A snatch's end: the huoli and the day's points are taken and given; a win takes the piece at the rate of the
        /// target's kind (the chances add up, so a rate of 50 takes it every second win) and turns a card of FlipAwards,
        /// whose other two are shown unturned. sDuoBaoResult (130,8): win, 0 taken / 1 not, the piece, the target, exp,
        /// gold, the card turned, the two others; then the hunt's data with the day's points (130,9), which the points' panel reads.
        /// </summary>
        private void Snatch(Session s, int itemid, int target, bool win)
        {
            Actor a = s.actor;
            DayReset(a);
            a.huoli -= DuobaoHuoli;
            a.duobaoJifen += DuobaoFen;
            Actor victim = target > Robots.Length ? FindActor(target) : null;
            bool taken = false;
            if (win)
            {
                a.duobaoChance += victim == null ? RobotRate : RoleRate;
                taken = a.duobaoChance >= 100;
                if (taken) a.duobaoChance -= 100;
            }
            if (taken)
            {
                GiveItem(s, itemid, 1);
                Item lost = victim != null ? ItemsOf(victim).Find(x => x.itemid == itemid) : null;
                Session online = victim != null ? Online(victim) : null;
                if (lost != null && online != null) TakeItem(online, lost, 1);
                else if (lost != null && --lost.count <= 0) victim.items.Remove(lost);
            }
            int gold = win ? a.level * 10 : a.level * 5;
            a.money += gold;
            SendProps(s, PropHuoli, a.huoli, PropMoney, a.money);
            string name = victim != null ? victim.name : RobotNames[target - 1];
            a.duobaoRecords.Insert(0, new DuobaoRecord { iswin = win ? 1 : 0, type = 0, itemid = itemid, target = target, time = (int)Unix(DateTime.UtcNow), name = name });
            if (victim != null)
                victim.duobaoRecords.Insert(0, new DuobaoRecord { iswin = win ? 0 : 1, type = 1, itemid = itemid, target = a.id, time = (int)Unix(DateTime.UtcNow), name = a.name });
            Writer w = new Writer().U8(win ? 1 : 0).U8(taken ? 0 : 1).I32(itemid).I32(target).I32(0).I32(gold);
            int turn = a.duobaoFlips++ % FlipAwards.Length;
            int[] got = FlipAwards[turn];
            if (win) GiveItem(s, got[0], got[1]);
            w.U32((uint)(win ? got[0] : 0)).U32((uint)(win ? got[1] : 0)).U8(FlipAwards.Length - 1);
            for (int i = 1; i < FlipAwards.Length; i++)
            {
                int[] other = FlipAwards[(turn + i) % FlipAwards.Length];
                w.U32((uint)other[0]).U32((uint)other[1]);
            }
            Send(s, 130, 8, w);
            SendDuoBaoData(s);
        }

        /// <summary>cReqDuoBaoBattleList (130,11): sDuoBaoBattleList (130,13), the role's last ten snatches, the newest first.</summary>
        [Msg(130, 11)]
        private void OnDuoBaoBattleList(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<DuobaoRecord> list = s.actor.duobaoRecords.GetRange(0, Math.Min(10, s.actor.duobaoRecords.Count));
            Writer w = new Writer().U8(list.Count);
            foreach (DuobaoRecord d in list) w.U8(d.iswin).U8(d.type).I32(d.itemid).I32(d.target).Str(d.name).I32(d.time);
            Send(s, 130, 13, w);
        }

        /// <summary>
        /// cReqDuoBaoBuyNotWarItem (130,7): type 0 buys a truce token for its price in yuanbao and uses it, 1 uses one
        /// of the bag; the truce runs its seconds from now (or from the end of the one running). sDuoBaoNotWarItem
        /// (130,10): 0 done, 1 refused (an unknown token, too few yuanbao, none in the bag), the type, the token.
        /// </summary>
        [Msg(130, 7)]
        private void OnDuoBaoNotWarItem(Session s, Reader r)
        {
            if (s.actor == null) return;
            int type = r.I32(), itemid = r.I32();
            int[] truce = Array.Find(Truces, t => t[0] == itemid);
            Item held = ItemsOf(s.actor).Find(x => x.itemid == itemid && x.count > 0);
            bool ok = truce != null && (type == 0 ? s.actor.yuanbao >= truce[2] : held != null);
            if (ok)
            {
                if (type == 0)
                {
                    s.actor.yuanbao -= truce[2];
                    SendProps(s, PropYuanbao, s.actor.yuanbao);
                }
                else TakeItem(s, held, 1);
                DateTime from = s.actor.duobaoNotWarUntil > DateTime.Now ? s.actor.duobaoNotWarUntil : DateTime.Now;
                s.actor.duobaoNotWarUntil = from.AddSeconds(truce[1]);
            }
            Send(s, 130, 10, new Writer().U8(ok ? 0 : 1).I32(type).I32(itemid));
            SendDuoBaoData(s);
        }

        /// <summary>
        /// cReqDouBaoJifenAward (130,12): an award of the day's points (0: every one reached and not taken), each taken
        /// once a day. sDouBaojifenAward (130,14): the awards given (none when refused), then the data.
        /// </summary>
        [Msg(130, 12)]
        private void OnDuoBaoJifenAward(Session s, Reader r)
        {
            if (s.actor == null) return;
            DayReset(s.actor);
            int id = r.I32();
            List<int> given = new List<int>();
            foreach (int[] award in DuobaoAwards)
            {
                int bit = 1 << award[0];
                if ((id != 0 && id != award[0]) || s.actor.duobaoJifen < award[1] || (s.actor.duobaoJifenTaken & bit) != 0) continue;
                s.actor.duobaoJifenTaken |= bit;
                given.Add(award[0]);
                GiveItem(s, award[2], award[3]);
            }
            Writer w = new Writer().I32(given.Count);
            foreach (int g in given) w.I32(g);
            Send(s, 130, 14, w);
            SendDuoBaoData(s);
        }

        /// <summary>Treasure item id: the pieces that make it (the client's Duobao table names the same).</summary>
        private static readonly Dictionary<int, int[]> DuobaoPieces = new Dictionary<int, int[]>
        {
            { 1103, new[] { 1001, 1002, 1003 } },
        };

        /// <summary>The treasure hunt's data (130,6): sDuoBaoData (130,9).</summary>
        [Msg(130, 6)]
        private void OnDuoBaoData(Session s, Reader r)
        {
            if (s.actor == null) return;
            SendDuoBaoData(s);
        }

        /// <summary>
        /// Combining a treasure (130,8): sDuoBaoComposeItem (130,11), result 0 when the role holds each of its pieces
        /// (one of each is taken and the treasure given), else 1 (as DuoBaoUI, the hunt's screen, reads it).
        /// </summary>
        [Msg(130, 8)]
        private void OnDuoBaoComposeItem(Session s, Reader r)
        {
            if (s.actor == null) return;
            int baowu = r.I32();
            int[] pieces;
            List<Item> held = new List<Item>();
            if (DuobaoPieces.TryGetValue(baowu, out pieces))
                foreach (int p in pieces)
                {
                    Item it = ItemsOf(s.actor).Find(x => x.itemid == p && x.count > 0);
                    if (it != null) held.Add(it);
                }
            bool ok = pieces != null && held.Count == pieces.Length;
            if (ok)
            {
                foreach (Item it in held) TakeItem(s, it, 1);
                GiveItem(s, baowu, 1);
            }
            Send(s, 130, 11, new Writer().U8(ok ? 0 : 1).I32(baowu));
        }
    }
}
