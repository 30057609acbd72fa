using UnityEngine;

/// <summary>
/// Has no members. ExecuteInEditMode lets it run in the editor as well.
/// </summary>
[ExecuteInEditMode]//using this only in case it's useful.
public class PrefabTracer : MonoBehaviour
{

}
