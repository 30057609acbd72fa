/*
 * Parses one full pet record from a shared reader: a long fixed run of byte, short, int and UInt64
 * fields, then a one-byte count and that many UInt16 values. MsgData_sPetSendList calls unpack
 * once per pet on the same reader, so this method must consume exactly one record and stop where
 * the next begins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_stPetData : MsgData
    {
        public byte petuid;
        public byte level;
        public uint exp;
        public ushort petid;
        public byte star;
        /// <summary>
        /// teamlist and hp are the only signed Int32 fields; every other numeric field is unsigned.
        /// </summary>
        public int teamlist;
        public byte quality;
        public byte juexinglevel;
        public byte aptitude;
        public int hp;
        public ushort strong;
        public ushort intel;
        public ushort agile;
        public ushort phy;
        /// <summary>
        /// The four extra values are read right after the four base attributes and before the four
        /// rand values, in the same strong, intel, agile, phy order.
        /// </summary>
        public ushort strongextra;
        public ushort intelextra;
        public ushort agileextra;
        public ushort phyextra;
        public ushort strongrand;
        public ushort intelrand;
        public ushort agilerand;
        public ushort phyrand;
        /// <summary>
        /// revivetime and battletime are unsigned UInt32 values read between the rand group and the
        /// skills.
        /// </summary>
        public uint revivetime;
        public uint battletime;
        public ushort inbornskill1;
        public ushort inbornskill2;
        public ushort inbornskill3;
        public ushort acqskill1;
        public ushort acqskill2;
        public ushort acqskill3;
        public ushort acqskill4;
        /// <summary>
        /// Fifteen UInt64 equipment GUIDs follow, against four in MsgData_sPetAdd.
        /// </summary>
        public UInt64 equip1;
        public UInt64 equip2;
        public UInt64 equip3;
        public UInt64 equip4;
        public UInt64 equip5;
        public UInt64 equip6;
        public UInt64 equip7;
        public UInt64 equip8;
        public UInt64 equip9;
        public UInt64 equip10;
        public UInt64 equip11;
        public UInt64 equip12;
        public UInt64 equip13;
        public UInt64 equip14;
        public UInt64 equip15;
        /// <summary>
        /// count is the last fixed field read and gives how many juexingprop entries follow.
        /// </summary>
        public byte count;
        public List<ushort> juexingprop;

        public MsgData_stPetData() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// Reads in declaration order. The layout places exp, teamlist, juexinglevel and hp among
        /// the fields MsgData_sPetAdd shares, so bytes written for one record type cannot be parsed
        /// as the other.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.level);
                readBuf.readUInt32(out this.exp);
                readBuf.readUInt16(out this.petid);
                readBuf.readUInt8(out this.star);
                readBuf.readInt32(out this.teamlist);
                readBuf.readUInt8(out this.quality);
                readBuf.readUInt8(out this.juexinglevel);
                readBuf.readUInt8(out this.aptitude);
                readBuf.readInt32(out this.hp);
                readBuf.readUInt16(out this.strong);
                readBuf.readUInt16(out this.intel);
                readBuf.readUInt16(out this.agile);
                readBuf.readUInt16(out this.phy);
                readBuf.readUInt16(out this.strongextra);
                readBuf.readUInt16(out this.intelextra);
                readBuf.readUInt16(out this.agileextra);
                readBuf.readUInt16(out this.phyextra);
                readBuf.readUInt16(out this.strongrand);
                readBuf.readUInt16(out this.intelrand);
                readBuf.readUInt16(out this.agilerand);
                readBuf.readUInt16(out this.phyrand);
                readBuf.readUInt32(out this.revivetime);
                readBuf.readUInt32(out this.battletime);
                readBuf.readUInt16(out this.inbornskill1);
                readBuf.readUInt16(out this.inbornskill2);
                readBuf.readUInt16(out this.inbornskill3);
                readBuf.readUInt16(out this.acqskill1);
                readBuf.readUInt16(out this.acqskill2);
                readBuf.readUInt16(out this.acqskill3);
                readBuf.readUInt16(out this.acqskill4);
                readBuf.readUInt64(out this.equip1);
                readBuf.readUInt64(out this.equip2);
                readBuf.readUInt64(out this.equip3);
                readBuf.readUInt64(out this.equip4);
                readBuf.readUInt64(out this.equip5);
                readBuf.readUInt64(out this.equip6);
                readBuf.readUInt64(out this.equip7);
                readBuf.readUInt64(out this.equip8);
                readBuf.readUInt64(out this.equip9);
                readBuf.readUInt64(out this.equip10);
                readBuf.readUInt64(out this.equip11);
                readBuf.readUInt64(out this.equip12);
                readBuf.readUInt64(out this.equip13);
                readBuf.readUInt64(out this.equip14);
                readBuf.readUInt64(out this.equip15);
                // This byte must be read before the list so the loop knows its length; it caps
                // juexingprop at 255 values.
                readBuf.readUInt8(out this.count);
                this.juexingprop = new List<ushort>();
                // A new list is made on each parse; count 3 reads three UInt16 values in order,
                // and count 0 leaves an empty list rather than null.
                for( int i0 = 0; i0< this.count; i0++)
                {
                    ushort tmp0;
                    readBuf.readUInt16(out tmp0);
                    this.juexingprop.Add(tmp0);
                }
        }

    }

}
