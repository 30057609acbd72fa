/*
 * Parses a signed result and a one-byte count, then count MsgData_petEquipUpLevelUnit records read
 * back to back from the same reader.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sPetEquipUpLevel : MsgData
    {
        public sbyte result;
        public byte count;
        public List<MsgData_petEquipUpLevelUnit> items;

        public MsgData_sPetEquipUpLevel() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.count);
                // The list is rebuilt on each parse; count 3 yields three units, each consuming
                // petuid, equipindex, itemguid, oldlevel and newlevel.
                this.items = new List<MsgData_petEquipUpLevelUnit>();
                for( int i0 = 0; i0< this.count; i0++)
                {
                    MsgData_petEquipUpLevelUnit t0 = new MsgData_petEquipUpLevelUnit();
                    t0.unpack(readBuf);
                    this.items.Add(t0);
                }
        }

    }

}
