/*
 * Serializes a request with the same layout as MsgData_cPetBingshuJinglian: a pet byte, an item
 * GUID, an Int32 consumeCnt, then that many MsgData_stItemGuidAndCnt entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_cPetBingshuTupo : MsgData
    {
        public byte petuid;
        public UInt64 itemguid;
        public int consumeCnt;
        public List<MsgData_stItemGuidAndCnt> items;

        public MsgData_cPetBingshuTupo() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt64((UInt64)this.itemguid);
            buf.writeInt32((int)this.consumeCnt);
            // Entries pack themselves into the shared buffer; consumeCnt, not items.Count, sets
            // how many are written, so the two must agree, and a count of 0 sends only the leading
            // fields.
            for(int i = 0; i < this.consumeCnt; i++)
            {
                this.items[i].pack(buf);
            }
	        return buf.getBuf();
        }

    }

}
