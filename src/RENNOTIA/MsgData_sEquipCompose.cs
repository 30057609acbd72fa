/*
 * Parses a reply whose body is one signed Int32, stored in itemid.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_sEquipCompose : MsgData
    {
        public int itemid;

        public MsgData_sEquipCompose() {
		}
		/// <summary>
		/// Builds a reader over len bytes of bytes, starting at index, then hands off to the reader
		/// overload.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt32(out this.itemid);
        }

    }

}
