/*
 * Serializes a request in the same three-field layout as MsgData_cPetEquipJinjie: petuid,
 * equipindex, then itemguid.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cPetEquipStrength : MsgData
    {
        public byte petuid;
        public byte equipindex;
        public UInt64 itemguid;

        public MsgData_cPetEquipStrength() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Keep this order in step with whatever reads the message; swapping the two UInt8 writes
		/// would still compile.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt8((byte)this.equipindex);
            buf.writeUInt64((UInt64)this.itemguid);
	        return buf.getBuf();
        }

    }

}
