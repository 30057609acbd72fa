/*
 * While the item is pressed, shows the GirlAttrTips dialog at this item's position with m_Level as
 * its unlock level, and hides it again on release; Start hooks up the press handler.
 */
using UnityEngine;

public class LevelAttrItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;

    public UILabel m_LabelName;

    public UILabel m_LabelLevel;

    public UILabel m_LabelDesc;

    [HideInInspector]
    public int m_Level;

    void Start()
    {
        UIEventListener.Get(gameObject).onPress = OnItemPress;
    }

    private void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            GirlAttrTips _GirlAttrTips = (GirlAttrTips)MainPanelMgr.Instance.ShowDialog("GirlAttrTips");
            _GirlAttrTips.m_SmallBG.gameObject.transform.position = gameObject.transform.position;
            _GirlAttrTips.m_LabelLevel.text = string.Format("解锁Lv:{0}",m_Level);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("GirlAttrTips");
        }
    }
}
