/*
 * Parses a two-field reply: a signed result byte, then petuid as UInt8.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sSelectFirstPet : MsgData
    {
        public sbyte result;
        public byte petuid;

        public MsgData_sSelectFirstPet() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// petuid here is one byte, while MsgData_cSelectFirstPet sends petid as a UInt16.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
        }

    }

}
