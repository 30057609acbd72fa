/*
 * Request for MsgData_sOpenBoxResult, whose whole payload is the single ntype byte.
 */
namespace RENNOTIA
{
   public class MsgData_cReqOpenBox : MsgData
    {
	    public byte ntype;//1-免费，3-钻石

	    // 无参构造函数
        public MsgData_cReqOpenBox()
         {
         }

        /// <summary>
        /// 整体打包为byte数组
        /// </summary>
        public override byte[] pack()
         {
              NetWriteBuf netbuf = new NetWriteBuf();
              return this.pack(netbuf);
         }

        /// <summary>
        /// 按NetWriteBuf中buff打包
        /// class完整打包成一个byte[]
        /// </summary>
        public override byte[] pack( NetWriteBuf buf )
         {
             // Written as an unsigned byte, matching the ntype field of the reply.
             buf.writeUInt8(ntype);
             
              return buf.getBuf();
         }

    }// class 
} // namespace
