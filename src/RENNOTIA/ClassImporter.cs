using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// 用于unity中通过插入组件的方式,在独立dll中导入类
    /// </summary>
    public class ClassImporter : DLLImporter
    {
        /// <summary>
        /// 默认导入组件的类名(在unity中可配置)
        /// </summary>
        public string DefaultClass = string.Empty;

        /// <summary>
        /// 额外导入组件的类名(在unity中可配置,所挂载的物体才能被加载到组件)
        /// </summary>
        public List<string> MoreImportClasses = new List<string>();

        void Awake()
        {
            ///加载类组件
            LoadClasses();
        }

        /// <summary>
        /// 加载类
        /// </summary>
        public void LoadClasses()
        {
            // The default class, when set, loads first; entries in the extra list equal to it are skipped
            // here, and any other repeats add nothing because LoadAClass adds only missing
            // components.
            if (!string.IsNullOrEmpty(DefaultClass))
                LoadAClass(DefaultClass);
            for (int i = 0; i < MoreImportClasses.Count; ++i)
            {
                //与初始类名不想通
                if (MoreImportClasses[i] != DefaultClass)
                    LoadAClass(MoreImportClasses[i]);
            }
        }

        /// <summary>
        /// 加载某个类
        /// </summary>
        /// <param name="className"></param>
        protected virtual void LoadAClass(string className)
        {
            // Without an assembly, every class name only logs and returns, so nothing is attached.
            if (null == DllAssembly)
            {
                ShowWarnning("没有加载dll..");
                UnityEngine.Debug.LogError("dll is not set in app!");
                return;
            }

            // Assembly.GetType returns null for an unknown name, which falls through to the
            // warning branch.
            System.Type classType = DllAssembly.GetType(className);
            ///此方法是基于反射而得(多次实例化可能会影响性能)
            if (null != classType)
            {
                // At most one component per type, so calling LoadClasses again adds nothing.
                if (this.gameObject.GetComponent(classType) == null)
                {
                    this.gameObject.AddComponent(classType);
                }
            }
            else
            {
                ShowWarnning("找不到当前类： " + className);
                UnityEngine.Debug.LogError("can not found class named：" + className);
            }
        }
    }
}
