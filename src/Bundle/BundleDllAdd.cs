/*
 * When the component wakes, it asks AssetBundleLoadManager for the type named by FileName and
 * attaches that type to the same GameObject.
 */
using UnityEngine;

namespace Bundle
{
    /// <summary>
    /// 动态代码挂在类
    /// </summary>
    public class BundleDllAdd : MonoBehaviour 
    {
        public string FileName;
        public string FilePath;
        [ContextMenu("ReLoad")]
        void Awake()
        {
            System.Type t = AssetBundleLoadManager.Instance.LoadCsFile(FileName);
            gameObject.AddComponent(t);
        }
    }
}
