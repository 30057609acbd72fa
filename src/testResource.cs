using UnityEngine;
using RENNOTIA;

public class testResource : MonoBehaviour
{
	private GameObject mRes;
	// Use this for initialization
	void Start ()
	{	
		// Loads the dialog player prefab once at start and keeps it in mRes.
		mRes = CoreEntry.gResLoader.Load("UI/Prefabs/UI_AtlasDynamic/Dialog/player",0.0f,string.Empty,true) as GameObject;
	}	
	// Update is called once per frame
	void Update ()
	{	
	}
}
