/*
 * Parses a bag update as an Int16 cnt followed by cnt MsgData_stBagItemInfo records, each read
 * from the same reader.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sBagItemUpdate : MsgData
    {
        public short cnt;
        public List<MsgData_stBagItemInfo> items;

        public MsgData_sBagItemUpdate() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt16(out this.cnt);
                // items is rebuilt on every unpack; a cnt of 0 or a negative value yields an empty
                // list, never null.
                this.items = new List<MsgData_stBagItemInfo>();
                for( int i0 = 0; i0< this.cnt; i0++)
                {
                    MsgData_stBagItemInfo t0 = new MsgData_stBagItemInfo();
                    t0.unpack(readBuf);
                    this.items.Add(t0);
                }
        }

    }

}
