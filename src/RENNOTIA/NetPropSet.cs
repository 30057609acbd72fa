using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// A set of changed properties: a byte count, then for each a UInt16 property id and its new
    /// Int32 value.
    /// </summary>
    public class NetPropSet
    {
        /// <summary>
        /// Ids of the main role's properties.
        /// </summary>
        public enum PropId
        {
            level = 1,
            exp = 2,
            yuanbao = 3,
            money = 4,
            tili = 5,
            huoli = 6,
            viplevel = 7,
            xiyubi = 8,
            gongchengbi = 9,
            xuezhanbi = 10,
            gongxun = 11,
            juntuanbi = 12,
            heropoints = 13,
            totalrechargecount = 14,
            firstrechargecount = 15,
            guildid = 16,
            campid = 17,
            discountstores = 18,
            skyladderFame = 19,
            reserved3 = 20,
            reserved4 = 21,
        }

        public byte count;
        public Dictionary<ushort, int> props = new Dictionary<ushort, int>();

        public void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt8(out count);
            props.Clear();
            for (int i = 0; i < count; ++i)
            {
                ushort id;
                int value;
                readBuf.readUInt16(out id);
                readBuf.readInt32(out value);
                props[id] = value;
            }
        }
    }
}
