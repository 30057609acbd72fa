/*
 * Parses a reply of four single-byte fields: signed result, petuid, oldstar and newstar.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sPetUpStar : MsgData
    {
        public sbyte result;
        public byte petuid;
        public byte oldstar;
        public byte newstar;

        public MsgData_sPetUpStar() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Reads in declaration order; only result is signed, so its wire byte can arrive negative.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.oldstar);
                readBuf.readUInt8(out this.newstar);
        }

    }

}
