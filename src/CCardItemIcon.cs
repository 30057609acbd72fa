/*
 * Fills a card icon widget from a card attribute object. Assigning CardAttr sets the quality
 * sprite from the star level view and the head icon from the CreatureDisplayDesc record for the
 * card's creature ID. It also sets the name, shows a dark mask when the player has no such card,
 * and picks the job and attack-job sprites by using the card's cardJob value as an index into two
 * sprite-name lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;


public class CCardItemIcon : MonoBehaviour
{
    public UILabel cardName;
    public UISprite headIcon;
    public UISprite headquality;
    public RENNOTIA.UIStart Star;
    public UILabel level;
    public UISprite Job;
    public UISprite attactjob;
    /// <summary>
    /// Both sprite-name lists are indexed by the same cardJob value, so entry n in each list
    /// belongs to job n.
    /// </summary>
    public List<string> mJobIcon = new List<string>();
    public List<string>mattactjobj = new List<string>();
    public GameObject m_BlackMask;

    protected RENNOTIA.BaseAttr mCardAttr;

    public virtual RENNOTIA.BaseAttr CardAttr
    {
        get
        {
            return mCardAttr;
        }
        set
        {
            mCardAttr = value;
            // Assigning null stores null and returns, so the widgets keep showing the previous
            // card.
            if (mCardAttr == null)
                return;

            headquality.spriteName = value.StarLevelView.ToString();
            //from CreatureDisplayDesc table;
            CreatureDisplayDesc crecord = CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref headIcon, crecord.headIcon);
            cardName.text = mCardAttr.CardRecord.name;

            // 没有拥有
            m_BlackMask.gameObject.SetActive(RENNOTIA.CardMgr.Instance.getCard( mCardAttr.ResID) == null);

            // A job index past the end of a list leaves that sprite unchanged; with three entries,
            // cardJob 3 is skipped.
            if (mJobIcon.Count > mCardAttr.CardRecord.cardJob)
                Job.spriteName = mJobIcon[mCardAttr.CardRecord.cardJob];
            if (mattactjobj.Count > mCardAttr.CardRecord.cardJob)
                attactjob.spriteName = mattactjobj[mCardAttr.CardRecord.cardJob];

        }
    }
	
}
