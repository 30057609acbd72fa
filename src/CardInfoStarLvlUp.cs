/*
 * Shows a card's fragment progress and star level in the star upgrade dialog, and closes the
 * dialog with a leave animation. RefreshData runs as a coroutine started from OnEnable. It waits
 * for the end of the frame, then reads the card from the enclosing PanelCardInfo.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;

public class CardInfoStarLvlUp : MonoBehaviour
{

    private int m_skillID;


	public UILabel m_skillName;
    public UILabel m_skillBaseDesc;
    public UILabel m_skillAttachDesc;

    public GameObject m_skillAttachInfo;

    public UILabel m_hpGrowUp;
    public UILabel m_physicAtkGrowUp;
    public UILabel m_magicAtkGrowUp;
    public UILabel m_defenceGrowUp;
    public UILabel m_speedGrowUp;

    // 碎片条UI
    public UISliderEx m_sliderSuiPai;
    // 星级条UI.
    public UISliderEx m_sliderStarLevel;

    public int SkillID
    {
        set
        {
            m_skillID = value;
        }
        get
        {
            return m_skillID;
        }
    }

    private float ANIM_TIME = 0.3f;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine( RefreshData());
    }

    void OnDisable()
    {

    }

    public void OnCardDataChange(GameEvent ge, EventParameter paramter)
    {
    }

    IEnumerator RefreshData()
    {
        yield return new WaitForEndOfFrame();
        int mCardID = CardMgr.Instance.CurCardItemID;
        PanelCardInfo parent = NGUITools.FindInParents<PanelCardInfo>(this.gameObject);
        PlayerAttr cardAttr = parent.CardAttr;

        // 碎片最大最小值.
        m_sliderSuiPai.CurValue = BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);
        // The fragment maximum is looked up by star level in global configuration row 1. Outside 0
        // < StarLevel < MAX_STAR_LEVEL, the slider keeps its previous maximum.
        GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);

        if (cardAttr.StarLevel > 0 && cardAttr.StarLevel < CardMgr.MAX_STAR_LEVEL)
            m_sliderSuiPai.MaxValue = cfg.cardUpStar[cardAttr.StarLevel];

        // 当前星级显示.
        m_sliderStarLevel.CurValue = cardAttr.StarLevel;

        // Star attributes are indexed one below the level, so StarLevel 3 reads starAttr[2].
        // Levels outside the check are logged instead.
        if (cardAttr.StarLevel >= 0 && cardAttr.StarLevel < cardAttr.CardRecord.starAttr.Length)
        {
            // 获取星级属性
            string starID = cardAttr.CardRecord.starAttr[cardAttr.StarLevel - 1];
            CardStarAttr preAttr = CsvLoader.GetRecordCardStarAttr(starID);
        }
        else
        {
            LogMgr.ErrorLog("检查武将星级设置!!!!!!!!!");
        }




    }

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());
        
    }

    /// <summary>
    /// Every child that handles PlayLeaveAnimation receives the 0.3 second duration. The dialog is
    /// hidden at 0.4 seconds, so the animation has time to finish first.
    /// </summary>
    IEnumerator AnimationLeave()
    {
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);

        MainPanelMgr.Instance.mutexDialogMgr.showDialog(this.gameObject, false);

    }
}
