/*
 * Draws one card cell: name, level, star frame, head icon and, when hasCard is false, a fragment
 * progress bar with a composable state. Init receives a CardInfoStruct, applies its scale and any
 * supplied input handlers, then hands drawing to initData. The CardAttr setter redraws the
 * owned-card fields for new attributes but does not switch between the owned and not-owned
 * layouts. Both paths mark the cell as in the team when its ResID is found in CardMgr's team under
 * key 1. In that case they show a hint sprite driven by the equipment, BingShu and upgrade checks.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class CardTeamItem : BaseDragChild
{
    public UISprite SpriteHint;
  
    protected int cardID;
    protected int cardResID;
    public UILabel cardName;
    public UISprite country;
    public UISprite job;
    public UISprite elements;
    public UISprite headIcon;
    public UISprite headFrame;
    public UIStart slider;
    public UILabel level;
    public GameObject teamFlag;
    public GameObject highLight;
    public GameObject grayParent;
    public GameObject notGrayParent;
	public UISliderEx m_progress;
	public GameObject m_BlackMask;
	public GameObject m_CanComposeFlag;

    protected bool m_isInTeam;
    public UILabel m_JuexingLevelObj;

    public delegate void ItemOnClickDelegate(BaseAttr cardAttr);
    public bool isShowTeam = true;

    /// <summary>
    /// Setting InTeam also shows or hides teamFlag to match the stored value.
    /// </summary>
    public bool InTeam
    {
        get
        {
            return m_isInTeam;
        }
        set
        {
            m_isInTeam = value;
            CommonTools.SetRenderActive(teamFlag.transform, value);
        }
    }
    public int CardID
    {
        get
        {
            return cardID;
        }
        set
        {
            cardID = value;
        }
    }
    CardInfoStruct m_CardInfoStruct;
    Vector3 TempPos = new Vector3();
    /// <summary>
    /// Hides or shows go by moving its local z to 5000 or 0, keeping x and y; the object stays
    /// active.
    /// </summary>
    public void SetItemShowEnable(Transform go, bool isShow)
    {
        TempPos = go.localPosition;
        TempPos.z = isShow ? 0 : 5000;
        go.localPosition = TempPos;
    }

    /// <summary>
    /// data must be a CardInfoStruct; any other object becomes null through the as cast, and
    /// initData then throws. Only non-null handlers are assigned, so a null field leaves whatever
    /// listener the object already had.
    /// </summary>
    public override void Init(object data)
    {
        CardInfoStruct info = data as CardInfoStruct;
        m_CardInfoStruct = info;
        initData(info);
        // Scale is applied only on this path; the two-argument initData leaves localScale as it
        // is.
        this.transform.localScale = new Vector3(info.scale, info.scale, info.scale);
        if (info.onDrag != null)
            UIEventListener.Get(gameObject).onDrag = info.onDrag;
        if (info.onDrop != null)
            UIEventListener.Get(gameObject).onDrop = info.onDrop;
        if (info.onClick != null)
            UIEventListener.Get(gameObject).onClick = info.onClick;
        if (info.onLongPress != null)
            UIEventListener.Get(gameObject).onLongPress = info.onLongPress;
        if(info.onPress != null)
            UIEventListener.Get(gameObject).onPress = info.onPress;
    }

    /// <summary>
    /// The struct keeps its default index 0 and has no handlers, so the object is renamed
    /// CardTeamItem0 or cardItemGray0.
    /// </summary>
    public void initData(BaseAttr cardAttr, bool hasCard)
    {
        CardInfoStruct info = new CardInfoStruct();
        info.cardAttr = cardAttr;
        info.hasCard = hasCard;
        initData(info);
    }

    public void initData(CardInfoStruct info)
    {
        mCardAttr = info.cardAttr;
        CardResID = mCardAttr.ResID;
        this.headFrame.spriteName = "level_" + mCardAttr.StarLevelView;
        this.level.text = "Lv." + mCardAttr.Level;
        this.cardName.text = mCardAttr.CardRecord.name;
        CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(mCardAttr.CardRecord.creatureID);
        ItemCommonFunc.SetIconBySplitName(ref headIcon, creatureDisplayDesc.headIcon);
        BaseAttr[] teamPos;

		if (isShowTeam)
		{
        // Membership is decided by matching CardResID against the team stored under key 1.
        teamPos = CardMgr.Instance.TeamDict[1];
           
            
            if (PanelCardTeam.findInTeam(teamPos, CardResID) != null)
            {
                InTeam = true;
                if (SpriteHint != null)
                {
                    CommonTools.SetRenderActive(SpriteHint.gameObject.transform,
                        EquipCheck.Instance.ISCardTermHint(mCardAttr.ResID)
                        || BingShuCheck.Instance.ISCardTermHint(mCardAttr.ResID)
                        || AttrViewUtil.IsCanUpgrade(mCardAttr));
                }
            }
            else
            {
                InTeam = false;
                if (SpriteHint != null)
                    CommonTools.SetRenderActive(SpriteHint.gameObject.transform, false);
            }
        }
        else
        {
            // This branch requires SpriteHint to be assigned, because it is used here without the
            // null check of the other branch.
            CommonTools.SetRenderActive(SpriteHint.gameObject.transform, false);
            InTeam = false;
        }
        if (info.hasCard)
        {
            gameObject.name = string.Format("CardTeamItem{0}", info.index);
            CommonTools.SetRenderActive(grayParent.transform, false);
            CommonTools.SetRenderActive(notGrayParent.transform, true);
            // Owned cards show the colour layout and the star slider, and their fragment flag is
            // cleared.
            this.slider.CurValue = mCardAttr.StarLevel;
			IsFragmentFull = false;
            if (m_JuexingLevelObj != null)
            {
                // The awakening level label appears only from star level 8 upward.
                CommonTools.SetRenderActive(m_JuexingLevelObj.transform, mCardAttr.StarLevel >= 8);
                m_JuexingLevelObj.GetComponent<UILabel>().text = mCardAttr.WakeupLevel.ToString();
            }
        }
        else
        {  
            gameObject.name = string.Format("cardItemGray{0}", info.index);
            CommonTools.SetRenderActive(grayParent.transform, true);
            CommonTools.SetRenderActive(notGrayParent.transform, false);
			// For cards not owned, progress is the bag count of the card's fragment item.
			m_progress.CurValue = BagMgr.Instance.GetItemCountByItemID(mCardAttr.CardRecord.fragmentId);
			Configs.GlobalConfigure gc = CsvLoader.GetRecordGlobalConfigure(1);

			// 服务器开始管碎片需求量后，屏蔽 globalConfigure.cardUpStar num
			if(mCardAttr.ServerID == 0)
			{
				// For ServerID 0 the requirement is the sum of cardUpStar over the first StarLevel
				// entries. For example, StarLevel 2 with entries 10 and 20 gives 30. For any other
				// ServerID, MaxValue keeps the value the slider already held.
				m_progress.MaxValue = 0;
				for(int i = 0; i < mCardAttr.StarLevel; i++)
				{
					m_progress.MaxValue += gc.cardUpStar[i];
				}
			}

			// Reaching the requirement, such as 30 of 30, shows the composable label and flag,
			// sets IsFragmentFull and hides the black mask. With StarLevel 0 and ServerID 0 the
			// sum is 0, so every count passes.
			if(m_progress.CurValue >= m_progress.MaxValue)
			{
				level.text = "[00CD12]可合成";
				CommonTools.SetRenderActive(m_CanComposeFlag.transform, true);
				IsFragmentFull = true;
				CommonTools.SetRenderActive(m_BlackMask.transform, false);

			}
			else
			{
				level.text = "[AECCFF]未获得";
				CommonTools.SetRenderActive(m_CanComposeFlag.transform, false);
				IsFragmentFull = false;
				CommonTools.SetRenderActive(m_BlackMask.transform, true);
			}

            // On this path the highlight follows IsFragmentFull; the owned-card path leaves it
            // unchanged.
            if (IsFragmentFull)
            {
				CommonTools.SetRenderActive(highLight.transform, true);
            }
            else
            {
                CommonTools.SetRenderActive(highLight.transform, false);
            }

            if (m_JuexingLevelObj != null)
            {
                CommonTools.SetRenderActive(m_JuexingLevelObj.transform, false);
            }
        }
    }

	private bool isFragmentFull = false;
	public bool IsFragmentFull
	{
		get
		{
			return this.isFragmentFull;
		}
		set
		{
			isFragmentFull = value;
		}
	}

    protected BaseAttr mCardAttr;
    /// <summary>
    /// Redraws the slider, frame, level, icon, name and team state for value, which must not be
    /// null. The grey or colour layout, the GameObject name and the fragment progress stay as
    /// initData left them.
    /// </summary>
    public virtual BaseAttr CardAttr
    {
        get
        {
            return mCardAttr;
        }
        set
        {
            mCardAttr = value;
            CardResID = value.ResID;
            this.slider.CurValue = value.StarLevel;
            this.headFrame.spriteName = "level_" + value.StarLevelView;
            this.level.text = "Lv." + value.Level;
            CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            ItemCommonFunc.SetIconBySplitName(ref headIcon, creatureDisplayDesc.headIcon);
            this.cardName.text = mCardAttr.CardRecord.name;
            BaseAttr[] teamPos;
            // The team dictionary is read before isShowTeam is checked, so key 1 must exist even
            // when team display is off.
            teamPos = CardMgr.Instance.TeamDict[1];

			if (isShowTeam)
			{
	            if (PanelCardTeam.findInTeam(teamPos, CardResID) != null)
	            {
	                InTeam = true;
	                if (SpriteHint != null)
	                {
	                    CommonTools.SetRenderActive(SpriteHint.gameObject.transform,
	                        EquipCheck.Instance.ISCardTermHint(value.ResID)
	                        || BingShuCheck.Instance.ISCardTermHint(value.ResID)
	                        || AttrViewUtil.IsCanUpgrade(mCardAttr));
	                }
	            }
	            else
	            {
	                InTeam = false;
	                if (SpriteHint != null)
	                    CommonTools.SetRenderActive(SpriteHint.gameObject.transform, false);
	            }
	        }
	        else
	        {
	            CommonTools.SetRenderActive(SpriteHint.gameObject.transform, false);
	            InTeam = false;
	        }
        }
    }

	/// <summary>
	/// Returns false unconditionally.
	/// </summary>
	public static bool IsCanUp()
	{
		return false;
	}

    public virtual  int CardResID
    {
        get
        {
            return cardResID;
        }
        set
        {
            cardResID = value;
        }
    }

    private void Awake()
    {
        // The highlight starts hidden; in this class, only the not-owned path of initData turns it
        // on.
        CommonTools.SetRenderActive(highLight.transform, false);
    }

    void Start()
    {

    }

    /// <summary>
    /// Holds a single callback; each registerItemOnClick call replaces the previous one.
    /// </summary>
    ItemOnClickDelegate mItemOnClick;
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;

    }
    /// <summary>
    /// Passes the current mCardAttr, which is null until initData or the CardAttr setter has run.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(mCardAttr);
        }
    }
}
