/*
 * Holds ModuleServer's ShellMgr, whose OK callback MessageBoxImpl runs.
 */
namespace RENNOTIA
{
    public partial class ModuleServer
    {
        public ShellMgr GShellMgr;
    }
}
