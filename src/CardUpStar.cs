/*
 * Shows the star upgrade view: which talents and skill buttons the card's star level has unlocked,
 * with the growth labels reset to zero. OnEnable takes the card from the enclosing PanelCardInfo,
 * starts RefreshData and subscribes to the card-refresh event; OnDisable removes the subscription.
 * Talent clicks only log which entry was clicked.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;

public class CardUpStar : MonoBehaviour
{
    public UILabel m_hpGrowUp;
    public UILabel m_hpGrowUpAdd;
    public UILabel m_phyAtkGrowUp;
    public UILabel m_phyAtkGrowUpAdd;
    public UILabel m_magicAtkGrowUp;
    public UILabel m_magicAtkGrowUpAdd;
    public UILabel m_phyDefenceGrowUp;
    public UILabel m_phyDefenceGrowUpAdd;
    public UILabel m_magicDefenceGrowUp;
    public UILabel m_magicDefenceGrowUpAdd;
    public UILabel[] m_innateArray;

    public CardTeamItem m_cardItem;
    private PlayerAttr mCurCordAttr;

    // 新技能提示.
    public GameObject m_newPromptDialog;
    public UILabel m_newPromptLabel;
    public UISprite m_newPromptIcon;

    public UIWidget m_effectSkill;
    public UIButton[] m_skillBtnArray;

    // Use this for initialization
    void Start()
    {
        // Needs at least five talent labels; each one gets a click handler and starts disabled.
        // Start runs after the first OnEnable, but RefreshData waits before setting button states,
        // so its states replace these.
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(m_innateArray[i].gameObject).onClick = onInnateClick;
            m_innateArray[i].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
        }

    }


    void onInnateClick(GameObject go)
    {
        // The clicked object is matched against the first five talent labels, and the matching
        // index is only logged.
        for (int i = 0; i < 5; i++)
        {
            if (m_innateArray[i].gameObject == go)
            {
                LogMgr.UnityLog.Invoke("点击了第 i条天赋 :" + i);
                break;
            }
        }

    }

    void OnEnable()
    {
        PanelCardInfo parent = NGUITools.FindInParents<PanelCardInfo>(this.gameObject);
        mCurCordAttr = parent.CardAttr;
        StartCoroutine(RefreshData(mCurCordAttr));
        m_effectSkill.gameObject.SetActive(false);

        // 绑定武将信息更新事件.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
    }


    public void OnCardDataChange(GameEvent ge, EventParameter paramter)
    {
    }


    IEnumerator RefreshData(PlayerAttr attr)
    {
		CoreEntry.gTimeMgr.TimeScale = 1f;

        yield return new WaitForSeconds(0.001f);

        // 关闭提示框.
        m_newPromptDialog.SetActive(false);
        // 获取武将数据.
        string starID = attr.StarLevel > 1 ? attr.CardRecord.starAttr[attr.StarLevel - 1 - 1] : null;
        CardStarAttr preAttr = starID != null ? CsvLoader.GetRecordCardStarAttr(starID) : null;
        m_cardItem.CardAttr = attr;

        // The increase labels are made fully transparent, which hides them while their texts are
        // zeroed below.
        m_hpGrowUpAdd.alpha = 0f;
        m_phyAtkGrowUpAdd.alpha = 0f;
        m_phyDefenceGrowUpAdd.alpha = 0f;
        m_magicAtkGrowUpAdd.alpha = 0f;
        m_magicDefenceGrowUpAdd.alpha = 0f;

        // Set the star level.
        for (int i = 0; i < m_innateArray.Length; i++)
        {
            // Talents unlock one per star beyond the first, so StarLevel 3 enables talents 0 and
            // 1.
            if (i < attr.StarLevel - 1)
            {
                m_innateArray[i].GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                m_innateArray[i].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
        }

        for (int i = 0; i < m_skillBtnArray.Length; i++)
        {
            // Skill buttons unlock two stars later than talents. StarLevel 5 enables buttons 0 and
            // 1, and levels of 3 or less enable none.
            if (i < attr.StarLevel - 1 - 2)
            {
                m_skillBtnArray[i].SetState(UIButtonColor.State.Normal, false);
            }
            else
            {
                m_skillBtnArray[i].SetState(UIButtonColor.State.Disabled, false);
            }
        }

        m_hpGrowUp.text = "" + 0;
        m_phyAtkGrowUp.text = "" + 0;
        m_phyDefenceGrowUp.text = "" + 0;
        m_magicAtkGrowUp.text = "" + 0;
        m_magicDefenceGrowUp.text = "" + 0;

        m_hpGrowUpAdd.text = "" + 0;
        m_phyAtkGrowUpAdd.text = "" + 0;
        m_phyDefenceGrowUpAdd.text = "" + 0;
        m_magicAtkGrowUpAdd.text = "" + 0;
        m_magicDefenceGrowUpAdd.text = "" + 0;
    }

    public void OnBtnClose()
    {
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(this.gameObject, false);
    }
}
