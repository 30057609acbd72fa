/*
 * Serializes a request carrying only petuid as one UInt8, the same body layout as
 * MsgData_cPetTupo.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cPetUpStar : MsgData
    {
        public byte petuid;

        public MsgData_cPetUpStar() {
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
