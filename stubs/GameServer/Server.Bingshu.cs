// Stand-in for the game server: refining and breaking through the war books, refining a war book back (its levels,
// stars and refines undone for what they took), and the equipment star-up and promote.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Item
    {
        /// <summary>A war book's refine level and the refine exp toward the next one.</summary>
        public int refine;
        public int refineExp;
    }

    public partial class Server
    {
        /// <summary>The refine exp that each war book gives as material (the client's ItemExp table names the same).</summary>
        private static readonly Dictionary<int, int> BookExp = new Dictionary<int, int> { { 1101, 100 }, { 1102, 100 } };

        /// <summary>The exp that each refine level takes, from level 1 (the client's BingshuStrong table names the same).</summary>
        private static readonly int[] RefineLevelExp = { 100, 200 };

        /// <summary>War book id: each next star's item id, count, like books and gold (the client's BingshuTupo table names the same).</summary>
        private static readonly Dictionary<int, int[][]> BookStars = new Dictionary<int, int[][]>
        {
            { 1101, new[] { new[] { 302, 2, 0, 500 }, new[] { 302, 2, 1, 500 } } },
        };

        /// <summary>Each next star of a piece of equipment: gold, item id and count (the client's EquipStrong table names the same for each piece).</summary>
        private static readonly int[][] EquipStars = { new[] { 100, 302, 2 }, new[] { 200, 302, 4 } };

        /// <summary>Each piece that promotes: the next piece, the material, its count and gold (the client's EquipJinjie table names the same).</summary>
        private static readonly Dictionary<int, int[]> EquipPromotes = new Dictionary<int, int[]>
        {
            { 501, new[] { 505, 302, 3, 300 } }, { 502, new[] { 506, 302, 3, 300 } }, { 503, new[] { 507, 302, 3, 300 } }, { 504, new[] { 508, 302, 3, 300 } },
            { 505, new[] { 509, 302, 3, 300 } },
        };

        /// <summary>The books that a refine or break-through uses up: the role's own, unworn, untouched war books, each once, not the book itself.</summary>
        private List<Item> BookMaterials(Session s, Item book, Reader r)
        {
            int n = r.I32();
            List<Item> used = new List<Item>();
            for (int i = 0; i < n; i++)
            {
                Item it = FindItem(s, U64(r));
                int count = r.I32();
                if (it == null || it == book || used.Contains(it) || count != 1 || !BookExp.ContainsKey(it.itemid)
                    || it.strong != 0 || it.refine != 0 || it.refineExp != 0 || Worn(s.actor, it.guid)) return null;
                used.Add(it);
            }
            return used;
        }

        /// <summary>
        /// cPetBingshuJinglian (34,36) petuid, guid, books: their exp goes to the book's refine, a level for each level's
        /// exp. sPetBingshuJinglian (34,37) result, petuid, guid, level, exp; refused (1) with no books or at the top level.
        /// </summary>
        [Msg(34, 36)]
        private void OnBookRefine(Session s, Reader r)
        {
            int petuid = r.U8();
            Item book = FindItem(s, U64(r));
            List<Item> used = book != null && BookExp.ContainsKey(book.itemid) ? BookMaterials(s, book, r) : null;
            bool ok = used != null && used.Count > 0 && book.refine < RefineLevelExp.Length;
            if (ok)
            {
                foreach (Item it in used)
                {
                    book.refineExp += BookExp[it.itemid];
                    TakeItem(s, it, 1);
                }
                while (book.refine < RefineLevelExp.Length && book.refineExp >= RefineLevelExp[book.refine])
                {
                    book.refineExp -= RefineLevelExp[book.refine];
                    book.refine++;
                }
            }
            Send(s, 34, 37, new Writer().U8(ok ? 0 : 1).U8(petuid).U64(book != null ? book.guid : 0)
                .U8(book != null ? book.refine : 0).I32(book != null ? book.refineExp : 0));
        }

        /// <summary>
        /// cPetBingshuTupo (34,37) petuid, guid, like books: the next star for its item, like books and gold.
        /// sPetBingshuTupo (34,38) result, petuid, guid, old and new star; refused (1) at the top star or on a shortfall.
        /// </summary>
        [Msg(34, 37)]
        private void OnBookTupo(Session s, Reader r)
        {
            int petuid = r.U8();
            Item book = FindItem(s, U64(r));
            int[][] stars = null;
            if (book != null) BookStars.TryGetValue(book.itemid, out stars);
            List<Item> used = stars != null ? BookMaterials(s, book, r) : null;
            int[] next = used != null && book.strong < stars.Length ? stars[book.strong] : null;
            Item stock = next != null ? ItemsOf(s.actor).Find(x => x.itemid == next[0]) : null;
            int old = book != null ? book.strong : 0;
            bool ok = next != null && stock != null && stock.count >= next[1] && used.Count == next[2]
                && used.TrueForAll(x => x.itemid == book.itemid) && s.actor.money >= next[3];
            if (ok)
            {
                s.actor.money -= next[3];
                TakeItem(s, stock, next[1]);
                foreach (Item it in used) TakeItem(s, it, 1);
                book.strong++;
                SendProps(s, PropMoney, s.actor.money);
            }
            Send(s, 34, 38, new Writer().U8(ok ? 0 : 1).U8(petuid).U64(book != null ? book.guid : 0).U8(old).U8(book != null ? book.strong : 0));
        }

        /// <summary>
        /// cPetEquipStrength (34,23) petuid, equipindex, guid: a piece the card wears goes up a star for its gold and iron.
        /// sPetEquipStrength (34,26) result, petuid, equipindex, guid, old and new star; refused (1) at the top star or on a shortfall.
        /// </summary>
        [Msg(34, 23)]
        private void OnEquipStarUp(Session s, Reader r)
        {
            int petuid = r.U8(), index = r.U8();
            Item piece = FindItem(s, U64(r));
            bool worn = piece != null && s.actor.pets.Exists(p => p.uid == petuid) && System.Array.IndexOf(EquipOf(s, petuid), piece.guid) >= 0;
            int[] next = worn && piece.strong < EquipStars.Length ? EquipStars[piece.strong] : null;
            Item stock = next != null ? ItemsOf(s.actor).Find(x => x.itemid == next[1]) : null;
            int old = piece != null ? piece.strong : 0;
            bool ok = next != null && s.actor.money >= next[0] && stock != null && stock.count >= next[2];
            if (ok)
            {
                s.actor.money -= next[0];
                TakeItem(s, stock, next[2]);
                piece.strong++;
                SendProps(s, PropMoney, s.actor.money);
            }
            Send(s, 34, 26, new Writer().U8(ok ? 0 : 1).U8(petuid).U8(index).U64(piece != null ? piece.guid : 0).U8(old).U8(piece != null ? piece.strong : 0));
        }

        /// <summary>
        /// cPetEquipJinjie (34,29) petuid, equipindex, guid: the piece that the card wears there gives way to its next piece,
        /// which keeps its level and star, for the material and gold. sPetEquipJinjie (34,32) result, petuid, equipindex, old and new
        /// guid; refused (1) for a piece not worn there, one with no next piece, or on a shortfall.
        /// </summary>
        [Msg(34, 29)]
        private void OnEquipPromote(Session s, Reader r)
        {
            int petuid = r.U8(), index = r.U8();
            ulong guid = U64(r);
            Item piece = FindItem(s, guid);
            int[] next = null;
            if (piece != null && s.actor.pets.Exists(p => p.uid == petuid) && index < EquipSlots && EquipOf(s, petuid)[index] == guid)
            {
                EquipPromotes.TryGetValue(piece.itemid, out next);
            }
            Item stock = next != null ? ItemsOf(s.actor).Find(x => x.itemid == next[1]) : null;
            Item promoted = stock != null && stock.count >= next[2] && s.actor.money >= next[3]
                ? new Item { guid = s.actor.nextItemGuid++, itemid = next[0], count = 1, level = piece.level, strong = piece.strong } : null;
            if (promoted != null)
            {
                s.actor.money -= next[3];
                SendProps(s, PropMoney, s.actor.money);
                TakeItem(s, stock, next[2]);
                ItemsOf(s.actor).Add(promoted);
                Send(s, 8, 2, ItemInfo(new Writer(), promoted));
                EquipOf(s, petuid)[index] = promoted.guid;
            }
            Send(s, 34, 32, new Writer().U8(promoted != null ? 0 : 1).U8(petuid).U8(index).U64(guid).U64(promoted != null ? promoted.guid : 0));
            if (promoted != null) TakeItem(s, piece, 1);
        }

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
    }
}
