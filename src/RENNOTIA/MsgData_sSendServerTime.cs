/*
 * Decodes the server's current time and then its open time, both UInt32 and read in that order
 * from a NetReadBuf built over the given slice.
 */
using System;
using RENNOTIA;

namespace RENNOTIA
{
    public class MsgData_sSendServerTime : MsgData
    {
        public UInt32 curtime;
        public UInt32 serveropentime;
        public MsgData_sSendServerTime()
        {
        }
        public override void unpack(Byte[] bytes, int index, int len)
        {
            NetReadBuf buf= new NetReadBuf(bytes, index, len);
            unpack(buf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readUInt32(out this.curtime);
            readBuf.readUInt32(out this.serveropentime);
        }
    }
}
