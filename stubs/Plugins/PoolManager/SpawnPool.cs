// Stand-in for PathologicalGames' PoolManager: a component that spawns and despawns clones of prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>When true, clones are not put under this pool's transform.</summary>
		public bool dontReparent = false;

		/// <summary>The prefab pools by prefab name.</summary>
		public Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			prefabPool.spawnPool = this;
			prefabPools[prefabPool.prefab.name] = prefabPool;
			prefabPool.Preload();
		}

		/// <summary>
		/// An active clone of the named prefab under parent (if given), or null when no pool has that
		/// prefab or its limit is reached.
		/// </summary>
		public Transform Spawn(string prefabName, Transform parent)
		{
			PrefabPool pool;
			if (!prefabPools.TryGetValue(prefabName, out pool))
				return null;
			Transform inst = pool.SpawnInstance();
			if (inst == null)
				return null;
			if (parent != null)
				inst.parent = parent;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public bool IsSpawned(Transform instance)
		{
			foreach (PrefabPool pool in prefabPools.Values)
			{
				if (pool.spawned.Contains(instance))
					return true;
			}
			return false;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool pool in prefabPools.Values)
			{
				if (pool.DespawnInstance(instance))
				{
					if (!dontReparent)
						instance.parent = transform;
					return;
				}
			}
		}
	}
}
