/*
 * A MonoBehaviour whose Start and Update bodies contain no statements.
 */
using UnityEngine;

public class SetTargetFram : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
