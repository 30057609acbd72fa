/*
 * Serializes a fixed-layout request: two UInt8 fields, a UInt64 item GUID, then tupotype as a
 * trailing UInt8.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cPetEquipTupo : MsgData
    {
        public byte petuid;
        public byte equipindex;
        public UInt64 itemguid;
        public byte tupotype;

        public MsgData_cPetEquipTupo() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Extends the petuid, equipindex, itemguid layout of the other pet equipment requests with
		/// one extra byte at the end.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt8((byte)this.equipindex);
            buf.writeUInt64((UInt64)this.itemguid);
            buf.writeUInt8((byte)this.tupotype);
	        return buf.getBuf();
        }

    }

}
