/*
 * Serializes a fixed-layout request: petuid and equipindex as UInt8, then itemguid as UInt64.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cPetEquipJinjie : MsgData
    {
        public byte petuid;
        public byte equipindex;
        public UInt64 itemguid;

        public MsgData_cPetEquipJinjie() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Field order here is the wire layout; the parameterless pack() routes through this method
		/// with a new buffer.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt8((byte)this.equipindex);
            buf.writeUInt64((UInt64)this.itemguid);
	        return buf.getBuf();
        }

    }

}
