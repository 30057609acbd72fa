/*
 * Fills one entry of an improvement list from a Stronger config row: system icon, caption sprite,
 * a five-star rating, and a go-to button that either opens the configured panel, starts a coin
 * purchase or shows an item's source.
 */
using UnityEngine;
using Configs;

public class StrongModuleItem : MonoBehaviour
{

    public UISprite m_Icon;
    public UISprite m_TxtIcon;

    public UISprite[] m_Star;

    public UnityEngine.GameObject m_GotoBtn;

    private string m_GotoStr;

    private int m_ItemID;
    public void Init(Configs.Stronger info)
    {
        m_Icon.spriteName = info.systemIcon;
        m_TxtIcon.spriteName = info.systemWord;
        m_Icon.MakePixelPerfect();
        m_TxtIcon.MakePixelPerfect();
        int i = 0;
        // The first systemStar stars get "start1" and the rest up to five get "start2"; 3 gives
        // three filled and two empty. m_Star needs at least five entries.
        for (; i < info.systemStar; i++)
        {
            m_Star[i].spriteName = "start1";
        }

        for ( ; i < 5; i++)
        {
            m_Star[i].spriteName = "start2";
        }

        m_GotoStr = info.systemJump;
        m_ItemID = info.itemId;
        // Assigning onClick replaces any earlier handler, so calling Init again does not stack
        // clicks.
        UIEventListener.Get(m_GotoBtn).onClick = OnClickGoto;
        
    }

    private void OnClickGoto(GameObject obj)
    {

        if (!string.IsNullOrEmpty(m_GotoStr))
        {
            if ("EquipMainPanel".Equals(m_GotoStr) || "BSMainPanel".Equals(m_GotoStr) || "PanelCardUpgrade".Equals(m_GotoStr))
            {
                // These panels need a current card; if the default id is -1, the click is
                // abandoned.
                RENNOTIA.CardMgr.Instance.CurCardItemID = RENNOTIA.CardMgr.Instance.GetDefaultResID();
                if(RENNOTIA.CardMgr.Instance.CurCardItemID == -1)
                {
                    return;
                }
            }


            // This jump value starts a coin purchase instead of opening a panel.
            if (m_GotoStr.CompareTo("TipsMoneyBuy") == 0)
            {
                TipsBuyMgr.Inistance.goTobuyJinBi();
            }
            else
            {
                MainPanelMgr.Instance.ShowPanel(m_GotoStr, true, null);
            }                                     
        }
        else if (m_ItemID != 0)
        {
            // Used only when no jump string is set.
            RENNOTIA.sourceWindow.ShowSourceItem(m_ItemID);
        }



    }
}
