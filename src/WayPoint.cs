using UnityEngine;

[ExecuteInEditMode]
public class WayPoint : MonoBehaviour
{
    public int Index = -1;

	// Use this for initialization
	void Awake () {
	    Index = -1;
        string hash = Md5Util.GetFileHash(string.Empty);

	}
	
	// Use this for initialization
	void Start () 
    {
        // Awake has just set Index to -1. With three objects tagged "WayPoint", Index becomes 2.
        if (Index == -1)
        {
            GameObject[] items = GameObject.FindGameObjectsWithTag("WayPoint");
            Index = items.Length - 1;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
