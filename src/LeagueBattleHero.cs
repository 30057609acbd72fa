/*
 * Fills one hero slot of a league fight row from a pet record, looking up the card and then its
 * display entry in the CSV tables. A null record, a zero pet id or a missing table entry falls
 * back to the empty look.
 */
using Configs;
using UnityEngine;
using Extension;
using RENNOTIA;

public class LeagueBattleHero : MonoBehaviour
{
    public UISprite m_HeroQuality;
    public UISprite m_HeroIcon;
    public UILabel m_HeroLevel;
    public UILabel m_HeroJuexingLevel;
    public UIStart m_HeroStar;
    public Transform m_Empty;

    public void InitData(MsgData_LiansaiJuesaifightPetInfo data)
    {
        if (data == null || data.petid == 0)
        {
            SetEmpty();
            return;
        }
        // The slot is made visible before the lookups, so even the fallback cases show the empty
        // marker rather than nothing.
        CommonTools.SetRenderActive(transform, true);
        Card card = CsvLoader.GetRecordCard((int)data.petid);
        if (card == null)
        {
            SetEmpty();
            return;
        }
        CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
        if (creatureDisplay == null)
        {
            SetEmpty();
            return;
        }
        CommonTools.SetRenderActive(m_Empty, false);
        CommonTools.SetRenderActive(m_HeroIcon.transform, true);
        // Quality sprites are named by quality plus one, so card quality 0 uses sprite "1".
        m_HeroQuality.spriteName = (card.quality + 1).ToString();
        ItemCommonFunc.SetIconBySplitName(ref m_HeroIcon, creatureDisplay.headIcon);
        m_HeroLevel.text = data.level.ToString();
        CommonTools.SetRenderActive(m_HeroJuexingLevel.transform, false);
        m_HeroStar.SetCardCurValue((int)data.star);
    }

    /// <summary>
    /// Only the empty marker, the icon and the quality sprite change here; the level and star
    /// widgets keep what they last showed.
    /// </summary>
    private void SetEmpty()
    {
        CommonTools.SetRenderActive(m_Empty, true);
        CommonTools.SetRenderActive(m_HeroIcon.transform, false);
        m_HeroQuality.spriteName = "2";
    }
}
