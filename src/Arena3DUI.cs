/*
 * Holds scene references to model parent objects and a camera.
 */
using UnityEngine;

public class Arena3DUI : MonoBehaviour
{
    public GameObject[]     ModelParents;
    public Camera           m_Camera;
}
