// Stand-in for the game server: the card requests (raising a card's star with the card pieces the role holds, making a
// card from its pieces, the inheritance), the role's beauties, its kits' team (its changes) and dragon balls; the
// cards' levels and exp (exp pills fed to a card and the team's card exp of a stage's result, no higher than the role's
// level; a new role's first card at the role's level, up to the top), a new role's first exp pills, and the card state
// that the card list sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>A card's star by its uid; a card not in it has its first star.</summary>
        public Dictionary<int, int> petStars = new Dictionary<int, int>();
        /// <summary>The beauties the role has won (Harem femeID); a new role has none.</summary>
        public List<int> beauties = new List<int>();
        /// <summary>The kits' team: the kit (JingNang id), then the dragon balls worn (item ids); 0 an empty slot.</summary>
        public List<int> jinNangTeam = new List<int> { 0, 0, 0, 0, 0, 0 };
        public bool dragonBallsGiven;
        /// <summary>A card's level and exp by its uid; a card not in them is at level 1 with no exp, as a new card (a new role's first starts at the role's level, up to the top).</summary>
        public Dictionary<int, int> petLevel = new Dictionary<int, int>();
        public Dictionary<int, int> petExp = new Dictionary<int, int>();
        public bool expPillsGiven;
    }

    public partial class Server
    {
        /// <summary>A card's pieces item (its Card row's fragmentId): 801 赵云将魂, 101's and the city's two, 803 and 804 102's and 103's;
        /// a star costs ten pieces for each star the card has, the card's making ten.</summary>
        private const int CardPieceItem = 801;
        private static readonly Dictionary<int, int> CardPieceItems = new Dictionary<int, int> { { 102, 803 }, { 103, 804 } };
        private const int PiecesPerStar = 10, RecruitPieces = 10;
        private const int MaxStar = 8;

        private static int PiecesOf(Pet p)
        {
            return CardPieceItems.TryGetValue(p.petid, out int id) ? id : CardPieceItem;
        }

        /// <summary>The five dragon balls (龙珠, one of each kind, quality 1) a new role starts with.</summary>
        private static readonly int[] StartDragonBalls = { 1501, 1502, 1503, 1504, 1505 };
        /// <summary>A dragon ball's next quality: item id, and the next one's id, material id, material count, gold.</summary>
        private static readonly Dictionary<int, int[]> DragonBallUps = new Dictionary<int, int[]>
        {
            { 1501, new[] { 1511, 302, 3, 300 } }, { 1502, new[] { 1512, 302, 3, 300 } }, { 1503, new[] { 1513, 302, 3, 300 } },
            { 1504, new[] { 1514, 302, 3, 300 } }, { 1505, new[] { 1515, 302, 3, 300 } }, { 1511, new[] { 1521, 302, 3, 300 } },
        };

        /// <summary>A new role's dragon balls go into its bag (before the client asks for it); sJinNangList (129,57) the kits' team.</summary>
        [AfterLogin]
        private void SendJinNang(Session s)
        {
            if (!s.actor.dragonBallsGiven)
            {
                s.actor.dragonBallsGiven = true;
                foreach (int id in StartDragonBalls) ItemsOf(s.actor).Add(new Item { guid = s.actor.nextItemGuid++, itemid = id, count = 1, level = 1 });
            }
            Writer w = new Writer().U8(s.actor.jinNangTeam.Count);
            foreach (int id in s.actor.jinNangTeam) w.I32(id);
            Send(s, 129, 57, w);
        }

        /// <summary>
        /// cReqDragonBallJinjie (129,62) item guid: the ball gives way to its next quality for the material and gold.
        /// sDragonBallJinjie (129,59) result, old and new item id; refused (1), the ball kept, for an item that is no
        /// dragon ball of the role's or has no next quality, or on a shortfall of material or gold.
        /// </summary>
        [Msg(129, 62)]
        private void OnDragonBallJinjie(Session s, Reader r)
        {
            Item ball = FindItem(s, U64(r));
            int[] up = null;
            if (ball != null) DragonBallUps.TryGetValue(ball.itemid, out up);
            Item stock = up != null ? ItemsOf(s.actor).Find(x => x.itemid == up[1]) : null;
            bool ok = stock != null && stock.count >= up[2] && s.actor.money >= up[3];
            if (ok)
            {
                s.actor.money -= up[3];
                SendProps(s, PropMoney, s.actor.money);
                TakeItem(s, stock, up[2]);
                TakeItem(s, ball, 1);
                GiveItem(s, up[0], 1);
            }
            Send(s, 129, 59, new Writer().U8(ok ? 0 : 1).I32(ball != null ? ball.itemid : 0).I32(ok ? up[0] : 0));
        }

        /// <summary>
        /// cPetUpStar (34,21): sPetUpStar (34,24) result, uid, old star, new star. Refused (1), the
        /// star kept, for a card the role has not, at the last star, or short of pieces.
        /// </summary>
        [Msg(34, 21)]
        private void OnPetUpStar(Session s, Reader r)
        {
            int uid = r.U8();
            Pet p = s.actor != null ? s.actor.pets.Find(x => x.uid == uid) : null;
            int star;
            if (p == null || !s.actor.petStars.TryGetValue(uid, out star)) star = 1;
            Item pieces = p != null ? ItemsOf(s.actor).Find(x => x.itemid == PiecesOf(p)) : null;
            int need = PiecesPerStar * star;
            bool ok = p != null && star < MaxStar && pieces != null && pieces.count >= need;
            int old = star;
            if (ok)
            {
                TakeItem(s, pieces, need);
                s.actor.petStars[uid] = ++star;
            }
            Send(s, 34, 24, new Writer().U8(ok ? 0 : 1).U8(uid).U8(old).U8(star));
        }

        /// <summary>
        /// cPetGet (34,33) card id: the card made from its pieces, at its first star, which costs RecruitPieces of them
        /// (GlobalConfigure's cardUpStar[0]; the stars after cost PiecesPerStar each star): sPetAdd (34,2) the new card, in
        /// no team, with its four pieces. A card the role has already, or short of its pieces, is not made.
        /// </summary>
        [Msg(34, 33)]
        private void OnPetGet(Session s, Reader r)
        {
            int petid = r.U8();
            if (s.actor == null || s.actor.pets.Exists(x => x.petid == petid)) return;
            Pet p = new Pet { uid = s.actor.pets.Count + 1, petid = petid };
            if (!Holds(s.actor, PiecesOf(p), RecruitPieces)) return;
            Take(s, PiecesOf(p), RecruitPieces);
            s.actor.pets.Add(p);
            Writer w = new Writer().U8(p.uid).U8(1).U16(p.petid).U8(1).U8(1).U8(0);
            for (int i = 0; i < 7; i++) w.U16(0);
            for (int i = 0; i < 4; i++) w.U64(EquipOf(s, p.uid)[i]);
            Send(s, 34, 2, w);
        }
    
        /// <summary>
        /// cPetSmriti (34,44) the master's card id, the heir's (the inheritance): the two cards of the role's trade their card
        /// ids, so the heir becomes what the master was (its level, exp, star, break-through, wake-up, skills, equipment and
        /// team place) and the master what the heir was; the client's SimritiLevel and SimritiYuanbao have no column: it
        /// opens at any level and costs nothing. sPetDataUpdate (34,47) both cards, then sPetSmriti (34,45) master, heir,
        /// result; refused (1) unless both are cards of the role's, two.
        /// </summary>
        [Msg(34, 44)]
        private void OnPetSmriti(Session s, Reader r)
        {
            int master = r.I8(), heir = r.I8();
            Pet m = s.actor != null ? s.actor.pets.Find(x => x.petid == master) : null;
            Pet h = s.actor != null ? s.actor.pets.Find(x => x.petid == heir) : null;
            bool ok = m != null && h != null && m != h;
            if (ok)
            {
                m.petid = heir;
                h.petid = master;
                Send(s, 34, 47, PetData(s, h, PetData(s, m, new Writer().U8(2))));
            }
            Send(s, 34, 45, new Writer().U8(master).U8(heir).U8(ok ? 0 : 1));
        }

        /// <summary>cGetBeautyInfo (51,1): sRetBeautyInfo (51,1) level, exp, skill index, the beauties' ids.</summary>
        [Msg(51, 1)]
        private void OnBeautyInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U16(s.actor.beautyLevel).U32((uint)s.actor.beautyExp).U16(s.actor.beautySkill).U16(s.actor.beauties.Count);
            foreach (int id in s.actor.beauties) w.U32((uint)id);
            Send(s, 51, 1, w);
        }

        /// <summary>The exp pills (the client's GlobalConfigure jingyanshuid and ItemExp rows): item id, the exp one gives.</summary>
        private static readonly Dictionary<int, int> ExpPills = new Dictionary<int, int> { { 1301, 100 }, { 1302, 300 } };
        /// <summary>The exp a card's level n takes to the next (the client's Expcard rows, level n 100*n): [n-1]; the last row's level is the top.</summary>
        private static readonly int[] CardLevelExp = Enumerable.Range(1, 50).Select(n => 100 * n).ToArray();
        /// <summary>The cards' skills that go up, by their index 1..3 (the client's SkillComboDesc rows of buttons 2 to 4 of the
        /// card's creature): [index-1]; 101's and the city's, 102's and 103's of their own.</summary>
        private static readonly int[] BigSkills = { 3002, 3003, 3006 };
        private static readonly Dictionary<int, int[]> CardBigSkills = new Dictionary<int, int[]> { { 102, new[] { 3004, 3007, 3009 } }, { 103, new[] { 3005, 3008, 3010 } } };
        /// <summary>A new role's exp pills: item id, count.</summary>
        private static readonly int[] StartExpPills = { 1301, 5 };

        private static int Of<TKey>(Dictionary<TKey, int> state, TKey key, int none)
        {
            int v;
            return state.TryGetValue(key, out v) ? v : none;
        }

        /// <summary>A new role's exp pills go into its bag, before the client asks for it.</summary>
        [AfterLogin]
        private void GiveExpPills(Session s)
        {
            if (s.actor.expPillsGiven) return;
            s.actor.expPillsGiven = true;
            ItemsOf(s.actor).Add(new Item { guid = s.actor.nextItemGuid++, itemid = StartExpPills[0], count = StartExpPills[1], level = 1 });
        }

        /// <summary>
        /// A card's part of the card list after its id: level, exp, petid, star, team list, break-through (quality),
        /// wake-up level; then (PetSkillsAndStones) its skill levels by index and the awakening stones set.
        /// </summary>
        private Writer PetState(Session s, Pet p, Writer w)
        {
            return w.U8(Of(s.actor.petLevel, p.uid, 1)).U32((uint)Of(s.actor.petExp, p.uid, 0)).U16(p.petid).U8(Of(s.actor.petStars, p.uid, 1))
                .I32(p.teamlist).U8(Of(s.actor.petTupo, p.uid, 1)).U8(Of(s.actor.petWakeup, p.uid, 0));
        }

        private Writer PetSkillsAndStones(Session s, Pet p, Writer w)
        {
            foreach (int skill in CardBigSkills.TryGetValue(p.petid, out int[] own) ? own : BigSkills) w.U16(Of(s.actor.petSkills, (p.uid, skill), 0));
            int[] stones = s.actor.petStones.Where(x => x.Item1 == p.uid).Select(x => x.Item2).Concat(new int[4]).Take(4).ToArray();
            foreach (int stone in stones) w.U16(stone);
            return w;
        }

        /// <summary>A woken card's wake-up percents (none before its wake-up).</summary>
        private Writer PetWakeupProps(Session s, Pet p, Writer w)
        {
            int[] props;
            if (!s.actor.petWakeupProps.TryGetValue(p.uid, out props)) props = new int[0];
            w.U8(props.Length);
            foreach (int v in props) w.U16(v);
            return w;
        }

        /// <summary>
        /// cPetUseExpItem (34,32) petuid, item guid: one exp pill of the role's goes into the card's exp; each level's
        /// exp takes the card a level up, no higher than the role's level nor the top, where the exp stops at the
        /// level's full. sPetAddExp (34,11) petuid, level, exp, then sPetUseExpItem (34,34) result, petuid, item id;
        /// refused (1), nothing taken, for a card the role has not, an item that is no exp pill of the role's, or a card
        /// at the role's level (or the top) with its exp full.
        /// </summary>
        [Msg(34, 32)]
        private void OnPetUseExpItem(Session s, Reader r)
        {
            int uid = r.U8();
            Item pill = FindItem(s, U64(r));
            Pet p = PetOf(s, uid);
            int level = p != null ? Of(s.actor.petLevel, uid, 1) : 1, exp = p != null ? Of(s.actor.petExp, uid, 0) : 0;
            int cap = p != null ? System.Math.Min(s.actor.level, CardLevelExp.Length) : 0;
            bool ok = p != null && pill != null && ExpPills.ContainsKey(pill.itemid) && (level < cap || level == cap && exp < CardLevelExp[level - 1]);
            if (ok)
            {
                TakeItem(s, pill, 1);
                AddPetExp(s, uid, ExpPills[pill.itemid]);
            }
            Send(s, 34, 34, new Writer().U8(ok ? 0 : 1).U8(uid).I32(pill != null ? pill.itemid : 0));
        }

        /// <summary>
        /// Exp into a card: each level's exp takes it a level up, no higher than the role's level nor the top, where
        /// the exp stops at the level's full; sPetAddExp (34,11) petuid, level, exp.
        /// </summary>
        private void AddPetExp(Session s, int uid, int add)
        {
            int level = Of(s.actor.petLevel, uid, 1), exp = Of(s.actor.petExp, uid, 0) + add;
            int cap = System.Math.Min(s.actor.level, CardLevelExp.Length);
            for (; level < cap && exp >= CardLevelExp[level - 1]; level++) exp -= CardLevelExp[level - 1];
            if (level == cap) exp = System.Math.Min(exp, CardLevelExp[level - 1]);
            s.actor.petLevel[uid] = level;
            s.actor.petExp[uid] = exp;
            Send(s, 34, 11, new Writer().U8(uid).U8(level).U32((uint)exp));
        }

        /// <summary>The card exp that a stage's result shows goes into each card of the role's team (team 1).</summary>
        private void GiveTeamCardExp(Session s, int exp)
        {
            foreach (Pet p in s.actor.pets.FindAll(x => (x.teamlist & 0xFF) != 0)) AddPetExp(s, p.uid, exp);
        }

        /// <summary>The kits (the client's JingNang rows) and the dragon balls (their item ids) the kits' team takes.</summary>
        private static readonly int[] Kits = { 1, 2, 3 };
        private static readonly int[] DragonBalls = { 1501, 1502, 1503, 1504, 1505, 1511, 1512, 1513, 1514, 1515 };

        /// <summary>
        /// cReqUpdateJinNang (129,61) old place, old id, new place, new id: the kits' team (places 1 the kit, 2..6 the balls)
        /// takes a kit or one of the role's dragon balls in a place, leaving its old place (0: none). sUpdateJinNang (129,58)
        /// result and the four; refused (1) with the place's own id again (the client sets the new place whatever the result)
        /// for a place out of the team, a kit in a ball's place or a ball in the kit's, a ball the role has not, or an old
        /// place that does not hold the old id.
        /// </summary>
        [Msg(129, 61)]
        private void OnUpdateJinNang(Session s, Reader r)
        {
            int oldpos = r.U8(), oldid = r.I32(), newpos = r.U8(), newid = r.I32();
            if (s.actor == null || newpos < 1 || newpos > s.actor.jinNangTeam.Count) return;
            List<int> team = s.actor.jinNangTeam;
            bool ok = newpos == 1 ? Array.IndexOf(Kits, newid) >= 0 : Array.IndexOf(DragonBalls, newid) >= 0 && Holds(s.actor, newid, 1);
            ok = ok && (oldid == 0 || oldpos >= 1 && oldpos <= team.Count && team[oldpos - 1] == oldid);
            if (ok)
            {
                if (oldid != 0) team[oldpos - 1] = 0;
                team[newpos - 1] = newid;
            }
            Send(s, 129, 58, new Writer().U8(ok ? 0 : 1).U8(ok ? oldpos : 0).I32(ok ? oldid : 0).U8(newpos).I32(team[newpos - 1]));
        }
    }
}
