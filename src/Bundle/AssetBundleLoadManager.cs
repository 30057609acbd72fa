using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Bundle
{
    /// <summary>
    /// Loads the game's assets by path when asset bundles are off (LogMgr.useAssetBoundle false):
    /// straight from the Resources folder through Resources.Load. Paths are Resources paths without
    /// extension, e.g. "UI/Prefabs/Login/LoginPanel"; a missing asset loads null.
    /// </summary>
    public class AssetBundleLoadManager
    {
        private static AssetBundleLoadManager s_instance;

        /// <summary>Loads kept for reuse until the next scene, keyed by type and path.</summary>
        private Dictionary<string, Object> m_tempAssets = new Dictionary<string, Object>();

        public static AssetBundleLoadManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AssetBundleLoadManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Loads the asset of the type at the path. With saveTempBundle the loaded asset is kept,
        /// so loading the same path again returns the same object until LoadScene.
        /// </summary>
        public Object Load(string path, Type resType, bool saveTempBundle)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (resType == null)
            {
                resType = typeof(Object);
            }
            string key = resType.FullName + ":" + path;
            Object obj;
            if (m_tempAssets.TryGetValue(key, out obj) && obj != null)
            {
                return obj;
            }
            obj = Resources.Load(path, resType);
            if (obj != null && saveTempBundle)
            {
                m_tempAssets[key] = obj;
            }
            return obj;
        }

        public T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T), true) as T;
        }

        public Object LoadPrefab(string path)
        {
            return Load(path, typeof(GameObject), true);
        }

        /// <summary>
        /// Called before a scene is switched: the assets kept from the previous scene are let go.
        /// </summary>
        public void LoadScene(string sceneName)
        {
            m_tempAssets.Clear();
        }

        /// <summary>
        /// The script type that a BundleDllAdd names, looked up among the loaded assemblies; null
        /// when none has that name.
        /// </summary>
        public Type LoadCsFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string typeName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
