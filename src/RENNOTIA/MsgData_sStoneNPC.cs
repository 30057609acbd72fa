/*
 * Parses two signed Int16 values, npcid then num, with no leading status byte.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sStoneNPC : MsgData
    {
        public short npcid;
        public short num;

        public MsgData_sStoneNPC() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Both are signed shorts, each holding -32768 to 32767.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt16(out this.npcid);
                readBuf.readInt16(out this.num);
        }

    }

}
