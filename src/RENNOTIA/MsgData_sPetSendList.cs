/*
 * Parses a list of pets: a one-byte count followed by that many MsgData_stPetData records, each
 * parsed from the shared reader.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class MsgData_sPetSendList : MsgData
    {
        public byte count;
        public List<MsgData_stPetData> petdata;

        public MsgData_sPetSendList() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readUInt8(out this.count);
                // petdata is replaced on each call; because count is a byte, the list holds at
                // most 255 pets, and 0 yields an empty list.
                this.petdata = new List<MsgData_stPetData>();
                for( int i0 = 0; i0< this.count; i0++)
                {
                    MsgData_stPetData t0 = new MsgData_stPetData();
                    t0.unpack(readBuf);
                    this.petdata.Add(t0);
                }
        }

    }

}
