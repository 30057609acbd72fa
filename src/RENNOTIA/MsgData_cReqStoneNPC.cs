/*
 * Builds a request with no body: pack writes no fields and returns the buffer's bytes untouched.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class MsgData_cReqStoneNPC : MsgData
    {

        public MsgData_cReqStoneNPC() {
		}
		
        public override byte[] pack() {
			NetWriteBuf netWriteBuf = new NetWriteBuf();
            return pack(netWriteBuf);
        }
        
		public override byte[] pack(NetWriteBuf buf) {
	        return buf.getBuf();
        }

    }

}
