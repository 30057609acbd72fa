/*
 * Parses a reply shaped like MsgData_sPetEquipStrength, with one extra tupotype byte placed after
 * itemguid and before the old and new strength bytes.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetEquipTupo : MsgData
    {
        public sbyte result;
        public byte petuid;
        public byte equipindex;
        public UInt64 itemguid;
        public byte tupotype;
        public byte oldStrength;
        public byte newStrength;

        public MsgData_sPetEquipTupo() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// tupotype sits between itemguid and oldStrength; moving that read would hand each of
        /// these three bytes to the wrong field.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.equipindex);
                readBuf.readUInt64(out this.itemguid);
                readBuf.readUInt8(out this.tupotype);
                readBuf.readUInt8(out this.oldStrength);
                readBuf.readUInt8(out this.newStrength);
        }

    }

}
