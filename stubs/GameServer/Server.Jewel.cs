// Stand-in for the game server: what the role's cards wear (equipment, war books, gems: fifteen slots a card), two cards trading all they wear, the stone soul, and the gem requests (setting and taking off, decomposing, upgrading, the jewel guess).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The item guid in each of a card's fifteen slots, by the card's uid (0: empty).</summary>
        public Dictionary<int, ulong[]> petEquips = new Dictionary<int, ulong[]>();
        /// <summary>The stone soul (reserved3) that decomposed gems give and upgrades take.</summary>
        public int stoneSoul;
        /// <summary>The jewel guess: the opponent now faced (1 to 4) and the free guesses left.</summary>
        public int guessNpc = 1, freeGuesses = 1;
    }

    public partial class Server
    {
        private const int PropStoneSoul = 20, EquipSlots = 15;

        /// <summary>The four pieces a new card wears in its first four slots: sword, helmet, armour, boots (the client's ItemDesc names them).</summary>
        private static readonly int[] StartEquip = { 501, 502, 503, 504 };

        /// <summary>The gold that each equipment level takes, from level 1 (the client's EquipUp table names the same).</summary>
        private static readonly int[] EquipLevelGold = { 100, 200 };

        /// <summary>Gem item id: its quality, and the soul it is worth at each level from 1 (the client's ItemDesc and gem tables name the same).</summary>
        private static readonly Dictionary<int, int[]> GemRows = new Dictionary<int, int[]>
        {
            { 1401, new[] { 2, 100, 300 } },
        };

        /// <summary>A card's slots; a new card's pieces go to the client's bag (sAddItem) as they are made.</summary>
        private static ulong[] EquipOf(Session s, int uid)
        {
            Actor a = s.actor;
            ulong[] slots;
            if (!a.petEquips.TryGetValue(uid, out slots))
            {
                slots = new ulong[EquipSlots];
                // A new card comes wearing its four pieces, not yet levelled.
                for (int i = 0; i < StartEquip.Length; i++)
                {
                    Item it = new Item { guid = a.nextItemGuid++, itemid = StartEquip[i], count = 1 };
                    ItemsOf(a).Add(it);
                    slots[i] = it.guid;
                    Send(s, 8, 2, ItemInfo(new Writer(), it));
                }
                a.petEquips[uid] = slots;
            }
            return slots;
        }

        /// <summary>Whether a card wears the item.</summary>
        private static bool Worn(Actor a, ulong guid)
        {
            foreach (ulong[] slots in a.petEquips.Values)
            {
                if (System.Array.IndexOf(slots, guid) >= 0) return true;
            }
            return false;
        }

        [AfterLogin]
        private void SendStoneSoul(Session s)
        {
            SendProps(s, PropStoneSoul, s.actor.stoneSoul);
        }

        /// <summary>
        /// cPetEquipChange (34,24) count, units (petuid, slot, old guid, new guid): sPetEquipChange (34,27) result and
        /// the units. Refused (1), nothing changed, when a card or item is not the role's, the slot does not hold the old
        /// guid, or the new item is worn already.
        /// </summary>
        [Msg(34, 24)]
        private void OnPetEquipChange(Session s, Reader r)
        {
            int count = r.U8();
            int[][] at = new int[count][];
            ulong[][] guids = new ulong[count][];
            bool ok = s.actor != null;
            for (int i = 0; i < count; i++)
            {
                at[i] = new[] { r.U8(), r.U8() };
                guids[i] = new[] { U64(r), U64(r) };
                ok = ok && s.actor.pets.Exists(p => p.uid == at[i][0]) && at[i][1] < EquipSlots
                    && EquipOf(s, at[i][0])[at[i][1]] == guids[i][0]
                    && (guids[i][1] == 0 || FindItem(s, guids[i][1]) != null && !Worn(s.actor, guids[i][1]));
            }
            Writer w = new Writer().U8(ok ? 0 : 1).U8(ok ? count : 0);
            for (int i = 0; ok && i < count; i++)
            {
                EquipOf(s, at[i][0])[at[i][1]] = guids[i][1];
                w.U8(at[i][0]).U8(at[i][1]).U64(guids[i][0]).U64(guids[i][1]);
            }
            Send(s, 34, 27, w);
        }

        /// <summary>
        /// cReqPetChangeItem (34,45) the two cards' ids: the two trade what they wear in their fifteen slots. sPetDataUpdate
        /// (34,47) both cards, then sPetChangeItem (34,46) the ids and result; refused (1) unless both are cards of the role's, two.
        /// </summary>
        [Msg(34, 45)]
        private void OnPetChangeItem(Session s, Reader r)
        {
            int master = r.I8(), pupil = r.I8();
            Pet m = s.actor != null ? s.actor.pets.Find(x => x.petid == master) : null;
            Pet p = s.actor != null ? s.actor.pets.Find(x => x.petid == pupil) : null;
            bool ok = m != null && p != null && m != p;
            if (ok)
            {
                ulong[] slots = EquipOf(s, m.uid);
                s.actor.petEquips[m.uid] = EquipOf(s, p.uid);
                s.actor.petEquips[p.uid] = slots;
                Send(s, 34, 47, PetData(s, p, PetData(s, m, new Writer().U8(2))));
            }
            Send(s, 34, 46, new Writer().U8(master).U8(pupil).U8(ok ? 0 : 1));
        }

        /// <summary>A free gem of the role's: one that no card wears.</summary>
        private Item FreeGem(Session s, ulong guid)
        {
            Item it = FindItem(s, guid);
            return it != null && GemRows.ContainsKey(it.itemid) && !Worn(s.actor, guid) ? it : null;
        }

        /// <summary>Decomposes one of a free gem's stack for the soul its level is worth; returns the soul.</summary>
        private int Decompose(Session s, Item gem)
        {
            int soul = GemRows[gem.itemid][gem.level];
            s.actor.stoneSoul += soul;
            TakeItem(s, gem, 1);
            return soul;
        }

        /// <summary>cStoneRefine (8,24) guid: sStoneRefine (8,28) result, the soul it gave, guid; refused (1) for a gem worn or not the role's.</summary>
        [Msg(8, 24)]
        private void OnStoneRefine(Session s, Reader r)
        {
            ulong guid = U64(r);
            Item gem = FreeGem(s, guid);
            int soul = gem != null ? Decompose(s, gem) : 0;
            if (gem != null) SendProps(s, PropStoneSoul, s.actor.stoneSoul);
            Send(s, 8, 28, new Writer().U8(gem != null ? 0 : 1).I32(soul).U64(guid));
        }

        /// <summary>
        /// cStoneRefineOnekey (8,25) quality bits (bit q-1: quality q): every free gem of those qualities is decomposed;
        /// sStoneRefineOnekey (8,29) result, the soul they gave; refused (1) when none is.
        /// </summary>
        [Msg(8, 25)]
        private void OnStoneRefineOnekey(Session s, Reader r)
        {
            int bits = r.I32();
            int soul = 0;
            if (s.actor != null)
            {
                foreach (Item it in ItemsOf(s.actor).ToArray())
                {
                    if (FreeGem(s, it.guid) == null || (bits & (1 << (GemRows[it.itemid][0] - 1))) == 0) continue;
                    while (FindItem(s, it.guid) != null) soul += Decompose(s, it);
                }
            }
            if (soul > 0) SendProps(s, PropStoneSoul, s.actor.stoneSoul);
            Send(s, 8, 29, new Writer().U8(soul > 0 ? 0 : 1).I32(soul));
        }

        /// <summary>
        /// cStoneUpgrade (8,26) guid: the gem's next level takes the soul between its worth and the next one's.
        /// sStoneUpgrade (8,30) result, guid; refused (1) at the last level or when the soul falls short.
        /// </summary>
        [Msg(8, 26)]
        private void OnStoneUpgrade(Session s, Reader r)
        {
            ulong guid = U64(r);
            Item gem = FindItem(s, guid);
            int[] row = gem != null && GemRows.ContainsKey(gem.itemid) ? GemRows[gem.itemid] : null;
            int cost = row != null && gem.level + 1 < row.Length ? row[gem.level + 1] - row[gem.level] : -1;
            bool ok = cost >= 0 && s.actor.stoneSoul >= cost;
            if (ok)
            {
                s.actor.stoneSoul -= cost;
                gem.level++;
                SendProps(s, PropStoneSoul, s.actor.stoneSoul);
            }
            Send(s, 8, 30, new Writer().U8(ok ? 0 : 1).U64(guid));
        }

        /// <summary>
        /// cPetEquipUpLevel (34,27) count, units (petuid, slot, guid, old level, new level): each worn item goes up to its
        /// new level for the gold of the levels between. sPetEquipUpLevel (34,30) result and the units; refused (1), nothing
        /// changed, for an item the card does not wear, an old level that is not the item's, a new one past the role's
        /// level, or when the gold falls short.
        /// </summary>
        [Msg(34, 27)]
        private void OnPetEquipUpLevel(Session s, Reader r)
        {
            int count = r.U8();
            int[][] units = new int[count][];
            Item[] items = new Item[count];
            bool ok = s.actor != null;
            int gold = 0;
            for (int i = 0; i < count; i++)
            {
                int petuid = r.U8(), slot = r.U8();
                ulong guid = U64(r);
                units[i] = new[] { petuid, slot, r.U8(), r.U8() };
                items[i] = FindItem(s, guid);
                ok = ok && items[i] != null && s.actor.pets.Exists(p => p.uid == petuid) && System.Array.IndexOf(EquipOf(s, petuid), guid) >= 0
                    && items[i].level == units[i][2] && units[i][3] > units[i][2] && units[i][3] <= System.Math.Min(s.actor.level, EquipLevelGold.Length);
                for (int l = units[i][2]; ok && l < units[i][3]; l++) gold += EquipLevelGold[l];
            }
            ok = ok && s.actor.money >= gold;
            Writer w = new Writer().U8(ok ? 0 : 1).U8(ok ? count : 0);
            for (int i = 0; ok && i < count; i++)
            {
                items[i].level = units[i][3];
                w.U8(units[i][0]).U8(units[i][1]).U64(items[i].guid).U8(units[i][2]).U8(units[i][3]);
            }
            if (ok)
            {
                s.actor.money -= gold;
                SendProps(s, PropMoney, s.actor.money);
            }
            Send(s, 34, 30, w);
        }

        /// <summary>
        /// Jewel guess opponents 1 to 4: chances of a win and of a draw in 100, the yuanbao of a sure win, the gem a win gives,
        /// the item and count a draw gives (the client's FingerGuessing table names the same prices and items); a guess for
        /// gold once no free one is left takes GuessGold (the client's GlobalConfigure FingerGuessingCost).
        /// </summary>
        private static readonly int[][] GuessRows = { new[] { 40, 30, 20, 1401, 302, 1 }, new[] { 35, 30, 40, 1401, 302, 1 }, new[] { 30, 30, 60, 1401, 302, 2 }, new[] { 25, 30, 80, 1401, 302, 2 } };
        private const int GuessGold = 100;

        /// <summary>cReqStoneNPC (8,27): sStoneNPC (8,31), the opponent now faced and the free guesses left.</summary>
        [Msg(8, 27)]
        private void OnStoneNpc(Session s, Reader r)
        {
            if (s.actor != null) Send(s, 8, 31, new Writer().U16(s.actor.guessNpc).U16(s.actor.freeGuesses));
        }

        /// <summary>
        /// cReqStoneGuess (8,28) type: 0 a free guess, or one for gold once none is left, won, drawn or lost by the opponent's
        /// chances; 1 a sure win for the opponent's yuanbao. sStoneGuessResult (8,32) result (0 won, with the gem; 1 drawn, with
        /// the count of the draw's item; 2 lost), then sStoneNPC: a win moves on to the next opponent (after the last, the first),
        /// a loss back to the first. A guess that the gold or yuanbao do not cover is refused: nothing is taken, only sStoneNPC answers.
        /// </summary>
        [Msg(8, 28)]
        private void OnStoneGuess(Session s, Reader r)
        {
            int type = r.U8();
            Actor a = s.actor;
            if (a == null) return;
            int[] row = GuessRows[a.guessNpc - 1];
            int result = -1;
            if (type == 1 && a.yuanbao >= row[2])
            {
                a.yuanbao -= row[2];
                result = 0;
            }
            else if (type == 0 && (a.freeGuesses > 0 || a.money >= GuessGold))
            {
                if (a.freeGuesses > 0) a.freeGuesses--;
                else a.money -= GuessGold;
                int roll = mRandom.Next(100);
                result = roll < row[0] ? 0 : roll < row[0] + row[1] ? 1 : 2;
            }
            if (result >= 0)
            {
                SendProps(s, PropMoney, a.money, PropYuanbao, a.yuanbao);
                if (result == 0) GiveItem(s, row[3], 1);
                if (result == 1) GiveItem(s, row[4], row[5]);
                a.guessNpc = result == 0 ? a.guessNpc % GuessRows.Length + 1 : result == 2 ? 1 : a.guessNpc;
                Send(s, 8, 32, new Writer().U8(result).I32(result == 0 ? row[3] : result == 1 ? row[5] : 0));
            }
            OnStoneNpc(s, r);
        }
    }
}
