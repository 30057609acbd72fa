/*
 * Shows a popup of card relationship bonuses tied to a card that was just obtained or raised in
 * star level. ShowDialog stores the card id and star level in static fields and opens the dialog
 * only when getQinYuanList finds at least one matching relationship. OnEnable then calls
 * OnRefreshData, which reads the same static fields. OnRefreshData sets the headline and title for
 * the new-card or star-up case, then rebuilds the grid with one prefab row per relationship and
 * fills each QingYuanItem's two labels. Closing broadcasts a leave animation, waits for it, then
 * hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class QingYuanItem : MonoBehaviour
{

    public UILabel m_names;
    public UILabel m_desc;

    void Start()
    {
    }

}
public class QingYuanNewCard : PanelBase
{
    public UIScrollView m_scroll;
    public UIGrid m_grid;
    public UILabel m_newInfo;
    public UISprite m_icon;
    public UISprite m_iconFrame;

    public GameObject m_title;
    public GameObject m_titleUpstar; 

    /// <summary>
    /// Static so ShowDialog can set the card id and star level before the panel instance exists;
    /// OnRefreshData and getQinYuanList read them later.
    /// </summary>
    static private int s_cardID = 0;
    static private int s_starLevel = 0;
    /// <summary>
    /// Used both as the leave animation length and as the base of the wait before hiding.
    /// </summary>
    private float ANIM_TIME = 0.2f;

    private string ItemPrefabPath = "UI/Prefabs/CardInfo/CardInfoDetail/QinYuanItem";
    void Start()
    {

    }
    void OnEnable()
    {
        OnRefreshData();
    }
    void OnDisable()
    {
    }
    void DelayRefreshExp()
    {
        OnRefreshData();
    }

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());

    }
    IEnumerator AnimationLeave()
    {
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);
        // The wait is 0.1 s longer than the animation: with 0.2 the panel hides after 0.3 s.
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);
        Hide(true);
    }

    int getMinStar(Configs.CardRelationship qinYuan)
    {
        int minStar = -1;
        BaseAttr card = CardMgr.Instance.getCard(qinYuan.connectionID[0]);
        if (card == null)
            return -1;
        minStar = Mathf.Min(minStar, card.StarLevel);
        return minStar;
    }

    /// <summary>
    /// Returns false without opening anything when no relationship matches, so a caller can tell
    /// whether a dialog was shown.
    /// </summary>
    static public bool ShowDialog(int cardId, int starLevel = 0)
    {
        s_cardID = cardId;
        s_starLevel = starLevel;

        if (getQinYuanList().Count > 0)
        {
            MainPanelMgr.Instance.ShowDialog("DialogJiBanNewCard");
            return true;

        }

        return false;
    }

    /// <summary>
    /// Builds the list in two passes. The first pass scans every owned card's relationship records
    /// and keeps those whose first connection id is the given card. The second pass runs only when
    /// the star level is 0 or less, which is the new-card case. It adds the given card's own
    /// relationship records whose first connected card is owned.
    /// </summary>
    static public List<Configs.CardRelationship> getQinYuanList()
    {
        List<Configs.CardRelationship> qinYuanList = new List<CardRelationship>();
        foreach (BaseAttr card in CardMgr.Instance.CardList)
        {
            Configs.CardRelationship[] dataList = CardMgr.Instance.getQingYuan(card.ResID);
            foreach (Configs.CardRelationship data in dataList)
            {
                if (s_cardID == data.connectionID[0])
                {
                    qinYuanList.Add(data);
                }
            }
        }

        if (s_starLevel <= 0)
        {
            Configs.CardRelationship[] curCardqinYuanlist = CardMgr.Instance.getQingYuan(s_cardID);
            foreach (Configs.CardRelationship data in curCardqinYuanlist)
            {
                if (CardMgr.Instance.getCard(data.connectionID[0]) != null)
                {
                    qinYuanList.Add(data);
                }
            }
        }

        return qinYuanList;
    }

    public void OnRefreshData()
    {
        Configs.Card cardTuPo = CsvLoader.GetRecordCard(s_cardID);
        Configs.CreatureDisplayDesc descTuPo = CsvLoader.GetRecordCreatureDisplayDesc(cardTuPo.creatureID);
        BaseAttr card = CardMgr.Instance.getCard(s_cardID);
        // A positive star level selects the star-up text and title; zero or below selects the
        // new-card text and title.
        if (s_starLevel > 0)
        {
            m_newInfo.text = string.Format("{0}升星", descTuPo.name);
            m_title.SetActive(false);
            m_titleUpstar.SetActive(true);
        }
        else
        {
            m_newInfo.text = string.Format("获得新武将:{0}", descTuPo.name);
            m_title.SetActive(true);
            m_titleUpstar.SetActive(false);
        }

        // The headline is set even while the object is inactive, but the list is rebuilt only when
        // it is active.
        if (gameObject.activeSelf == false)
            return;

        LogMgr.UnityLog(" CUUplevel   OnRefreshData");
        List<Configs.CardRelationship> qinYuanList = getQinYuanList();

        // Clears rows from a previous refresh so repeated refreshes don't stack duplicates.
        m_grid.DestroyAll();
        m_iconFrame.spriteName = card.StarLevelView;
        ItemCommonFunc.SetIconBySplitName(ref m_icon, descTuPo.headIcon);
        foreach (Configs.CardRelationship data in qinYuanList)
        {
            string names = string.Empty;
            string desc = string.Empty;
            int minStar = getMinStar(data);
            BaseAttr mCard = CardMgr.Instance.getCard(data.connectionID[0]);
            BaseAttr cs = CardMgr.Instance.getCard(data.cardId);
            string attrname = BaseAttr.GetAttrName(data.type);
            // The bonus table is indexed by star level minus one: a connected card at 3 stars
            // reads attr[2]. Both the connected card and the relationship's own card must be
            // owned, or mCard and cs are null here.
            float value = data.attr[mCard.StarLevel - 1];
            string col = AttrViewUtil.strColorStarLevel[cs.QualityTextIndex];
            // The bracketed hex codes are NGUI color markup for the label text.
            names = "[00cd12]" + data.name + string.Format("({0}星羁绊)", mCard.StarLevel);
            desc = string.Format("[aeccff]激活了{0}{1} [aeccff] {2}星羁绊   {3}+{4} ", col, cs.CardRecord.name, mCard.StarLevel, attrname, ItemCommonFunc.Decimal2Pt(value));
            
            Object TempObj = RENNOTIA.CoreEntry.gResLoader.Load(ItemPrefabPath);
            GameObject myFrame = Instantiate(TempObj) as GameObject;

            QingYuanItem item = myFrame.GetComponent<QingYuanItem>();
            item.m_names.text = names;
            item.m_desc.text = desc;

            m_grid.AddChild(myFrame.transform);
            myFrame.transform.localScale = Vector3.one;

            myFrame.SetActive(true);
        }

        // Lays out the new rows, then resets the scroll view so the list is shown from its start.
        m_grid.Reposition();
        m_scroll.ResetPosition();
        m_scroll.Scroll(0.1f);
    }

}
