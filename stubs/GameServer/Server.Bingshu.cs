// Stand-in for the game server: refining and breaking through the war books, and the equipment star-up and promote.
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
    }
}
