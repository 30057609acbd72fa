/*
 * Serializes a request whose single field, gstype, is written as one UInt8.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cReqStoneGuess : MsgData
    {
        public byte gstype;

        public MsgData_cReqStoneGuess() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		/// <summary>
		/// The value goes out unchecked; any byte from 0 to 255 is written as is.
		/// </summary>
		public override byte[] pack(NetWriteBuf buf) {
            buf.writeUInt8((byte)this.gstype);
	        return buf.getBuf();
        }

    }

}
