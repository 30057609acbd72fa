/*
 * Runs the card star-up panel. It compares the current card (left) with a clone raised one star
 * (right) and shows fragment progress, the main-role level needed and the skill the next star
 * unlocks. An upgrade needs a star level above 0 and below MAX_STAR_LEVEL, at least
 * cardUpStar[star] fragments, and a main-role level of at least cardUpStarLevel[star]. onBtnUpStar
 * checks these, records the fight power and sends the request. The completion event redraws the
 * panel, reports analytics and opens the upgrade effect dialog. When that dialog closes,
 * QingYuanNewCard opens, and the fight-power change appears 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUUpstar : CUPanelBase
{
    public CUUpstarCard leftCard;
    public CUUpstarCard rightCard;

    public UISliderEx m_fragmentSlider;

    public GameObject m_effectParent;
    public GameObject m_btnEffect;

    public UILabel m_LabelNextSkill;
    public UILabel m_labelNeedLevel;


    // Use this for initialization
    void Awake()
    {
        m_effectParent.SetActive(false);
        m_btnEffect.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Hides both effects, redraws any stored card, and listens for star-up completion while
    /// enabled.
    /// </summary>
    void OnEnable()
    {
        m_effectParent.SetActive(false);
        m_btnEffect.SetActive(false);
        if (CardAttr != null)
            OnRefreshData(CardAttr);

        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CARD_UPSTAR_Complete, OnNetCardUpStar);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CARD_UPSTAR_Complete, OnNetCardUpStar);
    }
   

    /// <summary>
    /// Returns the main-role level needed for the card's current star, read from cardUpStarLevel by
    /// star level. Example: star 2 reads entry 2. A star outside the array gives 1.
    /// </summary>
    public int GetStarLevelUp(RENNOTIA.BaseAttr attr)
    {
        int iNeedLevel = 1;
        if (CsvMgr.GetGlobalConfig().cardUpStarLevel.Length > attr.StarLevel && attr.StarLevel >= 0)
        {
            iNeedLevel = CsvMgr.GetGlobalConfig().cardUpStarLevel[attr.StarLevel];
        }
        return iNeedLevel;
    }

    /// <summary>
    /// Checks the main role's level against the same need that GetStarLevelUp computes.
    /// </summary>
    public static bool CanStarLevelUp(RENNOTIA.BaseAttr attr)
    {
        int iNeedLevel = 1;
        if (CsvMgr.GetGlobalConfig().cardUpStarLevel.Length > attr.StarLevel && attr.StarLevel >= 0)
        {
            iNeedLevel = CsvMgr.GetGlobalConfig().cardUpStarLevel[attr.StarLevel];
        }
        if (RENNOTIA.MainRole.Instance.level >= iNeedLevel)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //刷新显示
    public override void OnRefreshData(RENNOTIA.BaseAttr attr)
    {
        CardAttr = (RENNOTIA.PlayerAttr)attr;
        if (!this.gameObject.activeSelf)
        {
            return;
        }
            RENNOTIA.LogMgr.UnityLog(" CUUpstar   OnRefreshData");
            leftCard.setAttr(attr);

            int iNeedLevel = GetStarLevelUp(attr);

            if (null != m_labelNeedLevel)
            {
                m_labelNeedLevel.text = string.Format("{0}/{1}", RENNOTIA.MainRole.Instance.level, iNeedLevel);
                if (!CanStarLevelUp(attr))
                {
                    m_labelNeedLevel.color = Color.red;
                }
                else {
                    m_labelNeedLevel.color = new Color(105/255.0f, 130/255.0f, 175/255.0f);
                }
                // The level requirement is hidden once the card is at MAX_STAR_LEVEL.
                m_labelNeedLevel.gameObject.SetActive(attr.StarLevel != RENNOTIA.CardMgr.MAX_STAR_LEVEL);
            }

            // The right-hand preview is a clone raised one star, capped at MAX_STAR_LEVEL, so at
            // the cap both sides show the same star.
            int starLevel = attr.StarLevel + 1;
            if (starLevel > RENNOTIA.CardMgr.MAX_STAR_LEVEL)
            {
                starLevel = RENNOTIA.CardMgr.MAX_STAR_LEVEL;
            }
            RENNOTIA.PlayerAttr tempAttr = (RENNOTIA.PlayerAttr)attr.clone();
            tempAttr.SetStarLevel(starLevel);
            tempAttr.refreshAttrs();
            rightCard.setAttr(tempAttr);

            m_fragmentSlider.CurValue = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(attr.CardRecord.fragmentId);
            Configs.GlobalConfigure glCfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);

            // The bar's maximum is the fragment cost of the current star; 999999 is used when no
            // upgrade is possible.
            if (attr.StarLevel > 0 && attr.StarLevel < RENNOTIA.CardMgr.MAX_STAR_LEVEL)
            {
                m_fragmentSlider.MaxValue = glCfg.cardUpStar[attr.StarLevel];
            }
            else
            {
                m_fragmentSlider.MaxValue = 999999;
            }

            // A ServerID of 0 replaces that with the total cost of stars 0 up to the current star
            // minus one. Example: star 3 gives cardUpStar[0] + cardUpStar[1] + cardUpStar[2].
            if (attr.ServerID == 0 )
            {
                m_fragmentSlider.MaxValue = 0;
                for (int i = 0; i < attr.StarLevel; ++i)
                {
                    m_fragmentSlider.MaxValue += glCfg.cardUpStar[i];
                }
            }

            if (IsCanUp(cardAttr))
            {
                m_btnEffect.SetActive(true);
            }
            else
            {
                m_btnEffect.SetActive(false);
            }

            m_LabelNextSkill.text = string.Empty;
            // Scans big skills from index 1 and names the first one whose openStarLevel equals the
            // next star; if none matches, the label stays empty.
            for (int i = 1; i < CardAttr.BigSkillIdArray.Length; ++i)
            {
                var skilldesc = Configs.CsvLoader.GetRecordSkillDesc(CardAttr.BigSkillIdArray[i]);
                if (skilldesc.openStarLevel == attr.StarLevel + 1)
                {
                    m_LabelNextSkill.text = "解锁技能 "+skilldesc.name;
                    break;
                }
            }
    }

    /// <summary>
    /// Reports whether the upgrade can be done now: star strictly between 0 and MAX_STAR_LEVEL,
    /// enough fragments and enough main-role level. A star of 0 is never eligible.
    /// </summary>
    public static bool IsCanUp(RENNOTIA.BaseAttr cardAttr)
    {
        Configs.GlobalConfigure glCfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        int fragmentCount = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);
        if (cardAttr.StarLevel > 0 && cardAttr.StarLevel < RENNOTIA.CardMgr.MAX_STAR_LEVEL && fragmentCount >= glCfg.cardUpStar[cardAttr.StarLevel] && CanStarLevelUp(cardAttr))
        {
            return true;
        }
        return false;
    }

    //itemListView 的add按钮回调
    public void OnBtnAdd()
    {

    }
    //升星按钮 升星事件
    public void onBtnUpStar()
    {
        Configs.GlobalConfigure glCfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        int count = 0;
        int curId = RENNOTIA.CardMgr.Instance.CurCardItemID;

        count = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);


        // The star range is checked first, so a capped card gets the top-quality tip instead of
        // the fragment source window.
        if (cardAttr.StarLevel > 0 && cardAttr.StarLevel < RENNOTIA.CardMgr.MAX_STAR_LEVEL)
        {
            if (count < glCfg.cardUpStar[cardAttr.StarLevel])
            {
                RENNOTIA.sourceWindow.ShowSourceItem(cardAttr.CardRecord.fragmentId);
                return;
            }
        }
        else
        {
            RENNOTIA.Tips.SetTipsText("当前已达到最高品质!");
            return;
        }

        if (!CanStarLevelUp(cardAttr))
        {
            RENNOTIA.Tips.SetTipsText(string.Format("主公等级不足{0}级！",GetStarLevelUp(cardAttr)));
            return;
        }

        RENNOTIA.NetLogicGame.Instance.sendPetUpStar((byte)cardAttr.ServerID);

        // Saved before the reply, so showFightPowerEffect can show the change from this value.
        m_lastFightPower = CardAttr.PowerCount;
    }

    private void OnNetCardUpStar(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Re-fetches the upgraded card so the redraw, the analytics and the dialogs use the new
        // star level.
        cardAttr = RENNOTIA.CardMgr.Instance.getCard(cardAttr.ResID);
        OnRefreshData(cardAttr);
        var parent = NGUITools.FindInParents<PanelCardUpgrade>(gameObject);
        parent.OnDateChange();

        Dictionary<string, string> author = new Dictionary<string, string>();

        author["actorId"] = RENNOTIA.MainRole.Instance.actorid.ToString();
        author["武将id"] = cardAttr.CardRecord.id.ToString();
        author["武将星级"] = cardAttr.StarLevel.ToString();
        author["更改时间"] = RENNOTIA.MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");

        DataAnalyser.instance.OnEvent(RENNOTIA.DataEvent.DE_PET_UP_STAR, author);

        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100058);
        PanelBase p = PanelUpstarEffect.ShowDialog(cardAttr);
        p.CloseCB = onEffectClose;

        // Drops any pending tip; onEffectClose schedules a new one once the effect dialog has
        // closed.
        CancelInvoke("showFightPowerEffect");
    }

    private void onEffectClose()
    {
        QingYuanNewCard.ShowDialog(cardAttr.ResID,cardAttr.StarLevel);
        Invoke("showFightPowerEffect", 0.5f);
    }

    /// <summary>
    /// Recomputes every card's attributes, then shows the power change from the value saved in
    /// onBtnUpStar and redraws the panel.
    /// </summary>
    private void showFightPowerEffect()
    {
        RENNOTIA.CardMgr.Instance.OnRefreshAllAttr();
        int newPower = CardAttr.PowerCount;
        RENNOTIA.Tips.SetTipsPowerChangeValue(m_lastFightPower, newPower); 
        OnRefreshData(CardAttr);
    }

    /// <summary>
    /// Turning the effect off, then on, restarts it; it then shows for 1.5 s.
    /// </summary>
    IEnumerator PlayEffect()
    {
        m_effectParent.SetActive(false);
        m_effectParent.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        m_effectParent.SetActive(false);
    }

    private int m_lastFightPower = 0;

}
