/*
 * Fills the card header with a coloured name, breakthrough level and job marker once the panel is
 * enabled. Setup is deferred: OnEnable schedules delayInit. delayInit reads the card attributes
 * from a PanelCardInfo on the same object, or otherwise from PanelCardInfoDetail, and takes the
 * card record from CardMgr's current item ID.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;


public class CardInfoMgr : MonoBehaviour
{

    private Animation mAnimator;
    private int mCardID;
    private Card mCard;

    // UI members.
    public UILabel cardName;
    public GameObject[] m_curElements;
    public UILabel cardStarLevel;
    public UISliderEx starProgress;
    public UISliderEx fragmentProgress;
    private CreatureDisplayDesc mDisplayDesc;

    // Attr memebers.
    private BaseAttr m_cardAttr;

    // Use this for initialization
    void Start()
    {

    }

    public void OnEnable()
    {
        // delayInit runs 0.05 seconds later. The panel's CardAttr must be set by then; otherwise
        // delayInit returns and leaves the header unchanged.
        Invoke("delayInit", 0.05f);
    }

    private void delayInit()
    {
        var one = GetComponent<PanelCardInfo>();
        if (one != null)
        {
            m_cardAttr = one.CardAttr;
        }
        else
        {
            var two = GetComponent<PanelCardInfoDetail>();
            m_cardAttr = two.CardAttr;
        }
		mCardID = CardMgr.Instance.CurCardItemID;
        if (m_cardAttr == null)
        {
            return;
        }

        mCard = CsvLoader.GetRecordCard(mCardID);
        if (mCard == null)
        {
            // An unknown card ID falls back to record 1 so that the lookups below still have a
            // record.
            mCard = CsvLoader.GetRecordCard(1);
        }

        
		CreatureDisplayDesc dispDesc = CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);

        string starName = AttrViewUtil.strColorStarLevel[m_cardAttr.QualityTextIndex];
        // The text is the colour-prefixed name followed by a space, a plus sign and TuPoLevel, so
        // breakthrough level 2 ends in " +2".
        cardName.text = starName + m_cardAttr.CardRecord.name + " +" + m_cardAttr.TuPoLevel;

        CreatureDesc desc = CsvLoader.GetRecordCreatureDesc(mCard.creatureID);

        for (int i = 0; i < m_curElements.Length; i++)
        {
            if (m_curElements[i] == null)
            {
                continue;
            }

            // Only the element whose index equals the card's job stays active; null slots are
            // skipped.
            if (i == mCard.cardJob)
            {
                m_curElements[i].SetActive(true);
            }
            else
            {
                m_curElements[i].SetActive(false);
            }

        }

    }

    void Update()
    {

    }

    /// <summary>
    /// Waits three seconds, then plays the "run" clip through PlayIdleDance.
    /// </summary>
    IEnumerator LaterPlanceDance()
    {
        yield return new WaitForSeconds(3);
        PlayIdleDance();
    }

    void PlayIdleDance()
    {
        mAnimator.Play("run");
        StartCoroutine(LoopPlayIdleDance());
    }

    IEnumerator LoopPlayIdleDance()
    {
        yield return new WaitForSeconds(10);
    }

    public void DragRole(Vector2 delta)
    {
    }

    public void onBtnReturn()
    {
        LogMgr.UnityLog.Invoke("返回按钮:");
    }







}
