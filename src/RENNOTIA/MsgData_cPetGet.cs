/*
 * Serializes a request whose whole body is petid, written as one UInt8.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cPetGet : MsgData
    {
        public byte petid;

        public MsgData_cPetGet() {
        }
        public override byte[] pack()
        {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Writes into the supplied buffer and returns getBuf, the same two-step shape every
		/// request here uses.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt8((byte) this.petid);
	        return buf.getBuf();
        }
    }
}
