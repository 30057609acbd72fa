// Stand-in for the game server: the card requests (raising a card's star with the card pieces the role holds, making a card from its pieces, the inheritance), the role's beauties, its kits' team and dragon balls.
using System.Collections.Generic;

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
    }

    public partial class Server
    {
        /// <summary>The card pieces item (赵云将魂); a star costs ten pieces for each star the card has.</summary>
        private const int CardPieceItem = 801;
        private const int PiecesPerStar = 10;
        private const int MaxStar = 8;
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
            Item pieces = p != null ? ItemsOf(s.actor).Find(x => x.itemid == CardPieceItem) : null;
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
        /// cPetGet (34,33) card id: the card made from its pieces, at its first star, which costs none (GlobalConfigure's
        /// cardUpStar[0]; the stars after cost PiecesPerStar each star): sPetAdd (34,2) the new card, in no team, with its
        /// four pieces. A card the role has already is not made again.
        /// </summary>
        [Msg(34, 33)]
        private void OnPetGet(Session s, Reader r)
        {
            int petid = r.U8();
            if (s.actor == null || s.actor.pets.Exists(x => x.petid == petid)) return;
            Pet p = new Pet { uid = s.actor.pets.Count + 1, petid = petid };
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
            Writer w = new Writer().U16(s.actor.beautyLevel).U32((uint)s.actor.beautyExp).U16(0).U16(s.actor.beauties.Count);
            foreach (int id in s.actor.beauties) w.U32((uint)id);
            Send(s, 51, 1, w);
        }
    }
}
