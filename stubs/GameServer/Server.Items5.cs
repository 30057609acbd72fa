// Stand-in for the game server: refining a war book back (its levels, stars and refines undone for what they took), pieces combined, and card chips turned into common souls.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The yuanbao that refining a book back takes, by its quality from 1 (the client's GlobalConfigure lianhuaYuanbao names the same).</summary>
        private static readonly int[] RefineBackYuanbao = { 10, 20, 30, 40, 50, 60 };

        /// <summary>A war book's quality (the client's ItemDesc names the same).</summary>
        private static readonly Dictionary<int, int> BookQuality = new Dictionary<int, int> { { 1101, 3 }, { 1102, 2 } };

        /// <summary>
        /// cPetBingshuLianhua (34,39) petuid, guid: an unworn war book goes back to its first level, no star and no refine,
        /// for its quality's yuanbao; the gold and iron of its levels and stars come back, its refine exp as lesser books
        /// (1102), one for each 100. sPetBingshuLianhua (34,40) result, petuid, guid, level, star, refine, exp, what came
        /// back (item id 1 gold); refused (1) for a worn book, one that is no war book, or a shortfall of yuanbao.
        /// </summary>
        [Msg(34, 39)]
        private void OnBookRefineBack(Session s, Reader r)
        {
            int petuid = r.U8();
            Item book = FindItem(s, U64(r));
            int quality = 0;
            bool ok = book != null && BookQuality.TryGetValue(book.itemid, out quality) && !Worn(s.actor, book.guid)
                && s.actor.yuanbao >= RefineBackYuanbao[quality - 1];
            int gold = 0, iron = 0, exp = 0;
            if (ok)
            {
                for (int l = 0; l < book.level && book.itemid == 1101 && l < BookLevels.Length; l++)
                {
                    gold += BookLevels[l][0];
                    iron += BookLevels[l][2];
                }
                int[][] stars;
                for (int st = 0; BookStars.TryGetValue(book.itemid, out stars) && st < book.strong; st++)
                {
                    gold += stars[st][3];
                    iron += stars[st][1];
                }
                for (int l = 0; l < book.refine; l++) exp += RefineLevelExp[l];
                exp += book.refineExp;
                s.actor.yuanbao -= RefineBackYuanbao[quality - 1];
                s.actor.money += gold;
                book.level = book.itemid == 1101 ? 0 : 1;
                book.strong = book.refine = book.refineExp = 0;
                if (iron > 0) GiveItem(s, 302, iron);
                for (int i = 0; i < exp / 100; i++)
                {
                    Item lesser = new Item { guid = s.actor.nextItemGuid++, itemid = 1102, count = 1, level = 1 };
                    s.actor.items.Add(lesser);
                    Send(s, 8, 2, ItemInfo(new Writer(), lesser));
                }
                SendProps(s, PropMoney, s.actor.money, PropYuanbao, s.actor.yuanbao);
            }
            Writer w = new Writer().U8(ok ? 0 : 1).U8(petuid).U64(book != null ? book.guid : 0).U8(ok ? book.level : 0).U8(0).U8(0).I32(0);
            List<int[]> back = new List<int[]>();
            if (gold > 0) back.Add(new[] { 1, gold });
            if (iron > 0) back.Add(new[] { 302, iron });
            if (exp >= 100) back.Add(new[] { 1102, exp / 100 });
            w.U8(back.Count);
            foreach (int[] b in back) w.I32(b[0]).I32(b[1]);
            Send(s, 34, 40, w);
        }

        /// <summary>A piece: how many make one, and what they make (the client's FunctionItemConfig names the same).</summary>
        private static readonly Dictionary<int, int[]> ChipRecipes = new Dictionary<int, int[]> { { 2002, new[] { 3, 2001 } } };

        /// <summary>
        /// cUseItem (8,8) of pieces, count: count times the pieces that make one go for what they make. sUseItemResult (8,10)
        /// piece id, result, what it gave; refused (1) for fewer pieces than that.
        /// </summary>
        private void CombineChips(Session s, Item chip, int count)
        {
            int[] recipe = ChipRecipes[chip.itemid];
            int itemid = chip.itemid;
            if (count < 1 || chip.count < recipe[0] * count)
            {
                Send(s, 8, 10, new Writer().I32(itemid).U8(1).U8(0));
                return;
            }
            TakeItem(s, chip, recipe[0] * count);
            GiveItem(s, recipe[1], count);
            Send(s, 8, 10, new Writer().I32(itemid).U8(0).U8(1).I32(recipe[1]).I32(count));
        }

        /// <summary>The common souls (item 802, the client's GlobalConfigure commonsoul) that each card chip turns into (its CardTrans names the same).</summary>
        private static readonly Dictionary<int, int> ChipSouls = new Dictionary<int, int> { { 801, 1 } };

        /// <summary>
        /// cChangeHunItems (34,41) count, chip id and count each: the role's card chips turn into common souls.
        /// sRetChangeHun (34,42) the souls' item id and count; none for chips that are no card's or more than the role holds.
        /// </summary>
        [Msg(34, 41)]
        private void OnChangeHun(Session s, Reader r)
        {
            int n = r.U8(), souls = 0;
            List<int[]> chips = new List<int[]>();
            for (int i = 0; i < n; i++) chips.Add(new[] { r.I32(), r.U16() });
            bool ok = s.actor != null && chips.Count > 0 && chips.TrueForAll(c =>
            {
                Item it = ItemsOf(s.actor).Find(x => x.itemid == c[0]);
                return ChipSouls.ContainsKey(c[0]) && c[1] > 0 && it != null && it.count >= c[1];
            });
            if (ok)
            {
                foreach (int[] c in chips)
                {
                    TakeItem(s, ItemsOf(s.actor).Find(x => x.itemid == c[0]), c[1]);
                    souls += ChipSouls[c[0]] * c[1];
                }
                GiveItem(s, 802, souls);
            }
            Send(s, 34, 42, new Writer().U32(802).U16(souls));
        }
    }
}
