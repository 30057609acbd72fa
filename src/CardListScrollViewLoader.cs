/*
 * Builds the scrollable card grid, with held cards first and then greyed tiles for cards not yet
 * held, filtered by the job chosen through the four toggle handlers. Each toggle sets m_curSelJob
 * and calls reloadByJob, which collects held cards from CardMgr and not-held cards from the Card
 * table into m_hasNoCardList. It sorts both lists and passes the held list to loadCard. loadCard
 * removes every child of mItemParentObj except touchContent, lays tiles out five per row and
 * stretches touchContent to cover them. Clicks store the card id in CardMgr and open an info
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class CardListScrollViewLoader : MonoBehaviour
{
    /// <summary>
    /// One scale for every tile; the grid pitch comes from the template's unscaled collider, not
    /// multiplied by this value.
    /// </summary>
    const float CARD_SCALE = 1.2f;
    /// <summary>
    /// Added to both the width and the height of a tile's collider to get the grid pitch.
    /// </summary>
    const int spaceBetweenWidth = 40;
    readonly int colMax = 5;

    /// <summary>
    /// 0 means all jobs; 1 to 3 are compared with each card record's cardJob.
    /// </summary>
    int m_curSelJob;

    string cardList_splitePrefabPath = "UI/CardList/cardList_splite";
    UIWidget m_touchContent;

    public static string cardItemPrefabPath = "UI/Prefabs/CardList/cardListItem";
    public static string cardItemGray_PrefabPath = "UI/Prefabs/CardList/cardItemGray";

    /// <summary>
    /// touchContent must be cached before onToggleAll, because loadCard keeps it when clearing
    /// children and then resizes it to the content height.
    /// </summary>
    void Start()
    {
        GameObject go = mItemParentObj.transform.FindChild("touchContent").gameObject;
        m_touchContent = go.GetComponent<UIWidget>();
        m_touchContent.depth = 1;
        onToggleAll();
    }

    /// <summary>
    /// Holds only held-card tiles, so refreshTeamFlag and showHighLights never touch grey tiles.
    /// </summary>
    List<CardTeamItem> m_CardTeamItemList  = new List<CardTeamItem>();

    public GameObject mItemParentObj;
    public void loadCard(List<BaseAttr> cardList)
    {
        LogMgr.UnityLog(" ------loadCard");
        m_CardTeamItemList.Clear();
  
        GameObject itemPrebfab = CoreEntry.gResLoader.Load(cardItemPrefabPath) as GameObject;

        GameObject itemObj;
       
        GameObject containerObj = mItemParentObj.transform.parent.gameObject;
        UIPanel panel = containerObj.GetComponent<UIPanel>();
        float hight = panel.height;
        
        // Destroy takes effect at the end of the frame, so childCount stays stable while iterating
        // by index; touchContent is the only child kept.
        for (int i = 0; i < mItemParentObj.transform.childCount; ++i)
        {
            UnityEngine.Transform childTransform = mItemParentObj.transform.GetChild(i);
            if (childTransform != m_touchContent.gameObject.transform)
            {   
                Destroy(childTransform.gameObject);
            }
        }

        BoxCollider collider = mItemParentObj.GetComponent<BoxCollider>();
        

        UIWidget scrollViewWidget = m_touchContent.gameObject.GetComponent<UIWidget>();
        UIGrid grid = mItemParentObj.GetComponent<UIGrid>();
        GameObject go;
        // This instance exists only to read the collider size and is destroyed at the end of the
        // method.
        itemObj = GameObject.Instantiate(itemPrebfab) as GameObject;
        Vector2 itemSize = itemObj.GetComponent<BoxCollider>().size;
        itemSize.x = itemSize.x + spaceBetweenWidth;
        itemSize.y = itemSize.y + spaceBetweenWidth;
        // Centres the middle column on x = 0, less 2 for the frame border: with a pitch of 140,
        // xOffset = 140 * 5 / 2 - 70 - 2 = 278.
        float xOffset = itemSize.x * colMax / 2 - itemSize.x / 2 -2/*边框加粗的原因*/;   
        float yPos = 0;
        int nCard = 0;
        // nCard is declared outside the loop because the grey tiles continue from its final value.
        for (nCard = 0; nCard < cardList.Count; ++nCard)
        {
            go = NGUITools.AddChild(mItemParentObj, CoreEntry.gResLoader.Load(cardItemPrefabPath) as GameObject);
            go.SetActive(true);
            BaseAttr cardAttr = cardList[nCard];
            CardTeamItem item = go.GetComponent<CardTeamItem>();
            item.isShowTeam = false;
            item.CardAttr = cardAttr;
            item.registerItemOnClick(ItemOnClick);
            go.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
            m_CardTeamItemList.Add(item);

            // nCard / colMax is integer division giving the row, and nCard % colMax gives the
            // column. With a pitch of 140, card 7 sits in row 1, column 2, at (2, -210).
            yPos = -(nCard / colMax) * itemSize.y - itemSize.y / 2;
            go.transform.localPosition = new Vector3(nCard % colMax * itemSize.x - xOffset, yPos, 0);
        }

        float grayItemYPos = 0;

        // Grey tiles keep counting from the last held card's index, so they fill the same grid
        // directly after it.
        for (int i = 0; i < m_hasNoCardList.Count; ++i)
        {
            BaseAttr cardAttr = m_hasNoCardList[i];

            GameObject grayItemObj = NGUITools.AddChild(mItemParentObj, CoreEntry.gResLoader.Load(cardItemGray_PrefabPath) as GameObject);
            NGUITools.SetChild(mItemParentObj, grayItemObj);
            grayItemObj.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
            grayItemObj.SetActive(true);
            CardItemGray item = grayItemObj.GetComponent<CardItemGray>();
           
            item.CardID = cardAttr.CardRecord.id;
            item.CardAttr = cardAttr;
            item.registerItemOnClick(OnGrayItemClick);

            yPos = -(nCard / colMax) * itemSize.y - itemSize.y / 2;
            grayItemObj.transform.localPosition = new Vector3(nCard % colMax * itemSize.x - xOffset, yPos, 0);
            // Advanced by hand because nCard is this loop's grid index, not its loop variable.
            nCard++;
        }

        Vector2 widdgetSize = scrollViewWidget.localSize;
        // yPos is the centre of the last tile placed, so the content height is that distance plus
        // half a pitch, never less than the panel height. With no tiles, yPos stays 0 and the
        // panel height wins unless half a pitch exceeds it.
        float scrollHeight = Mathf.Max(hight , (int)(Mathf.Abs(yPos) + itemSize.y * 0.5f));
        scrollViewWidget.SetDimensions((int)(widdgetSize.x), (int)scrollHeight);
        scrollViewWidget.ResizeCollider();
        // Reset after resizing so the scroll view uses the new content bounds.
        containerObj.GetComponent<UIScrollView>().ResetPosition();

        Destroy(itemObj);
    }

    /// <summary>
    /// The detail panel learns which card to show only through CardMgr.CurCardItemID.
    /// </summary>
    public void OnGrayItemClick(BaseAttr cardAttr)
    {
        CardMgr.Instance.CurCardItemID = cardAttr.ResID;
        MainPanelMgr.Instance.ShowPanel("PanelCardInfoDetail");
    }
    public void ItemOnClick(BaseAttr cardAttr)
    {
        CardMgr.Instance.CurCardItemID = cardAttr.ResID;
        PlayerAttr reqCard = CardMgr.Instance.getCard(cardAttr.ResID);
        // gShowGainHeroes is true exactly when CardMgr holds the clicked card.
        PanelCardInfo.gShowGainHeroes = !(reqCard == null);
        MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
    }

    /// <summary>
    /// Linear scan that skips null team slots and returns the first entry with a matching ResID, or
    /// null.
    /// </summary>
    BaseAttr findInTeam(BaseAttr[] curSelTeam , int resID)
    {
        foreach (BaseAttr attr in curSelTeam)
        {
            if (attr != null && attr.ResID == resID)
            {
                return attr;
            }
        }
        return null;
    }

    public void refreshTeamFlag(BaseAttr[] curSelTeam)
    {
        foreach (CardTeamItem item in m_CardTeamItemList)
        {
            if (findInTeam(curSelTeam, item.CardResID) != null)
            {
                item.InTeam = true;
            }
            else
            {
                item.InTeam = false;
            }
        }
    }

    /// <summary>
    /// When showing, only tiles not in the team light up; hiding clears every highlight.
    /// </summary>
    public void showHighLights(bool isShow)
    {
        foreach (CardTeamItem item in m_CardTeamItemList)
        {
            if (isShow)
            {
                if (!item.InTeam)
                {
                    item.highLight.SetActive(true);
                }
                else
                {
                    item.highLight.SetActive(false);
                }
            }
            else
            {
                item.highLight.SetActive(false);
            }
        }    
    }


    /// <summary>
    /// Bubble sort on an array copy, leaving the input list unchanged. Cards in CardMgr.CurTeam
    /// come first, then higher StarLevel, then higher Level.
    /// </summary>
    public List<BaseAttr> sortCardList(List<BaseAttr> cardList)
    {
        LogMgr.UnityLog(" ------sortCardList");
        BaseAttr[] sortList  =  cardList.ToArray();

        for (int i = 0; i < sortList.Length; ++i)
        {
            for (int j = 0; j < sortList.Length - 1 - i; ++j)
            {
                BaseAttr left = sortList[j];
                BaseAttr right = sortList[j + 1];
                BaseAttr leftInteam = findInTeam(CardMgr.Instance.CurTeam, left.ResID);
                BaseAttr rightInTeam = findInTeam(CardMgr.Instance.CurTeam, right.ResID);
                if (leftInteam == null && rightInTeam!= null)
                {
                    // An out-of-team card sits ahead of an in-team one, so they swap and team
                    // members move forward.
                    swap(ref sortList[j], ref sortList[j + 1]);
                }
                else if (leftInteam != null && rightInTeam == null)
                {
                    continue;
                }
                else
                {
                    // Same team status: compare swaps the two array slots through ref when the
                    // right one ranks higher.
                    compare(ref sortList[j], ref sortList[j + 1]);
                }
            }
        }

        List<BaseAttr> ret = new List<BaseAttr>();
        ret.AddRange(sortList);
        return ret;
    }

    private void swap(ref BaseAttr left, ref BaseAttr right)
    {
        BaseAttr tmp = left;
        left = right;
        right = tmp;
    }

    /// <summary>
    /// The ordering comes from the swap through ref. For example, left star 3 and right star 4
    /// swap; equal stars with levels 10 and 12 also swap.
    /// </summary>
    private int compare(ref BaseAttr left, ref BaseAttr right)
    {
        if (right.StarLevel > left.StarLevel)//星星级数
        {
            swap(ref left, ref right);//交换 顺序是从大到小
            return 1;
        }
        else if (right.StarLevel == left.StarLevel)
        {
            if (right.Level > left.Level)//卡牌等级
            {
                swap(ref left, ref right);
            }
            return 0;
       
        }
        return -1;    
    }


    /// <summary>
    /// Each toggle handler only sets the job filter code (0 all, 1 to 3 one job) and reloads.
    /// </summary>
    public void onToggleAll()
    {
        LogMgr.UnityLog("   onToggleAll");
        m_curSelJob = 0;
        reloadByJob();
    }

    public void onToggleWar()
    {
        LogMgr.UnityLog("   onToggleWar");
        m_curSelJob = 1;
        reloadByJob();
    }

    public void onToggleShield()
    {
        LogMgr.UnityLog("   onToggleShield");
        m_curSelJob = 2;
        reloadByJob();
    }

    public void onToggleMagic()
    {
        LogMgr.UnityLog("   onToggleMagic");
        m_curSelJob = 3;
        reloadByJob();
    }

    List<BaseAttr> m_hasNoCardList = new List<BaseAttr>();
    /// <summary>
    /// m_hasNoCardList must be filled here before loadCard runs, because loadCard reads that field
    /// directly.
    /// </summary>
    public void reloadByJob()
    {
        List<BaseAttr> realCardList = new List<BaseAttr>();
       
        foreach (BaseAttr attr in CardMgr.Instance.CardList)
        {
            if (m_curSelJob == 0)
            {
                realCardList.Add(attr);
            }
            else
            {
                if (attr.CardRecord.cardJob == m_curSelJob)
                {
                    realCardList.Add(attr);
                }
            }
        }

        // Cleared on every reload so that rows from an earlier filter are dropped.
        m_hasNoCardList.Clear();
        
        //加载未拥有的卡牌
        CsvTable table = CsvMgr.Instance.getTable("Card");
        // Every Card table row that CardMgr does not hold, that matches the job filter and that
        // has display == 1 becomes a new PlayerAttr carrying its current fragment count.
        for (int i = 0; i < table.mList.Count; ++i)
        {
            Configs.Card desc = (Configs.Card)table.mList[i];
            if (CardMgr.Instance.getCard(desc.id) != null)
            {
                continue;
            }
            if (m_curSelJob == 0 || desc.cardJob == m_curSelJob)
            {
                if (desc.display == 1)
                {
                    PlayerAttr playerAttr = new PlayerAttr(desc.id);
                    m_hasNoCardList.Add(playerAttr);
                    int fragmentCount = BagMgr.Instance.GetItemCountByItemID(desc.fragmentId);
                    playerAttr.FragmentCount = fragmentCount;
                }
             }
        }
       
        // The not-held list is ordered by PanelCardTeam's rule and the held list by sortCardList.
        m_hasNoCardList = PanelCardTeam.sortHasNoCardList(m_hasNoCardList);

        realCardList = sortCardList(realCardList);

        loadCard(realCardList);
    }
}
