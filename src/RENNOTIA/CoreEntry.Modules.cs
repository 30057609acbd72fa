using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>
        /// Registers the game's modules (IModule) on the CoreEntry object, each through its Newer,
        /// so that they put themselves on ModuleServer.MS, then initializes them in that order.
        /// </summary>
        static partial void InitModules(GameObject go)
        {
            if (ModuleServer.MS.GShellMgr != null)
            {
                return;
            }
            new ClassConstructorRegister(ShellMgr.Newer, go);
            new ClassConstructorRegister(BloodMgr.Newer, go);
            new ClassConstructorRegister(DropMgr.Newer, go);
            new ClassConstructorRegister(JiesuanMgr.Newer, go);
            new ClassConstructorRegister(SkillCastMgr.Newer, go);
            ModuleServer.MS.InitializeAllModules();
        }
    }
}
