/*
 * Parses a reply: signed result, petuid, equipindex, then olditemguid and newitemguid as UInt64
 * values.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class MsgData_sPetEquipJinjie : MsgData
    {
        public sbyte result;
        public byte petuid;
        public byte equipindex;
        public UInt64 olditemguid;
        public UInt64 newitemguid;

        public MsgData_sPetEquipJinjie() {
		}
		public override void unpack(byte[] bytes, int index, int len) {
			NetReadBuf netReadBuf = new NetReadBuf(bytes, index, len);
            unpack(netReadBuf);
        }

        /// <summary>
        /// After result, the field order matches MsgData_petEquipChangeUnit, but the leading result
        /// byte means that unit's unpack cannot read this body directly.
        /// </summary>
        public override void unpack(NetReadBuf readBuf)
        {
                readBuf.readInt8(out this.result);
                readBuf.readUInt8(out this.petuid);
                readBuf.readUInt8(out this.equipindex);
                readBuf.readUInt64(out this.olditemguid);
                readBuf.readUInt64(out this.newitemguid);
        }

    }

}
