/*
 * Drives the team-formation screen: it lists the owned cards plus cards not yet owned, shows a 3D
 * model for each of the three slots of the selected team, and lets the player drag a card onto a
 * slot. Show registers event listeners, places the shared 3D scene, and starts delayInit and
 * AnimationEnter. delayInit wires the slot controllers, loads a team through loadTeam, then
 * reloadByJob builds and sorts the card list and hands it to loadCard. Slot changes are sent to
 * the server with sendPetChangeTeam. The change-over event then re-runs resetUIData, which
 * rebuilds the models from CardMgr.TeamDict and shows the fight-power change tip. Guide states
 * from GuidMgr limit which card may go into which slot and reorder the list.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System.Collections.Generic;
using System;
using Configs;
using PathologicalGames;

public class PanelCardTeam : PanelBase
{
	/// <summary>
	/// Length in seconds of each enter and leave tween; AnimationLeave also waits this long before
	/// returning to the previous panel.
	/// </summary>
	public const float ANIM_TIME = 0.400000f;

	public GameObject m_ToggleLeft;

	public GameObject m_ToggleDefend;

	public GameObject m_ContainerBottom;

	/// <summary>
	/// Card preselected before the panel opens; delayInit turns it into a held drag card and then
	/// sets this back to null, so it is used once.
	/// </summary>
	static public BaseAttr s_selCardAttr;

    public GameObject m_cardListParent;
    public UIGrid m_grid;

    public GameObject m_cursorParent;

	TeamListCtrl mTemaListCtrl;

	public UILabel mLockDragDesc;

	public GameObject m_zhuZhanHint;

	string prefabPath3D = "UI/Prefabs/MainUI/PanelMainUI3D";

	string prefabPath3DObjName = "1PanelMainUI3D(Clone)";

	List<CardTeamItem> m_CardTeamItemListUnuse = new List<CardTeamItem>();

	List<CardItemGray> m_CardItemGrayListUnuse = new List<CardItemGray>();

	public DragParent mActiveDragParent;

	List<CardTeamItem> m_CardTeamItemList = new List<CardTeamItem>();

	List<CardItemGray> m_CardItemGrayList = new List<CardItemGray>();

	/// <summary>
	/// One controller per team slot, indexed 0 to 2; delayInit replaces this array with the
	/// components found on m_modelDragList.
	/// </summary>
	public CardTeamRoleCtrl[] cardRoleDrag = new CardTeamRoleCtrl[3];

	public GameObject[] roleParentArray = new GameObject[3];

	/// <summary>
	/// Model instance currently shown in each slot; removeModel destroys it and clears the entry.
	/// </summary>
	GameObject[] mModelObj = new GameObject[3];

	/// <summary>
	/// Resource path of the model in each slot; loadRoleModel compares against it to skip reloading
	/// the same model, and an empty string marks an empty slot.
	/// </summary>
	string[] mModelObjPath = new string[3];

    /// <summary>
    /// Off-screen spot that ClearCards moves released list items to.
    /// </summary>
    Vector3 unuseCardItemPos = new Vector3(10000,10000,0);

	/// <summary>
	/// Scale of list items; loadCardForTime uses it for the prefab scale and the cell width.
	/// </summary>
	float CARD_SCALE = 0.750000f;

    public static string cardItemPrefabPath = "UI/Prefabs/CardTeam/cardTeamItemNew";

    int spaceBetweenWidth = 2;

    readonly int colMax = 20;

	/// <summary>
	/// Team shown and edited; loadTeam sets it, and the change-team messages and resetUIDataImpl
	/// read it.
	/// </summary>
	int mCurSelTeamID = 1;

	int mLastSelTeamID = 1;

	/// <summary>
	/// Fight power taken just before a team change is sent; showFightPowerEffect compares the new
	/// power against it.
	/// </summary>
	int m_lastFightPower;

	SpawnPool spawnPool;

	PrefabPool cardItemCommonPool;

	PrefabPool cardItemGrayPool;

	BaseAttr[] mCardAttrArray = new BaseAttr[3];

	/// <summary>
	/// Cards from the Card table that the player does not own; reloadByJob fills it, and
	/// loadCardForTime appends what is left of it after the owned cards.
	/// </summary>
	List<BaseAttr> m_hasNoCardList = new List<BaseAttr>();

	/// <summary>
	/// Card id that the second guide step requires; Awake overwrites this default with the
	/// "guideZhaomuId" client setting.
	/// </summary>
	public static int mZhaomuCardId = 25;

	CommonTopBar m_CommonTopBar;

	/// <summary>
	/// Runs on the main-role property event: schedules a rebuild and cancels any pending
	/// fight-power tip.
	/// </summary>
	private void OnChangeTeamOpOver(GameEvent ge, EventParameter parameter)
	{
		this.resetUIData();
		this.CancelInvoke("showFightPowerEffect");
	}

	/// <summary>
	/// Runs on the team-change-over event. It schedules a rebuild and saves the last character,
	/// then restarts the 0.5 s timer for the fight-power tip, so several quick changes produce one
	/// tip.
	/// </summary>
	private void OnChangeAttr(GameEvent ge, EventParameter parameter)
	{
		this.resetUIData();
		LoginWndMgr.SaveLastChar();
		this.CancelInvoke("showFightPowerEffect");
		this.Invoke("showFightPowerEffect", 0.500000f);
	}

	/// <summary>
	/// Shows the change from the baseline stored by addCard or onBtnDownTeam to the current power,
	/// then moves the baseline. For example, 1200 before and 1350 now shows 1200 to 1350, and the
	/// next tip starts from 1350.
	/// </summary>
	private void showFightPowerEffect()
	{
		int cur = CardMgr.Instance.getFightPower();
		Tips.SetTipsPowerChangeValue(this.m_lastFightPower, cur);
		this.m_lastFightPower = CardMgr.Instance.getFightPower();
	}

	/// <summary>
	/// The 3D scene is shared under UIRoot3d, so it is destroyed with the panel to avoid leaving it
	/// behind.
	/// </summary>
	private void OnDestroy()
	{
		if (mPanel3D != null)
		{
			UnityEngine.Object.Destroy(mPanel3D);
			mPanel3D = null;
		}
	}

	public override string getPanelName()
	{
		return "武将上阵";
	}

	/// <summary>
	/// Debounces rebuilds: each call cancels a pending one, and resetUIDataImpl runs 0.1 s after
	/// the last call.
	/// </summary>
	public void resetUIData()
	{
		this.CancelInvoke("resetUIDataImpl");
		this.Invoke("resetUIDataImpl", 0.100000f);
	}

	/// <summary>
	/// Rebuilds the slot models from the server-side team. mCurSelTeam is re-read from TeamDict
	/// because the team-change messages change that data and not this panel's copy.
	/// </summary>
	public void resetUIDataImpl()
	{
		mCurSelTeam = CardMgr.Instance.TeamDict[this.mCurSelTeamID];
		// The background is drawn at 0.6 alpha while the third slot's unlock stage is not cleared,
		// and fully opaque once it is.
		Transform lockTransform = mPanel3D.transform.FindChild("Camera3D/Texture_BG");
		if (lockTransform != null)
		{
			UITexture cfg = lockTransform.gameObject.GetComponent<UITexture>();
			if (!LockRoleMgr.LockRoleFubenPass())
			{
				cfg.color = new Color(1.000000f, 1.000000f, 1.000000f, 0.600000f);
			}
			else
			{
				cfg.color = new Color(1.000000f, 1.000000f, 1.000000f, 1.000000f);
			}
		}

		// Finds roleParent1 to roleParent3 in the 3D scene the first time, and keeps them hidden
		// until a model is loaded into them.
		for (int i = 0; i < 3; i++)
		{
			if (this.roleParentArray[i] == null)
			{
				this.roleParentArray[i] = mPanel3D.transform.FindChild("roleParent" + (i + 1)).gameObject;
				this.roleParentArray[i].SetActive(false);
			}
		}
		// An empty slot loses its model. A filled slot gets its card data and a model, and
		// loadRoleModel reuses the model if the path is unchanged.
		for (int i = 0; i < mCurSelTeam.Length; i++)
		{
			BaseAttr cardAttr = mCurSelTeam[i];
			if (cardAttr == null)
			{
				this.removeModel(i);
			}
			else if (cardAttr != null && this.roleParentArray[i] != null)
			{
				this.cardRoleDrag[i].setCardAttr(cardAttr);
				this.loadRoleModel(this.roleParentArray[i], cardAttr, i);
			}
			else
			{
				this.roleParentArray[i].SetActive(false);
				this.cardRoleDrag[i].setCardName(string.Empty);
			}
		}

		this.refreshTeamFlag();
	}

    public static bool IsCanUp()
    {
        return false;
    }

	/// <summary>
	/// The guide card id and the 3D scene are set up here, before Show, so that Init and Show can
	/// activate mPanel3D.
	/// </summary>
	private void Awake()
	{
        mZhaomuCardId = ClientSetting.Instance.GetIntValue("guideZhaomuId");
		this.load3D(this.prefabPath3D, null);
	}

	private void Start()
	{
		this.mTemaListCtrl = base.GetComponent<TeamListCtrl>();
	}

	/// <summary>
	/// Deferred setup after Show. The one-frame wait lets the panel activate before the 3D scene,
	/// slot controllers and team are set up.
	/// </summary>
	private IEnumerator delayInit()
	{
		yield return new WaitForSeconds(0.001f);
		mPanel3D.SetActive(true);

		// The preselected card becomes the held drag card, moved under the panel and parked at
		// (-2000,-2000) until the pointer moves it.
		if (s_selCardAttr != null)
		{
			this.SetDragCard(s_selCardAttr);
			s_selCardAttr = null;

			this.m_curDragCard.transform.parent = this.transform;
			this.m_curDragCard.transform.localPosition = new Vector3(-2000,-2000,0);
		}

        // Each slot object gets its index and drop, click and press handlers, so that onModelDrop
        // and onModelClick know which slot was hit.
        cardRoleDrag = new CardTeamRoleCtrl[3];
        for (int i = 0; i < m_modelDragList.Length; i++)
        {
            GameObject go = m_modelDragList[i];
            cardRoleDrag[i] = go.GetComponent<CardTeamRoleCtrl>();
            cardRoleDrag[i].m_index = i;
            UIEventListener.Get(go).onDrop = onModelDrop;
            UIEventListener.Get(go).onClick = onModelClick;
            UIEventListener.Get(go).onPress = onModelPress;

        }

		// The arena arrangement is stored as team 4; from any other screen team 1 is loaded.
		if(MainPanelMgr.Instance.GetPrePanelName() == "ArenaUI")
		{
			this.loadTeam(4);
		}
		else
		{
            loadTeam(1);
		}

        // Called directly rather than through resetUIData, so the models appear without the 0.1 s
        // delay.
        resetUIDataImpl();

		// loadTeam has already run loadCardForTime up to its first yield, so m_scroll and
		// mCanZhaomucardNameIndex are set. With index 10 and cellWidth 150, the list shifts by
		// -1200 and the first unowned entries come into view.
		if (GuidMgr.Instance.WujianZhaomuGuid())
        {
			this.m_scroll.MoveRelative(new Vector3(-(this.mCanZhaomucardNameIndex - 2) * this.m_grid.cellWidth, 0));
        }

		if (!LockRoleMgr.LockRoleFubenPass())
		{
			this.mLockDragDesc.text = string.Format("【{0}】\n通关解锁", LockRoleMgr.GetLockFubenPassDesc());
		}
	}

	/// <summary>
	/// Runs when the server adds a card. It builds an attribute object at exp 0 for logging and
	/// analytics, reports the card name if the table has it, and hands the id to the lottery-chip
	/// display.
	/// </summary>
	private void OnNetCardAdd(GameEvent ge, EventParameter parameter)
	{
		MsgData_sPetAdd msgPetAdd = parameter.msgParameter as MsgData_sPetAdd;
		LogMgr.UnityLog(string.Format("onPetAdd petuid:{0} petid:{1} petlevel:{2} petstar:{3}", msgPetAdd.petuid, msgPetAdd.petid, msgPetAdd.level, msgPetAdd.star));

		PlayerAttr newPlayerAttr = new PlayerAttr();
		newPlayerAttr.setResID(msgPetAdd.petid);
		newPlayerAttr.SetLevel(msgPetAdd.level);
		newPlayerAttr.SetStarLevel(msgPetAdd.star);
		newPlayerAttr.setExp(0);

		newPlayerAttr.setServerID(msgPetAdd.petuid);

		Configs.Card cardAttr = Configs.CsvLoader.GetRecordCard(msgPetAdd.petid);
		if (cardAttr != null)
		{
			DataAnalyser.instance.OnEvent(DataEvent.DE_GET_PET_BY_CHIP, cardAttr.name);
		}
		ChoukaAwardWnd.LotteryCardChip(msgPetAdd.petid);
	}

    /// <summary>
    /// Clears slot index: the controller drops its model, the parent is hidden, the cached path is
    /// emptied so the next loadRoleModel reloads, and the instance is destroyed.
    /// </summary>
    public void removeModel(int index)
    {
        cardRoleDrag[index].removeModel();
		this.roleParentArray[index].SetActive(false);
		this.mModelObjPath[index] = string.Empty;
		if (this.mModelObj[index] != null)
		{
			UnityEngine.Object.Destroy(this.mModelObj[index]);
			this.mModelObj[index] = null;
		}
	}

	/// <summary>
	/// Shows the card's UI model in the slot. The path is the creature display record's modelPath
	/// plus "_UI"; a missing card record is logged and a missing resource leaves the slot empty.
	/// </summary>
	public void loadRoleModel(GameObject parentObj, BaseAttr cardData, int index)
	{
		Configs.Card cardAttr = cardData.CardRecord;
		if (!(cardAttr != null))
		{
			LogMgr.UnityError("mCard == null");
			return;
		}
		Configs.CreatureDisplayDesc creatureRecord = CsvLoader.GetRecordCreatureDisplayDesc(cardAttr.creatureID);
		string modelFullpath = creatureRecord.modelPath + "_UI";
		// Same model as before: it is shown again and restarted at "standby" instead of being
		// reloaded.
		if (this.mModelObjPath[index] == modelFullpath)
		{
			parentObj.SetActive(true);
			this.cardRoleDrag[index].Animator.Play("standby");
			return;
		}

		// A different model replaces the old one, so the previous instance is destroyed first.
		this.removeModel(index);
		GameObject loadobj = CoreEntry.gResLoader.Load(modelFullpath) as GameObject;
		if (loadobj == null)
		{
			return;
		}
		parentObj.SetActive(true);
		Quaternion lc = loadobj.transform.rotation;
		GameObject model = Instantiate(loadobj) as GameObject;
		model.transform.parent = parentObj.transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = new Vector3(1f, 1f, 1f);
		Quaternion rc = model.transform.rotation;
		// The prefab's world rotation becomes the local rotation under the slot parent, so the
		// model faces as authored no matter how the parent is rotated.
		model.transform.localRotation = lc;

		this.mAnimator = model.gameObject.GetComponent<Animation>();
		this.mModelObjPath[index] = modelFullpath;
		this.mModelObj[index] = model;
		this.mAnimator.PlayQueued("standby");
		this.cardRoleDrag[index].setModel(model, "standby", s_3dCamera);
		this.cardRoleDrag[index].setCardAttr(cardData);
	}

	public override void Init()
	{
		base.Init();
		mPanel3D.SetActive(true);
	}

	/// <summary>
	/// Registers listeners before starting delayInit. The health check of TeamDict runs before the
	/// team is read, and AnimationEnter runs alongside delayInit.
	/// </summary>
	public override void Show(bool enable)
	{
		OnEnableShow();
		mPanel3D.SetActive(true);

		LastShowTime = Time.time;
        RENNOTIA.CardMgr.Instance.checkTeamDictError();
        StartCoroutine(delayInit());
        StartCoroutine(AnimationEnter());
		base.Show(true);
		SetRendereActive(true);
	}

	/// <summary>
	/// Mirrors Show: removes the listeners, runs the close callback, hides the 3D scene and
	/// releases the list items.
	/// </summary>
	public override void Hide(bool disable)
	{
		OnDisableShow();

		LastShowTime = Time.time;
		if (m_closeCB != null)
		{
			m_closeCB();
		}
		isShown = false;
		mPanel3D.SetActive(false);
        RENNOTIA.CardMgr.Instance.checkTeamDictError();
		ClearCards();
		SetRendereActive(false);
	}

	/// <summary>
	/// These three listeners are added on each Show and removed in OnDisableShow, so Show and Hide
	/// must stay paired to avoid duplicate handlers.
	/// </summary>
	public void OnEnableShow()
	{
		m_ContainerBottom.SetActive(true);

		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeAttr);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_ADD, OnNetCardAdd);
	}

	void OnDisableShow()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeAttr);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_ADD, OnNetCardAdd);

		m_ContainerBottom.SetActive(false);
	}

	public void onCardButtonDown(int cardID)
	{
		LogMgr.UnityLog("英雄卡牌 点击:" + cardID);
	}

	/// <summary>
	/// Drops any held card and plays the leave animation, which returns to the previous panel when
	/// it ends.
	/// </summary>
	public void onBtnReturn()
	{
		LogMgr.UnityLog("返回按钮:");
		this.m_curDragCard = null;
        StartCoroutine(AnimationLeave());
	}

	/// <summary>
	/// Back navigation is ignored while the WuJiang guide is active, so the guide cannot be left
	/// halfway.
	/// </summary>
	public override void OnReturnPrePanel(bool hasEffect)
	{
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}
		this.onBtnReturn();
	}

	Animation mAnimator;

	GameObject mPanel3D;

	public static Camera s_3dCamera;

	/// <summary>
	/// Reuses the 3D scene if a child named "1PanelMainUI3D(Clone)" already exists under UIRoot3d;
	/// otherwise it instantiates the prefab under where, or under the root when where is null.
	/// </summary>
	public void load3D(string prefabPath, GameObject where = null)
	{
		GameObject panelMainUI3dRoot = mPanelMgr.UIRoot3d;
		Transform findResult = panelMainUI3dRoot.transform.FindChild(this.prefabPath3DObjName);
		// On reuse s_3dCamera is not assigned again; it keeps the value from when the scene was
		// first created.
		if (findResult != null)
		{
			this.mPanel3D = findResult.gameObject;

			NGUITools.SetActive(mPanel3D, true);
			return;
		}
		GameObject prefab = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
		NGUITools.SetActive(prefab, true);
		if (where == null)
		{
			mPanel3D = NGUITools.AddChild(panelMainUI3dRoot, prefab);
		}
		else
		{
			mPanel3D = NGUITools.AddChild(where, prefab);
		}

		// The instantiated scene is scaled 300 times, and its first child camera becomes the
		// static camera passed to slot models.
		this.mPanel3D.transform.localScale *= 300;
		s_3dCamera = this.mPanel3D.transform.GetComponentInChildren<Camera>();
	}

	/// <summary>
	/// Hides each tracked item, hands it to the UI pool and moves it off-screen, then empties the
	/// grid and both lists. An exception is logged, and the lists stay as they were.
	/// </summary>
	void ClearCards()
	{
		int i = 0;
		try
		{
			for (i = 0; i < this.m_CardTeamItemList.Count; i++)
			{
                this.m_CardTeamItemList[i].gameObject.SetActive(false);
                CoreEntry.gUIPoolMgr.Destroy(this.m_CardTeamItemList[i].gameObject);
                this.m_CardTeamItemList[i].transform.localPosition = this.unuseCardItemPos;
            }

            for (i = 0; i < this.m_CardItemGrayList.Count; i++)
            {
                this.m_CardItemGrayList[i].gameObject.SetActive(false);
                CoreEntry.gUIPoolMgr.Destroy(this.m_CardItemGrayList[i].gameObject);
                this.m_CardItemGrayList[i].transform.localPosition = this.unuseCardItemPos;
            }

            this.m_grid.RemoveAllChild();
            this.m_grid.Reposition();
			this.m_CardTeamItemList.Clear();
			this.m_CardItemGrayList.Clear();
		}
		catch (Exception ex)
		{
			LogMgr.UnityError(ex.ToString());
		}
	}

	/// <summary>
	/// Runs as a coroutine so the list can be built across frames; the part before the first yield
	/// runs immediately, inside this call.
	/// </summary>
	public void loadCard(List<BaseAttr> cardList)
	{
        StartCoroutine(loadCardForTime(cardList));
	}

    UIScrollView m_scroll;
	public UIWidget m_touchContent;

	int mCanZhaomucardNameIndex;

	public GameObject[] m_modelDragList;

	GameObject m_curDragCard;

	BaseAttr m_lastPressAttr;

	public GameObject m_ItemsContainer;

    /// <summary>
    /// Turns the card list into CardInfoStruct entries for mActiveDragParent. Owned cards get drag,
    /// drop, click, long-press and press callbacks. Unowned cards get only a click callback, and
    /// each group is numbered by its own running index.
    /// </summary>
    private IEnumerator loadCardForTime(List<BaseAttr> cardList)
    {
        GameObject scrollView = this.m_cardListParent.transform.parent.gameObject;
        UIPanel scrollWidget = scrollView.GetComponent<UIPanel>();
        this.m_scroll = scrollView.GetComponent<UIScrollView>();
        
		LogMgr.UnityLog(" ------loadCard");
		int i = 0;
        GameObject itemPrefab = CoreEntry.gResLoader.Load(cardItemPrefabPath) as GameObject;
        // Cell width is (collider width + spacing) × scale. For example, a collider 200 wide gives
        // (200+2)×0.75 = 151.5, which becomes 151 when cast for Init.
        itemPrefab.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
        Vector2 size = itemPrefab.GetComponent<BoxCollider>().size;
        size.x = (size.x + spaceBetweenWidth) * CARD_SCALE;
        size.y = (size.y + spaceBetweenWidth) * CARD_SCALE;

        List<object> dataGroup = new List<object>();
        // Recorded before the unowned cards are appended, so it counts the entries in front of the
        // first appended unowned card; delayInit scrolls to it during the recruit guide. AddRange
        // changes the caller's list.
        mCanZhaomucardNameIndex = cardList.Count;
        cardList.AddRange(m_hasNoCardList);
        int hasIndex = 0;
        int hasNoIndex = 0;
        for (i = 0; i < cardList.Count; i++)
		{
			BaseAttr cardData = cardList[i];
            CardInfoStruct info = new CardInfoStruct();
            info.scale = CARD_SCALE;
            dataGroup.Add(info);

			// Ownership is re-checked through CardMgr, so the cards taken from m_hasNoCardList
			// land in the unowned group.
			if (CardMgr.Instance.getCard(cardData.ResID) == null)
			{
                info.hasCard = false;
                info.cardAttr = cardData;
                info.onClick = onItemClick;
                info.index = hasNoIndex;
                hasNoIndex++;

			}
			else
			{
                info.hasCard = true;
                info.cardAttr = cardData;
                info.onDrag = onItemDrap;
                info.onDrop = onItemDrop;
                info.onClick = onItemClick;
                info.onLongPress = onItemLongPress;
                info.onPress = onItemPress;
                info.index = hasIndex;
                hasIndex++;
            }
        }

        this.mActiveDragParent.Init(itemPrefab, 15, dataGroup, (int)size.x, 0, 100, false, true, false);
        yield return null;
    }

	/// <summary>
	/// Runs when the bottom bar's enter tween ends and tells the guide system that this panel is
	/// ready.
	/// </summary>
	void TweenPositionFinish()
	{
		GuidDataMgr.SendMsgToGuideMgr("PanelCardTeam");
		GuidDataMgr.SendMsgToGuideMgr("xxxxxxx");
	}

    /// <summary>
    /// Starts holding the last pressed card, unless a card is already held. The touch's drag is
    /// taken away from the scroll view first, so the list stops moving.
    /// </summary>
    private void onItemLongPress(GameObject go)
    {
		if (this.m_curDragCard == null)
		{
			this.releaseScrollDrag();
			this.SetDragCard(this.m_lastPressAttr);
		}
    }

    /// <summary>
    /// On press it remembers the card under the finger for onItemLongPress. On release it clears
    /// that card and removes the held card 0.01 s later, so a drop handler firing on the same
    /// release can use it first.
    /// </summary>
    private void onItemPress(GameObject go, bool isPress)
    {
        if (!isPress)
        {
            m_lastPressAttr = null;
            StartCoroutine(delayReleaseDragCard());
            return;
        }

        CardTeamItem item = go.GetComponent<CardTeamItem>();
        this.m_lastPressAttr = item.CardAttr;
    }

    private IEnumerator delayReleaseDragCard()
    {
        yield return new WaitForSeconds(0.01f);
		if (this.m_curDragCard != null)
		{
			Destroy(this.m_curDragCard);
			this.m_curDragCard = null;
			this.setEditStatus(false);
		}
    }

	/// <summary>
	/// Creates the held card under m_cursorParent at 1.3 times scale and makes all slots flash. Its
	/// collider is switched off so UI raycasts pass through it to the slot underneath.
	/// </summary>
	public void SetDragCard(BaseAttr attr)
	{
		GameObject cardItemPrefab = CoreEntry.gResLoader.Load(cardItemPrefabPath) as GameObject;
		this.m_curDragCard = NGUITools.AddChild(this.m_cursorParent, cardItemPrefab);
		CardTeamItem item = this.m_curDragCard.GetComponent<CardTeamItem>();
		item.initData(attr, true);
		this.m_curDragCard.SetActive(true);
		this.m_curDragCard.collider.enabled = false;
		this.m_curDragCard.transform.localScale = Vector3.one * 1.3f;
		this.setEditStatus(true);
	}

	/// <summary>
	/// Makes the current touch treat this panel as the dragged object, so later drag events stop
	/// going to the list item or scroll view.
	/// </summary>
	void releaseScrollDrag()
	{
		if (UICamera.currentTouch != null)
		{
			UICamera.currentTouch.dragged = base.gameObject;
		}
	}

	/// <summary>
	/// Decides whether a drag on a list item picks the card up or scrolls the list, then, while a
	/// card is held, keeps the touch away from the scroll view.
	/// </summary>
	private void onItemDrap(GameObject go, Vector2 delta)
	{
		if (UICamera.hoveredObject == null)
		{
			// With nothing hovered, a mostly upward drag picks up the card. Delta (4,5) passes (10
			// > 4 and 5 > 3), while (10,4) fails (8 > 10 is false) and keeps scrolling.
			if (delta.y * 2 > delta.x && delta.y > 3)
			{
				this.onItemLongPress(go);
			}
		}
		else
		{
			// Hovering something that is neither a scroll-drag area nor the item container means
			// the finger has left the list, so the card is picked up.
			UIDragScrollView dragScrollView = UICamera.hoveredObject.GetComponent<UIDragScrollView>();
			if (dragScrollView == null && m_ItemsContainer != UICamera.hoveredObject)
			{
				this.onItemLongPress(go);
			}
		}

		if (this.m_curDragCard != null)
		{
			this.releaseScrollDrag();
		}
	}

	private int toCallCardResID;

	GameObject toCallCardItemGray = null;

	/// <summary>
	/// Sends the recruit request with the stored card id cast to a byte, and removes the item's
	/// click handler to stop it being sent again.
	/// </summary>
	void requirCallCard()
	{
		NetLogicGame.Instance.sendPetGet((byte)(toCallCardResID));
		UIEventListener.Get(this.toCallCardItemGray).onClick = null;
	}

	/// <summary>
	/// Clicks are ignored while a card is held. A card with full fragments asks for confirmation to
	/// recruit; any other card opens PanelCardInfo if owned and PanelCardInfoDetail if not.
	/// </summary>
	private void onItemClick(GameObject go)
	{
		if (this.m_curDragCard != null)
		{
			return;
		}
		CardTeamItem Item = go.GetComponent<CardTeamItem>();

		if (Item != null && Item.IsFragmentFull)
		{
			this.toCallCardResID = Item.CardAttr.ResID;
			this.toCallCardItemGray = go;
			string str = string.Format("你确定要招募武将({0})吗?", Item.CardAttr.CardRecord.name);
			TipsDialog.SetTipsText(str, "确定", "取消", requirCallCard, null);
			return;
		}
		CardTeamItem itemcom = go.GetComponent<CardTeamItem>();
		CardMgr.Instance.CurCardItemID = itemcom.CardAttr.ResID;
		if (CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID) != null)
		{
			MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true);
		}
		else
		{
			MainPanelMgr.Instance.ShowPanel("PanelCardInfoDetail", true);
		}

	}

	/// <summary>
	/// Dropping on a list item cancels the held card instead of placing it.
	/// </summary>
	private void onItemDrop(GameObject go, GameObject draggedObject)
	{
		LogMgr.Log("on Drop    delta");
		if (this.m_curDragCard != null)
		{
			Destroy(this.m_curDragCard);
			this.m_curDragCard = null;
			this.setEditStatus(false);
		}
	}

	/// <summary>
	/// Releasing over a slot while holding a card takes the drag away from the scroll view, so the
	/// slot's drop can handle it.
	/// </summary>
	void onModelPress(GameObject go, bool isPress)
	{
		if (!isPress && this.m_curDragCard != null)
		{
			this.releaseScrollDrag();
		}
	}


	void releaseCurDragCard()
	{
		Destroy(this.m_curDragCard);
		this.m_curDragCard = null;
	}

    /// <summary>
    /// Places the held card into the dropped slot. Slot 2 needs the unlock stage cleared, the card
    /// must be owned, and the guide steps allow only the recruit card into slot 2 or card 24 into
    /// slot 1. A rejected drop keeps the card held.
    /// </summary>
    void onModelDrop(GameObject go, GameObject draggedObject)
    {
        LogMgr.Log("on onModelDrop     ");
        if (this.m_curDragCard != null)
        {
            int index = go.GetComponent<CardTeamRoleCtrl>().m_index;
			if(index==2&&!LockRoleMgr.LockRoleFubenPass())
			{
				return;
			}

			BaseAttr cardAttr = m_curDragCard.GetComponent<CardTeamItem>().CardAttr;
			if (CardMgr.Instance.getCard(cardAttr.CardRecord.id)==null)
			{
				return;
			}

			if (GuidMgr.Instance.WujianSecondGuid())
			{
				if (!(index == 2 && cardAttr.CardRecord.id == mZhaomuCardId))
				{
					return;
				}
			}

			if (GuidMgr.Instance.WujianFirstGuid())
			{
				if (!(index == 1 && cardAttr.CardRecord.id == 24))
				{
					return;
				}
			}

			// The server is asked to change the team, and the view updates later through the
			// change-over event. The held card is then discarded and the WuJiang guide marked
			// finished.
			this.addCard(cardAttr, index);
            
			Destroy(this.m_curDragCard);
            this.m_curDragCard = null;
			GuidMgr.WujiangGuidEnd();
            this.setEditStatus(false);
        }
    }

	void onModelDrap(GameObject go, Vector2 delta)
	{
		LogMgr.Log("on onModelDrop     ");
		this.onModelClick(go);
	}

    /// <summary>
    /// With a card held, a click puts it into this slot; slot 2 still needs the unlock, but there
    /// is no ownership or guide check here. With nothing held, it opens the info panel for the
    /// slot's card.
    /// </summary>
    void onModelClick(GameObject go)
    {
		if (this.m_curDragCard != null)
		{
			int index = go.GetComponent<CardTeamRoleCtrl>().m_index;
            
			if(index==2&&!LockRoleMgr.LockRoleFubenPass())
			{
				return;
			}
			BaseAttr cardAttr = m_curDragCard.GetComponent<CardTeamItem>().CardAttr;
            this.addCard(cardAttr, index);
            Destroy(m_curDragCard);
            m_curDragCard = null;
            this.setEditStatus(false);
        }
        else
        {
			BaseAttr cardAttr = go.GetComponent<CardTeamRoleCtrl>().CardAttr;
			if (cardAttr!=null)
			{

				CardMgr.Instance.CurCardItemID = go.GetComponent<CardTeamRoleCtrl>().CardAttr.ResID;
				MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true);
			}
        }
    }

    /// <summary>
    /// All slot flags are cleared, and only the first filled slot gets one again, so at most one
    /// flag shows.
    /// </summary>
    public void refreshTeamFlag()
    {
        foreach (CardTeamRoleCtrl c in this.cardRoleDrag)
        {
            c.SetTeamFlagEnable(false);
        }
        foreach (CardTeamRoleCtrl c in this.cardRoleDrag)
        {
            if (c.CardAttr != null)
            {
                c.SetTeamFlagEnable(true);
                break;
            }
        }
    }


    /// <summary>
    /// Turns the slot flash on or off together: on while a card is held, off when it is placed or
    /// dropped.
    /// </summary>
    public void setEditStatus(bool isEditStatus)
    {
        foreach (CardTeamRoleCtrl item in cardRoleDrag)
        {
            item.SetFlashEnable(isEditStatus);
        }
    }

	/// <summary>
	/// Static so that sortCardList and GetSortCardList can check team membership; loadTeam and
	/// resetUIDataImpl reassign it.
	/// </summary>
	public static BaseAttr[] mCurSelTeam = null;

    public void loadTeam(int teamID)
    {
		mCurSelTeam = CardMgr.Instance.TeamDict[teamID];
		this.mCurSelTeamID = teamID;
        this.reloadByJob();
    }

	/// <summary>
	/// Sends up to three change-team messages. The first takes the card out of any slot it already
	/// holds, the second empties the target slot, and the third puts the card into mCurSelTeamID at
	/// index + 1. Removals put team and slot in the first pair; the addition puts them in the
	/// second.
	/// </summary>
	public void addCard(BaseAttr cardAttr, int index)
	{
		m_lastFightPower = CardMgr.Instance.getFightPower();
        for (int i = 0; i < 3; i++)
        {
			BaseAttr attr = mCurSelTeam[i];
			if (attr != null && attr.ServerID == cardAttr.ServerID)
            {
                this.mCardAttrArray[i] = null;
				NetLogicGame.Instance.sendPetChangeTeam((byte)attr.ServerID, (byte)this.mCurSelTeamID, (byte)(i + 1), 0, 0);
            }
        }

		if (mCurSelTeam[index] != null)
		{
			NetLogicGame.Instance.sendPetChangeTeam((byte)(mCurSelTeam[index].ServerID), (byte)this.mCurSelTeamID, (byte)(index + 1), 0, 0);
		}
		NetLogicGame.Instance.sendPetChangeTeam((byte)(cardAttr.ServerID), 0, 0, (byte)this.mCurSelTeamID, (byte)(index + 1));
    }

    /// <summary>
    /// Returns the first team member with the same ResID, or null; null entries in the team are
    /// skipped.
    /// </summary>
    public static BaseAttr findInTeam(BaseAttr[] curSelTeam, int resID)
    {
        foreach (BaseAttr ba in curSelTeam)
        {
            if (ba != null && ba.ResID == resID)
            {
                return ba;
            }
        }
        return null;
    }

    /// <summary>
    /// Marks each tracked list item as in the team or not, by ResID.
    /// </summary>
    public void refreshTeamFlag(BaseAttr[] curSelTeam)
    {
        foreach (CardTeamItem item in this.m_CardTeamItemList)
        {
            if (findInTeam(curSelTeam, item.CardResID) != null)
            {
                item.InTeam = true;
            }
            else
            {
                item.InTeam = false;
            }
        }
    }
    
    /// <summary>
    /// With isShow true only items outside the team are highlighted; with false every highlight is
    /// turned off.
    /// </summary>
    public void showHighLights(bool isShow)
    {
        foreach (CardTeamItem item in this.m_CardTeamItemList)
        {
            if (isShow)
            {
                if (!item.InTeam)
                {
                    item.highLight.SetActive(true);
                }
                else
                {
                    item.highLight.SetActive(false);
                }
            }
            else
            {
                item.highLight.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Bubble sort of owned cards. Team members come first; otherwise higher QualityInt comes first
    /// and then higher Level. For example, an in-team card of quality 3 stays ahead of a free card
    /// of quality 5.
    /// </summary>
    public static List<BaseAttr> sortCardList(List<BaseAttr> cardList)
    {
		LogMgr.UnityLog(" ------sortCardList");
		BaseAttr[] curArray = cardList.ToArray();
		// Sets the shared static team to team 1 when no team has been chosen yet.
		if (mCurSelTeam == null)
        {
            mCurSelTeam = CardMgr.Instance.TeamDict[1];
        }
		//冒泡排序
		for (int i = 0; i < curArray.Length; i++)
		{
			for (int j = 0; j < curArray.Length - 1 - i; j++)
			{
                BaseAttr curAttr = curArray[j];
                BaseAttr newAttr = curArray[j + 1];
                BaseAttr curInTeam = null;
                BaseAttr newInTeam = null;
                if (mCurSelTeam != null)
                {
                    curInTeam = findInTeam(mCurSelTeam, curAttr.ResID);
                    newInTeam = findInTeam(mCurSelTeam, newAttr.ResID);
                }

                // Only a free card directly ahead of a team card is swapped. Pairs in the same
                // group are ordered by compare, and its return value is not used.
                if (curInTeam == null && newInTeam != null)
                {
                    swap(ref curArray[j], ref curArray[j + 1]);
                }
                else if (curInTeam != null && newInTeam == null)
                {
                    continue;
                }
                else
                {
                    compare(ref curArray[j], ref curArray[j + 1]);
                }
			}
		}

		List<BaseAttr> retCardList = new List<BaseAttr>();
		retCardList.AddRange(curArray);

		// During the second guide step the recruit card is moved to position 2 so the guide can
		// point at it.
		if (GuidMgr.Instance.WujianSecondGuid())
		{
			for (int i = 0; i < retCardList.Count; i++)
			{
				var current = retCardList[i];
				if (current.CardRecord.id == mZhaomuCardId)
				{
					retCardList.Remove(current);
					retCardList.Insert(2, current);
					break;
				}
			}
		}

		return retCardList;
	}

    /// <summary>
    /// Bubble sort of unowned cards: full-fragment cards come first, then more fragments, then
    /// quality and level as in compare. For example, a full card with 10 fragments goes ahead of a
    /// card that is not full with 30, and 8 fragments go ahead of 5.
    /// </summary>
    public static List<BaseAttr> sortHasNoCardList(List<BaseAttr> cardList)
	{
		LogMgr.UnityLog(" ------sortHasNoCardList");
		BaseAttr[] curArray = cardList.ToArray();
		//冒泡排序
		for (int i = 0; i < curArray.Length; i++)
		{
			for (int j = 0; j < curArray.Length - 1 - i; j++)
			{
				BaseAttr curAttr = curArray[j];
				BaseAttr newAttr = curArray[j + 1];
				if (newAttr.IsFragmentFull != curAttr.IsFragmentFull && newAttr.IsFragmentFull)
				{
					swap(ref curArray[j], ref curArray[j + 1]);
				}
				else if (newAttr.IsFragmentFull == curAttr.IsFragmentFull)
				{
					if (newAttr.FragmentCount > curAttr.FragmentCount)
					{
						swap(ref curArray[j], ref curArray[j + 1]);
					}
					else if (newAttr.FragmentCount == curAttr.FragmentCount)
					{
						compare(ref curArray[j], ref curArray[j + 1]);
					}
				}
			}
		}

		List<BaseAttr> retCardList = new List<BaseAttr>();
		retCardList.AddRange(curArray);

		if (GuidMgr.Instance.WujianSecondGuid())
		{
			for (int i = 0; i < retCardList.Count; i++)
			{
				var current = retCardList[i];
				if (current.CardRecord.id == mZhaomuCardId)
				{
					retCardList.Remove(current);
					retCardList.Insert(2, current);
					break;
				}
			}
		}

		return retCardList;
	}

    /// <summary>
    /// Swaps the two entries so the higher QualityInt comes first, or at equal quality the higher
    /// Level; it returns 1, 0 or -1 for greater, equal or lower right-hand quality.
    /// </summary>
    static int compare(ref BaseAttr left, ref BaseAttr right)
    {
        if (right.QualityInt > left.QualityInt)
        {
			swap(ref left, ref right);
            return 1;
        }
        else if (right.QualityInt == left.QualityInt)
        {
            if (right.Level > left.Level)
            {
                swap(ref left, ref right);
            }
            return 0;
        }
        else
        {
            return -1;
        }
    }

	/// <summary>
	/// Swaps through ref, so array slots passed as arguments are exchanged in place.
	/// </summary>
	public static void swap(ref BaseAttr left, ref BaseAttr right)
	{
		BaseAttr tmp = left;
		left = right;
		right = tmp;
	}

    /// <summary>
    /// Builds the whole list for the current job filter, where 0 means all. Owned cards and
    /// displayable unowned cards come with their bag fragment counts, and both groups are sorted.
    /// Full-fragment unowned cards go after the leading team members; the rest are appended by
    /// loadCardForTime.
    /// </summary>
    public void reloadByJob()
    {
		int curJob = this.m_curSelJob;
        List<BaseAttr> cardList = new List<BaseAttr>();

        foreach(BaseAttr cardAttr in CardMgr.Instance.CardList)
        {
			if (curJob == 0)
			{
				cardList.Add(cardAttr);
			}
            else if (cardAttr.CardRecord.cardJob == curJob)
            {
                cardList.Add(cardAttr);
            }
        }

        // Cleared on each reload, so switching filters does not keep unowned cards from the
        // previous job.
        m_hasNoCardList.Clear();
		CsvTable table = CsvMgr.Instance.getTable("Card");
        for (int index = 0; index < table.mList.Count; index++)
        {
            Configs.Card card = (Configs.Card)(table.mList[index]);
            if (CardMgr.Instance.getCard(card.id) != null)
            {
                continue;
            }

			if (curJob == 0 || card.cardJob == curJob)
            {
                // Only table rows with display 1 appear as unowned cards.
                if (card.display == 1)
                {
                    PlayerAttr playerAttr = new PlayerAttr(card.id);
                    m_hasNoCardList.Add(playerAttr);

                    int fragmentLeft = BagMgr.Instance.GetItemCountByItemID((int)(card.fragmentId));
                    playerAttr.FragmentCount = fragmentLeft;
                }
            }
        }

		m_hasNoCardList = sortHasNoCardList(m_hasNoCardList);
		cardList = sortCardList(cardList);
        List<BaseAttr> hasNoCardFull = new List<BaseAttr>();
        foreach (BaseAttr item in this.m_hasNoCardList)
        {
            if (item.IsFragmentFull)
            {
                hasNoCardFull.Add(item);
            }
        }

        foreach (BaseAttr item in hasNoCardFull)
        {
            if (item.IsFragmentFull)
            {
                m_hasNoCardList.Remove(item);
            }
        }

        // Finds the first card that is not in the team. For owned [T1,T2,O1,O2] the index is 2, so
        // full cards go after T2; if every card is in the team, the index equals Count and they go
        // at the end.
        int insertIndex = 0;
        for (int i = 0; i < cardList.Count; i++)
        {
			if (findInTeam(mCurSelTeam, cardList[i].ResID) == null)
            {
                insertIndex = i;
                break;
            }
            insertIndex = i + 1;
        }

        cardList.InsertRange(insertIndex, hasNoCardFull);

		if (GuidMgr.Instance.WujianSecondGuid())
		{
			for (int i = 0; i < cardList.Count; i++)
			{
				var current = cardList[i];
				if (current.CardRecord.id == mZhaomuCardId)
				{
					cardList.Remove(current);
					cardList.Insert(2, current);
					break;
				}
			}
		}

        // Starts building the list and then marks team members. The coroutine creates its items
        // immediately, before this refresh runs.
        loadCard(cardList);
		refreshTeamFlag(mCurSelTeam);
    }

	#region 救助服务器使用，请勿删除
	/// <summary>
	/// Returns the ResIDs in the same arrangement as reloadByJob, without a job filter, with all
	/// unowned cards at the end. sortCardList runs before the membership loop, so mCurSelTeam is
	/// set when that loop reads it.
	/// </summary>
	public static List<int> GetSortCardList()
	{
		List<BaseAttr> cardList = new List<BaseAttr>();
		List<BaseAttr> has1NoCardList = new List<BaseAttr>();

		foreach (BaseAttr cardAttr in CardMgr.Instance.CardList)
		{
			cardList.Add(cardAttr);
		}

		has1NoCardList.Clear();
		CsvTable table = CsvMgr.Instance.getTable("Card");
		for (int index = 0; index < table.mList.Count; index++)
		{
			Configs.Card card = (Configs.Card)(table.mList[index]);
			if (CardMgr.Instance.getCard(card.id) != null)
			{
				continue;
			}

			if (card.display == 1)
			{
				PlayerAttr playerAttr = new PlayerAttr(card.id);
				has1NoCardList.Add(playerAttr);

				int fragmentLeft = BagMgr.Instance.GetItemCountByItemID((int)(card.fragmentId));
				playerAttr.FragmentCount = fragmentLeft;
			}
		}

		has1NoCardList = sortHasNoCardList(has1NoCardList);
		cardList = sortCardList(cardList);
		List<BaseAttr> hasNoCardFull = new List<BaseAttr>();
		foreach (BaseAttr item in has1NoCardList)
		{
			if (item.IsFragmentFull)
			{
				hasNoCardFull.Add(item);
			}
		}

		foreach (BaseAttr item in hasNoCardFull)
		{
			if (item.IsFragmentFull)
			{
				has1NoCardList.Remove(item);
			}
		}

		int insertIndex = 0;
		for (int i = 0; i < cardList.Count; i++)
		{
			insertIndex = i;
			if (findInTeam(mCurSelTeam, cardList[i].ResID) == null)
			{
				break;
			}
		}

		cardList.InsertRange(insertIndex, hasNoCardFull);
		cardList.AddRange(has1NoCardList);

		List<int> retCardList = new List<int>();
		foreach (var item in cardList)
		{
			retCardList.Add(item.ResID);
		}

		return retCardList;
	}
	#endregion


    /// <summary>
    /// Each filter button stores a job number (0 all, 1, 2 or 3) and rebuilds the list; onSortBtn
    /// does the same for any number.
    /// </summary>
    public void onToggleAll()
    {
		LogMgr.UnityLog("   onToggleAll");
		this.m_curSelJob = 0;
        this.reloadByJob();
    }

    public void onToggleWar()
    {
		LogMgr.UnityLog("   onToggleWar");
		this.m_curSelJob = 1;
        this.reloadByJob();
    }

    public void onToggleShield()
    {
		LogMgr.UnityLog("   onToggleShield");
		this.m_curSelJob = 2;
        this.reloadByJob();
    }

    public void onToggleMagic()
    {
		LogMgr.UnityLog("   onToggleMagic");
		this.m_curSelJob = 3;
        this.reloadByJob();
    }

	private int m_curSelJob;

	public UIWidget m_animDragParent;

	public UIWidget m_animBottomParent;
	
	public UIWidget m_animLeft;


	public void onSortBtn(int p)
	{
		this.m_curSelJob = p;
		this.reloadByJob();
	}

	public void ItemOnClick(BaseAttr cardAttr)
    {
        
    }

    public void SetCurrentSelection()
    {
    }

    #region 按鈕回調
 
    /// <summary>
    /// Team buttons are disabled during the WuJiang guide; otherwise they switch the edited team
    /// and rebuild the list.
    /// </summary>
    public void onBtnTeam1()
    {
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}

		LogMgr.UnityLog("   onBtnTeam1:");
        this.mLastSelTeamID = 1;
        loadTeam(1);
    }

	public void onBtnTeam2()
	{
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}

		LogMgr.UnityLog("   onBtnTeam2:");
		this.mLastSelTeamID = 2;
		loadTeam(2);
	}

	public void onBtnTeam3()
	{
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}

		LogMgr.UnityLog("   onBtnTeam3:");
		this.mLastSelTeamID = 3;
		loadTeam(3);
	}

	public void OnChooseCard()
	{
		LogMgr.UnityLog("   OnChooseCard:");
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}

		MainPanelMgr.Instance.ShowPanel("ChooseCardPanel", true);
	}

    public void onBtnTuJian()
    {
		LogMgr.UnityLog("   onBtnTuJian:");
       
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}
         MainPanelMgr.Instance.ShowPanel("PanelCardList", true);
    }

    /// <summary>
    /// Removes the card in slot index, but at least two slots must be filled. [A,null,B] counts 2
    /// and proceeds, while [A,null,null] shows the tip. The fight-power baseline is taken before
    /// the request.
    /// </summary>
    public void onBtnDownTeam(int index)
    {
		LogMgr.UnityLog("   onBtnDownTeam:" + index);
		if (GuidMgr.Instance.WuJiang)
		{
			return;
		}

		int i = 0;
		for (int tmp = 0; tmp < 3; tmp++)
		{
			BaseAttr cardAttr = mCurSelTeam[tmp];
			if (cardAttr != null)
			{
				i++;
			}
		}

		if (i <= 1)
		{ 
			Tips.SetTipsText("必须留一个武将!", "onBtnDownTeam");
			return;
		}

        BaseAttr removeCard = mCurSelTeam[index];
        if (removeCard != null)
        {
            this.mCardAttrArray[index] = null;
            m_lastFightPower = CardMgr.Instance.getFightPower();
			NetLogicGame.Instance.sendPetChangeTeam((byte)removeCard.ServerID, (byte)this.mCurSelTeamID, (byte)(index + 1), 0, 0);
        }
    }

	public void onBtnJinNang()
	{
		MainPanelMgr.Instance.ShowPanel("PanelJinNangUp", true);
	}

	/// <summary>
	/// Moves the fade group to alpha 0, the bottom bar one height below and the left bar one width
	/// to the left. After 0.3 s it shows the top bar and tweens all three into place.
	/// </summary>
	private IEnumerator AnimationEnter()
    {

		m_animDragParent.alpha = 0;
        m_animBottomParent.transform.localPosition = new Vector3(0, -m_animBottomParent.height, 0);
        m_animLeft.transform.localPosition = new Vector3(-m_animLeft.width, 0, 0);

		yield return new WaitForSeconds(0.3f);

		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");

        TweenAlpha.Begin(m_animDragParent.gameObject, ANIM_TIME, 1);
        TweenPosition tw = TweenPosition.Begin(m_animBottomParent.gameObject, ANIM_TIME, new Vector3(0, 0, 0));
		TweenPosition.Begin(m_animLeft.gameObject, ANIM_TIME, new Vector3(0, 0, 0));

		EventDelegate.Add(tw.onFinished, TweenPositionFinish);
    }

	/// <summary>
	/// Plays the enter tweens in reverse along with the top bar's leave animation, and returns to
	/// the previous panel after ANIM_TIME. m_CommonTopBar is set by AnimationEnter after its 0.3 s
	/// wait.
	/// </summary>
	private IEnumerator AnimationLeave()
    {
        TweenAlpha.Begin(m_animDragParent.gameObject, ANIM_TIME, 0);
        TweenPosition.Begin(m_animBottomParent.gameObject, ANIM_TIME, new Vector3(0, -m_animBottomParent.height, 0));
        TweenPosition.Begin(m_animLeft.gameObject, ANIM_TIME, new Vector3(-m_animLeft.width, 0, 0));

        m_CommonTopBar.playLeaveAnimation();
        

        yield return new WaitForSeconds(ANIM_TIME);

		MainPanelMgr.Instance.ReturnPrePanel();
    }
#endregion
}
