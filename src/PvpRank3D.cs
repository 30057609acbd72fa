/*
 * Only holds inspector references: model parent objects and a 3D camera.
 */
using UnityEngine;

public class PvpRank3D : MonoBehaviour
{
    public GameObject[] m_ModelParents;
    public Camera m_Camera3D;
}
