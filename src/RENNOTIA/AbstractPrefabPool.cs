/*
 * Keeps spare instances of one Unity object for reuse. The free list is used as a stack, and new
 * copies are made only when it is empty. Subclasses react to three moments: when an instance is
 * made, handed out, or returned. The pool counts how many instances are still out, and it destroys
 * returned instances once the free list holds AvailablePrefabCountMaximum items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	public abstract class AbstractPrefabPool<T> : IPrefabPool<T> where T : UnityEngine.Object
	{
		/// <summary>
		/// Used as a stack. Items are added at the end and taken from the last index, so removal
		/// never shifts the list.
		/// </summary>
		private readonly List<T> _availableInstances;
		private readonly T _objectToCopy;
		private readonly int _growth;
		private readonly GameObject _parent;
		
		/// <summary>
		/// Incremented on each obtain and decremented on each recycle. Recycling more than was
		/// obtained drives it below zero, which is logged.
		/// </summary>
		public int UnrecycledPrefabCount
		{
			get;
			private set;
		}
		
		public int AvailablePrefabCount
		{
			get
			{
				return _availableInstances.Count;
			}
		}

		public int AvailablePrefabCountMaximum
		{
			get;
			private set;
		}

	    protected AbstractPrefabPool(T objectToCopy, GameObject parent) : this(objectToCopy, parent, 0)
	    {
	    }

	    protected AbstractPrefabPool(T objectToCopy, GameObject parent, int initialSize) : this(objectToCopy, parent, initialSize, 1)
	    {
	    }

	    protected AbstractPrefabPool(T objectToCopy, GameObject parent, int initialSize, int growth) : this(objectToCopy, parent, initialSize, growth, int.MaxValue)
	    {
	    }

	    protected AbstractPrefabPool(T objectToCopy, GameObject parent, int initialSize, int growth, int availableItemsMaximum)
		{
			// Growth must be at least 1. The maximum may be zero, which means returned items are
			// never kept.
			if(growth <= 0)
			{
				throw new ArgumentOutOfRangeException("growth must be greater than 0!");
			}
				
			if(availableItemsMaximum < 0)
			{
				throw new ArgumentOutOfRangeException("availableItemsMaximum must be at least 0!");
			}
			
			_objectToCopy = objectToCopy;
			_growth = growth;
			AvailablePrefabCountMaximum = availableItemsMaximum;
			
			_availableInstances = new List<T>(initialSize);
			
			_parent = parent;
				
			// The initial batch is capped by the maximum. For example, initialSize 8 with a
			// maximum of 5 creates 5 instances.
			if(initialSize > 0)
			{
				BatchAllocatePoolItems(initialSize);
			}
		}

		public T ObtainPrefabInstance()
		{
			T instance;
			
			if(_availableInstances.Count > 0)
			{
				instance = RetrieveLastItemAndRemoveIt();
			}
			else
			{
                // Copies are made one at a time when growth is 1 or when nothing may be kept. With
                // a maximum of 0 a batch would add nothing, and RetrieveLastItemAndRemoveIt would
                // then index an empty list.
                if (_growth == 1 || AvailablePrefabCountMaximum == 0)
				{
					instance = AllocatePoolItem();
				}
				else
				{
					BatchAllocatePoolItems(_growth);
					instance = RetrieveLastItemAndRemoveIt();
				}
				
				LogMgr.UnityLog( GetType().FullName + "<" + instance.GetType().Name +
				         "> was exhausted, with " + UnrecycledPrefabCount +
				         " items not yet recycled.  Allocated " + _growth + " more.");
			}
			
			OnHandleObtainPrefab(instance);
			// Counted after OnHandleObtainPrefab, so the count covers every instance handed out.
			UnrecycledPrefabCount++;
			
			return instance;
		}

		public void RecyclePrefabInstance(T prefab)
		{
			if (prefab == null)
			{
				throw new ArgumentNullException("Cannot recycle null item!");
			}

			OnHandleRecyclePrefab(prefab);
		
		
			// When the free list is full the item is not kept, and it is destroyed here.
			if(_availableInstances.Count < AvailablePrefabCountMaximum)
			{
                _availableInstances.Add(prefab);
			}
			else
			{
				// When a component is pooled, its whole GameObject is destroyed, not only the
				// component.
				var component = prefab as Component;
				UnityEngine.Object.Destroy(component != null ? (UnityEngine.Object)component.gameObject : prefab);
			}
		
			UnrecycledPrefabCount--;
		
			if(UnrecycledPrefabCount < 0)
			{
				LogMgr.UnityLog("More items recycled than obtained");
			}
		}
		
		private T AllocatePoolItem()
		{
			var instance = UnityEngine.Object.Instantiate(_objectToCopy, Vector3.zero, Quaternion.identity) as T;
			OnHandleAllocatePrefab(instance);
			
			// Only GameObject instances are placed under the parent. Other object types keep no
			// parent.
			if (_parent != null && instance.GetType() == typeof(GameObject))
			{
				var go = instance as GameObject;
				go.transform.parent = _parent.transform;
			}
			
			return instance;
		}
		
		private void BatchAllocatePoolItems(int count)
		{
			var listToAdd = _availableInstances;
			// The batch is capped by the free space. For example, a maximum of 10, 3 items held
			// and a count of 5 gives min(5, 7) = 5 new items.
			var availableSpaceCount = AvailablePrefabCountMaximum - listToAdd.Count;
			if(count < availableSpaceCount)
			{
				availableSpaceCount = count;
			}
				
			for(var i = availableSpaceCount-1; i >= 0; i--)
			{
				listToAdd.Add(AllocatePoolItem());
			}
		}

		private T RetrieveLastItemAndRemoveIt()
		{
			var lastIndex = _availableInstances.Count-1;
			var lastItem = _availableInstances[lastIndex];
			_availableInstances.RemoveAt(lastIndex);
			return lastItem;		
		}
		
		protected abstract void OnHandleAllocatePrefab( T prefabInstance );
		
		protected abstract void OnHandleObtainPrefab( T prefabInstance );
		
		protected abstract void OnHandleRecyclePrefab( T prefabInstance );
	}
}
