// Stand-in for UnityChan's SpringBone: keeps the force set on it; no bone is simulated.
using UnityEngine;

public class SpringBone : MonoBehaviour
{
	public Vector3 springForce;
}
