/*
 * Parses three fields: petuid and level as UInt8, then exp as an unsigned UInt32.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sPetAddExp : MsgData
    {
        public byte petuid;
        public byte level;
        public uint exp;

        public MsgData_sPetAddExp() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Fixed order with no counts; unlike most pet replies here, there is no leading result
        /// byte.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.level);
                readBuf.readUInt32(out this.exp);
        }

    }

}
