/*
 * Holds inspector references to one ranking row's labels, sprites and grid; Start does nothing.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
    public UILabel m_LabelRank;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelPower;
    public UISprite m_SpriteTag;
    public UIGrid m_Grid;

    void Start()
    {

    }




}
