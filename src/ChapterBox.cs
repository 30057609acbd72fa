/*
 * Holds inspector-assigned references for one chapter entry: its number label, box and star
 * sprites, an effect object and an index. Its Start and Update are empty.
 */
using UnityEngine;

public class ChapterBox : MonoBehaviour {
        

    public UILabel m_LabelNum;
    public UISprite m_SpriteBox;
    public UISprite m_SpriteStar;    
    [HideInInspector]
    public SetRanderQueue m_EffectRanderQueue;

    public int m_Index;

    public GameObject m_Effect;

    void Start () 
    {
    }

	
    void Update () 
    {       
    }

}
