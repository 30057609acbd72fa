using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Keeps ready copies of the creatures' models, one pool per creature id, so that putting an
    /// actor on the map does not wait for the model to load. PushToPool loads the model (its
    /// CreatureDisplayDesc.modelPath plus an optional name suffix) and makes one inactive copy;
    /// ObtainObject hands out an active copy, or null when the creature was never pooled.
    /// </summary>
    public class ObjectPoolManager : MonoBehaviour
    {
        private Dictionary<int, GameObjectPool> m_pools = new Dictionary<int, GameObjectPool>();
        private Dictionary<int, string> m_extNames = new Dictionary<int, string>();
        private GameObject m_poolRoot;

        /// <summary>
        /// Pools the creature's model; a creature already pooled with the same suffix stays as it is
        /// unless reload is set, which loads the model again; another suffix (the main city's "_ZC"
        /// walkers, then a fight's plain model) loads it again too.
        /// </summary>
        public void PushToPool(int creatureID, string extName = "", bool reload = false)
        {
            string pooledExt;
            if (m_pools.ContainsKey(creatureID) && !reload && m_extNames.TryGetValue(creatureID, out pooledExt) && pooledExt == extName)
            {
                return;
            }
            CreatureDisplayDesc desc = CsvLoader.GetRecordCreatureDisplayDesc(creatureID);
            if (desc == null)
            {
                return;
            }
            GameObject prefab = CoreEntry.gResLoader.LoadResource(desc.modelPath + extName) as GameObject;
            if (prefab == null)
            {
                LogMgr.UnityError("ObjectPoolManager: can not load model " + desc.modelPath + extName);
                return;
            }
            if (m_poolRoot == null)
            {
                m_poolRoot = new GameObject("ObjectPool");
                DontDestroyOnLoad(m_poolRoot);
            }
            m_pools[creatureID] = new GameObjectPool(prefab, m_poolRoot, 1);
            m_extNames[creatureID] = extName;
        }

        public GameObject ObtainObject(int creatureID)
        {
            GameObjectPool pool;
            if (!m_pools.TryGetValue(creatureID, out pool))
            {
                return null;
            }
            GameObject obj = pool.ObtainPrefabInstance();
            obj.transform.parent = null;
            return obj;
        }
    }
}
