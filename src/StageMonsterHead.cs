using UnityEngine;

/// <summary>
/// Holds references for a monster head icon and its name.
/// </summary>
public class StageMonsterHead : MonoBehaviour {

    public UISprite m_headIcon;
    public UILabel m_name;

	// Use this for initialization
	void Start () {
	
	}

}
