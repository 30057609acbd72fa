/*
 * Parses a result byte, an Int32 count and then count MsgData_sAwardItem records into items.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sBoxOpened : MsgData
    {
        public byte result;
        public int count;
        public List<MsgData_sAwardItem> items;

        public MsgData_sBoxOpened() {
        }
        public override void unpack(byte[] bytes, int index, int len) {
            NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
            // result is read unsigned here, whereas most replies in this set read result as a
            // signed Int8.
            readBuf.readUInt8(out this.result);
            readBuf.readInt32(out this.count);
            // A fresh list replaces any earlier one; count 3 reads three award records in
            // sequence, and count 0 leaves the list empty.
            this.items = new List<MsgData_sAwardItem>();
            for (int i0 = 0; i0 < this.count; i0++)
            {
                MsgData_sAwardItem t0 = new MsgData_sAwardItem();
                t0.unpack(readBuf);
                this.items.Add(t0);
            }
        }
    }
}
