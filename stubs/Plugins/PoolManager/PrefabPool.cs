// Stand-in for PathologicalGames' PoolManager: the pool of clones of one prefab inside a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Holds the clones of one prefab, spawned and despawned. The cull settings are kept but no
	/// culling runs: despawned clones stay until the pool goes.
	/// </summary>
	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public bool limitInstances = false;
		public int limitAmount = 100;
		public bool limitFIFO = false;
		public bool cullDespawned = false;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;
		/// <summary>Despawned clones are set inactive when this is true.</summary>
		public bool NotActive = false;

		internal SpawnPool spawnPool;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}

		internal void Preload()
		{
			while (spawned.Count + despawned.Count < preloadAmount)
			{
				Transform inst = NewInstance();
				if (NotActive)
					inst.gameObject.SetActive(false);
				despawned.Add(inst);
			}
		}

		/// <summary>
		/// A despawned clone if there is one, else a new one; at the limit the oldest spawned clone is
		/// taken back under limitFIFO, otherwise null.
		/// </summary>
		internal Transform SpawnInstance()
		{
			Transform inst;
			if (despawned.Count > 0)
			{
				inst = despawned[despawned.Count - 1];
				despawned.RemoveAt(despawned.Count - 1);
			}
			else if (limitInstances && spawned.Count >= limitAmount)
			{
				if (!limitFIFO || spawned.Count == 0)
					return null;
				inst = spawned[0];
				spawned.RemoveAt(0);
			}
			else
			{
				inst = NewInstance();
			}
			spawned.Add(inst);
			return inst;
		}

		internal bool DespawnInstance(Transform inst)
		{
			if (!spawned.Remove(inst))
				return false;
			despawned.Add(inst);
			if (NotActive)
				inst.gameObject.SetActive(false);
			return true;
		}

		private Transform NewInstance()
		{
			GameObject go = Object.Instantiate(prefab.gameObject) as GameObject;
			if (!spawnPool.dontReparent)
				go.transform.parent = spawnPool.transform;
			return go.transform;
		}
	}
}
