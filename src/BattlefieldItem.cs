/// <summary>
/// Holds an entry's icon, name label and a grid that child items are added to.
/// </summary>
public class BattlefieldItem : UnityEngine.MonoBehaviour {
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UIGrid m_Grid;
}
