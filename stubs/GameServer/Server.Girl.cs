// Stand-in for the game server: the beauties' part (the beauties' state sent after a role enters, the favour that the
// beauty's gifts raise and the beauties it wins, the beauty whose skill is used and the skill's rows, the outings: their start, list and prizes; robbing others' outings and
// striking back), answered from the role's state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One beauty's outing: its hours (4, 8 or 12), the beauty, when it left, the cards that escort her (card ids, 0 none).</summary>
    public class Journey
    {
        public int hours;
        public int beauty;
        public DateTime start;
        public int[] pos = new int[3];
        /// <summary>The role that robbed her outing (null none), when, and its team that holds her (card ids, as the strike back meets them).</summary>
        public Actor robber;
        public DateTime robTime;
        public int[] robberPos = new int[3];
    }

    /// <summary>
    /// One outing of the role's robbing page: whose (a role, or a robot of the client's robot table: ids 1 to 10), her
    /// outing, when the role robbed it (its prize an hour after).
    /// </summary>
    public class RobTarget
    {
        public int actorid;
        public string name = "";
        public Journey journey;
        public DateTime robTime;
    }

    public partial class Actor
    {
        /// <summary>The yuanbao favours (元宝宠幸) the role has left today.</summary>
        public int beautyFlowers = 1;
        /// <summary>The beauty that the role's state names (Harem femeID), 0 none.</summary>
        public int beautyStateId;
        /// <summary>The robberies of the beauties' outings the role has left today.</summary>
        public int beautyRobs = 3;
        /// <summary>The favour (好感) level and its exp; a new role is at level 1.</summary>
        public int beautyLevel = 1;
        public int beautyExp;
        /// <summary>The beauties' skill index (HaremSkill id), 0 at first.</summary>
        public int beautySkill;
        /// <summary>The beauties out on an outing now.</summary>
        public List<Journey> journeys = new List<Journey>();
        /// <summary>The outings of its robbing page, as last sent.</summary>
        public List<RobTarget> robTargets = new List<RobTarget>();
        /// <summary>The team (card ids) set for its next robbery or strike back; the fight under way: kind, the other role, beauty.</summary>
        public List<int> robTeam = new List<int>();
        public int[] beautyWar;
        public List<int> warTeam = new List<int>();
        /// <summary>The outings the role robbed, whose prize it has not taken.</summary>
        public List<RobTarget> robbed = new List<RobTarget>();
    }

    public partial class Server
    {
        /// <summary>The outings' clock: seconds since 2010-01-01 00:00 (local time), as the client reads them.</summary>
        private static readonly DateTime JourneyEpoch = new DateTime(2010, 1, 1);
        /// <summary>The outing slots (GlobalConfigure MeirenTeamOpenLV / MeirenTeamOpenVIP): a slot opens at its level or its VIP level.</summary>
        private static readonly int[] JourneySlotLevels = { 1, 30, 50 }, JourneySlotVips = { 0, 3, 6 };
        /// <summary>An outing's prize (BeautyTravelPrize) by beauty, then by hours 4, 8, 12: item, count, item, count.</summary>
        private static readonly Dictionary<int, int[][]> JourneyPrizes = new Dictionary<int, int[][]>
        {
            { 1, new[] { new[] { 302, 4, 301, 1 }, new[] { 302, 8, 301, 2 }, new[] { 302, 12, 301, 3 } } },
            { 2, new[] { new[] { 302, 8, 301, 2 }, new[] { 302, 16, 301, 4 }, new[] { 302, 24, 301, 6 } } },
        };
        /// <summary>The beauty's gifts (GlobalConfigure HaremMaterial, HaremMaterialNum, HaremMaterialPrize): item (2 yuanbao), count, favour exp.</summary>
        private static readonly int[][] BeautyGifts = { new[] { 302, 1, 10 }, new[] { 301, 1, 20 }, new[] { 1401, 1, 50 }, new[] { 2, 10, 100 } };
        /// <summary>The beauties' skill rows (HaremSkill, by id): the count of GlobalConfigure Heram's item the next index takes.</summary>
        private static readonly int[] BeautySkillCosts = { 10, 10 };
        private const int BeautySkillItem = 302;
        /// <summary>The favour levels (HaremExp): the exp each needs for the next; the last has no next.</summary>
        private static readonly int[] FavourExp = { 0, 100, 200, 300 };
        /// <summary>The beauty each favour level wins (Harem haremlevel: femeID); level 1's is won in the first chapter.</summary>
        private static readonly Dictionary<int, int> BeautyOfLevel = new Dictionary<int, int> { { 2, 2 } };
        /// <summary>The first chapter's first stage, whose pass wins 貂蝉 (Harem 1: 闯关第一章获得).</summary>
        private const int FirstChapterStage = 101, FirstChapterBeauty = 1;

        /// <summary>The robbing page's slots; the take-love fight's map (MapDesc functionSystem 2).</summary>
        private const int RobSlots = 3, RobMap = 5001;
        /// <summary>The robots of the client's robot table that fill the robbing page: one a slot, their beauty, hours, hours gone.</summary>
        private static readonly int[][] RobRobots = { new[] { 1, 1, 12, 2 }, new[] { 2, 2, 8, 3 }, new[] { 3, 1, 4, 1 } };

        /// <summary>The role of that name, for what no request of the game's sets (a beauty won in a chapter, hours gone by).</summary>
        public Actor Role(string name)
        {
            lock (mLock)
            {
                foreach (Account a in mAccounts.Values)
                {
                    Actor actor = a.actors.Find(x => x.name == name);
                    if (actor != null) return actor;
                }
                return null;
            }
        }

        /// <summary>A role that has passed the first chapter's stage has won 貂蝉 when it enters and asks for its beauties (51,1).</summary>
        [AfterLogin]
        private void WinChapterBeauty(Session s)
        {
            if (s.actor.passedStages.ContainsKey(FirstChapterStage) && !s.actor.beauties.Contains(FirstChapterBeauty)) s.actor.beauties.Add(FirstChapterBeauty);
        }

        /// <summary>sBeautyStates (51,8): robberies left, the beauty of the state, yuanbao favours left.</summary>
        [AfterLogin]
        private void SendBeautyStates(Session s)
        {
            Send(s, 51, 8, new Writer().U16(s.actor.beautyRobs).U32((uint)s.actor.beautyStateId).U16(s.actor.beautyFlowers));
        }

        /// <summary>
        /// cBeautyUpgrade (51,2) opt, item, beauty: a gift (opt 0) of a beauty the role has takes the gift's count of the
        /// item (or the yuanbao and a yuanbao favour) and gives its favour exp; the recovery (opt 1, item 0) takes every whole
        /// count of each bag gift the role holds and gives their favour exp. A level reached wins its beauty
        /// (sAddNewBeauty 51,9); it does the beauties' daily task. sBeautyUpgradeResult (51,2) opt, item, level, exp, no awards. Not answered (nothing
        /// changes) for a beauty not won, an item that is no gift, a shortfall, or at the last level.
        /// </summary>
        [Msg(51, 2)]
        private void OnBeautyUpgrade(Session s, Reader r)
        {
            int opt = r.U8(), itemid = r.I32(), beauty = r.I32();
            Actor a = s.actor;
            int[] gift = Array.Find(BeautyGifts, g => g[0] == itemid);
            if (a == null || opt > 1 || opt == 0 && gift == null || !a.beauties.Contains(beauty) || a.beautyLevel >= FavourExp.Length - 1) return;
            if (opt == 1)
            {
                int exp = a.beautyExp;
                foreach (int[] g in BeautyGifts)
                {
                    Item held = g[0] == 2 ? null : ItemsOf(a).Find(x => x.itemid == g[0] && x.count >= g[1]);
                    if (held == null) continue;
                    a.beautyExp += held.count / g[1] * g[2];
                    TakeItem(s, held, held.count / g[1] * g[1]);
                }
                if (a.beautyExp == exp) return;
            }
            else
            {
                Item stock = itemid == 2 ? null : ItemsOf(a).Find(x => x.itemid == itemid);
                if (itemid == 2 ? a.yuanbao < gift[1] || a.beautyFlowers < 1 : stock == null || stock.count < gift[1]) return;
                if (itemid == 2)
                {
                    a.yuanbao -= gift[1];
                    a.beautyFlowers--;
                    SendProps(s, PropYuanbao, a.yuanbao);
                    SendBeautyStates(s);
                }
                else TakeItem(s, stock, gift[1]);
                a.beautyExp += gift[2];
            }
            List<int> won = new List<int>();
            while (a.beautyLevel < FavourExp.Length - 1 && a.beautyExp >= FavourExp[a.beautyLevel])
            {
                a.beautyExp -= FavourExp[a.beautyLevel++];
                int id;
                if (BeautyOfLevel.TryGetValue(a.beautyLevel, out id) && !a.beauties.Contains(id)) won.Add(id);
            }
            Send(s, 51, 2, new Writer().U8(opt).U32((uint)itemid).U16(a.beautyLevel).U32((uint)a.beautyExp).U16(0));
            DailyTaskDone(s, GirlTask);
            foreach (int id in won)
            {
                a.beauties.Add(id);
                Send(s, 51, 9, new Writer().U16(id));
            }
        }

        /// <summary>cSelectBeauty (51,8) beauty: a beauty the role has becomes the one of its state (her skill in use), sBeautyStates (51,8); unanswered otherwise.</summary>
        [Msg(51, 8)]
        private void OnSelectBeauty(Session s, Reader r)
        {
            int beauty = r.I32();
            if (s.actor == null || !s.actor.beauties.Contains(beauty)) return;
            s.actor.beautyStateId = beauty;
            SendBeautyStates(s);
        }

        /// <summary>
        /// cBeautySkillUp (51,7): the skill index's next row for its cost of the item. sRetBeautySkillUp (51,7) 0, the new
        /// index; unanswered at the last row or short of the item.
        /// </summary>
        [Msg(51, 7)]
        private void OnBeautySkillUp(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null || a.beautySkill >= BeautySkillCosts.Length - 1 || !Holds(a, BeautySkillItem, BeautySkillCosts[a.beautySkill])) return;
            Take(s, BeautySkillItem, BeautySkillCosts[a.beautySkill]);
            Send(s, 51, 7, new Writer().U8(0).U16(++a.beautySkill));
        }

        /// <summary>cBeautyTravelInfo (51,10): sBeautyTravelList (51,11), the role's outings (a robbed one: its robber, the robbery's time and the robber's team).</summary>
        [Msg(51, 10)]
        private void OnJourneyList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U16(s.actor.journeys.Count);
            foreach (Journey j in s.actor.journeys)
            {
                int cards = Array.FindAll(j.pos, p => p != 0).Length;
                w.U8(j.hours).U32((uint)j.beauty).U32((uint)(j.start - JourneyEpoch).TotalSeconds).U8(cards).U32(0);
                int[] pos = j.robber != null ? j.robberPos : j.pos;
                w.U8(pos[0]).U8(pos[1]).U8(pos[2]).U32(j.robber != null ? (uint)j.robber.id : 0).U32(Since2010(j.robTime)).Str(j.robber != null ? j.robber.name : "");
            }
            Send(s, 51, 11, w);
        }

        /// <summary>
        /// cSelectBeautyTravel (51,12) hours, beauty, three card ids: the beauty leaves with the cards now.
        /// sSelectBeautyTravelResult (51,13): 0 gone; refused: -1 hours that are no outing's or a beauty the role has not
        /// or one already out, -2 no card or a card not the role's or already escorting, -3 every open slot taken.
        /// </summary>
        [Msg(51, 12)]
        private void OnJourneyStart(Session s, Reader r)
        {
            int hours = r.U8(), beauty = r.I32();
            int[] pos = { r.U8(), r.U8(), r.U8() };
            Actor a = s.actor;
            if (a == null) return;
            int result = 0;
            int slots = 0;
            for (int i = 0; i < JourneySlotLevels.Length; i++)
                if (a.level >= JourneySlotLevels[i] || a.viplevel >= JourneySlotVips[i]) slots++;
            if (hours % 4 != 0 || hours < 4 || hours > 12 || !a.beauties.Contains(beauty) || a.journeys.Exists(j => j.beauty == beauty)) result = -1;
            else if (pos[0] == 0 || Array.Exists(pos, p => p != 0 && (!a.pets.Exists(x => x.petid == p) || a.journeys.Exists(j => Array.IndexOf(j.pos, p) >= 0)))) result = -2;
            else if (a.journeys.Count >= slots) result = -3;
            if (result == 0) a.journeys.Add(new Journey { hours = hours, beauty = beauty, start = DateTime.Now, pos = pos });
            Send(s, 51, 13, new Writer().U8(result));
        }

        /// <summary>
        /// cGetBeautyTravelPrize (51,13) beauty: an outing that has reached its city ends, its prize goes to the bag.
        /// sBeautyTravelPrizeResult (51,14) result, the prize; refused: -1 no outing of that beauty, -2 not there yet.
        /// </summary>
        [Msg(51, 13)]
        private void OnJourneyPrize(Session s, Reader r)
        {
            int beauty = r.I32();
            Journey j = s.actor != null ? s.actor.journeys.Find(x => x.beauty == beauty) : null;
            int result = j == null ? -1 : DateTime.Now < j.start.AddHours(j.hours) ? -2 : 0;
            int[] prize = result == 0 ? JourneyPrizes[beauty][j.hours / 4 - 1] : new int[0];
            Writer w = new Writer().U8(result).U16(prize.Length / 2);
            for (int i = 0; i < prize.Length; i += 2)
            {
                GiveItem(s, prize[i], prize[i + 1]);
                w.I32(prize[i]).I32(prize[i + 1]);
            }
            if (result == 0) s.actor.journeys.Remove(j);
            Send(s, 51, 14, w);
        }
   
        /// <summary>
        /// cBeautyRobList (51,11): sBeautyRobList (51,12), the robbing page: the outings the role robbed, the outings of
        /// other roles that nobody robbed, then robots, three in all: robbed time, owner, name, beauty, start, hours, power, escort.
        /// </summary>
        [Msg(51, 11)]
        private void OnRobList(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            a.robTargets = new List<RobTarget>(a.robbed);
            lock (mLock)
                foreach (Account account in mAccounts.Values)
                    foreach (Actor other in account.actors)
                        foreach (Journey j in other.journeys)
                            if (other != a && j.robber == null && a.robTargets.Count < RobSlots)
                                a.robTargets.Add(new RobTarget { actorid = other.id, name = other.name, journey = j });
            foreach (int[] bot in RobRobots)
                if (a.robTargets.Count < RobSlots && !a.robTargets.Exists(t => t.actorid == bot[0]))
                    a.robTargets.Add(new RobTarget { actorid = bot[0], journey = new Journey { beauty = bot[1], hours = bot[2], start = DateTime.Now.AddHours(-bot[3]) } });
            Writer w = new Writer().U16(a.robTargets.Count);
            foreach (RobTarget t in a.robTargets)
            {
                Journey j = t.journey;
                w.U32(Since2010(t.robTime)).U32((uint)t.actorid).Str(t.name).U32((uint)j.beauty).U32(Since2010(j.start)).U8(j.hours).U32(0);
                w.U8(j.pos[0]).U8(j.pos[1]).U8(j.pos[2]);
            }
            Send(s, 51, 12, w);
        }

        private static uint Since2010(DateTime t)
        {
            return t < JourneyEpoch ? 0 : (uint)(t - JourneyEpoch).TotalSeconds;
        }

        /// <summary>The role's own outing of that beauty that another role robbed, null none.</summary>
        private static Journey RobbedJourney(Actor a, int beauty)
        {
            return a.journeys.Find(j => j.beauty == beauty && j.robber != null);
        }

        /// <summary>
        /// cSetBeautyRobTeamInfo (51,15) kind (0 rob, 1 strike back), beauty, the cards: the team of the next fight.
        /// sSetBeautyRobTeamResult (51,16): 0 set; -1 no card, a card not the role's, or no such outing on its page (rob)
        /// or no robbed outing of its own (strike back).
        /// </summary>
        [Msg(51, 15)]
        private void OnSetRobTeam(Session s, Reader r)
        {
            int kind = r.U8(), beauty = r.I32(), count = r.U8();
            List<int> team = new List<int>();
            for (int i = 0; i < count; i++) team.Add(r.U8());
            Actor a = s.actor;
            if (a == null) return;
            bool target = kind == 0 ? a.robTargets.Exists(t => t.journey.beauty == beauty && t.robTime == default(DateTime)) : RobbedJourney(a, beauty) != null;
            bool ok = target && team.Count > 0 && team.TrueForAll(id => a.pets.Exists(p => p.petid == id));
            if (ok) a.robTeam = team;
            Send(s, 51, 16, new Writer().U8(ok ? 0 : -1));
        }

        /// <summary>
        /// cBeautyWarTar (51,5) kind, the owner (rob) or the robber (strike back), beauty: the fight begins, a robbery
        /// taking one of the day's; sBeautyWarResult (51,5) result, kind, that role, beauty, then sEnterScene (0,13) into
        /// the take-love fight's map. Refused: 1 no such outing (or not robbed by that role), no team set, or no robbery
        /// left today; 2 the outing was robbed by another meanwhile. The role is in that map until it exits (20,10).
        /// </summary>
        [Msg(51, 5)]
        private void OnBeautyWar(Session s, Reader r)
        {
            int kind = r.U8(), target = r.I32(), beauty = r.I32();
            Actor a = s.actor;
            if (a == null) return;
            RobTarget rob = kind == 0 ? a.robTargets.Find(t => t.actorid == target && t.journey.beauty == beauty && t.robTime == default(DateTime)) : null;
            Journey own = kind == 1 ? RobbedJourney(a, beauty) : null;
            int result = (rob == null && (own == null || own.robber.id != target)) || a.robTeam.Count == 0 || (kind == 0 && a.beautyRobs < 1) ? 1 : 0;
            if (result == 0 && rob != null && rob.journey.robber != null) result = 2;
            Send(s, 51, 5, new Writer().U8(result).U8(kind).I32(target).U32((uint)beauty));
            if (result != 0) return;
            if (kind == 0) a.beautyRobs--;
            a.warTeam = a.robTeam;
            a.robTeam = new List<int>();
            a.beautyWar = new[] { kind, target, beauty };
            SendBeautyStates(s);
            EnterFightMap(s, RobMap);
        }

        /// <summary>
        /// cChallengBeautyResult (51,6) result (0 won), kind, the other role, beauty: the end of the fight under way. A
        /// robbery won holds the outing (its owner's shows the robber and the team it fought with); a strike back won takes it back from the robber.
        /// sRetChallengBeautyResult (51,6) result, kind; a fight not under way is answered lost (1).
        /// </summary>
        [Msg(51, 6)]
        private void OnBeautyWarEnd(Session s, Reader r)
        {
            int won = r.U8(), kind = r.U8(), target = r.I32(), beauty = r.I32();
            Actor a = s.actor;
            if (a == null) return;
            bool ours = a.beautyWar != null && a.beautyWar[0] == kind && a.beautyWar[1] == target && a.beautyWar[2] == beauty;
            a.beautyWar = null;
            if (ours && won == 0 && kind == 0)
            {
                RobTarget t = a.robTargets.Find(x => x.actorid == target && x.journey.beauty == beauty);
                t.robTime = DateTime.Now;
                a.robbed.Add(t);
                if (t.actorid > RobRobots.Length)
                {
                    t.journey.robber = a;
                    t.journey.robTime = t.robTime;
                    for (int i = 0; i < 3; i++) t.journey.robberPos[i] = i < a.warTeam.Count ? a.warTeam[i] : 0;
                }
            }
            else if (ours && won == 0)
            {
                Journey j = RobbedJourney(a, beauty);
                j.robber.robbed.RemoveAll(x => x.journey == j);
                j.robber = null;
            }
            Send(s, 51, 6, new Writer().U8(ours ? won : 1).U8(kind));
        }

        /// <summary>
        /// cGetBeautyRobPrize (51,14) owner, beauty: an hour after the robbery, its prize (an hour's of the outing's)
        /// goes to the bag. sGetBeautyRobPrizeResult (51,15) result, the prize; refused: -1 no such robbery, -2 too soon.
        /// </summary>
        [Msg(51, 14)]
        private void OnRobPrize(Session s, Reader r)
        {
            int owner = r.I32(), beauty = r.I32();
            RobTarget t = s.actor != null ? s.actor.robbed.Find(x => x.actorid == owner && x.journey.beauty == beauty) : null;
            int result = t == null ? -1 : DateTime.Now < t.robTime.AddHours(1) ? -2 : 0;
            int[] prize = result == 0 ? JourneyPrizes[beauty][t.journey.hours / 4 - 1] : new int[0];
            Writer w = new Writer().U8(result).U16(prize.Length / 2);
            for (int i = 0; i < prize.Length; i += 2)
            {
                int count = prize[i + 1] / t.journey.hours;
                if (count > 0) GiveItem(s, prize[i], count);
                w.I32(prize[i]).I32(count);
            }
            if (result == 0) s.actor.robbed.Remove(t);
            Send(s, 51, 15, w);
        }
    }
}
