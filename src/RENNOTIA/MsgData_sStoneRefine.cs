/*
 * Parses a reply: ret as an unsigned byte, stonemoney as Int32, then series as UInt64.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sStoneRefine : MsgData
    {
        public byte ret;
        public int stonemoney;
        public UInt64 series;

        public MsgData_sStoneRefine() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// series has the same UInt64 type as the field MsgData_cStoneRefine sends; ret comes
        /// first, so reading series first would misalign the body.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.ret);
                readBuf.readInt32(out this.stonemoney);
                readBuf.readUInt64(out this.series);
        }

    }

}
