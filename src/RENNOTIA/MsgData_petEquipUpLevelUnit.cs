/*
 * Describes one equipment level change that both serializes and parses: petuid, equipindex,
 * itemguid, oldlevel and newlevel. pack writes and unpack reads in that same order, which lets
 * MsgData_cPetEquipUpLevel and MsgData_sPetEquipUpLevel carry lists of it.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_petEquipUpLevelUnit : MsgData
    {
        public byte petuid;
        public byte equipindex;
        public UInt64 itemguid;
        public byte oldlevel;
        public byte newlevel;

        public MsgData_petEquipUpLevelUnit() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// Inside a parent's loop this writes into the parent's buffer, and the returned array is
		/// then ignored.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.petuid);
            buf.writeUInt8((byte)this.equipindex);
            buf.writeUInt64((UInt64)this.itemguid);
            buf.writeUInt8((byte)this.oldlevel);
            buf.writeUInt8((byte)this.newlevel);
	        return buf.getBuf();
        }
        
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Consumes five fields from the shared reader, leaving it where the next unit begins.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.equipindex);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.oldlevel);
                readBuf.readUInt8(out this.newlevel);
        }

    }

}
