/*
 * Parses a signed result, a one-byte count, then count MsgData_petEquipChangeUnit records, the
 * same unit type MsgData_cPetEquipChange packs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sPetEquipChange : MsgData
    {
        public sbyte result;
        public byte count;
        public List<MsgData_petEquipChangeUnit> items;

        public MsgData_sPetEquipChange() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.count);
                // A new list replaces the old one on each parse; count 2 makes two unit parses,
                // each consuming its four fields from the shared reader.
                this.items = new List<MsgData_petEquipChangeUnit>();
                for( int i0 = 0; i0< this.count; i0++)
                {
                    MsgData_petEquipChangeUnit t0 = new MsgData_petEquipChangeUnit();
                    t0.unpack(readBuf);
                    this.items.Add(t0);
                }
        }

    }

}
