/*
 * Displays one card as a list item. Assigning CardAttr fills the star slider, frame sprites,
 * level, head icon and name colour; it also sets the name through CardResID and marks whether the
 * card is in the current team. While enabled, the item listens for the reconnect event and, one
 * second later, re-fetches its card by resource ID and reassigns it. showHintActive shows the
 * red-dot sprite only for team members that can take at least one of four upgrades. A click passes
 * the current attribute object to the single registered callback.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;

/*
	实现石版所有武将
 */

public class CardGradeItem : MonoBehaviour {

    public delegate void ItemOnClickDelegate(BaseAttr cardAttr);

    public UISprite SpriteHint;
	protected int cardID;
	protected int cardResID;	// 武将的资源ID
	public UILabel cardName;
	public UISprite country;	// 国家图标
	public UISprite job;		// 职业图标
	public UISprite elements;	// 属性图标
	public UISprite headIcon;	// 头像
	public UISprite headFrame;	// 头像框
	public UISprite headFrameFront;	// 头像框上层
	public UIStart slider;		// 星级
	public UILabel level;		// 等级
	public GameObject teamFlag;	// 当前是否上阵
	public GameObject highLight;// 高亮
	public GameObject hint;		// 红点


	protected bool m_isInTeam = false;
	/// <summary>
	/// The setter toggles teamFlag directly, so teamFlag must be assigned before InTeam is set; the
	/// CardAttr setter guards this with a null check.
	/// </summary>
	public bool InTeam
	{
		get{return m_isInTeam;}
		set
		{
			m_isInTeam = value;
			teamFlag.SetActive(value);
		}
	}


    #region 新加快捷方式

    private void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, GE_EVENT_NET_RECONNECT_OK);
    }


    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, GE_EVENT_NET_RECONNECT_OK);
    }

    private void GE_EVENT_NET_RECONNECT_OK(GameEvent ge, EventParameter para)
    {
        // Invoke looks the method up by this string, so the string must match the method name
        // exactly; the refresh runs one second after the event.
        Invoke("delay_GE_EVENT_NET_RECONNECT_OK", 1.0f);
    }

    private void delay_GE_EVENT_NET_RECONNECT_OK()
    {
        // Requires CardAttr to have been set already. Reassigning through the setter reruns every
        // display update with the fetched record.
        CardAttr = CardMgr.Instance.getCard(CardAttr.ResID);
    }
    #endregion
    void Awake()
    {
        // The hint stays hidden until showHintActive decides otherwise.
        SpriteHint.gameObject.SetActive(false);
    }


    void Start () 
	{
		
	}

    // 选择框显示
    public void setChecked(bool isCheck)
    {
        StartCoroutine(DelaySetChecked(isCheck));
    }

    IEnumerator DelaySetChecked(bool isCheck)
    {
        // The toggle value is applied at end of frame. Several calls in one frame each start a
        // coroutine, and the last one to run decides the value.
        yield return new WaitForEndOfFrame();
        GetComponent<UIToggle>().value = isCheck;
    }
    /// <summary>
    /// 武将id是唯一的
    /// </summary>
    public int CardID
	{
		get{return cardID;}
		set
		{
			cardID = value;
		}
	}

    protected BaseAttr mCardAttr;
    public virtual BaseAttr CardAttr
    {
        get { return mCardAttr; }
        set
        {
            mCardAttr = value;
            // Goes through the CardResID setter, which also sets the name text from the card
            // table.
            CardResID = value.ResID;
            if (slider != null)
            {
                slider.CurValue = value.StarLevel;
            }
            headFrame.spriteName = value.StarLevelView;
            if (headFrameFront != null)
            {
                // The front layer reuses the frame sprite name with "a" appended, so "X" becomes
                // "Xa".
                headFrameFront.spriteName = value.StarLevelView + "a";
            }
            level.text = string.Empty + value.Level;

            // 更新类型及颜色  
            CreatureDisplayDesc cdd = CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            ItemCommonFunc.SetIconBySplitName(ref headIcon, cdd.headIcon);
            // QualityTextIndex must be a valid index into colorStarLevel.
            cardName.color = NGUIMath.UIntToColor(AttrViewUtil.colorStarLevel[value.QualityTextIndex]);


            if (teamFlag != null)
            {
                // 设置当前武将是否上阵
                if (PanelCardTeam.findInTeam(CardMgr.Instance.CurTeam, mCardAttr.ResID) != null)
                {
                    InTeam = true;

                }
                else
                {
                    InTeam = false;

                }
            }
        }
    }
    public void showHintActive()
    {
        // Cards outside the team never show the hint, whatever upgrades are available.
        if (!InTeam)
        {
            SpriteHint.gameObject.SetActive(false);
            return;
        }
        // The checks stop at the first one that returns true.
        if (CUUpstar.IsCanUp(mCardAttr) || CUBreakThrough.IsCanUp(mCardAttr) || CUSkill.IsCanUp(mCardAttr) || CUUplevel.IsCanUp(mCardAttr))
        {
            SpriteHint.gameObject.SetActive(true);
        }
        else
        {
            SpriteHint.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 用于搜索过滤用
    /// </summary>
    public virtual int CardResID
	{
		get{return cardResID;}
		set
		{
			cardResID = value;
			Card card = CsvLoader.GetRecordCard(cardResID);
			if(cardName != null && card != null)
			{
				cardName.text = card.name;
			}
		}
	}

    /// <summary>
    /// Holds only one callback, and registering again replaces it.
    /// </summary>
    private ItemOnClickDelegate mItemOnClick = null;
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }
	protected virtual void OnClick()
	{
        // A click with no registered callback does nothing.
        if (null != mItemOnClick)
        {
            mItemOnClick(mCardAttr);
        }
	}
}
