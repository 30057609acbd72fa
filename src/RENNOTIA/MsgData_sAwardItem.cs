/*
 * Decodes one award entry: an item id and an item count, read as two 32-bit ints. The item-use
 * result reads a list of these from one shared reader.
 */
#region Header
#endregion
namespace RENNOTIA
{
    public class MsgData_sAwardItem : MsgData
    {
        public MsgData_sAwardItem()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out itemid);
            readBuf.readInt32(out itemcnt);
        }

        public int itemid;
        public int itemcnt;
    }// end
}// namespace
