/*
 * Only holds public UI references for one jewel slot (a flag sprite, a level label, a jewel
 * parent, a hint sprite and an effect) and has no behaviour.
 */
using UnityEngine;

public class JewelBlank : MonoBehaviour 
{
    public UISprite m_SpriteFlag;
    public UILabel m_LabelLevel;
    public GameObject m_JewelParent;
    public UISprite m_SpriteHint;
    public GameObject m_Effect;
}
