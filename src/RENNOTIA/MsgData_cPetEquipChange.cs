/*
 * Serializes a batch of equipment swaps: a one-byte count, then each MsgData_petEquipChangeUnit
 * written into the same buffer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_cPetEquipChange : MsgData
    {
        public byte count;
        public List<MsgData_petEquipChangeUnit> items;

        public MsgData_cPetEquipChange() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.count);
            // count bounds the loop and must not exceed items.Count; because it is a byte, it caps
            // the batch at 255 units.
            for(int i = 0; i < this.count; i++)
            {
                this.items[i].pack(buf);
            }
	        return buf.getBuf();
        }

    }

}
