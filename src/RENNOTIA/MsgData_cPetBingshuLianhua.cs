/*
 * Serializes a fixed-layout request: petuid as UInt8, then itemguid as UInt64.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_cPetBingshuLianhua : MsgData
    {
        public byte petuid;
        public UInt64 itemguid;

        public MsgData_cPetBingshuLianhua() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Taking the caller's buffer lets this body be written as part of a larger message; pack()
		/// supplies a fresh NetWriteBuf instead.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt64((UInt64)this.itemguid);
	        return buf.getBuf();
        }

    }

}
