/*
 * A sweep reward icon that shows the item tip dialog at its position while its quality sprite is
 * pressed and hides it on release, using the m_Id set by SweepAwardItem.ShowData.
 */
using UnityEngine;

public class SweepGoodsItem : MonoBehaviour
{
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelNumber;

    [HideInInspector]
    public int m_Id = 0; 
    void Start()
    {
        UIEventListener.Get(m_SpriteQuality.gameObject).onPress = OnIconPress;
    }

    public void OnIconPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
            tips.SetDetail(obj.transform.position, m_Id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
}
