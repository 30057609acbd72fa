/*
 * Encodes one item reference as a 64-bit guid followed by a 32-bit count, the same layout the sell
 * request writes.
 */
#region Header
#endregion
namespace RENNOTIA
{
    public class MsgData_stItemGuidAndCnt : MsgData
    {
        public MsgData_stItemGuidAndCnt()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeUInt64(itemguid);
            buf.writeInt32(itemcnt);
            return buf.getBuf();
        }

        public ulong itemguid;
        public int itemcnt;
    }// end
}// namespace
