/*
 * Parses a reply: a signed result byte, petuid, the item GUID, jinglianlevel as UInt8 and
 * jinglianexp as Int32.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetBingshuJinglian : MsgData
    {
        public sbyte result;
        public byte petuid;
        public UInt64 itemguid;
        public byte jinglianlevel;
        public int jinglianexp;

        public MsgData_sPetBingshuJinglian() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                // result is read with readInt8 into an sbyte, so values above 127 on the wire
                // arrive negative.
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.jinglianlevel);
                readBuf.readInt32(out this.jinglianexp);
        }

    }

}
