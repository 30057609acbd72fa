/*
 * Serializes a request carrying only petuid as a single UInt8, the same body shape as
 * MsgData_cPetUpStar.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cPetTupo : MsgData
    {
        public byte petuid;

        public MsgData_cPetTupo() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
	        return buf.getBuf();
        }

    }

}
