/*
 * Parses ret as an unsigned byte followed by oldItem as a UInt64.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sStoneUpgrade : MsgData
    {
        public byte ret;
        public UInt64 oldItem;

        public MsgData_sStoneUpgrade() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Two reads in order; oldItem has the same UInt64 type as the series sent by
        /// MsgData_cStoneUpgrade.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.ret);
                readBuf.readUInt64(out this.oldItem);
        }

    }

}
