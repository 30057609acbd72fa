// Stand-in for the game server: the cards' levels and exp (exp pills fed to a card and the team's card exp of a stage's result, no higher than the role's level; a new role's first card at the role's level, up to the top), a new role's first exp pills, and the card state that the card list sends.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>A card's level and exp by its uid; a card not in them is at level 1 with no exp, as a new card (a new role's first starts at the role's level, up to the top).</summary>
        public Dictionary<int, int> petLevel = new Dictionary<int, int>();
        public Dictionary<int, int> petExp = new Dictionary<int, int>();
        public bool expPillsGiven;
    }

    public partial class Server
    {
        /// <summary>The exp pills (the client's GlobalConfigure jingyanshuid and ItemExp rows): item id, the exp one gives.</summary>
        private static readonly Dictionary<int, int> ExpPills = new Dictionary<int, int> { { 1301, 100 }, { 1302, 300 } };
        /// <summary>The exp a card's level n takes to the next (the client's Expcard rows, level n 100*n): [n-1]; the last row's level is the top.</summary>
        private static readonly int[] CardLevelExp = Enumerable.Range(1, 50).Select(n => 100 * n).ToArray();
        /// <summary>The cards' skills that go up, by their index 1..3 (the client's SkillComboDesc rows of buttons 2 to 4): [index-1].</summary>
        private static readonly int[] BigSkills = { 3002, 3003, 3006 };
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
            foreach (int skill in BigSkills) w.U16(Of(s.actor.petSkills, (p.uid, skill), 0));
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
    }
}
