// Stand-in for the game server: the card upgrade screen's skill level-ups and break-throughs, the cards' wake-up (its
// levels, refreshes and stones) and the wings (their levels and skill stones).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>A card's skill levels by (card uid, skill id); a skill not in it has level 0, as a new card's.</summary>
        public Dictionary<(int, int), int> petSkills = new Dictionary<(int, int), int>();
        /// <summary>A card's break-through level (its quality) by its uid; a card not in it has the first, 1, as the card list sends it.</summary>
        public Dictionary<int, int> petTupo = new Dictionary<int, int>();
        /// <summary>A card's wake-up level by its uid.</summary>
        public Dictionary<int, int> petWakeup = new Dictionary<int, int>();
        /// <summary>A woken card's 27 wake-up percents by its uid (all 100 at the first level), and its refresh not yet saved.</summary>
        public Dictionary<int, int[]> petWakeupProps = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> petWakeupRoll = new Dictionary<int, int[]>();
        /// <summary>The awakening stones set in a card's talent holes, by (card uid, stone item id).</summary>
        public HashSet<(int, int)> petStones = new HashSet<(int, int)>();
        /// <summary>The skill stones set in a wing's holes: (wing guid, hole) to the stone's guid.</summary>
        public Dictionary<(ulong, int), ulong> wingStones = new Dictionary<(ulong, int), ulong>();
    }

    public partial class Server
    {
        /// <summary>
        /// The skills that go up (the client's SkillUpgrade rows): skill id, its material, the card's star that opens it
        /// (SkillDesc openStarLevel), and the count each next level costs (level n+1 costs [n+2]); past the last the skill
        /// is at its top.
        /// </summary>
        private static readonly Dictionary<int, int[]> SkillUps = new Dictionary<int, int[]>
        {
            { 3002, new[] { 302, 0, 1, 2, 3 } }, { 3003, new[] { 302, 0, 1, 2, 3 } }, { 3006, new[] { 302, 3, 1, 2, 3 } },
            { 3004, new[] { 302, 0, 1, 2, 3 } }, { 3007, new[] { 302, 0, 1, 2, 3 } }, { 3005, new[] { 302, 0, 1, 2, 3 } }, { 3008, new[] { 302, 0, 1, 2, 3 } },
            { 3009, new[] { 302, 3, 1, 2, 3 } }, { 3010, new[] { 302, 3, 1, 2, 3 } },
        };
        /// <summary>The break-throughs (the client's CardBreakthrough rows of job 1): material, count, second material, count, gold; level n+1 is [n-1].</summary>
        private static readonly int[][] Breaks = { new[] { 302, 2, 0, 0, 200 } };
        /// <summary>The wake-up levels (the client's Awakenlevel rows): the card pieces level n+1 takes is [n].</summary>
        private static readonly int[] WakeupPieces = { 5, 10 };
        /// <summary>A wake-up refresh (the client's GlobalConfigure xilian*): gold, item and count it takes, the percents' range.</summary>
        /// <summary>
        /// A wing's next level (the client's Wing rows, id its small category * 1000 + level): wing item id, then by level
        /// n the material, its count and the gold that level n+1 takes ([3n-2 .. 3n]); past the last the wing is at its top.
        /// </summary>
        private static readonly int[] WingUps = { 2001, 302, 2, 100, 302, 3, 200 };
        /// <summary>
        /// A wing's skill holes, the yuanbao a stone's skill redraw takes (GlobalConfigure wingskillyuanbao), the skill stone
        /// (ItemDesc category 19, a new role's first, Server.Items.cs) and the skills drawn (SkillDesc).
        /// </summary>
        private const int WingHoles = 3, WingSkillYuanbao = 20, WingStone = 2101;
        private static readonly int[] WingSkills = { 3201, 3202 };
        /// <summary>A talent's protect (the client's Awakendata row 1, the first hole's, where the stones of quality 3 go): item, count, gongxun.</summary>
        private const int ProtectItem = 5001, ProtectItemCount = 1, ProtectGongxun = 50;
        private const int RefreshGold = 100, RefreshItem = 301, RefreshItemCount = 1, RefreshMin = 50, RefreshMax = 100, WakeupProps = 27;

        private Pet PetOf(Session s, int uid)
        {
            return s.actor != null ? s.actor.pets.Find(x => x.uid == uid) : null;
        }

        /// <summary>Whether the role holds count of the item (none needed when the item is 0).</summary>
        private static bool Holds(Actor a, int itemid, int count)
        {
            Item it = ItemsOf(a).Find(x => x.itemid == itemid);
            return itemid == 0 || count == 0 || it != null && it.count >= count;
        }

        private void Take(Session s, int itemid, int count)
        {
            if (itemid != 0 && count > 0) TakeItem(s, ItemsOf(s.actor).Find(x => x.itemid == itemid), count);
        }

        /// <summary>
        /// cPetSkillUpgrade (34,38) petuid, skill id, skill index: the skill's next level for its material.
        /// sPetSkillUpgrade (34,39) result, petuid, skill id, index, level; refused (1), the level kept, for a card the
        /// role has not, a skill that does not go up or that the card's star has not opened, at its top level, or short of
        /// the material.
        /// </summary>
        [Msg(34, 38)]
        private void OnPetSkillUpgrade(Session s, Reader r)
        {
            int uid = r.U8(), skill = r.I32(), index = r.U8();
            Pet p = PetOf(s, uid);
            int[] up = null;
            int level = 0, star;
            if (p != null) { SkillUps.TryGetValue(skill, out up); s.actor.petSkills.TryGetValue((uid, skill), out level); }
            if (p == null || !s.actor.petStars.TryGetValue(uid, out star)) star = 1;
            bool ok = up != null && star >= up[1] && level + 2 < up.Length && Holds(s.actor, up[0], up[level + 2]);
            if (ok)
            {
                Take(s, up[0], up[level + 2]);
                s.actor.petSkills[(uid, skill)] = ++level;
            }
            Send(s, 34, 39, new Writer().U8(ok ? 0 : 1).U8(uid).I32(skill).U8(index).U8(level));
        }

        /// <summary>
        /// cPetTupo (34,34) petuid: the card's next break-through for its materials and gold. sPetTupo (34,35) result,
        /// petuid, old and new level; refused (1), the level kept, for a card the role has not, at the last level, or on a
        /// shortfall of gold or materials.
        /// </summary>
        [Msg(34, 34)]
        private void OnPetTupo(Session s, Reader r)
        {
            int uid = r.U8();
            Pet p = PetOf(s, uid);
            int level;
            if (p == null || !s.actor.petTupo.TryGetValue(uid, out level)) level = 1;
            int[] b = p != null && level <= Breaks.Length ? Breaks[level - 1] : null;
            bool ok = b != null && s.actor.money >= b[4] && Holds(s.actor, b[0], b[1]) && Holds(s.actor, b[2], b[3]);
            int old = level;
            if (ok)
            {
                s.actor.money -= b[4];
                SendProps(s, PropMoney, s.actor.money);
                Take(s, b[0], b[1]);
                Take(s, b[2], b[3]);
                s.actor.petTupo[uid] = ++level;
            }
            Send(s, 34, 35, new Writer().U8(ok ? 0 : 1).U8(uid).U8(old).U8(level));
        }

        /// <summary>
        /// cPetJueXing (34,42) petuid: the card's next wake-up level for its pieces. sPetJueXing (34,43) result, petuid,
        /// old and new level; refused (1, short of items), the level kept, for a card the role has not, at the last
        /// level, or short of pieces.
        /// </summary>
        [Msg(34, 42)]
        private void OnPetJueXing(Session s, Reader r)
        {
            int uid = r.U8();
            Pet p = PetOf(s, uid);
            int level = 0;
            if (p != null) s.actor.petWakeup.TryGetValue(uid, out level);
            bool ok = p != null && level < WakeupPieces.Length && Holds(s.actor, PiecesOf(p), WakeupPieces[level]);
            int old = level;
            if (ok)
            {
                Take(s, PiecesOf(p), WakeupPieces[level]);
                s.actor.petWakeup[uid] = ++level;
                if (level == 1) s.actor.petWakeupProps[uid] = Enumerable.Repeat(100, WakeupProps).ToArray();
            }
            Send(s, 34, 43, new Writer().U8(ok ? 0 : 1).U8(uid).U8(old).U8(level));
        }

        private static Writer Props(int uid, int[] props)
        {
            Writer w = new Writer().U8(uid).U8(props.Length);
            foreach (int v in props) w.U16(v);
            return w;
        }

        /// <summary>
        /// cReqAptRand (34,19) petuid: a woken card's percents drawn anew, for gold and an item, kept until saved.
        /// sAptRand (34,22) petuid and the drawn percents; unanswered for a card not woken or on a shortfall.
        /// </summary>
        [Msg(34, 19)]
        private void OnWakeupRefresh(Session s, Reader r)
        {
            int uid = r.U8();
            if (PetOf(s, uid) == null || !s.actor.petWakeupProps.ContainsKey(uid) || s.actor.money < RefreshGold || !Holds(s.actor, RefreshItem, RefreshItemCount)) return;
            s.actor.money -= RefreshGold;
            SendProps(s, PropMoney, s.actor.money);
            Take(s, RefreshItem, RefreshItemCount);
            int[] roll = new int[WakeupProps];
            for (int i = 0; i < roll.Length; i++) roll[i] = mRandom.Next(RefreshMin, RefreshMax + 1);
            s.actor.petWakeupRoll[uid] = roll;
            Send(s, 34, 22, Props(uid, roll));
        }

        /// <summary>cReqAptRandSave (34,20) petuid: the drawn percents become the card's. sAptRandSave (34,23) petuid and its percents; unanswered with no draw to save.</summary>
        [Msg(34, 20)]
        private void OnWakeupRefreshSave(Session s, Reader r)
        {
            int uid = r.U8();
            int[] roll;
            if (s.actor == null || !s.actor.petWakeupRoll.TryGetValue(uid, out roll)) return;
            s.actor.petWakeupRoll.Remove(uid);
            s.actor.petWakeupProps[uid] = roll;
            Send(s, 34, 23, Props(uid, roll));
        }

        /// <summary>
        /// cPetDoJuexing (34,43) petuid, stone item id, type: 1 sets a stone of the bag in the card's hole, 2 forgets a set
        /// one (the stone is gone), 3 protects it: the stone back in the bag for the hole's cost (Protect*). sPetDoJuexing
        /// (34,44) petuid, stone, type; unanswered (the message has no result) for a card not woken, a stone not held or not
        /// set, a protect short of its cost, or another type.
        /// </summary>
        [Msg(34, 43)]
        private void OnWakeupStone(Session s, Reader r)
        {
            int uid = r.U8(), stone = r.I32(), type = r.U8();
            if (PetOf(s, uid) == null || !s.actor.petWakeup.ContainsKey(uid)) return;
            if (type == 1 && Holds(s.actor, stone, 1) && s.actor.petStones.Add((uid, stone))) Take(s, stone, 1);
            else if (type == 3 && s.actor.gongxun >= ProtectGongxun && Holds(s.actor, ProtectItem, ProtectItemCount) && s.actor.petStones.Remove((uid, stone)))
            {
                Take(s, ProtectItem, ProtectItemCount);
                s.actor.gongxun -= ProtectGongxun;
                SendProps(s, PropGongxun, s.actor.gongxun);
                GiveItem(s, stone, 1);
            }
            else if (type != 2 || !s.actor.petStones.Remove((uid, stone))) return;
            Send(s, 34, 44, new Writer().U8(uid).U32((uint)stone).U8(type));
        }

        /// <summary>
        /// cReqPetWingUpLevel (34,46) wing guid: the wing's next level for its material and gold. sPetWingUpLevel (34,48)
        /// guid, level, exp, crit: the level kept for a wing at its top or on a shortfall; unanswered for no wing of the role's.
        /// </summary>
        [Msg(34, 46)]
        private void OnWingUpLevel(Session s, Reader r)
        {
            Item wing = FindItem(s, U64(r));
            if (wing == null || wing.itemid != WingUps[0]) return;
            int n = 3 * wing.level - 2;
            if (n + 2 < WingUps.Length && s.actor.money >= WingUps[n + 2] && Holds(s.actor, WingUps[n], WingUps[n + 1]))
            {
                s.actor.money -= WingUps[n + 2];
                SendProps(s, PropMoney, s.actor.money);
                Take(s, WingUps[n], WingUps[n + 1]);
                wing.level++;
            }
            Send(s, 34, 48, new Writer().U64(wing.guid).U32((uint)wing.level).U32(0).U8(0));
        }

        /// <summary>
        /// cReqPetWingSkill (34,47) type, wing guid, hole, stone guid: 1 sets a stone of the bag in an empty hole (a stone
        /// already set there is answered as set), 2 takes the stone in the hole out. sPetWingSkill (34,49) type, wing guid, stone guid, hole; unanswered otherwise.
        /// </summary>
        [Msg(34, 47)]
        private void OnWingSkill(Session s, Reader r)
        {
            int type = r.U8();
            ulong wingGuid = U64(r), stoneGuid = U64(r);
            int hole = r.U8();
            Item wing = FindItem(s, wingGuid), stone = FindItem(s, stoneGuid);
            ulong set = 0;
            bool has = s.actor != null && s.actor.wingStones.TryGetValue((wingGuid, hole), out set);
            if (wing == null || wing.itemid != WingUps[0] || stone == null || hole >= WingHoles) return;
            if (type == 1 && (has ? set == stoneGuid : !s.actor.wingStones.ContainsValue(stoneGuid))) s.actor.wingStones[(wingGuid, hole)] = stoneGuid;
            else if (type != 2 || !has || set != stoneGuid || !s.actor.wingStones.Remove((wingGuid, hole))) return;
            Send(s, 34, 49, new Writer().U8(type).U64(wingGuid).U64(stoneGuid).U8(hole));
        }

        /// <summary>
        /// cReqPetWingReSkill (34,48) stone guid: a stone set in a wing draws its skill anew for yuanbao. sPetWingReSkill
        /// (34,50) stone guid, skill; unanswered for a stone not set or short of yuanbao.
        /// </summary>
        [Msg(34, 48)]
        private void OnWingSkillRefresh(Session s, Reader r)
        {
            ulong guid = U64(r);
            Item stone = FindItem(s, guid);
            if (stone == null || !s.actor.wingStones.ContainsValue(guid) || s.actor.yuanbao < WingSkillYuanbao) return;
            s.actor.yuanbao -= WingSkillYuanbao;
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            stone.refineExp = WingSkills[mRandom.Next(WingSkills.Length)];
            Send(s, 34, 50, new Writer().U64(guid).U32((uint)stone.refineExp));
        }
    }
}
