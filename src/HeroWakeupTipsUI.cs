/*
 * Shows a dialog comparing a hero's four awakening stats at the previous awakening level with
 * those at the current level. InitData fills both columns using the hero's stored percentages.
 * Opening the dialog plays a UI sound, and clicking the background hides it.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HeroWakeupTipsUI : PanelBase {
    GameObject m_BigBG;

    GameObject m_SmallBG;

    UILabel m_LabelHp;

    UILabel m_LabelPDef;

    UILabel m_LabelAtk;

    UILabel m_LabelMDef;

    UILabel m_LabelHpNext;

    UILabel m_LabelPDefNext;

    UILabel m_LabelAtkNext;

    UILabel m_LabelMDefNext;

    void Awake()
    {
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_LabelHp = FindComponentDeepSearch<UILabel>("LabelHp");
        m_LabelPDef = FindComponentDeepSearch<UILabel>("LabelPDef");
        m_LabelAtk = FindComponentDeepSearch<UILabel>("LabelAtk");
        m_LabelMDef = FindComponentDeepSearch<UILabel>("LabelMDef");
        m_LabelHpNext = FindComponentDeepSearch<UILabel>("LabelHpNext");
        m_LabelPDefNext = FindComponentDeepSearch<UILabel>("LabelPDefNext");
        m_LabelAtkNext = FindComponentDeepSearch<UILabel>("LabelAtkNext");
        m_LabelMDefNext = FindComponentDeepSearch<UILabel>("LabelMDefNext");
    }

    void OnEnable()
    {
        CoreEntry.gAudioMgr.PlayUISound(300017);
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    /// <summary>
    /// The right column uses the current level's base values, and the left column uses the previous
    /// level's base values with the same percents. Each value is (int)(base * percent / 100f); e.g.
    /// basePAtk 500 at 80% gives 400. Percent index 0 feeds HP, 4 physical defense, 2 attack and 8
    /// magic defense.
    /// </summary>
    public void InitData(PlayerAttr attr)
    {
        Configs.Awakenlevel awltb = CsvLoader.GetRecordAwakenlevel(attr.WakeupLevel);
        m_LabelHpNext.text = "[00FF40]" + (int)(awltb.baseMaxHP * attr.WakeupPropPercentList[0] / 100f);
        m_LabelPDefNext.text = "[00FF40]" + (int)(awltb.basePDef * attr.WakeupPropPercentList[4] / 100f);
        m_LabelAtkNext.text = "[00FF40]" + (int)(awltb.basePAtk * attr.WakeupPropPercentList[2] / 100f);
        m_LabelMDefNext.text = "[00FF40]" + (int)(awltb.baseMDef * attr.WakeupPropPercentList[8] / 100f);

        // Only levels above 1 have a previous row to read, so at level 1 or below the left column
        // shows 0.
        if (attr.WakeupLevel > 1)
        {
            awltb = CsvLoader.GetRecordAwakenlevel(attr.WakeupLevel - 1);
            m_LabelHp.text = "[ADCBFE]" + (int)(awltb.baseMaxHP * attr.WakeupPropPercentList[0] / 100f);
            m_LabelPDef.text = "[ADCBFE]" + (int)(awltb.basePDef * attr.WakeupPropPercentList[4] / 100f);
            m_LabelAtk.text = "[ADCBFE]" + (int)(awltb.basePAtk * attr.WakeupPropPercentList[2] / 100f);
            m_LabelMDef.text = "[ADCBFE]" + (int)(awltb.baseMDef * attr.WakeupPropPercentList[8] / 100f);
        }
        else
        {
            m_LabelHp.text = "[ADCBFE]" + 0;
            m_LabelPDef.text = "[ADCBFE]" + 0;
            m_LabelAtk.text = "[ADCBFE]" + 0;
            m_LabelMDef.text = "[ADCBFE]" + 0;
         }
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("HeroWakeupTipsUI");
    }
}
