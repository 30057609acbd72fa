using System;

namespace Configs
{
    /// <summary>One journey award row of a beauty, keyed by id: itemid[i] times itemcnt[i].</summary>
    [Serializable]
    public class BeautyTravelPrize
    {
        public int id;
        public int beautyId;
        public int[] itemid;
        public int[] itemcnt;
    }
}
