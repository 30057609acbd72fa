/*
 * Loads Unity objects and scenes, either through Bundle.AssetBundleLoadManager or, when
 * LogMgr.useAssetBoundle is set, from AssetBundle files in the platform folder returned by
 * getBoundlePath. In bundle mode two JSON files in that folder steer the lookup. LoadFileIndex
 * maps asset paths to bundle names, and LoadDepends maps prefab or scene keys to the bundles they
 * need. Opened bundles are cached in m_assetBundles with an expiry time. Dependencies are opened
 * before the bundle that needs them. ClearBoundle, run every second from Start, unloads entries
 * whose time has run out. Several loaders fall back to AssetBundleLoadManager when the bundle file
 * is missing.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using RENNOTIA;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Object = UnityEngine.Object;

namespace RENNOTIA
{
    public class ResourceLoader : MonoBehaviour
    {
        public delegate void FinishCallBack(string fileName);

        /// <summary>
        /// Keyed by the prefab_name strings from depend_info.json, each with its dependency list
        /// minus any entry naming itself. It is null until LoadDepends runs. Load and LoadLevelImpl
        /// fill it lazily, but LoadBundle reads it without that check, so it must be filled before
        /// LoadBundle is called directly.
        /// </summary>
        Dictionary<string,List<DependData>>        dependMap;

        /// <summary>
        /// Host that getPreUrl uses only in the Windows editor; other platforms use UPDATE_IP.
        /// </summary>
        public string UPDATE_IP_DEBUG = "192.168.8.88";

        public string UPDATE_IP = "203.0.113.10";
        /// <summary>
        /// Port shared by all three URL forms built in getPreUrl.
        /// </summary>
        public int UPDATE_Port = 8080;
        /// <summary>
        /// Consulted by LoadResource before any load and keyed by the exact path string passed in;
        /// ResetObjectPool empties it.
        /// </summary>
        private Hashtable m_ObjectPool = new Hashtable();
        /// <summary>
        /// Asset path (as written in the index file's fileName) to bundle name (bounldName), filled
        /// by LoadFileIndex.
        /// </summary>
        private Dictionary<string, string> m_bundlesIndexs = new Dictionary<string, string>();
        /// <summary>
        /// Open bundles by key, and each loader uses its own key form. Prefabs use "name.prefab"
        /// and scenes use "name.unity". LoadRes uses the flattened name, and LoadIndex and
        /// LoadByFileName use the full file path without ".unity3d".
        /// </summary>
        private Dictionary<string, BundleData> m_assetBundles = new Dictionary<string, BundleData>();
        /// <summary>
        /// Filled on first getBoundlePath call; it stays null on platforms that method does not
        /// handle, so the lookup is retried each time.
        /// </summary>
        private string m_boundlePath;
        /// <summary>
        /// Pairs an open bundle with the time until which it must stay open.
        /// </summary>
        private class BundleData
        {
            /// <summary>
            /// Set to Time.time + remainTime at every access. ClearBoundle unloads once Time.time
            /// exceeds it by more than 2 seconds. For example, remainTime 8 at time 100 gives 108,
            /// and the bundle is unloaded at the first sweep after 110.
            /// </summary>
            public float lastTime;
            public AssetBundle bundle;
        }
        public ResourceLoader()
        {
        }
        /// <summary>
        /// Clears only the object pool; open bundles in m_assetBundles are untouched.
        /// </summary>
        public void ResetObjectPool()
        {
            m_ObjectPool.Clear();
        }

        /// <summary>
        /// The expiry sweep is scheduled only in bundle mode, first after 5 seconds and then every
        /// second; the flag is read once here.
        /// </summary>
        public void Start()
        {
            if (LogMgr.useAssetBoundle)
            {
                InvokeRepeating("ClearBoundle", 5, 1);
            }
        }
        /// <summary>
        /// Builds the HTTP base URL for the platform's bundle folder (pc, android or ios). The
        /// Windows editor swaps in the debug host, and any other platform gets null.
        /// </summary>
        public string getPreUrl()
        {
            string url = null;
            string ip = UPDATE_IP;
            
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ip = UPDATE_IP_DEBUG;
                url = string.Format("http://{0}:{1}/AssetsBoundle/pc/", ip, UPDATE_Port); ;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                url = string.Format("http://{0}:{1}/AssetsBoundle/android/", ip, UPDATE_Port); ;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = string.Format("http://{0}:{1}/AssetsBoundle/ios/", ip, UPDATE_Port); ;
            }
            return url;
        }

        /// <summary>
        /// A pool hit returns the pooled entry cast to UnityEngine.Object, or null if it is not
        /// one. A miss calls Load(path) with default arguments, which loads a GameObject-style
        /// prefab. The result is not added to the pool.
        /// </summary>
        public Object LoadResource(string path)
        {
            Object ret;
            if (m_ObjectPool.ContainsKey(path))
            {
                LogMgr.UnityLog("Load Resource form ObjectPool " + path);
                ret = m_ObjectPool[path] as UnityEngine.Object;
                if (ret == null)
                {
                }
            }
            else
            {
                ret = Load(path);
                if (ret == null)
                {
                }
            }            
            
            return ret;
        }

        public void LoadFileIndex()
        {
            // The map is cleared first, so a reload replaces earlier entries; if the file is
            // missing, the map stays empty.
            m_bundlesIndexs.Clear();
            string filePath = string.Format("{0}{1}{2}", getBoundlePath(), "boundle_file_index.json", string.Empty);
            if (!File.Exists(filePath))
            {
                LogMgr.UnityLog("ERROR assertBoundle 找不到  !" + filePath);
                return;
            }

            Encoding enc = Encoding.UTF8;

            // The whole file is read as UTF-8 and closed before parsing begins.
            StreamReader reader = new StreamReader(new FileStream(filePath, System.IO.FileMode.Open), enc);

            var infos = reader.ReadToEnd();
            reader.Close();
            JsonData data;
            try
            {

                // Expects a top-level JSON array of objects with fileName and bounldName strings.
                // A repeated fileName makes Add throw; the catch below logs it, keeps the entries
                // added so far and drops the rest.
                data = JsonMapper.ToObject(infos);
                for (int i = 0; i < data.Count; i++)
                {
                    JsonData item = data[i] as JsonData;
                    string fileName = (string)item["fileName"];
                    string bndPath = (string)item["bounldName"];
                    // Keys are stored exactly as written. Load and LoadIndex look them up with
                    // path.ToLower(), so only lowercase fileName entries can ever match.
                    m_bundlesIndexs.Add(fileName, bndPath);
                }
            }
            catch (Exception ex)
            {
                LogMgr.UnityError("加载 依赖关系 出错 :" + filePath + "    \n" + ex.ToString());
            }
            bool contans = m_bundlesIndexs.ContainsKey("ui/atlas/common/common");
            bool contans2 = m_bundlesIndexs.ContainsKey("ui/atlas/headicons/headicons");
            
        }

        public void LoadDepends()
        {
            // The map is created before the file check. A missing file therefore leaves an empty,
            // non-null map, and the lazy calls in Load and LoadLevelImpl will not try again.
            dependMap = new Dictionary<string, List<DependData>>();
            string filePath = string.Format("{0}{1}{2}", getBoundlePath(), "depend_info.json", string.Empty);
            if (!File.Exists(filePath))
            {
                LogMgr.UnityLog("ERROR assertBoundle 找不到  !" + filePath);
                return;
            }

            Encoding enc = Encoding.UTF8;

            StreamReader reader = new StreamReader(new FileStream(filePath, System.IO.FileMode.Open), enc);

            var infos = reader.ReadToEnd();
            reader.Close();
            JsonData data;
            try
            {
                
                // Expects an array of {prefab_name, dpList: [{depend_name, depend_type}]}; any
                // malformed entry or duplicate prefab_name throws and stops parsing at that point.
                data = JsonMapper.ToObject(infos);
                for (int i = 0; i < data.Count; i++)
                {
                    JsonData item = data[i] as JsonData;
                    string preName = (string)item["prefab_name"];
                    JsonData itemDepend = item["dpList"] as JsonData;
                    List<DependData> depends = new List<DependData>();
                    for (int j = 0; j < itemDepend.Count; j++)
	                {
                        var dp = itemDepend[j] as JsonData;
                        DependData data2 = new DependData((string)dp["depend_name"],(string)dp["depend_type"]);
                        // Dropping a self-reference keeps LoadBundle from recursing into the
                        // prefab it is already loading.
                        if( preName != data2.dependName)
                        depends.Add(data2);
	                }
                    dependMap.Add(preName, depends);

                }

            }
            catch (Exception ex)
            {
                LogMgr.UnityError("加载 依赖关系 出错 :" + filePath + "    \n" + ex.ToString());
            }
           
        }

        /// <summary>
        /// Textures and audio clips come from standalone bundles named by the flattened path plus
        /// ".texture" or ".sound". For example, "UI/Icons/Hero" as a Texture opens
        /// "ui_icons_hero.texture.unity3d" through LoadRes. The type test is exact equality, so
        /// subclasses such as Texture2D do not take these branches.
        /// </summary>
        public UnityEngine.Object Load(string path,Type resType, float remainTime = 0, string argPrePath = "")
        {
            if (!LogMgr.useAssetBoundle)
            {
                return Bundle.AssetBundleLoadManager.Instance.Load(path,resType, true);
            }

            string lowerPath = path.ToLower();
            UnityEngine.Object obj = null;

            if (resType == typeof(Texture))
            {
                string abTexPath = GetLowPath(path) + ".texture";
                return LoadRes(abTexPath,remainTime);
            }
            else if (resType == typeof(AudioClip))
            {
                string abTexPath = GetLowPath(path) + ".sound";
                return LoadRes(abTexPath, remainTime);
            }

            // Paths listed in the file index are loaded by name and type from their mapped bundle.
            // Anything else goes through the prefab loader, which returns the bundle's main asset.
            if (m_bundlesIndexs.ContainsKey(lowerPath))
            {
                obj = LoadIndex(path, resType, remainTime,argPrePath);
            } else {

                obj = Load(path, remainTime, argPrePath);
            }

           

            return obj;

        }

        /// <summary>
        /// Lowercases and turns both kinds of path separator into '_'. For example,
        /// "Prefabs/Hero\Skin" becomes "prefabs_hero_skin", the naming used for bundle files.
        /// </summary>
        public string GetLowPath(string path)
        {
            string lowerPath = path.ToLower();
            lowerPath = lowerPath.Replace("/", "_");
            lowerPath = lowerPath.Replace("\\", "_");
            return lowerPath;
        }

        public  void ReleasePrefab(string prefabPath)
        {
        }


        /// <summary>
        /// Same as the main prefab Load with a zero keep time, letting the caller choose
        /// saveTempBundle for the non-bundle path.
        /// </summary>
        public UnityEngine.Object Load(string path, bool saveTempBundle)
        {
            return Load(path, 0f, string.Empty, saveTempBundle);
        }

        /// <summary>
        /// In bundle mode it fills the dependency map if needed, flattens the path and opens the
        /// prefab bundle. If LoadBundle returns null because the file is missing, the asset comes
        /// from AssetBundleLoadManager instead, always with saveTempBundle true.
        /// </summary>
        public UnityEngine.Object Load(string path,float remainTime = 0f ,string argPrePath = "",bool saveTempBundle = true)
        {
            if (!LogMgr.useAssetBoundle)
            {
                return Bundle.AssetBundleLoadManager.Instance.Load(path, typeof(GameObject), saveTempBundle);
            }
            if (dependMap == null)
            {
                LoadDepends();
            }
            string lowerPath = GetLowPath(path);
            string boundlePath = string.Format("{0}{1}", getBoundlePath(), lowerPath);
            Object resource =  this.LoadBundle(lowerPath, remainTime);
            if (resource == null)
            {
                LogMgr.UnityLog("Load Resource form Resource  " + path);
                resource = Bundle.AssetBundleLoadManager.Instance.Load(string.Empty + path, typeof(GameObject),true);
            }
            return resource;
            
        }
        //使用boundle加载，加载前检查依赖资源顺序加载
        public Object LoadBundle(string fileName, float remainTime = 0)
        {
            Object o = null;
            // For example, fileName "prefabs_hero" reads "prefabs_hero.prefab.unity3d" and caches
            // it under "prefabs_hero.prefab", the same form as prefab_name keys in dependMap.
            string path = string.Format("{0}{1}{2}", getBoundlePath(), fileName, ".prefab.unity3d");
            string mapKey = fileName + ".prefab";
            BundleData bundle = null;
            // On first load, every dependency is opened before this bundle so its main asset can
            // resolve references into them.
            if (!m_assetBundles.ContainsKey(mapKey))
            {
                if (File.Exists(path))
                {
                }else {
                    return null;
                }
                Debug.Log("++++ ResourceLoader load boundle:" + path);
                if (dependMap.ContainsKey(mapKey))
                {
                    List<DependData> datas = dependMap[mapKey] as List<DependData>;
                    foreach (DependData item in datas)
                    {
                        // A dependency that has its own dependMap entry is treated as a prefab.
                        // GetFileNameWithoutExtension strips ".prefab" because LoadBundle adds it
                        // back, so "prefabs_weapon.prefab" becomes "prefabs_weapon". Other
                        // dependencies go through LoadRes, which flattens the name and appends
                        // ".unity3d".
                        if (dependMap.ContainsKey(item.dependName))
                        {
                            string directoryName = Path.GetFileNameWithoutExtension(item.dependName);
                            LoadBundle(directoryName, remainTime);
                        }
                        else
                        {
                            LoadRes(item.dependName, remainTime);
                        }
                    }
                }
                bundle = new BundleData();
                // Opens the file synchronously, then caches it and stamps its expiry from
                // remainTime.
                bundle.bundle = AssetBundle.CreateFromFile(path);
                m_assetBundles.Add(mapKey, bundle);
                bundle.lastTime = Time.time + remainTime;
            }else {
                // When the prefab is already open, its dependencies get the same new expiry so
                // they stay loaded as long as it does. A dependency that was unloaded meanwhile is
                // reopened, and the case is logged as an error.
                if (dependMap.ContainsKey(mapKey))
                {
                    List<DependData> datas = dependMap[mapKey] as List<DependData>;
                    foreach (DependData item in datas)
                    {
                        bundle = null;
                       // Looked up by the raw dependName. LoadRes stores under the flattened form
                       // of that name, and prefab dependencies are stored under the name with
                       // ".prefab" restored.
                       m_assetBundles.TryGetValue(item.dependName,out bundle);
                       if (bundle != null)
                       {
                           bundle.lastTime = Time.time + remainTime;
                       }
                       else
                       {
                           if (dependMap.ContainsKey(item.dependName))
                           {
                               string directoryName = Path.GetFileNameWithoutExtension(item.dependName);
                               LoadBundle(directoryName, remainTime);
                           }
                           else
                           {
                               LoadRes(item.dependName, remainTime);
                           }
                           Debug.LogError("资源不在已经加载Dict中"+ "dependName:" + item.dependName + "   prefab:" + mapKey);
                       }
                    }
                }
                // Refreshes the prefab's own expiry after its dependencies.
                bundle = m_assetBundles[mapKey];
                bundle.lastTime = Time.time + remainTime;
            }

            o = bundle.bundle.mainAsset;
            return o;

        }


        /// <summary>
        /// Loads a scene that the caller names together with the scene state it leads to.
        /// </summary>
        public bool LoadLevel(string _fileName, ESceneState sceneState)
        {
            // Forwards to LoadLevel with the default eight-second keep time; sceneState is not
            // read here.
            return LoadLevel(_fileName);
        }

        public bool LoadLevel(string _fileName, float remainTime = 8)
        {
           
             // LoadLevelImpl runs first in both modes, so the UI pool is cleared even when bundles
             // are off. In bundle mode this also opens the scene bundle and its dependencies
             // before Application.LoadLevel needs them.
             bool result = LoadLevelImpl(_fileName,remainTime);

             // Without bundles the scene is always handed to both loaders, and the call reports
             // success.
             if (!LogMgr.useAssetBoundle)
             {
                 Bundle.AssetBundleLoadManager.Instance.LoadScene(_fileName);
                 Application.LoadLevel(_fileName);
                 return true;
             }
            // In bundle mode the scene is loaded only when its bundle file existed.
            if (result)//load succ
            {
                Bundle.AssetBundleLoadManager.Instance.LoadScene(_fileName);
                Application.LoadLevel(_fileName);
            }
            return result;
        }

         /// <summary>
         /// Works like LoadBundle for scenes, using "key.unity.unity3d" files and "key.unity" cache
         /// keys. It returns false only when the scene file is missing. The bundle stays open for
         /// remainTime (8 seconds by default) plus the sweep's grace period.
         /// </summary>
         public bool LoadLevelImpl(string _fileName, float remainTime = 8)
        {
            // Runs before the bundle-mode check, so every scene change clears the UI pool.
            CoreEntry.gUIPoolMgr.ClearPool();

            if (!LogMgr.useAssetBoundle)
            {
                return true;
            }
            Object o = null;
            string key = GetLowPath(_fileName);
            if (dependMap == null)
            {
                LoadDepends();
            }
            string path = string.Format("{0}{1}{2}", getBoundlePath(), key, ".unity.unity3d");
            string key2 = key + ".unity";
            BundleData bundle = null;
            if (!m_assetBundles.ContainsKey(key2))
            {
                if (File.Exists(path))
                {
                }
                else
                {
                    Debug.LogError("找不到场景文件:" + path);
                    return false;
                }
                Debug.Log("+++++++++++++++ ResourceLoader load boundle:" + path);
                // Dependencies are opened before the scene bundle, in the same way and with the
                // same prefab-versus-resource split as in LoadBundle.
                if (dependMap.ContainsKey(key2))
                {
                    List<DependData> datas = dependMap[key2] as List<DependData>;
                    foreach (DependData item in datas)
                    {
                        if (dependMap.ContainsKey(item.dependName))
                        {
                            string directoryName = Path.GetFileNameWithoutExtension(item.dependName);
                            LoadBundle(directoryName, remainTime);
                        }
                        else
                        {
                            LoadRes(item.dependName, remainTime);
                        }
                    }
                }
                bundle = new BundleData();
                bundle.bundle = AssetBundle.CreateFromFile(path);
                m_assetBundles.Add(key2, bundle);
                bundle.lastTime = Time.time + remainTime;
            }
            else
            {
                // For an already open scene, every dependency's expiry is extended, and missing
                // ones are reopened and logged.
                if (dependMap.ContainsKey(key2))
                {
                    List<DependData> datas = dependMap[key2] as List<DependData>;
                    foreach (DependData item in datas)
                    {
                        bundle = null;
                        m_assetBundles.TryGetValue(item.dependName, out bundle);
                        if (bundle != null)
                        {
                            bundle.lastTime = Time.time + remainTime;
                        }
                        else
                        {
                            if (dependMap.ContainsKey(item.dependName))
                            {
                                string directoryName = Path.GetFileNameWithoutExtension(item.dependName);
                                LoadBundle(directoryName, remainTime);
                            }
                            else
                            {
                                LoadRes(item.dependName, remainTime);
                            }
                            Debug.LogError("资源不在已经加载Dict中" + "dependName:" + item.dependName + "   prefab:" + key2);
                        }
                    }
                }
                bundle = m_assetBundles[key2];
                bundle.lastTime = Time.time + remainTime;
            }

            o = bundle.bundle.mainAsset;
            return true;

        }


        /// <summary>
        /// Opens a standalone bundle named by the flattened file name plus ".unity3d" and caches it
        /// under the flattened name. A missing file is only logged and yields null, with no
        /// fallback. An open bundle just gets a new expiry.
        /// </summary>
        public UnityEngine.Object LoadRes(string _fileName, float remainTime = 0)
        {
            UnityEngine.Object o = null;
            string key = GetLowPath(_fileName);
            if (key.Contains("normal-diffuse"))
            {
                LogMgr.UnityLog("");
            }
            string path = string.Format("{0}{1}{2}", getBoundlePath(), key, ".unity3d");
            
            BundleData bundle = null;
            if (!m_assetBundles.ContainsKey(key))
            {
                if (File.Exists(path))
                {
                }
                else
                {
                    Debug.Log("XXX ResourceLoader load LoadRes 出错:" + path);
                    return null;
                }
                Debug.Log("+++++++++++++++ ResourceLoader load LoadRes:" + path);
                bundle = new BundleData();
                bundle.bundle = AssetBundle.CreateFromFile(path);
                m_assetBundles.Add(key, bundle);
                bundle.lastTime = Time.time + remainTime;
            }else {
                bundle = m_assetBundles[key];
                bundle.lastTime = Time.time + remainTime;
            }

            o = bundle.bundle.mainAsset;
           if (key.Contains(".shader"))
           {
               LogMgr.Log("....");
           }
            return o;

        }//加载索引中资源 从新的映射关系中查找AB路径

        /// <summary>
        /// The index gives the bundle name, which is lowercased and prefixed with the bundle root.
        /// The asset inside is fetched by its lowercase path and the requested type. If the path is
        /// not indexed, dirPath stays null and the existence check runs on the bare name
        /// ".unity3d".
        /// </summary>
        public UnityEngine.Object LoadIndex(string path,Type resType, float remainTime = 0, string argPrePath = "assets_resources_")
        {
            if (!LogMgr.useAssetBoundle)
            {
                return Bundle.AssetBundleLoadManager.Instance.Load(path, typeof(GameObject),true);
            }

            string dirPath = null;
            string dirName = null;

            string lowerPath = path.ToLower();

            if (m_bundlesIndexs.ContainsKey(lowerPath))
            {
                dirPath = getBoundlePath() + m_bundlesIndexs[lowerPath].ToLower() ;
            }
            else
            {
                Debug.Log("m_bundlesIndexs can not contain:" + lowerPath);
            }

            Object resource =null;
           

            if (File.Exists(dirPath + ".unity3d"))//如果Boundle有
            {
                BundleData bundle = null;
                // Cached under the full path without extension, a key form separate from the
                // prefab, scene and LoadRes entries.
                if (!m_assetBundles.ContainsKey(dirPath))
                {
                    Debug.Log("+++++++++++++++ ResourceLoader load boundle:" + dirPath + ".unity3d");
                    bundle = new BundleData();
                    bundle.bundle = AssetBundle.CreateFromFile(dirPath + ".unity3d");
                    m_assetBundles.Add(dirPath, bundle);
                    bundle.lastTime = Time.time + remainTime;
                }
                else
                {
                    bundle = m_assetBundles[dirPath];
                    bundle.lastTime = Time.time + remainTime;
                }
                resource =    bundle.bundle.Load(lowerPath, resType);
            }
            else {
                LogMgr.UnityLog("Load Resource form Resource  " + path + "      abPath:" + dirPath + ".unity3d");
                // Without the bundle file, the asset comes from AssetBundleLoadManager with the
                // requested type.
                resource = Bundle.AssetBundleLoadManager.Instance.Load(string.Empty + path, resType,true);
            }

            return resource;
          
        }//加载非索引中资源

        /// <summary>
        /// Flattens the path and prefixes it with argPrePath. The last '_' then splits the result
        /// into bundle file and asset name. For example, "Effects/Fire" gives bundle
        /// ".../assets_resources_effects.unity3d" and asset "fire". A file name with its own '_'
        /// splits there instead, so "ui/main_menu" gives asset "menu".
        /// </summary>
        public UnityEngine.Object LoadByFileName(string path, float remainTime = 0, string argPrePath = "assets_resources_")
        {
            if (!LogMgr.useAssetBoundle)
            {
                return Bundle.AssetBundleLoadManager.Instance.Load(path, typeof(GameObject), true);
            }

            string lowerPath = path.ToLower();
            lowerPath =lowerPath.Replace("/", "_");
            lowerPath = lowerPath.Replace("\\", "_");
            string boundlePath = string.Format("{0}{1}{2}", getBoundlePath(), argPrePath, lowerPath);
            string dirPath = null;
            string dirName = null;
            // The search runs over the whole string including the bundle root; if no '_' is found
            // past index 0, dirPath stays null.
            int st = boundlePath.LastIndexOf("_");
            if (st  > 0)
            {
                dirName = boundlePath.Substring(st + 1);
                dirPath = boundlePath.Substring(0, st);
            }

            Object resource = null;
            if (File.Exists(dirPath + ".unity3d"))//如果Boundle有
            {
                BundleData bundle = null;
                if (!m_assetBundles.ContainsKey(dirPath))
                {
                    Debug.Log("+++++++++++++++ ResourceLoader load boundle:" + dirPath + ".unity3d");
                    bundle = new BundleData();
                    bundle.bundle = AssetBundle.CreateFromFile(dirPath + ".unity3d");
                    m_assetBundles.Add(dirPath, bundle);
                    bundle.lastTime = Time.time + remainTime;
                }
                else
                {
                    bundle = m_assetBundles[dirPath];
                    bundle.lastTime = Time.time + remainTime;
                }
                // The asset is loaded by the name taken from after the last '_'.
                resource = bundle.bundle.Load(dirName);
            }
            else
            {
                LogMgr.UnityLog("Load Resource form Resource  " + path);
                resource = Bundle.AssetBundleLoadManager.Instance.Load(string.Empty + path, typeof(GameObject), true);
            }

            return resource;
        }

        /// <summary>
        /// Collects expired keys first and removes them afterwards, because a Dictionary cannot be
        /// changed while it is being enumerated. Unload(false) frees the bundle data but leaves
        /// objects already loaded from it alive.
        /// </summary>
        private void ClearBoundle()
        {
            List<string> temps = new List<string>();
            foreach (var item in m_assetBundles)
            {
                // Gives a 2-second grace period past lastTime. For example, lastTime 50 is
                // unloaded at the first sweep after time 52.
                if (Time.time - item.Value.lastTime > 2)
                {
                    temps.Add(item.Key);
                    item.Value.bundle.Unload(false);
                }
            }
            foreach (var item in temps)
            {
                m_assetBundles.Remove(item);
            }
        }




        /// <summary>
        /// Coroutine that fetches a bundle from Unity's cache, or downloads it, at version ver. It
        /// waits for the WWW to finish and reads its assetBundle into a local variable.
        /// </summary>
        IEnumerator loadFromCache(string Path,int ver)
        {
            WWW testWWW = WWW.LoadFromCacheOrDownload(Path,ver);
            yield return testWWW ;

            AssetBundle bundle = testWWW.assetBundle;

            yield return 1;
        }

        /// <summary>
        /// Lazily picks the local bundle root. On Android it is the writable persistent data
        /// folder, on iOS the app's Raw folder, and in the Windows editor a folder beside Assets.
        /// Other platforms get null.
        /// </summary>
        public string getBoundlePath()
        {
            if(m_boundlePath == null) {

                if (Application.platform == RuntimePlatform.Android)
                {
                    m_boundlePath = Application.persistentDataPath + "/AssetsBoundle/";
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    m_boundlePath = Application.dataPath + "/Raw/AssetsBoundle/";
                }
                else if (Application.platform == RuntimePlatform.WindowsEditor)
                {

                    m_boundlePath =  Application.dataPath + "/../AssetsBoundle/";
                }
            }
            return m_boundlePath;
        }

        public string GetStreamingAssetsPath()
        {
            string path = null;

            if (Application.platform == RuntimePlatform.Android)
            {
                path = "jar:file://" + Application.dataPath + "!/assets/AssetsBundle/";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = "file://" + Application.dataPath + "/Raw/AssetsBundle/";
            }
            else
            {
                
                path = "file:///" + Application.dataPath + "/StreamingAssets/AssetsBundle/";
            }
            return path;
        }

        public string getPrePath()
        {
            string url = string.Empty;
            return url;
        }

        /// <summary>
        /// Returns the project root in the Windows editor and Application.persistentDataPath on
        /// Android and iOS; other platforms get "." (the current directory).
        /// </summary>
        public string getPersistentDataPath()
        {
            string url = ".";
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                url = Application.dataPath + "/..";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                url = Application.persistentDataPath;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = Application.persistentDataPath;
            }
            return url;
        }
    }
}
