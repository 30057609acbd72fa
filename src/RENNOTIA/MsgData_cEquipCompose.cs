/*
 * Serializes a request as a one-byte count followed by that many UInt64 item GUIDs, written
 * through NetWriteBuf in field order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_cEquipCompose : MsgData
    {
        public byte count;
        public List<UInt64> itemguid;

        public MsgData_cEquipCompose() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.count);
            // The loop runs to count, not itemguid.Count, so count must not exceed the list; count
            // 2 writes itemguid[0] then itemguid[1].
            for(int i = 0; i < this.count; i++)
            {
                buf.writeUInt64((UInt64)this.itemguid[i]);
            }
	        return buf.getBuf();
        }

    }

}
