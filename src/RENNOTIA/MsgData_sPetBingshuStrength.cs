/*
 * Parses a reply: signed result, petuid, item GUID, then oldstrength and newstrength as UInt8
 * values.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetBingshuStrength : MsgData
    {
        public sbyte result;
        public byte petuid;
        public UInt64 itemguid;
        public byte oldstrength;
        public byte newstrength;

        public MsgData_sPetBingshuStrength() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Reads five fields in order; oldstrength precedes newstrength, and each is an unsigned
        /// byte from 0 to 255.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.oldstrength);
                readBuf.readUInt8(out this.newstrength);
        }

    }

}
