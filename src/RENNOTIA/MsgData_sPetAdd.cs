/*
 * Parses a fixed-layout pet record with no counts or lists: identity and level bytes, a UInt16
 * petid, star, quality and aptitude bytes, four UInt16 attribute values, three UInt16 inborn
 * skills and four UInt64 equipment GUIDs.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetAdd : MsgData
    {
        public byte petuid;
        public byte level;
        public ushort petid;
        public byte star;
        public byte quality;
        public byte aptitude;
        public ushort strong;
        public ushort intel;
        public ushort agile;
        public ushort phy;
        public ushort inbornskill1;
        public ushort inbornskill2;
        public ushort inbornskill3;
        public UInt64 equip1;
        public UInt64 equip2;
        public UInt64 equip3;
        public UInt64 equip4;

        public MsgData_sPetAdd() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Seventeen reads in declaration order. The layout differs from MsgData_stPetData, which
        /// places exp, teamlist and more between these fields, so neither type can parse the
        /// other's bytes.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                // petuid and level come before the two-byte petid; reading petid first would
                // misalign every later field.
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.level);
                readBuf.readUInt16(out this.petid);
                readBuf.readUInt8(out this.star);
                readBuf.readUInt8(out this.quality);
                readBuf.readUInt8(out this.aptitude);
                readBuf.readUInt16(out this.strong);
                readBuf.readUInt16(out this.intel);
                readBuf.readUInt16(out this.agile);
                readBuf.readUInt16(out this.phy);
                readBuf.readUInt16(out this.inbornskill1);
                readBuf.readUInt16(out this.inbornskill2);
                readBuf.readUInt16(out this.inbornskill3);
                // Only four equipment slots travel here, against fifteen in MsgData_stPetData.
                readBuf.readUInt64(out this.equip1);
                readBuf.readUInt64(out this.equip2);
                readBuf.readUInt64(out this.equip3);
                readBuf.readUInt64(out this.equip4);
        }

    }

}
