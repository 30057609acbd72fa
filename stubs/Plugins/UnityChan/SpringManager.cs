// Stand-in for UnityChan's SpringManager: keeps the list of spring bones it drives.
using UnityEngine;

public class SpringManager : MonoBehaviour
{
	public SpringBone[] springBones = new SpringBone[0];
}
