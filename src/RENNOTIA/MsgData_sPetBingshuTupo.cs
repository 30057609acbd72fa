/*
 * Parses a reply with the same five-field shape as MsgData_sPetBingshuStrength: signed result,
 * petuid, item GUID, then the oldtupo and newtupo bytes.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetBingshuTupo : MsgData
    {
        public sbyte result;
        public byte petuid;
        public UInt64 itemguid;
        public byte oldtupo;
        public byte newtupo;

        public MsgData_sPetBingshuTupo() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Any change here must stay in step with the order in which the fields were written.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.oldtupo);
                readBuf.readUInt8(out this.newtupo);
        }

    }

}
