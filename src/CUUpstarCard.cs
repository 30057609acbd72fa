/*
 * Fills one card view in the star-up comparison: name in its quality color, star count, flat stat
 * bonuses, up to two percentage bonuses and the aptitude value. CUUpstar calls setAttr on two of
 * these, one with the card and one with a clone raised one star.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUUpstarCard : MonoBehaviour
{

    public UILabel cardName;
    public RENNOTIA.UIStart m_starLevel;
    public UILabel m_ZiZhi;

    public UILabel atk;
    public UILabel hp;
    public UILabel magicDef;
    public UILabel phyDef;

    public UILabel[] maxPercent;
    public UILabel[] maxPercentName;

    public CardGradeItem cardItem;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Holds the label text and value text of one percentage bonus.
    /// </summary>
    class AttrString
    {
        public string name;
        public string value;
    }

    public void setAttr(RENNOTIA.BaseAttr attr)
    {
        m_starLevel.CurValue = attr.StarLevel;

        cardItem.CardAttr = attr;

        string colorString = RENNOTIA.AttrViewUtil.strColorStarLevel[attr.QualityTextIndex];
            
        cardName.text = colorString + attr.CardRecord.name;
        // Only one attack value is shown, the larger of physical and magic; a tie shows the magic
        // value.
        if (attr.CardBase.basePAtk > attr.CardBase.baseMAtk)
        {
           atk.text = "+" + attr.CardBase.basePAtk;
        }
        else {
            atk.text = "+" + attr.CardBase.baseMAtk;
        }
        hp.text = "+" + attr.CardBase.baseMaxHP;
        magicDef.text = "+" + attr.CardBase.baseMDef;
        phyDef.text = "+" + attr.CardBase.basePDef;

        List<AttrString> percentList = new List<AttrString>();

        // Percentages at or below 0.0001 are left out. The rest are gathered in a fixed order: HP,
        // physical attack, physical defense, magic attack, magic defense.
        if (attr.CardBase.baseMaxHPPercent > 0.0001)
        {
            AttrString tempStr = new AttrString();
            tempStr.name = "生命:";
            tempStr.value = "+" + RENNOTIA.ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMaxHPPercent);
            percentList.Add(tempStr);
        }

        if (attr.CardBase.basePAtkPercent > 0.0001)
        {
            AttrString tempStr = new AttrString();
            tempStr.name = "攻击:";
            tempStr.value = "+" + RENNOTIA.ItemCommonFunc.Decimal2Pt(attr.CardBase.basePAtkPercent);
            percentList.Add(tempStr);
        }

        if (attr.CardBase.basePDefPercent > 0.0001)
        {
            AttrString tempStr = new AttrString();
            tempStr.name = "物防:";
            tempStr.value = "+" + RENNOTIA.ItemCommonFunc.Decimal2Pt(attr.CardBase.basePDefPercent);
            percentList.Add(tempStr);
        }

        if (attr.CardBase.baseMAtkPercent > 0.0001)
        {
            AttrString tempStr = new AttrString();
            tempStr.name = "攻击:";
            tempStr.value = "+" + RENNOTIA.ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMAtkPercent);
            percentList.Add(tempStr);
        }

        if (attr.CardBase.baseMDefPercent > 0.0001)
        {
            AttrString tempStr = new AttrString();
            tempStr.name = "法防:";
            tempStr.value = "+" + RENNOTIA.ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMDefPercent);
            percentList.Add(tempStr);
        }

        // Only the first two gathered bonuses are shown, in maxPercent slots 0 and 1, and each
        // unused slot is hidden. Example: HP and magic defense fill both slots; a third bonus
        // would not be shown.
        for (int i = 0; i < 2; ++i)
        {
            if (percentList.Count > i)
            {
                maxPercent[i].gameObject.SetActive(true);
                maxPercent[i].text = percentList[i].value;
                maxPercentName[i].text = percentList[i].name;
            }
            else
            {
                maxPercent[i].gameObject.SetActive(false);
            }
        } 

        // The aptitude shows the card base's attr value multiplied by 100.
        m_ZiZhi.text = "资质 " + (attr.CardBase.attr * 100);
    }
}
