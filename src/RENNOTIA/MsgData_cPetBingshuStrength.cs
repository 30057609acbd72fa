/*
 * Serializes a fixed-layout request of three fields: petuid as UInt8, itemguid as UInt64, then
 * count as UInt8.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cPetBingshuStrength : MsgData
    {
        public byte petuid;
        public UInt64 itemguid;
        public byte count;

        public MsgData_cPetBingshuStrength() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Call order is the wire layout; count here is a plain value and drives no loop, unlike
		/// the list-bearing requests.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt64((UInt64)this.itemguid);
            buf.writeUInt8((byte)this.count);
	        return buf.getBuf();
        }

    }

}
