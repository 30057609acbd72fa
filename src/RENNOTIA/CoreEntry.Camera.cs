namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>Moves the fight camera (story shots, boss entries).</summary>
        public static CameraMgr gCameraMgr = new CameraMgr();
    }
}
