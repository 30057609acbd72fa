/*
 * Parses ret as an unsigned byte followed by stonemoney as a signed Int32.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sStoneRefineOnekey : MsgData
    {
        public byte ret;
        public int stonemoney;

        public MsgData_sStoneRefineOnekey() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Same two leading fields as MsgData_sStoneRefine, but without the trailing series.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.ret);
                readBuf.readInt32(out this.stonemoney);
        }

    }

}
