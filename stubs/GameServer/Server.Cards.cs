// Stand-in for the game server: the card requests (raising a card's star with the card pieces the role holds) and the role's beauties.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>A card's star by its uid; a card not in it has its first star.</summary>
        public Dictionary<int, int> petStars = new Dictionary<int, int>();
        /// <summary>The beauties the role has won (Harem femeID); a new role has none.</summary>
        public List<int> beauties = new List<int>();
    }

    public partial class Server
    {
        /// <summary>The card pieces item (赵云将魂); a star costs ten pieces for each star the card has.</summary>
        private const int CardPieceItem = 801;
        private const int PiecesPerStar = 10;
        private const int MaxStar = 8;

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
                pieces.count -= need;
                s.actor.petStars[uid] = ++star;
            }
            Send(s, 34, 24, new Writer().U8(ok ? 0 : 1).U8(uid).U8(old).U8(star));
        }
    
        /// <summary>cGetBeautyInfo (51,1): sRetBeautyInfo (51,1) level, exp, skill index, the beauties' ids.</summary>
        [Msg(51, 1)]
        private void OnBeautyInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U16(1).U32(0).U16(0).U16(s.actor.beauties.Count);
            foreach (int id in s.actor.beauties) w.U32((uint)id);
            Send(s, 51, 1, w);
        }
    }
}
