/*
 * Serializes a request whose only field, series, is written as a UInt64.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cStoneRefine : MsgData
    {
        public UInt64 series;

        public MsgData_cStoneRefine() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Same single-UInt64 body as MsgData_cStoneUpgrade; the two differ only by class.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt64((UInt64)this.series);
	        return buf.getBuf();
        }

    }

}
