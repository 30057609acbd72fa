/*
 * Widget slots and a record id for one PK grid entry, filled in by PKPanel.
 */
using UnityEngine;
using Configs;

public class PKItem : MonoBehaviour {

    public UITexture m_TextureIcon;
    public UILabel m_LabelDesc;
    public UILabel m_LabelRule;
    public UILabel m_LabelLevel;
    public UISprite m_SpriteHint;

    public int m_Id;


    void Awake()
    {

    }

}
