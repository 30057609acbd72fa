using RENNOTIA;
using UnityEngine;

/// <summary>
/// Enemy entry holding hero card objects and an actor id.
/// </summary>
public class IndianaEnemyItem:MonoBehaviour
{
    public GameObject[] m_HeroCard;
    public int actorid;
    void Awake()
    {

    }
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
