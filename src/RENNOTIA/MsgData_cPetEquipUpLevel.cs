/*
 * Serializes a batch of MsgData_petEquipUpLevelUnit entries behind a one-byte count, each unit
 * packing itself into the shared buffer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_cPetEquipUpLevel : MsgData
    {
        public byte count;
        public List<MsgData_petEquipUpLevelUnit> items;

        public MsgData_cPetEquipUpLevel() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.count);
            // The loop is bounded by count rather than items.Count; with count 2 the output is the
            // count followed by units 0 and 1 back to back.
            for(int i = 0; i < this.count; i++)
            {
                this.items[i].pack(buf);
            }
	        return buf.getBuf();
        }

    }

}
