/*
 * Serializes a request whose only field, qua, is written as a signed Int32.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cStoneRefineOnekey : MsgData
    {
        public int qua;

        public MsgData_cStoneRefineOnekey() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Negative values pass through unchanged; the method applies no range check.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeInt32((int)this.qua);
	        return buf.getBuf();
        }

    }

}
