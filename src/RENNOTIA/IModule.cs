/*
 * Modules are MonoBehaviours that a server accepts through LoadSrv and later initialises together.
 * ClassConstructorRegister builds a module with a ClassNewer factory and passes it to
 * ModuleServer.MS, which keeps it only if LoadSrv returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class IModule : MonoBehaviour
    {
        public virtual bool LoadSrv(IModuleServer IModuleSrv) { return false; }
        public virtual void InitializeSrv() { }
    }

    public class ClassConstructorRegister
    {
        public ClassConstructorRegister(ClassNewer newer, GameObject go)
        {
            IModule new_obj = newer(go);
            if (new_obj != null)
            {
                ModuleServer.MS.RegisterClassFactory(new_obj);
            }
            return;
        }
    }

    public class IModuleServer
    {
        public void RegisterClassFactory(IModule module)
        {
            if(module.LoadSrv(this))
            {
                mLogicModules.Add(module);
            }
        }

        public void InitializeAllModules()
        {
            foreach(IModule module in mLogicModules)
            {
                module.InitializeSrv();
            }
        }

        /// <summary>
        /// Holds the accepted modules in registration order, which is the order
        /// InitializeAllModules calls them in.
        /// </summary>
        List<IModule> mLogicModules = new List<IModule>();
    }
}
