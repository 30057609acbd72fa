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
        private GameObject m_poolRoot;

        /// <summary>
        /// Pools the creature's model; a creature already pooled stays as it is unless reload is
        /// set, which loads the model again (e.g. with another suffix).
        /// </summary>
        public void PushToPool(int creatureID, string extName = "", bool reload = false)
        {
            if (m_pools.ContainsKey(creatureID) && !reload)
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
