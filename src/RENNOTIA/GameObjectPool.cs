/*
 * Adds active-state handling to the generic pool for GameObjects. A new copy starts inactive, is
 * turned on when it is handed out, and is turned off again when it is returned. Only instances in
 * use are visible.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class GameObjectPool : AbstractPrefabPool<GameObject>
	{
		public GameObjectPool(GameObject objectToCopy, GameObject parent) : base(objectToCopy, parent) 
		{	
		}
		public GameObjectPool(GameObject objectToCopy, GameObject parent, int initialSize) : base(objectToCopy, parent, initialSize) 
		{	
		}
		public GameObjectPool(GameObject objectToCopy, GameObject parent, int initialSize, int growth) : base(objectToCopy, parent, initialSize, growth)
		{
		}
		public GameObjectPool(GameObject objectToCopy, GameObject parent, int initialSize, int growth, int availableItemsMaximum) : base(objectToCopy, parent, initialSize, growth, availableItemsMaximum)
		{
		}
		/// <summary>
		/// Runs before the new copy is placed under the pool's parent.
		/// </summary>
		protected override void OnHandleAllocatePrefab(GameObject prefabInstance)
		{
			prefabInstance.SetActive(false);
		}
	
		protected override void OnHandleObtainPrefab(GameObject prefabInstance)
		{
			prefabInstance.SetActive(true);
		}
	
		protected override void OnHandleRecyclePrefab(GameObject prefabInstance)
		{	
			prefabInstance.SetActive(false);
		}
	}
}
