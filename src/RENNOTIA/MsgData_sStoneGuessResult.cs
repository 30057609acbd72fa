/*
 * Parses an unsigned result byte followed by itemid as a signed Int32.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sStoneGuessResult : MsgData
    {
        public byte result;
        public int itemid;

        public MsgData_sStoneGuessResult() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// result is read with readUInt8, unlike the signed result of the pet replies.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.result);
                readBuf.readInt32(out this.itemid);
        }

    }

}
