/*
 * Encodes a client request whose only payload is the unsigned 16-bit type value, written into a
 * NetWriteBuf.
 */
#region Header
#endregion
namespace RENNOTIA
{
    public class MsgData_cLangVersion : MsgData
    {
        public MsgData_cLangVersion()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt16(type);
            return buf.getBuf();
        }

        public ushort type;
    }// end
}// namespace
