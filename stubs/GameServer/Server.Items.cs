// Stand-in for the game server: the role's items and money, and the bag, equipment and shop requests (selling, using,
// strengthening, buying); pieces combined, and card chips turned into common souls.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Item
    {
        public ulong guid;
        public int itemid;
        public int count;
        public int strong;
        public int level;
    }

    /// <summary>The server's own item rows: sale price, and what using one gives (tili per item; 0: not usable).</summary>
    public class ItemRow
    {
        public int price;
        public int tili;
    }

    public partial class Actor
    {
        public int money = 1000;
        public int yuanbao = 50;
        public int tili = 100;
        public int xiyubi = 100;
        public int gongxun = 100;
        public ulong nextItemGuid = 1;
        public List<Item> items;
        public Dictionary<int, int> storeBuys = new Dictionary<int, int>();
        public int normalFreeDraws;
        public int chipExchanges;
        public bool middleFreeUsed;
        public int viplevel;
        public uint vipBags;
        /// <summary>Yuanbao recharged on each of the six days that the recharge-back returns; none is paid here.</summary>
        public int[] rechargedByDay = new int[6];
        public bool rechargeBackTaken;
        /// <summary>The top bar's buys of stamina, huoli and gold made.</summary>
        public int[] topBuys = new int[3];
    }

    public partial class Server
    {
        private const int PropYuanbao = 3, PropMoney = 4, PropTili = 5, PropXiyubi = 8, PropGongxun = 11;

        /// <summary>Item id: its row. 301 stamina pill, 302 iron ore, 501..504 bronze sword, helmet, armour, boots, 1101 a war book, 1102 a lesser one, 1401 a gem, 801, 803, 804 the cards' chips (101's, 102's, 103's), 802 the common souls, 2001 a wing, 2002 its piece, 1601 a box.</summary>
        private static readonly Dictionary<int, ItemRow> ItemRows = new Dictionary<int, ItemRow>
        {
            { 301, new ItemRow { price = 10, tili = 10 } },
            { 302, new ItemRow { price = 50 } },
            { 501, new ItemRow { price = 200 } },
            { 502, new ItemRow { price = 200 } },
            { 503, new ItemRow { price = 200 } },
            { 504, new ItemRow { price = 200 } },
            { 1101, new ItemRow { price = 300 } },
            { 1102, new ItemRow { price = 100 } },
            { 1401, new ItemRow { price = 100 } },
            { 191, new ItemRow { price = 10 } },
            { 801, new ItemRow { price = 5 } },
            { 802, new ItemRow { price = 5 } },
            { 803, new ItemRow { price = 5 } },
            { 804, new ItemRow { price = 5 } },
            { 2001, new ItemRow { price = 500 } },
            { 2002, new ItemRow { price = 10 } },
            { 1601, new ItemRow { price = 10 } },
        };

        /// <summary>
        /// Store id: item id, price, and its money: yuanbao in the mall, xiyubi (the expedition's coin) in the
        /// expedition shop, guild coins in the guild store, gongxun in the wake-up shop (the client's Store table names the same).
        /// </summary>
        private static readonly Dictionary<int, int[]> StoreRows = new Dictionary<int, int[]>
        {
            { 1, new[] { 301, 20, PropYuanbao } },
            { 2, new[] { 1401, 80, PropYuanbao } },
            { 3, new[] { 1401, 30, PropXiyubi } },
            { 4, new[] { 1401, 10, PropJuntuanbi } },
            { 5, new[] { 2002, 10, PropYuanbao } },
            { 6, new[] { 192, 10, PropYuanbao } },
            { 7, new[] { 804, 10, PropXiyubi } },
            { 8, new[] { 803, 10, PropXiyubi } },
            { 11, new[] { 1601, 20, PropYuanbao } },
            { 701, new[] { 5001, 50, PropGongxun } },
        };

        /// <summary>What a new role starts with: item id, count, level (the war book not yet strengthened); its wing stone has the first wing skill.</summary>
        private static readonly int[][] StartItems = { new[] { 301, 3, 1 }, new[] { 302, 5, 1 }, new[] { 501, 1, 1 }, new[] { 1101, 1, 0 }, new[] { 1401, 2, 1 }, new[] { 1102, 1, 1 }, new[] { WingStone, 1, 1 } };

        private static List<Item> ItemsOf(Actor a)
        {
            if (a.items == null)
            {
                a.items = new List<Item>();
                foreach (int[] s in StartItems) a.items.Add(new Item { guid = a.nextItemGuid++, itemid = s[0], count = s[1], level = s[2], refineExp = s[0] == WingStone ? WingSkills[0] : 0 });
            }
            return a.items;
        }

        private static ulong U64(Reader r)
        {
            uint lo = (uint)r.I32();
            return lo | (ulong)(uint)r.I32() << 32;
        }

        private static Writer ItemInfo(Writer w, Item it, Actor a = null)
        {
            // guid, itemid, strong, level, quality, dura, duraMax, count, flag, time, deportid, skillcount and a wing's
            // stones by hole (the guid set in each of the role's wing's holes, 0 for an empty one: the client's ItemArray)
            w.U64(it.guid).U16(it.itemid).U8(it.strong).U8(it.level).U8(0).U16(it.refine).U32((uint)it.refineExp).U16(it.count).U8(0).U32(0).U8(0);
            if (a == null || it.itemid != WingUps[0]) return w.U8(0);
            w.U8(WingHoles);
            for (int hole = 0; hole < WingHoles; hole++) w.U64(a.wingStones.TryGetValue((it.guid, hole), out ulong stone) ? stone : 0);
            return w;
        }

        private static void SendProps(Session s, params int[] idValue)
        {
            Writer w = new Writer().U8(idValue.Length / 2);
            for (int i = 0; i < idValue.Length; i += 2) w.U16(idValue[i]).I32(idValue[i + 1]);
            Send(s, 0, 7, w);
        }

        /// <summary>The role's money and yuanbao (sMainactorPropertyChange), once it has entered the game.</summary>
        [AfterLogin]
        private void SendMoney(Session s)
        {
            SendProps(s, PropMoney, s.actor.money, PropYuanbao, s.actor.yuanbao, PropXiyubi, s.actor.xiyubi, PropJuntuanbi, s.actor.juntuanbi, PropGongxun, s.actor.gongxun);
        }

        /// <summary>cQueryItems (8,3): the bag, sInitBagItem (8,4).</summary>
        [Msg(8, 3)]
        private void OnQueryItems(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<Item> items = ItemsOf(s.actor);
            Writer w = new Writer().U16(items.Count);
            foreach (Item it in items) ItemInfo(w, it, s.actor);
            Send(s, 8, 4, w);
        }

        /// <summary>Takes count of an item: sItemCountChange (8,3), or sDelItem (8,1) when none is left.</summary>
        private void TakeItem(Session s, Item it, int count)
        {
            it.count -= count;
            if (it.count > 0)
            {
                Send(s, 8, 3, new Writer().U64(it.guid).U16(it.count));
                return;
            }
            s.actor.items.Remove(it);
            Send(s, 8, 1, new Writer().U64(it.guid));
        }

        /// <summary>Adds count of an item: item 1 (ItemDesc's 铜钱) to the money, else to its stack (sItemCountChange), else a new one (sAddItem 8,2).</summary>
        private void GiveItem(Session s, int itemid, int count)
        {
            if (itemid == 1)
            {
                s.actor.money += count;
                SendProps(s, PropMoney, s.actor.money);
                return;
            }
            Item it = ItemsOf(s.actor).Find(x => x.itemid == itemid);
            if (it != null)
            {
                it.count += count;
                Send(s, 8, 3, new Writer().U64(it.guid).U16(it.count));
                return;
            }
            it = new Item { guid = s.actor.nextItemGuid++, itemid = itemid, count = count, level = 1 };
            s.actor.items.Add(it);
            Send(s, 8, 2, ItemInfo(new Writer(), it));
        }

        private Item FindItem(Session s, ulong guid)
        {
            return s.actor != null ? ItemsOf(s.actor).Find(x => x.guid == guid) : null;
        }

        /// <summary>cSellItem (8,2): sSellItem (8,26) result, itemid, count, gold; refused (1) for more than the role has.</summary>
        [Msg(8, 2)]
        private void OnSellItem(Session s, Reader r)
        {
            Item it = FindItem(s, U64(r));
            int count = r.I32();
            if (it == null || count < 1 || count > it.count)
            {
                Send(s, 8, 26, new Writer().U8(1).I32(it != null ? it.itemid : 0).I32(count).I32(0));
                return;
            }
            int gold = ItemRows[it.itemid].price * count;
            s.actor.money += gold;
            TakeItem(s, it, count);
            SendProps(s, PropMoney, s.actor.money);
            Send(s, 8, 26, new Writer().U8(0).I32(it.itemid).I32(count).I32(gold));
        }

        /// <summary>
        /// cUseItem (8,8): sUseItemResult (8,10) id, result, awards; a stamina pill gives its tili. Refused (1)
        /// for an item that can not be used or more than the role has.
        /// </summary>
        [Msg(8, 8)]
        private void OnUseItem(Session s, Reader r)
        {
            Item it = FindItem(s, U64(r));
            int count = r.I32();
            if (it != null && ChipRecipes.ContainsKey(it.itemid))
            {
                CombineChips(s, it, count);
                return;
            }
            if (it != null && BoxItems.ContainsKey(it.itemid))
            {
                OpenBox(s, it, count);
                return;
            }
            if (it == null || count < 1 || count > it.count || ItemRows[it.itemid].tili == 0)
            {
                Send(s, 8, 10, new Writer().I32(it != null ? it.itemid : 0).U8(1).U8(0));
                return;
            }
            TakeItem(s, it, count);
            s.actor.tili += ItemRows[it.itemid].tili * count;
            SendProps(s, PropTili, s.actor.tili);
            Send(s, 8, 10, new Writer().I32(it.itemid).U8(0).U8(1).I32(it.itemid).I32(count));
        }

        /// <summary>cReqStoreList (12,3): sSendStoreItemList (12,1), today's buys of each store row.</summary>
        [Msg(12, 3)]
        private void OnStoreList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U16(StoreRows.Count);
            foreach (int id in StoreRows.Keys)
            {
                int n;
                s.actor.storeBuys.TryGetValue(id, out n);
                w.I32(id).U32((uint)n);
            }
            Send(s, 12, 1, w);
        }

        /// <summary>cBuyStoreItem (12,1) mid, count: sSendBuyStoreItem (12,2); refused (1) when the row's money falls short.</summary>
        [Msg(12, 1)]
        private void OnBuyStoreItem(Session s, Reader r)
        {
            int mid = r.I32(), count = r.I32();
            int[] row;
            bool ok = s.actor != null && StoreRows.TryGetValue(mid, out row) && count > 0 && Purse(s.actor, row[2]) >= row[1] * count;
            if (ok)
            {
                row = StoreRows[mid];
                Purse(s.actor, row[2]) -= row[1] * count;
                int n;
                s.actor.storeBuys.TryGetValue(mid, out n);
                s.actor.storeBuys[mid] = n + count;
                GiveItem(s, row[0], count);
                SendProps(s, row[2], Purse(s.actor, row[2]));
            }
            Send(s, 12, 2, new Writer().U8(ok ? 0 : 1).I32(mid).I32(count));
        }

        /// <summary>The role's money of that property: yuanbao, guild coins, gongxun or xiyubi.</summary>
        private static ref int Purse(Actor a, int prop)
        {
            if (prop == PropYuanbao) return ref a.yuanbao;
            if (prop == PropJuntuanbi) return ref a.juntuanbi;
            if (prop == PropGongxun) return ref a.gongxun;
            return ref a.xiyubi;
        }

        private const int ZhaoMuLing = 191, CardChip = 801, FreeNormalDraws = 5, MiddleDrawYuanbao = 300, HighDrawYuanbao = 2880;

        /// <summary>sLotteryData (43,5): the role's free draws (used normal ones, whether the middle one is due: reset 0).</summary>
        private void SendLotteryData(Session s)
        {
            Writer w = new Writer().U8(s.actor.normalFreeDraws).U32(0).U32(0).U8(0).U32(s.actor.middleFreeUsed ? 86400u : 0u).U32(0);
            Send(s, 43, 5, w.U8(0).I32(0).I32(s.actor.chipExchanges).U32(0).U8(0));
        }

        /// <summary>
        /// The common souls that a card's chip takes by the card's quality from 1 (the client's GlobalConfigure GeneralChipsCount),
        /// the chips a day (its GeneralChipsExchangePerDay) and the cards' qualities (its Card table).
        /// </summary>
        private static readonly int[] ChipSoulCost = { 1, 1, 2, 3, 5 };
        private const int ChipExchangesPerDay = 5;
        private static readonly Dictionary<int, int> CardQuality = new Dictionary<int, int> { { 101, 2 }, { 102, 3 }, { 103, 3 } };

        /// <summary>
        /// cReqPointsExchange (43,2) card uid, count: that many of the card's chips for the common souls they take.
        /// sPointsExchangeResult (43,2) result, souls left, chips today, chip id and count; refused: 1 souls short, 2 past
        /// the day's chips, 3 a count below 1 or a card not the role's.
        /// </summary>
        [Msg(43, 2)]
        private void OnPointsExchange(Session s, Reader r)
        {
            int uid = r.I32(), count = r.I32(), quality = 0;
            Actor a = s.actor;
            if (a == null) return;
            Pet p = a.pets.Find(x => x.uid == uid);
            Item souls = ItemsOf(a).Find(x => x.itemid == 802);
            int cost = p != null && CardQuality.TryGetValue(p.petid, out quality) ? ChipSoulCost[quality - 1] * count : 0;
            int result = quality == 0 || count < 1 ? 3 : a.chipExchanges + count > ChipExchangesPerDay ? 2 : souls == null || souls.count < cost ? 1 : 0;
            if (result == 0)
            {
                TakeItem(s, souls, cost);
                GiveItem(s, PiecesOf(p), count);
                a.chipExchanges += count;
            }
            Send(s, 43, 2, new Writer().U8(result).I32(souls != null ? souls.count : 0).I32(a.chipExchanges).I32(p != null ? PiecesOf(p) : 0).I32(result == 0 ? count : 0));
        }

        /// <summary>cReqLotteryData (43,4).</summary>
        [Msg(43, 4)]
        private void OnLotteryData(Session s, Reader r)
        {
            if (s.actor != null) SendLotteryData(s);
        }

        /// <summary>
        /// cReqLottery (43,1) type: a normal draw is free five times, then takes a recruit order; the middle one is
        /// free once, then takes 300 yuanbao; the high one takes 2880. sLotteryResult (43,1) result, type and what
        /// it gave (a card chip), refused (1) on a shortfall.
        /// </summary>
        [Msg(43, 1)]
        private void OnLottery(Session s, Reader r)
        {
            int type = r.U8();
            Actor a = s.actor;
            bool ok = a != null;
            if (ok && type == 0)
            {
                Item order = ItemsOf(a).Find(x => x.itemid == ZhaoMuLing);
                if (a.normalFreeDraws < FreeNormalDraws) a.normalFreeDraws++;
                else if (order != null) TakeItem(s, order, 1);
                else ok = false;
            }
            else if (ok && type == 1 && a.middleFreeUsed)
            {
                ok = a.yuanbao >= MiddleDrawYuanbao;
                if (ok) a.yuanbao -= MiddleDrawYuanbao;
            }
            else if (ok && type == 1) a.middleFreeUsed = true;
            else if (ok && type == 2)
            {
                ok = a.yuanbao >= HighDrawYuanbao;
                if (ok) a.yuanbao -= HighDrawYuanbao;
            }
            else ok = false;
            if (!ok)
            {
                Send(s, 43, 1, new Writer().U8(1).U8(type).U8(0));
                return;
            }
            GiveItem(s, CardChip, 1);
            SendProps(s, PropYuanbao, a.yuanbao);
            SendLotteryData(s);
            Send(s, 43, 1, new Writer().U8(0).U8(type).U8(1).U16(CardChip).U16(1).U16(0));
        }
        /// <summary>VIP level: its pack's price in yuanbao, item id and count (the client's VIP and Libao tables name the same).</summary>
        private static readonly int[][] VipPacks = { new[] { 40, 301, 2 }, new[] { 80, 1401, 1 } };

        /// <summary>cReqGetVipBagInfo (129,22): sVIPBagInfo, the levels whose pack was bought (one bit each).</summary>
        [Msg(129, 22)]
        private void OnVipBagInfo(Session s, Reader r)
        {
            if (s.actor != null) Send(s, 129, 22, new Writer().U32(s.actor.vipBags));
        }

        /// <summary>
        /// cReqTakeVipLevelBag (129,23) level: sVIPBagResult; refused (1) above the role's VIP level, for a pack
        /// already bought, or when the yuanbao fall short.
        /// </summary>
        [Msg(129, 23)]
        private void OnTakeVipBag(Session s, Reader r)
        {
            int level = r.U8();
            Actor a = s.actor;
            bool ok = a != null && level < VipPacks.Length && level <= a.viplevel && (a.vipBags & (1u << level)) == 0 && a.yuanbao >= VipPacks[level][0];
            if (ok)
            {
                a.yuanbao -= VipPacks[level][0];
                a.vipBags |= 1u << level;
                GiveItem(s, VipPacks[level][1], VipPacks[level][2]);
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            Send(s, 129, 23, new Writer().U8(ok ? 0 : 1));
        }
        /// <summary>
        /// The top bar's buys of stamina, huoli and gold a role may make by VIP level (the client's VIPEffect param1_0, param1_1,
        /// param1_2), and the n-th buy's amount and yuanbao of each (BuyTili addtili, addtili_yuanbao, addhuoli, addhuoli_yuanbao,
        /// addgold_0, addgold_yuanbao).
        /// </summary>
        private static readonly int[][] TopBuysByVip = { new[] { 2, 2, 2 }, new[] { 3, 3, 3 } };
        private static readonly int[][] TopBuyRows = { new[] { 60, 10, 60, 10, 2000, 10 }, new[] { 60, 20, 60, 20, 2000, 20 }, new[] { 60, 40, 60, 40, 2000, 40 } };
        private static readonly int[] TopBuyProps = { PropTili, PropHuoli, PropMoney };

        /// <summary>The buys of a kind (0 stamina, 1 huoli, 2 gold) made: sBuyTiliTimes (129,7), sBuyHuoliTimes (129,9), sBuyGoldTimes (129,11).</summary>
        private void SendTopBuys(Session s, int kind)
        {
            if (s.actor != null) Send(s, 129, 7 + 2 * kind, new Writer().U8(s.actor.topBuys[kind]));
        }

        /// <summary>cReqBuyTiliTimes (129,2).</summary>
        [Msg(129, 2)]
        private void OnTiliBuys(Session s, Reader r)
        {
            SendTopBuys(s, 0);
        }

        /// <summary>cReqBuyHuoliTimes (129,4).</summary>
        [Msg(129, 4)]
        private void OnHuoliBuys(Session s, Reader r)
        {
            SendTopBuys(s, 1);
        }

        /// <summary>cReqBuyGoldTimes (129,6).</summary>
        [Msg(129, 6)]
        private void OnGoldBuys(Session s, Reader r)
        {
            SendTopBuys(s, 2);
        }

        /// <summary>cReqBuyTiLi (129,3).</summary>
        [Msg(129, 3)]
        private void OnBuyTili(Session s, Reader r)
        {
            TopBuy(s, 0, r.U8());
        }

        /// <summary>cReqHuoLi (129,5).</summary>
        [Msg(129, 5)]
        private void OnBuyHuoli(Session s, Reader r)
        {
            TopBuy(s, 1, r.U8());
        }

        /// <summary>cReqBuyGold (129,7).</summary>
        [Msg(129, 7)]
        private void OnBuyGold(Session s, Reader r)
        {
            TopBuy(s, 2, r.U8());
        }

        /// <summary>
        /// cReqBuyTiLi (129,3), cReqHuoLi (129,5), cReqBuyGold (129,7) count: the next count buys of the kind, for their rows'
        /// yuanbao, give their amounts; none past the VIP level's buys or the rows, or when the yuanbao fall short. The buys
        /// made, then sBuyTili (129,8), sBuyHuoli (129,10), sBuyGold (129,12): result (0, or 1 refused), the yuanbao paid, the
        /// amount (gold: no crit).
        /// </summary>
        private void TopBuy(Session s, int kind, int count)
        {
            Actor a = s.actor;
            if (a == null) return;
            int done = a.topBuys[kind], paid = 0, got = 0;
            bool ok = count > 0 && done + count <= Math.Min(TopBuysByVip[Math.Min(a.viplevel, TopBuysByVip.Length - 1)][kind], TopBuyRows.Length);
            for (int i = done; ok && i < done + count; i++)
            {
                got += TopBuyRows[i][2 * kind];
                paid += TopBuyRows[i][2 * kind + 1];
            }
            ok = ok && a.yuanbao >= paid;
            if (ok)
            {
                a.topBuys[kind] += count;
                a.yuanbao -= paid;
                if (kind == 0) a.tili += got;
                else if (kind == 1) a.huoli += got;
                else a.money += got;
                SendProps(s, PropYuanbao, a.yuanbao, TopBuyProps[kind], kind == 0 ? a.tili : kind == 1 ? a.huoli : a.money);
            }
            SendTopBuys(s, kind);
            Writer w = new Writer().U8(ok ? 0 : 1).I32(ok ? paid : 0).I32(ok ? got : 0);
            Send(s, 129, 8 + 2 * kind, kind == 2 ? w.U8(0) : w);
        }

        /// <summary>cReqYuanbaoReturnInfo (48,20): sYuanbaoReturnInfo, whether it was taken and the six days' recharges.</summary>
        [Msg(48, 20)]
        private void OnRechargeBackInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U32(s.actor.rechargeBackTaken ? 1u : 0u);
            foreach (int n in s.actor.rechargedByDay) w.U32((uint)n);
            Send(s, 48, 20, w);
        }

        /// <summary>cGetYuanbaoReturnPrize (48,21): sYuanbaoReturnPrize result, yuanbao; refused (1) when taken or nothing was recharged.</summary>
        [Msg(48, 21)]
        private void OnRechargeBackPrize(Session s, Reader r)
        {
            Actor a = s.actor;
            int sum = 0;
            if (a != null) foreach (int n in a.rechargedByDay) sum += n;
            bool ok = a != null && !a.rechargeBackTaken && sum > 0;
            if (ok)
            {
                a.rechargeBackTaken = true;
                a.yuanbao += sum;
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            Send(s, 48, 21, new Writer().U8(ok ? 0 : 1).U32((uint)(ok ? sum : 0)));
        }
        /// <summary>A war book's next level: gold, material item id and count (the client's BingshuUp table names the same).</summary>
        private static readonly int[][] BookLevels = { new[] { 100, 302, 2 }, new[] { 200, 302, 2 } };

        /// <summary>
        /// cPetBingshuStrength (34,35) petuid, guid, count: sPetBingshuStrength (34,36) result, petuid, guid, old and
        /// new level; each level takes its gold and material, as many of the count as fit (the client checks the first);
        /// refused (1) when not one fits: past the role's level or on a shortfall.
        /// </summary>
        [Msg(34, 35)]
        private void OnBookStrength(Session s, Reader r)
        {
            int petuid = r.U8();
            Item book = FindItem(s, U64(r));
            int count = r.U8();
            int old = book != null ? book.level : 0, level = old;
            int gold = 0, material = 0;
            Item stock = s.actor != null ? ItemsOf(s.actor).Find(x => x.itemid == BookLevels[0][1]) : null;
            while (book != null && book.itemid == 1101 && level < old + count && level < Math.Min(s.actor.level, BookLevels.Length)
                && s.actor.money >= gold + BookLevels[level][0] && stock != null && stock.count >= material + BookLevels[level][2])
            {
                gold += BookLevels[level][0];
                material += BookLevels[level][2];
                level++;
            }
            bool ok = level > old;
            if (ok)
            {
                s.actor.money -= gold;
                TakeItem(s, stock, material);
                book.level = level;
                SendProps(s, PropMoney, s.actor.money);
            }
            Send(s, 34, 36, new Writer().U8(ok ? 0 : 1).U8(petuid).U64(book != null ? book.guid : 0).U8(old).U8(book != null ? book.level : 0));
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

        /// <summary>A box: the item and count that opening one gives (the client's OpenBoxBroadcast shows it).</summary>
        private static readonly Dictionary<int, int[]> BoxItems = new Dictionary<int, int[]> { { 1601, new[] { 1401, 1 } } };

        /// <summary>The boxes opened, newest first, at most ten: role id, name, item id and count it gave.</summary>
        private readonly List<object[]> mBoxOpens = new List<object[]>();

        /// <summary>
        /// cUseItem (8,8) of boxes, count: they open for what each holds. sUseItemResult (8,10) box id, result, what
        /// they gave; refused (1) for more than the role has.
        /// </summary>
        private void OpenBox(Session s, Item box, int count)
        {
            int[] gives = BoxItems[box.itemid];
            if (count < 1 || count > box.count)
            {
                Send(s, 8, 10, new Writer().I32(box.itemid).U8(1).U8(0));
                return;
            }
            TakeItem(s, box, count);
            GiveItem(s, gives[0], gives[1] * count);
            mBoxOpens.Insert(0, new object[] { s.actor.id, s.actor.name, gives[0], gives[1] * count });
            if (mBoxOpens.Count > 10) mBoxOpens.RemoveAt(10);
            Send(s, 8, 10, new Writer().I32(box.itemid).U8(0).U8(1).I32(gives[0]).I32(gives[1] * count));
        }

        /// <summary>cReqGetLotteryMsgList (43,3): sLotteryMsgList (43,4), the boxes opened: role id, name, item id, count, type.</summary>
        [Msg(43, 3)]
        private void OnBoxOpens(Session s, Reader r)
        {
            Writer w = new Writer().U8(mBoxOpens.Count);
            foreach (object[] o in mBoxOpens) w.I32((int)o[0]).Str((string)o[1]).U16((int)o[2]).U16((int)o[3]).U8(0);
            Send(s, 43, 4, w);
        }

        /// <summary>The common souls (item 802, the client's GlobalConfigure commonsoul) that each card chip turns into (its CardTrans names the same).</summary>
        private static readonly Dictionary<int, int> ChipSouls = new Dictionary<int, int> { { 801, 1 }, { 803, 1 }, { 804, 1 } };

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
