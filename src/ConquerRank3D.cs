/*
 * Holds inspector-assigned references to model parent objects and a 3D camera, and has no
 * behaviour of its own.
 */
using UnityEngine;

public class ConquerRank3D : MonoBehaviour 
{
	public GameObject[] m_ModelParents;
	public Camera m_Camera3D;
}
