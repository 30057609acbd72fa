/*
 * Describes one equipment swap that both serializes and parses: petuid and equipindex as UInt8,
 * then olditemguid and newitemguid as UInt64. pack and unpack use the same order, so
 * MsgData_cPetEquipChange and MsgData_sPetEquipChange can carry it in their lists.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_petEquipChangeUnit : MsgData
    {
        public byte petuid;
        public byte equipindex;
        public UInt64 olditemguid;
        public UInt64 newitemguid;

        public MsgData_petEquipChangeUnit() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt8((byte)this.equipindex);
            buf.writeUInt64((UInt64)this.olditemguid);
            buf.writeUInt64((UInt64)this.newitemguid);
	        return buf.getBuf();
        }
        
		/// <summary>
		/// Wraps the given byte range in a new NetReadBuf and delegates.
		/// </summary>
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Reads from the caller's reader without creating one, so list parsers can call it once
        /// per element on a single stream.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.equipindex);
                readBuf.readUInt64(out this.olditemguid);
                readBuf.readUInt64(out this.newitemguid);
        }

    }

}
