using UnityEngine;

/// <summary>
/// Attached to the voice recording popup; holds no logic of its own.
/// </summary>
public class VoiceWindowImpl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
