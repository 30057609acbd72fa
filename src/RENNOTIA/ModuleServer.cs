namespace RENNOTIA
{
    /// <summary>
    /// Called when the OK button of the message box opened by ShellMgr.MessageBox is pressed.
    /// </summary>
    public delegate void MsgboxCallback();

    /// <summary>
    /// The game's module registry: each IModule registered through ClassConstructorRegister puts
    /// itself in its field here in LoadSrv (one file per module: ModuleServer.Shell.cs ...), and
    /// callers reach it through ModuleServer.MS.
    /// </summary>
    public partial class ModuleServer : IModuleServer
    {
        private static ModuleServer sModuleServer;

        public static ModuleServer MS
        {
            get
            {
                if (sModuleServer == null)
                {
                    sModuleServer = new ModuleServer();
                }
                return sModuleServer;
            }
        }
    }
}
