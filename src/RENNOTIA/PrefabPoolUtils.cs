/*
 * Places a GameObject under a parent, or at the root when the parent is null. It then resets the
 * child's local position, rotation and scale, and copies the parent's layer.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
	public static class PrefabPoolUtils
	{
		public static void AddChild(GameObject parent, GameObject child)
		{
			if(child == null)
			{
				throw new NullReferenceException("Child GameObject must not be null");
			}
			
			var t = child.transform;
			t.parent = parent == null ? null : parent.transform;
	
			ResetTransform( t );

			if(parent != null)
			{
				// With no parent, the child keeps its own layer.
				child.layer = parent.layer;
			}
		}

		private static void ResetTransform(Transform t)
		{
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;	
		}
	}

}
