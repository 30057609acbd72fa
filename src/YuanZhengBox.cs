/*
 * Holds a box's icon sprite and effect object; no behaviour.
 */
using UnityEngine;

public class YuanZhengBox : MonoBehaviour {

    public UISprite		m_SpriteIcon;
    public GameObject   m_Effect;
	void Start () {
	
	}
	
}
