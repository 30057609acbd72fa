/*
 * Shows a popup announcing a talent unlocked by a card breakthrough. ShowDialog stores the card id
 * and level in static fields and opens the dialog. OnEnable calls OnRefreshData, which looks up
 * the breakthrough-special record for that card and level. It then writes one colored label with
 * the card name, talent name and description. Closing plays a leave animation, waits, then hides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class DialogTianFuActive : PanelBase
{
    public UILabel m_newInfo;

    static private int s_cardID = 0;
    static private int s_TupuLevel = 0;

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
    /// Always opens the dialog and returns true.
    /// </summary>
    static public bool ShowDialog(int cardId, int level = 0)
    {
        s_cardID = cardId;
        s_TupuLevel = level;

        MainPanelMgr.Instance.ShowDialog("DialogTianFuActive");
        return true;
    }




    public void OnRefreshData()
    {
        Configs.CardBreakthroughSpecial data = CardMgr.Instance.getCardBreakthroughSpecial(s_cardID, s_TupuLevel);
        Configs.Card cardTuPo = CsvLoader.GetRecordCard(s_cardID);
        Configs.CreatureDisplayDesc descTuPo = CsvLoader.GetRecordCreatureDisplayDesc(cardTuPo.creatureID);
        // The card must be owned; its quality index picks the name color from the star-level color
        // table.
        BaseAttr card = CardMgr.Instance.getCard(s_cardID);
        string col = AttrViewUtil.strColorStarLevel[card.QualityTextIndex];
        // The first line is the colored card name; the second holds the talent name and
        // description with NGUI color codes.
        m_newInfo.text = string.Format("{0}{1}\n [aeccff]激活天赋: [00cd12]{2} [aeccff]{3}"
                                        , col, descTuPo.name, data.name, data.desc);

    }
}
