namespace RENNOTIA
{
    /// <summary>
    /// The base versions return null or do nothing; subclasses override the overloads they use.
    /// </summary>
    public abstract class MsgData
    {
        public virtual byte[] pack()
        {
            return null;
        }
        public virtual byte[] pack(NetWriteBuf destBuf)
        {
            return null;
        }
        public virtual void unpack(byte[] bytes, int index, int len)
        {
        }
        public virtual void unpack(NetReadBuf srcBuf)
        {

        }

    }
}
