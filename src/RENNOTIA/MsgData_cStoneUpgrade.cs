/*
 * Serializes a request carrying series as a single UInt64, the same body layout
 * MsgData_cStoneRefine produces.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cStoneUpgrade : MsgData
    {
        public UInt64 series;

        public MsgData_cStoneUpgrade() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt64((UInt64)this.series);
	        return buf.getBuf();
        }

    }

}
