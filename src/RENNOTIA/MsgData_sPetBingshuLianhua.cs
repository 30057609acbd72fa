/*
 * Parses a reply with seven fixed fields followed by a one-byte count and that many
 * MsgData_sAwardItem records. The fixed part is the signed result, petuid and the item GUID, then
 * three level bytes and an Int32.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sPetBingshuLianhua : MsgData
    {
        public sbyte result;
        public byte petuid;
        public UInt64 itemguid;
        public byte level;
        public byte tupolevel;
        public byte jinglianlevel;
        public int jianlianexp;
        public byte count;
        public List<MsgData_sAwardItem> items;

        public MsgData_sPetBingshuLianhua() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.level);
                readBuf.readUInt8(out this.tupolevel);
                readBuf.readUInt8(out this.jinglianlevel);
                // That Int32 is stored in jianlianexp. The whole fixed part must be consumed
                // before count is read.
                readBuf.readInt32(out this.jianlianexp);
                readBuf.readUInt8(out this.count);
                // items is replaced on every parse; count 2 reads two award records after the
                // fixed fields, and count 0 leaves an empty list.
                this.items = new List<MsgData_sAwardItem>();
                for( int i0 = 0; i0< this.count; i0++)
                {
                    MsgData_sAwardItem t0 = new MsgData_sAwardItem();
                    t0.unpack(readBuf);
                    this.items.Add(t0);
                }
        }

    }

}
