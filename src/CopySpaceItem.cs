using UnityEngine;
using RENNOTIA;
using Configs;

/// <summary>
/// 阵战-副本空间Item
/// </summary>
public class CopySpaceItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;   //品阶颜色背景

    public UILabel m_LabelName;     //卡牌名字

    public UILabel m_LabelLevel;    //卡牌星级

    public UILabel m_LabelDiff;     //卡牌差值

    public UISprite m_SpriteLock;   //上阵状态

    public UISprite m_SpriteQuality;//英雄头像

    public UISprite m_SpriteItemIcon;//道具图标

    public UILabel m_LabelNumber;   //道具数量

    public UILabel m_LabelPower;    //战力

    [HideInInspector]
    public ZhenZhan m_ZhenZhan;     //父类

    [HideInInspector]
    public int m_SpaceId;           //空间ID

    [HideInInspector]
    public int m_HuoDongId;         //活动ID

    void Awake()
    {
        // Bound as the item is made, so an opener that binds its own click (BaGuaUI) replaces it.
        UIEventListener.Get(this.gameObject).onClick = OnFightClick;
        UIEventListener.Get(m_SpriteQuality.gameObject).onClick = OnIconClick;
    }

    public void OnFightClick(GameObject obj)
    {
        if (m_ZhenZhan != null)
        {
            m_ZhenZhan.OnCopySpaceItemClick(this);
        }
    }

    void OnIconClick(GameObject obj)
    {
        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true, 0);
        // The icon object's name must be the item id. A name that is not a number throws here.
        tips.SetDetail(int.Parse(obj.name));
    }

    void Update()
    {

    }
}
