/*
 * Pools UI GameObjects by prefab path on one SpawnPool from the PathologicalGames library. Awake
 * creates a root object kept across scene loads and subscribes to GE_FuBen_enter, whose handler
 * rebuilds the pool. Instantiate loads a prefab the first time its path is requested, registers a
 * PrefabPool for it and spawns from it, while Destroy returns spawned objects to the pool.
 * InstantiateEffect, InstantiateSkillBase and InstantiateSkillCell simply call Instantiate with no
 * parent.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

namespace RENNOTIA
{
    /// <summary>
    /// Ui对象池
    /// </summary>
    public class UIPoolMgr : MonoBehaviour
    {
        private GameObject gameObjPool;
        private SpawnPool spawnPool;
        /// <summary>
        /// Maps a requested prefab path to the prefab's GameObject name, which is the key the
        /// SpawnPool uses for its prefab pools.
        /// </summary>
        private Dictionary<string, string> hashName;

        void Awake()
        {
            hashName = new Dictionary<string, string>();

            createGameObj();

            // Paired with RemoveListener in OnDestroy.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_enter, this.OnExitFuBen);
        }

        private void createGameObj()
        {
            gameObjPool = new GameObject("GameUIPool");
            gameObjPool.layer = LayerMask.NameToLayer("UI");
            GameObject.DontDestroyOnLoad(gameObjPool);
            spawnPool = gameObjPool.AddComponent<SpawnPool>();
            spawnPool.dontReparent = true;
        }

        //清空对象池
        public void ClearPool()
        {
            // Replaces the SpawnPool component with an empty one. hashName is kept, so the next
            // Instantiate for a known path finds no prefab pool under its name and creates it
            // again.
            DestroyImmediate(spawnPool);
            spawnPool = gameObjPool.AddComponent<SpawnPool>();
            spawnPool.dontReparent = true;
        }

        /// <summary>
        /// Registered for GE_FuBen_enter, so the pool is emptied whenever that event fires.
        /// </summary>
        public void OnExitFuBen(GameEvent ge, EventParameter parameter)
        {
            ClearPool();
        }

        void OnDestroy()
        {
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_enter, this.OnExitFuBen);
        }


        #region  新增函数
        public GameObject InstantiateEffect(string prefabName)
        {
            return Instantiate(prefabName);
        }

        public GameObject InstantiateSkillBase(string prefabName)
        {
            return Instantiate(prefabName);
        }

        public GameObject InstantiateSkillCell(string prefabName)
        {
            return Instantiate(prefabName);
        }
        #endregion
        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="prefabName">预制物体路径</param>
        /// <returns>从池中取出的对象</returns>
        public GameObject Instantiate(string prefabName, Transform parent = null)
        {
            Transform tempPrefab = null;


            //取出Prefab名称
            string pName = null;
            if (hashName.ContainsKey(prefabName))
            {
                pName = hashName[prefabName];
            }

            //新增prefab
            //检查是否已经创建对象池
            if (pName == null || !spawnPool.prefabPools.ContainsKey(pName))
            {
                //生成预制件
                Object temp = CoreEntry.gResLoader.Load(prefabName, 0, string.Empty, true);
                if (temp != null)
                {
                    tempPrefab = (temp as GameObject).transform;
                }
                else
                {
                    LogMgr.LogError("ui prefab路径不存在:" + prefabName);
                    return null;
                }

                if (tempPrefab != null)
                {
                    //创建对象池对象
                    PrefabPool tempPrefabPool = new PrefabPool(tempPrefab);
                    // One instance is preloaded, at most 1500 live instances are allowed, and
                    // despawned copies are not culled.
                    tempPrefabPool.preloadAmount = 1;
                    tempPrefabPool.limitInstances = true;
                    tempPrefabPool.limitFIFO = false;
                    tempPrefabPool.limitAmount = 1500;
                    tempPrefabPool.cullDespawned = false;
                    tempPrefabPool.cullAbove = 0;
                    tempPrefabPool.cullDelay = 180;
                    tempPrefabPool.cullMaxPerPass = 5;
                    tempPrefabPool.NotActive = true;

                    //将对象池对象加入到spawnPool中
                    spawnPool.CreatePrefabPool(tempPrefabPool);
                    hashName[prefabName] = tempPrefab.gameObject.name;
                }
                else
                {
                    LogMgr.UnityError("GameObjPoolMgr:Instantiate 加载出错！ Prefab: " + prefabName);
                    return null;
                }

            }


            // Spawns under parent when one is given; if the spawn yields nothing, an error is
            // logged and null is returned.
            if(hashName.ContainsKey(prefabName))
            {
                tempPrefab = spawnPool.Spawn(hashName[prefabName],parent);
                if (tempPrefab != null)
                {
                    return tempPrefab.gameObject;
                }
            }

            LogMgr.UnityError("GameObjPoolMgr:Instantiate 没有找到！ Prefab: " + prefabName);
            return null;
        }

        /// <summary>
        /// 释放对象 回对象池
        /// </summary>
        /// <param name="instance">对象池带回来的对象</param>
        public void Destroy(GameObject instance)
        {
            // Objects not spawned by this pool are ignored; spawned ones are moved under the pool
            // root before being despawned.
            if (spawnPool.IsSpawned(instance.transform))
            {

                instance.transform.parent = gameObjPool.transform;
                spawnPool.Despawn(instance.transform);
            }
        }

    }
}
