/*
 * Fills one breakthrough card column. It shows the card name in its quality colour, the attack, HP
 * and defence bonuses from the breakthrough row for the card's job and current level, and a "+N"
 * level tag. CUBreakThrough uses it for both the current card and the next-level preview.
 */
using RENNOTIA;
using UnityEngine;

public class CUBreakThroughCard : MonoBehaviour {
    public UILabel cardName;
    public UISliderEx m_starLevel;
    public UILabel m_level;
    public UILabel atk;
    public UILabel hp;
    public UILabel magicDef;
    public UILabel phyDef;
    public UILabel maxPercent;

    public CardGradeItem cardItem;

    void Start() {

    }


    public void setAttr(BaseAttr attr) {
        cardItem.CardAttr = attr;

        Configs.CardBreakthrough tupoConfig = CardMgr.Instance.getCardBreakthrough(attr.CardRecord.cardJob, attr.TuPoLevel);
        string qualityColor = AttrViewUtil.strColorStarLevel[attr.QualityTextIndex];



        // Levels outside 1 to 10 use a newly constructed row instead of the lookup result, so the
        // null check below only applies inside that range.
        if (attr.TuPoLevel <= 0 || attr.TuPoLevel > 10) {
            tupoConfig = new Configs.CardBreakthrough();
        }

        if (tupoConfig == null) {
            return;
        }
        cardName.text = qualityColor + attr.CardRecord.name;
        // Physical bonus shows when physical attack is higher; a tie shows the magic bonus.
        if (attr.PAtk > attr.MAtk) {
            atk.text = "+" + tupoConfig.pAtk;
        } else {
            atk.text = "+" + tupoConfig.mAtk;
        }
        hp.text = "+" + tupoConfig.maxHP;
        magicDef.text = "+" + tupoConfig.mDef;
        phyDef.text = "+" + tupoConfig.pDef;
        // Level 0 shows no tag rather than "+0".
        if (attr.TuPoLevel >0) {
            m_level.text = "+" + attr.TuPoLevel;
        } else {
            m_level.text = string.Empty;
        }
    }

}
