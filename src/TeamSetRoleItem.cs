/*
 * A MonoBehaviour whose Start and Update hold no code.
 */
using UnityEngine;

public class TeamSetRoleItem : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}
}
