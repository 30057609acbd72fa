/*
 * Shows a dialog with an assist skill's name, the cards it combines and its description. Show
 * opens the dialog through MainPanelMgr by name, fills it for the skill and moves its background
 * to the given position. Hide closes the same dialog by name.
 */
using UnityEngine;
using RENNOTIA;

public class ZhuZhanSkillDescDialog : PanelBase
{
    public UILabel m_skillName;
    public UILabel m_cardNames;
    public UILabel m_skillDesc;

    public GameObject m_smallBG;


    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
    }

    public static void Show(int skillID, Vector3 pos)
    {
        ZhuZhanSkillDescDialog dlg = (ZhuZhanSkillDescDialog)MainPanelMgr.Instance.ShowDialog("ZhuZhanSkillDescDialog");
        dlg.setSkillID(skillID);

        dlg.m_smallBG.transform.position = pos;
    }

    public static void Hide()
    {
        MainPanelMgr.Instance.HideDialog("ZhuZhanSkillDescDialog");
    }

    /// <summary>
    /// Needs both a SkillCombine and a SkillDesc record for the id. Cards with id 0 are skipped.
    /// For cards the player does not own, a PlayerAttr is built from the id so that a name and
    /// quality colour can still be shown.
    /// </summary>
    private void setSkillID(int skillID)
    {
        Configs.SkillCombine skillCombineRecord = Configs.CsvLoader.GetRecordSkillCombine(skillID);
        Configs.SkillDesc skillDescRecord = Configs.CsvLoader.GetRecordSkillDesc(skillID);

        string cardNames = string.Empty;
        for (int index = 0; index < skillCombineRecord.cardID.Length; ++index)
        {
            int cardID = skillCombineRecord.cardID[index];
            if (cardID == 0) continue;
            
            PlayerAttr cardItem = RENNOTIA.CardMgr.Instance.getCard(cardID);
            if(cardItem == null)
                cardItem = new PlayerAttr(cardID);
            
            
            string cardColor;
            if (cardItem != null)
                cardColor = AttrViewUtil.strColorStarLevel[cardItem.QualityTextIndex];
            else
                cardColor = "[ffffff]";

            // Each name is prefixed with its colour tag and followed by a space, so two cards give
            // "[c1]A [c2]B ".
            cardNames = cardNames + cardColor + cardItem.CreatureDisplayDesc.name + " ";
        }

        m_skillName.text = skillCombineRecord.name;
        m_cardNames.text = cardNames;
        m_skillDesc.text = skillDescRecord.desc;
    }
}
