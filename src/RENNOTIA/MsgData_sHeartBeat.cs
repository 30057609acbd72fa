/*
 * Decodes a server message that has no body. unpack reads nothing from the buffer and sets no
 * fields.
 */
#region Header
#endregion
namespace RENNOTIA
{
    public class MsgData_sHeartBeat : MsgData
    {
        public MsgData_sHeartBeat()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
        }
    }// end
}// namespace
