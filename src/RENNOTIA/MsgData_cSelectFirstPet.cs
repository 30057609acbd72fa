/*
 * Serializes a request whose single field, petid, is written as a UInt16.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cSelectFirstPet : MsgData
    {
        public ushort petid;

        public MsgData_cSelectFirstPet() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Uses writeUInt16, unlike MsgData_cPetGet, whose petid is a byte written with writeUInt8.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt16((ushort)this.petid);
	        return buf.getBuf();
        }

    }

}
