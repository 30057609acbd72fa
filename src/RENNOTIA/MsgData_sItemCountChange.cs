/*
 * Parses a notice of two fields: series as UInt64, then cnt as UInt16.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sItemCountChange : MsgData
    {
        public UInt64 series;
        public UInt16 cnt;

        public MsgData_sItemCountChange() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// cnt is unsigned, so it ranges from 0 to 65535; the read order must match the order the
        /// fields were written.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt64(out this.series);
                readBuf.readUInt16(out this.cnt);
        }

    }

}
