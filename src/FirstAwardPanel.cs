/*
 * Shows the current map's first-clear rewards one at a time. OnEnable loads the map's record and
 * shows the first nonzero reward. Each Next click resumes from m_CurIndex to the next one. When
 * none remain, the panel hides itself and may ask for a rating. Card-fragment rewards show a
 * slider of owned fragments against the count needed to summon or star up the card. Other rewards
 * show only their count.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class FirstAwardPanel : PanelBase
{
    public GameObject m_TweeenBg;

    public Transform m_FragementTransform;
    public UISliderEx m_AwardSlider;
    public Transform m_IconDaqiao;
    public Transform m_IconXiaoqiao;
    public UILabel m_AwardDescLabel;
    public Transform m_OtherTransform;
    public UILabel m_AwardNum;

    MapDescNum m_MapDescNum;

    int m_CurIndex;

    bool m_IsPress;

    void OnEnable()
    {
        CommonTools.SetRenderActive( m_FragementTransform, false);
        CommonTools.SetRenderActive( m_OtherTransform, false);
        // With no record for the current map, nothing is shown.
        m_MapDescNum = Configs.CsvLoader.GetRecordMapDescNum(CoreEntry.gGameMgr.CurMapDesc.iD);
        if(m_MapDescNum == null)
        {
            SetRendereActive(false);
            return;
        }
        m_CurIndex = 0;
        ShowAward();
    }

    /// <summary>
    /// Scans the whole Card table for the first card whose fragmentId equals the item ID; returns
    /// null when none matches.
    /// </summary>
    Configs.Card FindCard(int itemID)
    {
        CsvTable cardCsv = CsvMgr.Instance.loadFile("Card");
        for (int i = 0; i < cardCsv.mList.Count; ++i)
        {
            Configs.Card card = (Configs.Card)cardCsv.mList[i];
            if(card.fragmentId == itemID)
                return card;
        }
        return null;
    }

    /// <summary>
    /// Resumes at m_CurIndex and skips zero entries. It shows the first nonzero reward and leaves
    /// m_CurIndex just past it for the next call. Example: firstitem {0, 5, 0, 9} shows 5 (index
    /// becomes 2), then 9 (index 4), then returns false.
    /// </summary>
    bool ShowAward()
    {
        m_IsPress = true;
        for (; m_CurIndex < m_MapDescNum.firstitem.Length; ++m_CurIndex)
        {
            if(m_MapDescNum.firstitem[m_CurIndex] == 0)
                continue;
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(m_MapDescNum.firstitem[m_CurIndex]);
            if(itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                CommonTools.SetRenderActive(m_OtherTransform, false);
                CommonTools.SetRenderActive(m_FragementTransform, true);
                m_AwardSlider.CurValue = BagMgr.Instance.GetItemCountByItemID(itemDesc.itemID);
                string itemName = string.Empty;
                if(itemDesc.itemID == 21)
                {
                    itemName = "甄姬";
                }
                else if(itemDesc.itemID == 47)
                {
                    itemName = "小乔";
                }
                // Only item IDs 21 and 47 get a portrait icon and a name; any other fragment shows
                // neither.
                CommonTools.SetRenderActive(m_IconDaqiao, itemDesc.itemID == 21);
                CommonTools.SetRenderActive(m_IconXiaoqiao, itemDesc.itemID == 47);
                int needCount = 0;
                Configs.Card card = FindCard(itemDesc.itemID);
                int itemId = 0;
                // Without a matching card, ID 0 is used for the lookup.
                if(card == null)
                    itemId = 0;
                else
                    itemId = card.id;
                
                PlayerAttr attr = CardMgr.Instance.getCard(itemId);
                Configs.GlobalConfigure globalData = CsvLoader.GetRecordGlobalConfigure(1);
                // For a card not yet owned, the need is the sum of cardUpStar up to its starting
                // StarLevel. Example: StarLevel 2 with cardUpStar {10, 20, …} gives 30.
                if(attr == null)
                {
                    attr = new PlayerAttr(itemId);
                    for (int j = 0; j < attr.StarLevel; j++)
                    {
                        needCount += globalData.cardUpStar[j];
                    }
                    m_AwardDescLabel.text = string.Format( "成功闯过关卡即可获得{0}将魂，集齐{1}个就能召唤{2}星{3}哦~" ,itemName , needCount , attr.StarLevel , itemName);
                }
                else
                {
                    // For an owned card, the need is the cost of the next star; once StarLevel
                    // reaches the table length, 1 is used so the slider max stays nonzero.
                    needCount = (attr.StarLevel >= globalData.cardUpStar.Length) ? 1 : globalData.cardUpStar[attr.StarLevel];
                    m_AwardDescLabel.text = string.Format( "成功闯过关卡即可获得{0}将魂，集齐{1}个就能将{2}升到{3}星哦~" , itemName , needCount , itemName , attr.StarLevel + 1);
                }
                m_AwardSlider.MaxValue = needCount;
            }
            else
            {
                CommonTools.SetRenderActive( m_OtherTransform, true);
                CommonTools.SetRenderActive(m_FragementTransform, false);
                // Non-fragment rewards read their count from firstitemcount at the same index.
                m_AwardNum.text = m_MapDescNum.firstitemcount[m_CurIndex].ToString();
            }
            StartTweenScaleShow(m_TweeenBg, null);
            ++m_CurIndex;
            m_IsPress = false;
            return true;
        }
        m_IsPress = false;
        return false;
    }

    /// <summary>
    /// m_IsPress drops clicks while a ShowAward call is still running.
    /// </summary>
    public void OnClikNextBtn()
    {
        if (m_IsPress)
            return;
        if(ShowAward())
            return;
        this.gameObject.SetActive(false);
        CheckRatePage();
    }

    /// <summary>
    /// The rating prompt appears only when the current map is the one named in Jump record 1.
    /// </summary>
    void CheckRatePage()
    {
        Configs.Jump jumpData = Configs.CsvLoader.GetRecordJump(1);
        if(jumpData == null)
            return;
        if(CoreEntry.gGameMgr.CurMapDesc.iD != jumpData.MapDesc_id)
            return;
        TipsDialog.SetTipsText("你想为《战吕布》评分吗？" , "好" , "不了",OnConfirmBtn , null);
    }

    void OnConfirmBtn()
    {
        Configs.Jump jumpData = Configs.CsvLoader.GetRecordJump(1);
        if(jumpData == null)
            return;
        Application.OpenURL(jumpData.GooglePayURL);
    }

    
}
