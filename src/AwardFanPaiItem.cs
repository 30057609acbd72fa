/*
 * Displays one reward card. SetItem stores the reward record and shows the cover sprite when there
 * is none. Otherwise it fills in the claimant name, the count, and the icon and quality frame from
 * the item config. Init only activates the object.
 */
using UnityEngine;
using Configs;
using LitJson;
using RENNOTIA;

public class AwardFanPaiItem : BaseDragChild
{
    [SerializeField]
    public UILabel m_Labelactorname;
    [SerializeField]
    public UILabel m_Labelitemname;
    [SerializeField]
    public UISprite m_Spritequality;
    [SerializeField]
    public UISprite m_icon;
    [SerializeField]
    public UISprite m_spriteShield;
    public int index;

    public MsgData_sGBBossAwardInfoitem m_cfg;

    public void SetItem(MsgData_sGBBossAwardInfoitem cfg)
    {
        m_cfg = cfg;
        // A null record means the card is still face down, so only the shield shows and the name
        // label is hidden.
        m_spriteShield.gameObject.SetActive(m_cfg == null);
        m_Labelactorname.gameObject.SetActive(m_cfg != null);
        if(m_cfg != null)
        {
            m_Labelactorname.text = cfg.Name;
            m_Labelitemname.text = m_cfg.count.ToString();
            var item_info = BagMgr.GetItemFromItemDescConfig((int)m_cfg.itemid);
            // When the item id has no config entry, the name and count are already set but the
            // icon and quality sprites keep whatever they showed before.
            if (item_info == null) return;
            ItemCommonFunc.SetIconBySplitName(ref m_icon, item_info.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_Spritequality, item_info);
        }
    }

    public override void Init(object data)
    {
        gameObject.SetActive(true);

    }


}
