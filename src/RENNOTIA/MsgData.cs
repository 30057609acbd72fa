namespace RENNOTIA
{
    /// <summary>
    /// The base versions return null or do nothing; subclasses override the overloads they use.
    /// </summary>
    public abstract class MsgData
    {
        /// <summary>
        /// Function systems of the dungeon maps (MapDesc.functionSystem) that the fight replies
        /// are told apart by.
        /// </summary>
        public enum FuBenFuncSystem
        {
            FB_NanMan_Sys = (int)Configs.MapDesc.FunctionSystemEnum.NANMAN,
        }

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
