/*
 * Parses a reply: signed result, petuid as UInt8, then itemid as Int32.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sPetUseExpItem : MsgData
    {
        public sbyte result;
        public byte petuid;
        public int itemid;

        public MsgData_sPetUseExpItem() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// MsgData_cPetUseExpItem sends a UInt64 itemguid, whereas this reply reads a signed Int32
        /// itemid.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readInt32(out this.itemid);
        }

    }

}
