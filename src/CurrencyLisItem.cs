/*
 * Fills one currency row with an icon and name from the item description, the amount read from the
 * main role, and an optional store button. A store click routes through the static ParentPanel to
 * open a mall, and pressing the icon shows item tips until release.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class CurrencyLisItem : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_LabelName;
    public UILabel m_Number;
    public GameObject m_StoreBtn;
    public int m_StoreID;
    public int m_CurrencyID;
    /// <summary>
    /// Must be set before a store click; only "PanelMainUI" and "MallUI" get the extra parent step.
    /// </summary>
    public static string ParentPanel;
    void Start()
    {
        UIEventListener.Get(m_Icon.gameObject).onPress = OnPressIcon;
    }
    public void Init(Configs.Currency data)
    {
        ItemDesc desc = CsvLoader.GetRecordItemDesc(data.ID);
        m_CurrencyID = data.ID;
        ItemCommonFunc.SetIconBySplitName(ref m_Icon, desc.itemIcon);
        m_LabelName.text = desc.itemName;
        // Reflection: data.ValueName must name a public field on the main role's runtime type, or
        // GetField returns null.
        m_Number.text = RENNOTIA.MainRole.Instance.GetType().GetField(data.ValueName).GetValue(RENNOTIA.MainRole.Instance).ToString();
        // A StoreID of 0 means no store link, so the button is hidden.
        if (data.StoreID != 0)
        {
            m_StoreBtn.name = data.ID.ToString();
            m_StoreBtn.SetActive(true);
            m_StoreID = data.StoreID;
            UIEventListener.Get(m_StoreBtn).onClick = OnCliShopBtn;
        }
        else
        {
            m_StoreBtn.SetActive(false);
        }

    }
    void OnCliShopBtn(GameObject obj)
    {
        if (ParentPanel.Equals("PanelMainUI"))
        {
            (MainPanelMgr.Instance.GetPanel(ParentPanel) as PanelMainUI).SetShowDialog("GameOptions");
        }
        else if (ParentPanel.Equals("MallUI"))
        {
            (MainPanelMgr.Instance.GetPanel(ParentPanel) as MallUI).SetShowDialog("GameOptions");
        }
        // Set before the panel is shown so the mall can read which store to open; ID 7 opens
        // WakeupMall instead.
        CommonMallUI.m_StoreType = m_StoreID;
        if (m_StoreID != 7)
        {
            MainPanelMgr.Instance.ShowPanel("CommonMallUI");
        }
        else
        {
            MainPanelMgr.Instance.ShowPanel("WakeupMall");
        }
    }
    void OnPressIcon(GameObject obj, bool state)
    {
        if (state)
        {
            var ite = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            ite.SetDetail(obj.transform.position, m_CurrencyID);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
}
