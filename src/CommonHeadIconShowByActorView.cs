/*
 * Fills a pet head-icon widget from config: the pet's card record supplies the quality and name,
 * and the linked creature display record supplies the head icon.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class CommonHeadIconShowByActorView : MonoBehaviour
{
    public UISprite HeadIconSprite;
    public UISprite QualitySprite;
    public UILabel StarLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UIStart Star;

    public void Show(MsgData_stPetData petData)
    {
        Configs.Card recordCard = CsvLoader.GetRecordCard(petData.petid);
        CreatureDisplayDesc Desc = CsvLoader.GetRecordCreatureDisplayDesc(recordCard.creatureID);
        ItemCommonFunc.SetIconBySplitName(ref HeadIconSprite, Desc.headIcon);
        // Quality sprites are named by quality plus one while the name color is read at quality
        // minus one, so card quality 3 uses sprite 4 and color index 2.
        QualitySprite.spriteName = (recordCard.quality + 1).ToString();
        CommonTools.SetText(LevelLabel, (int)petData.level);
        // The card name is wrapped in the quality color and closed with [-], then followed by +
        // and the pet's own quality value.
        CommonTools.SetText(NameLabel, string.Format("{0}{1}+{2}[-]", getColorStrByQuality(recordCard.quality - 1), recordCard.name, petData.quality));
        Star.CurValue = petData.star;
    }

    /// <summary>
    /// Colors come from the starLevelColor array in row 1 of the global UI configuration.
    /// </summary>
    private string getColorStrByQuality(int quality)
    {
        return CsvLoader.GetRecordGlobalUIConfigure(1).starLevelColor[quality];
    }
}
