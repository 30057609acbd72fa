/*
 * Parses a reply: signed result, then itemid, itemcnt and gold as three signed Int32 values.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sSellItem : MsgData
    {
        public sbyte result;
        public int itemid;
        public int itemcnt;
        public int gold;

        public MsgData_sSellItem() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// All three Int32 reads are signed, so negative values on the wire reach these fields
        /// unchanged.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readInt32(out this.itemid);
                readBuf.readInt32(out this.itemcnt);
                readBuf.readInt32(out this.gold);
        }

    }

}
