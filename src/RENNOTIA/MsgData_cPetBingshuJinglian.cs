/*
 * Serializes a request as a pet byte, an item GUID and an Int32 consumeCnt, then consumeCnt nested
 * MsgData_stItemGuidAndCnt entries written into the same buffer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_cPetBingshuJinglian : MsgData
    {
        public byte petuid;
        public UInt64 itemguid;
        public int consumeCnt;
        public List<MsgData_stItemGuidAndCnt> items;

        public MsgData_cPetBingshuJinglian() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt64((UInt64)this.itemguid);
            buf.writeInt32((int)this.consumeCnt);
            // Each entry's pack(buf) writes into this buffer, and the array it returns is
            // discarded; consumeCnt must not exceed items.Count, and zero or a negative value
            // writes no entries.
            for(int i = 0; i < this.consumeCnt; i++)
            {
                this.items[i].pack(buf);
            }
	        return buf.getBuf();
        }

    }

}
