/*
 * Drives the arena challenge panel: it shows the player's rank, remaining attempts, cooldown
 * countdown, defence team and daily rank reward, and lists opponents both as grid rows and as up
 * to four 3D models. Awake finds every widget and creates a separate 3D scene whose model slots
 * are projected onto the UI. Start wires the click handlers. OnEnable subscribes to events and
 * asks the server for the arena state. UpdateState and UpdataChallengeList are called from outside
 * with data already stored in ArenaMgr, and they refresh the buttons, the list and the models.
 * Challenge, buy and reset actions leave through NetLogicGame requests.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;
using System.Collections.Generic;

public class SubPanelPK : Common_Base 
{
    public UILabel m_LabelShengWang;
    public UILabel m_LabelLeftTimes;
    public UIGrid m_GridDefendTeam;
    public UIGrid m_GridEnemy;
    public UIButton m_ButtonChangeBatch;
    public UIButton m_ButtonAjust;
    public UILabel m_LabelPower;
    public UILabel m_LabelCurrentRank;
    public UIButton m_ButtonReset;
    public UILabel m_LabelChallengeTime;
    public UILabel m_LabelResetMoney;
    public UIButton m_ButtonBuyTime;
    public UILabel m_LabelNextAward;
    public UIButton m_ButtonRank;
	public GameObject m_ButtonShop;
	public GameObject m_ButtonPoint;
	public GameObject m_spritePointHint;
    private Arena3DUI m_Arena3DUI; 
    /// <summary>
    /// Seconds left before the next whole-second tick of the cooldown display in Update. It is
    /// reset to 1 each time it runs out.
    /// </summary>
    private float ratetime = 1.0f;
    /// <summary>
    /// Cooldown in seconds before another challenge is allowed. UpdateState loads it from the arena
    /// state and Update counts it down. Any non-zero value blocks OnModelClick.
    /// </summary>
    private float notwarlefttime = 0;
   
    public UISprite m_SpriteIcon0;
    public UISprite m_SpriteQuality0;
    public UILabel m_LabelItemNum0;//道具0数量

    public UISprite m_SpriteIcon1;
    public UISprite m_SpriteQuality1;
    public UILabel m_LabelItemNum1;//道具1数量
    public UIButton m_ButtonReturn;
    /// <summary>
    /// Award record id for the current rank from ArenaMgr.GetAwardId. A value of 0 means no reward
    /// is shown.
    /// </summary>
    private int m_CurrentAwardId;
    /// <summary>
    /// One overlay per 3D model slot, found under children named "a0" to "a3". The digit after the
    /// first character is the opponent index that OnModelClick parses.
    /// </summary>
    public ArenaEnemyInfoItem[] m_InfoArray;
    public GameObject m_ShengWangIcon;
	private GameObject m_DefendTeamContainer;
    public UILabel m_LabelDefendPower;

	/// <summary>
	/// Throttle flag for the refresh button. OnChangeBatchClick clears it and ResetButtonState sets
	/// it again two seconds later. OnEnable also resets it.
	/// </summary>
	private bool m_ButtonCanPush = true;

    void Awake()
    {
        // Every path below must exist in the panel prefab. A missing node makes FindChild return
        // null and the GetComponent call throws, which leaves the panel half-initialised.
        m_ButtonReturn = transform.FindChild("左边背景/ButtonReturn").GetComponent<UIButton>();
        m_LabelShengWang = transform.FindChild("左边背景/声望底/LabelShengWang").GetComponent<UILabel>();
        m_LabelLeftTimes = transform.FindChild("左边背景/LabelLeftTimes").GetComponent<UILabel>();
        m_GridDefendTeam = FindComponentDeepSearch<UIGrid>("GridDefendTeam");
		m_DefendTeamContainer = FindComponentDeepSearch<Transform>("DefendTeamContainer").gameObject;
        m_GridEnemy = transform.FindChild("Scroll View Enemy/Grid").GetComponent<UIGrid>();
        m_ButtonChangeBatch = transform.FindChild("左边背景/ButtonChangeBatch").GetComponent<UIButton>();
        m_ButtonAjust = transform.FindChild("ButtonAjust").GetComponent<UIButton>();
        m_LabelPower = transform.FindChild("左边背景/上蓝条条/我的战力:/LabelPower").GetComponent<UILabel>();
        m_LabelCurrentRank = transform.FindChild("左边背景/下蓝条条/LabelCurrentRank").GetComponent<UILabel>();
        m_ButtonReset = transform.FindChild("左边背景/ButtonReset").GetComponent<UIButton>();
        m_LabelChallengeTime = transform.FindChild("左边背景/LabelChallengeTime").GetComponent<UILabel>();
        m_LabelResetMoney = transform.FindChild("左边背景/ButtonReset/LabelResetMoney").GetComponent<UILabel>();
        m_ButtonBuyTime = transform.FindChild("左边背景/ButtonBuyTimes").GetComponent<UIButton>();
        m_LabelNextAward = transform.FindChild("左边背景/LabelNextAward").GetComponent<UILabel>();
        m_ButtonRank = transform.FindChild("左边背景/元素/ButtonRank").GetComponent<UIButton>();       
        m_ButtonShop = transform.FindChild("左边背景/元素/ButtonShop").gameObject; 
		m_ButtonPoint = transform.FindChild("左边背景/元素/ButtonPoint").gameObject;
		m_spritePointHint = m_ButtonPoint.transform.FindChild("spritePointHint").gameObject;
        m_SpriteIcon0 = transform.FindChild("左边背景/奖励品条条/Sprite0/SpriteQuality0/SpriteIcon0").GetComponent<UISprite>();
        m_SpriteQuality0 = transform.FindChild("左边背景/奖励品条条/Sprite0/SpriteQuality0").GetComponent<UISprite>();
        m_LabelItemNum0 = transform.FindChild("左边背景/奖励品条条/Sprite0/SpriteQuality0/LabelItemNum0").GetComponent<UILabel>();

        m_SpriteIcon1 = transform.FindChild("左边背景/奖励品条条/Sprite1/SpriteQuality1/SpriteIcon1").GetComponent<UISprite>();
        m_SpriteQuality1 = transform.FindChild("左边背景/奖励品条条/Sprite1/SpriteQuality1").GetComponent<UISprite>();
        m_LabelItemNum1 = transform.FindChild("左边背景/奖励品条条/Sprite1/SpriteQuality1/LabelItemNum1").GetComponent<UILabel>();
        m_ShengWangIcon = transform.FindChild("左边背景/声望底/15").gameObject;
        m_LabelDefendPower = FindComponentDeepSearch<UILabel>("LabelDefendPower");

        // Four overlays are created, which matches the four-opponent cap in Update3DRole.
        m_InfoArray = new ArenaEnemyInfoItem[4];
        for (int i = 0; i < 4; i++)
        {
            m_InfoArray[i] = transform.FindChild("GameObject/a" + i).GetComponent<ArenaEnemyInfoItem>();
        }

        // The 3D scene is instantiated with no parent, so it is not destroyed with the panel.
        // OnDestroy removes it and OnEnable/OnDisable toggle it.
        GameObject pResObj = CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/Arena3DUI") as GameObject;
        NGUITools.SetActive(pResObj, true);
        GameObject pInstantiateObj = Instantiate(pResObj) as GameObject;
        m_Arena3DUI = pInstantiateObj.GetComponent<Arena3DUI>();
        // The scene is moved before the projection loop below, because each overlay position is
        // computed from the models' final world positions.
        pInstantiateObj.transform.position = new Vector3(1000, 0, 0);
        Camera camera1 = m_Arena3DUI.m_Camera;
        Camera camera2 = MainPanelMgr.Instance.camera;
        for (int i = 0; i < m_InfoArray.Length; i++)
        {
            UIEventListener.Get(m_InfoArray[i].gameObject).onClick = OnModelClick;
            // Each model slot is mapped to the UI. Its world position goes to screen space through
            // the 3D scene camera, then back to world space through the UI camera, and z is
            // flattened to 0 so the overlay sits on the UI plane above its model.
            Vector3 tScreenPoint = camera1.WorldToScreenPoint(m_Arena3DUI.ModelParents[i].transform.position);
            Vector3 tPoint = camera2.ScreenToWorldPoint(tScreenPoint);
            Vector3 tWorldPoint = new Vector3(tPoint.x, tPoint.y, 0);
            m_InfoArray[i].gameObject.transform.position = tWorldPoint;
        }
    }
    void Start()
    {
        // This label gets fixed text. OnResetClick reads the actual cost shown in its confirmation
        // from GlobalConfigure record 1.
        m_LabelResetMoney.text = "10";
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonChangeBatch.gameObject).onClick = OnChangeBatchClick;
        UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAjustClick;
        UIEventListener.Get(m_ButtonReset.gameObject).onClick = OnResetClick;
        UIEventListener.Get(m_ButtonBuyTime.gameObject).onClick = OnBuyTimesClick;
        UIEventListener.Get(m_LabelNextAward.gameObject).onClick = OnNextAwardClick;
        UIEventListener.Get(m_ButtonRank.gameObject).onClick = OnRankClick;
        UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShopClick;
		UIEventListener.Get(m_ButtonPoint.gameObject).onClick = OnPointClick;
        // Both reward slots share one handler. It reads the item id from the slot's GameObject
        // name, which UpdataChallengeList sets to the reward item id.
        UIEventListener.Get(m_SpriteQuality0.gameObject).onPress = OnItemPress;
        UIEventListener.Get(m_SpriteQuality1.gameObject).onPress = OnItemPress;
        UIEventListener.Get(m_ShengWangIcon).onPress = OnShengWangIconPress;
		UIEventListener.Get(m_DefendTeamContainer).onClick = OnChangeTeamClick;
    }

    //点击战前情报模型
    void OnModelClick(GameObject obj)
    {
        // Attempts left are a base of 5 plus purchased attempts minus attempts used. For example,
        // buytimes 2 and times 6 give 1, so the challenge goes ahead. With buytimes 0 and times 5
        // the result is 0 and the tip is shown instead.
        int remainTimes = 5 + ArenaMgr.Instance.m_ArenaState.buytimes - ArenaMgr.Instance.m_ArenaState.times;
        if (remainTimes < 1)
        {
            Tips.SetTipsText("挑战次数不足，请购买次数", "OnButtonPKClick");
            return;
        }
        if (notwarlefttime != 0)
        {
            Tips.SetTipsText("挑战时间未到", "OnButtonPKClick");
            return;
        }
        ArenaEnemyInfoItem item = obj.GetComponent<ArenaEnemyInfoItem>();
        var tTips = MainPanelMgr.Instance.ShowDialog("ArenaConfirmTips") as ArenaConfirmTips;
        // The clicked overlay's name "aN" gives index N into the challenge list. The OK button is
        // renamed "bN" so that OnConfirm can recover the same index. For example, clicking "a2"
        // makes the button "b2", and confirming calls OnButtonPKClick(2).
        MsgData_stSkyLadderActor data = ArenaMgr.Instance.m_ChallengeListData.szActor[int.Parse(obj.name.Substring(1))];
        tTips.InitData(data.actorid, OnConfirm, OnCancelViewClick);
        tTips.m_ButtonOK.name = "b" + obj.name.Substring(1);
    }
    void OnCancelViewClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("ArenaConfirmTips");
    }
    void OnConfirm(GameObject obj)
    {
        // obj is the OK button renamed in OnModelClick, so stripping its first character gives the
        // opponent index.
        int index = int.Parse(obj.name.Substring(1));
        OnButtonPKClick(index);
    }

    //点击挑战按钮
    public void OnButtonPKClick(int index)
    {
        // This flag is cleared again at the end of UpdataChallengeList, when a new list arrives.
        ArenaMgr.Instance.m_bChallenging = true;
        MsgData_stSkyLadderActor data = ArenaMgr.Instance.m_ChallengeListData.szActor[index];
        CsvTable file = CsvMgr.Instance.loadFile("robot");
        // An actor id no larger than the robot table's row count means a robot, and anything above
        // it means a real player. With 100 robot rows, id 100 is a robot and id 101 is a player.
        // This same test appears in UpdataChallengeList and Update3DRole.
        if (data.actorid < file.mList.Count + 1)
        {
            ArenaMgr.Instance.m_RobotPlayerDesc = Configs.CsvLoader.GetRecordrobot(data.actorid);
            ArenaMgr.Instance.m_bChallengPlayer = false;
            // Robots are challenged at once, and their config record is stored for the battle.
            NetLogicGame.Instance.sendSkyLadderChallengeActor(data.actorid, data.index, data.name);
        }
        else
        {
            ArenaMgr.Instance.m_bChallengPlayer = true;
            // For a player opponent, only the view data is requested here. The challenge request
            // itself is not sent in this method.
            NetLogicGame.Instance.sendReqActorViewData((uint)data.actorid, eActorViewActorDataReqType.OnClickLook);
        }

        // Both ranks are stored before any response arrives, so the result handling can compare
        // them.
        ArenaMgr.Instance.m_PlayerRank = MainRole.Instance.skyladderCurrentRank;
        ArenaMgr.Instance.m_ChallengerRank = data.index;
    }
    //下一阶段奖励
    void OnNextAwardClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("ArenaRankAwardPanel", true);
    }
    //查看排行榜
    void OnRankClick(GameObject obj)
    {
        RankListPanel tPanel = MainPanelMgr.Instance.GetPanel("RankListPanel") as RankListPanel;
        tPanel.SetDefaultPanel(RankType.mPvPRank);
        tPanel.Show();
    }

    //竞技场商店
    void OnShopClick(GameObject obj)
    {
        // The store type is a static field on CommonMallUI, so it must be set before ShowPanel for
        // the mall to open on the arena store.
        CommonMallUI.m_StoreType = (int)MallSource.mPvPStore;
        MainPanelMgr.Instance.ShowPanel("CommonMallUI", true, null);
    }

	//竞技场积分
	void OnPointClick(GameObject obj)
	{
		MainPanelMgr.Instance.ShowDialog("ArenaPointAwardPanel");
	}

    //道具浮动框
    void OnItemPress(GameObject obj, bool state)
    {
        // The pressed object's name must be a numeric item id, otherwise int.Parse throws. The
        // reward slots are renamed in UpdataChallengeList.
        int id = int.Parse(obj.name);
        if (state)
        {
            ItemTips tTips = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            Vector3 vector = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
            // The tip is anchored at the object's own position, not at the raised vector computed
            // above.
            tTips.SetDetail(obj.transform.position, id);
        }
        else
        {
            // Releasing the press hides the tip, so it is visible only while held.
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    //声望浮动框
    void OnShengWangIconPress(GameObject obj, bool state)
    {
        // The icon's node name is parsed as the item id to show, so the prefab node name must stay
        // numeric.
        int id = int.Parse(obj.name);
        if (state)
        {
            ItemTips tTips = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            Vector3 vector = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
            tTips.SetDetail(obj.transform.position, id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    void Update()
    {
        // The label's active state works as an edge detector. When the cooldown starts, the label
        // is shown and the state is requested once. When the cooldown reaches 0, the label is
        // hidden and the state is requested again.
        if (notwarlefttime != 0)
        {
            if (!m_LabelChallengeTime.gameObject.activeInHierarchy)
            {
                m_LabelChallengeTime.gameObject.SetActive(true);
                NetLogicGame.Instance.sendReqSkyLadderBattleState();
            }
            ratetime -= Time.deltaTime;
            // The counter goes down by one only once per accumulated second, so the text changes
            // at 1 Hz instead of every frame.
            if (ratetime < float.Epsilon)
            {
                ratetime = 1;
                notwarlefttime--;
                // The value is clamped so a fractional or already-zero countdown cannot go
                // negative. Once it hits 0, the else branch below takes over on the next frame.
                if (notwarlefttime < float.Epsilon)
                {
                    notwarlefttime = 0;
                }
                int iSeconds = (int)notwarlefttime;
                m_LabelChallengeTime.text = string.Empty;

                string strMin = string.Empty;
                string strHour = string.Empty;
                // The text is built as H:MM:SS, and the hour field is "00" under an hour. Tracing
                // 3725: one tick gives 3724, which shows "1:" and leaves 124 seconds. 124 / 60 = 2
                // gives "02:", and 124 % 60 = 4 gives "04", so the label reads "1:02:04".
                if (iSeconds >= 3600)
                {
                    int iHours = iSeconds / 3600;
                    strHour = iHours.ToString();
                    m_LabelChallengeTime.text = strHour + ":";
                }
                else
                {
                    m_LabelChallengeTime.text = "00:";
                }
                iSeconds = iSeconds % 3600;
                if (iSeconds >= 60)
                {
                    if (iSeconds / 60 < 10)
                    {
                        strMin = "0" + (iSeconds / 60).ToString();
                    }
                    else
                    {
                        int iMins = iSeconds / 60;
                        strMin = iMins.ToString();
                    }

                    m_LabelChallengeTime.text = m_LabelChallengeTime.text + strMin + ":";
                }
                else if (m_LabelChallengeTime.text != string.Empty)
                {
                    m_LabelChallengeTime.text = m_LabelChallengeTime.text + "00:";
                }
                string strSecond = string.Empty;
                if ((iSeconds % 60) < 10)
                {
                    strSecond = "0" + (iSeconds % 60).ToString();
                }
                else
                {
                    strSecond = (iSeconds % 60).ToString();
                }
                m_LabelChallengeTime.text = m_LabelChallengeTime.text + strSecond;

                if (!m_LabelChallengeTime.gameObject.activeInHierarchy)
                {
                    m_LabelChallengeTime.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (m_LabelChallengeTime.gameObject.activeInHierarchy)
            {
                m_LabelChallengeTime.gameObject.SetActive(false);
                NetLogicGame.Instance.sendReqSkyLadderBattleState();
            }
        }
    }

	/// <summary>
	/// The hint dot on the points button follows ArenaMgr.GetSkyLaddyPointHint. It is refreshed on
	/// enable and whenever a skyladder state event fires.
	/// </summary>
	public void UpdatePointHint()
	{
		m_spritePointHint.SetActive(ArenaMgr.Instance.GetSkyLaddyPointHint());
	}

	public void onGetState(GameEvent ge, EventParameter parameter)
	{
		UpdatePointHint();
	}

    /// <summary>
    /// The listeners added here are removed in OnDisable, so each activation subscribes exactly
    /// once.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAM_SET_CLOSE, OnTeamSetClose);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetState);

        m_Arena3DUI.gameObject.SetActive(true);
        // The state request is answered asynchronously. This method only renders local data,
        // namely the defence team, the rank and the hint.
        NetLogicGame.Instance.sendReqSkyLadderBattleState();
        UpdateDefendTeam();
        UpdateMainRoleProperty();
		m_ButtonCanPush = true;
		UpdatePointHint();
    }
    void OnDisable()
    {       
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SET_CLOSE, OnTeamSetClose);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetState);
        // The null check covers teardown order, in which the 3D scene object may already be
        // destroyed when the panel is disabled.
        if (m_Arena3DUI != null)
        {

            m_Arena3DUI.gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        if (m_Arena3DUI != null)
        {
            // The scene was instantiated without a parent, so it must be destroyed here or it
            // would outlive the panel.
            Destroy(m_Arena3DUI.gameObject);
        }      
    }

    //点击调整配置
    void OnChangeTeamClick(GameObject obj)
    {
        // The team type is a static field read by CommonTeamAjustUI, so it is set before the
        // dialog opens. Closing the dialog raises GE_MSG_TEAM_SET_CLOSE, which rebuilds the team
        // here.
        CommonTeamAjustUI.CurrentAdjustTeam =  TeamType.TEAM_ARENA_DEFENDER;
        MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI");
    }

    //调整完配置后的回调
    void OnTeamSetClose(GameEvent ge, EventParameter parameter)
    {
        UpdateDefendTeam();
    }

    /// <summary>
    /// The defence grid is rebuilt from scratch. Existing icons are destroyed, one ArenaTeamItem is
    /// added per team member that CardMgr can resolve, and their PowerCount values are summed into
    /// both power labels. Members with no card are skipped and add no power. An empty team shows
    /// power 0.
    /// </summary>
    void UpdateDefendTeam()
    {
        int iPower = 0;
        m_GridDefendTeam.DestroyAll();
        TeamData tData1 = MainRole.Instance.GetTeamByType(TeamType.TEAM_ARENA_DEFENDER);
        for (int i = 0; i < tData1.m_TeamList.Count; i++)
        {
            PlayerAttr cardInfo = CardMgr.Instance.getCard(tData1.m_TeamList[i].ID);
            if (cardInfo != null)
            {
                GameObject pIconFarme = NGUITools.AddChild(m_GridDefendTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem") as GameObject);
                ArenaTeamItem pArenaTeamItem = pIconFarme.GetComponent<ArenaTeamItem>();
                ItemCommonFunc.SetIconBySplitName(ref pArenaTeamItem.m_SpriteIcon, cardInfo.CreatureDisplayDesc.headIcon);
                pArenaTeamItem.m_SpriteQuality.spriteName = cardInfo.StarLevelView.ToString();
                // The awakening level label is visible only from star level 8 upward.
                pArenaTeamItem.m_JuexingLevel.gameObject.SetActive(cardInfo.StarLevel >= 8);
                pArenaTeamItem.m_JuexingLevel.text = cardInfo.WakeupLevel.ToString();
                pArenaTeamItem.m_LabelLevel.text = "Lv." + cardInfo.Level;
                pArenaTeamItem.m_StarProgress.CurValue = cardInfo.StarLevel;
                iPower += cardInfo.PowerCount;
            }
        }
        m_GridDefendTeam.Reposition();
        m_LabelPower.text = iPower.ToString();
        m_LabelDefendPower.text = "战力" + iPower;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateMainRoleProperty()
    {        
        // Any pending break-award value on the last challenge result is reset to 0 when the panel
        // refreshes.
        if (ArenaMgr.Instance.m_ChallengeResult != null && ArenaMgr.Instance.m_ChallengeResult.breakaward > 0)
        {
            ArenaMgr.Instance.m_ChallengeResult.breakaward = 0;
        }
        // The current top rank is copied into the last top rank. Later comparisons therefore
        // measure changes from this point on.
        MainRole.Instance.skyladderLastTopRank = MainRole.Instance.skyladderTopRank;
        m_LabelCurrentRank.text = MainRole.Instance.skyladderCurrentRank.ToString();
    }
    /// <summary>
    /// 更新挑战状态
    /// </summary>
    public void UpdateState()
    {
        // The same 5-plus-bought-minus-used formula as OnModelClick is used here, shown against a
        // fixed total of 5.
        int iChlengeTimes = 5 + ArenaMgr.Instance.m_ArenaState.buytimes - ArenaMgr.Instance.m_ArenaState.times;
        m_LabelLeftTimes.text = string.Format("{0}/{1}", iChlengeTimes, 5);
        notwarlefttime = ArenaMgr.Instance.m_ArenaState.cdleftsec;

        //显示更新按钮，购买次数，冷却重置按钮
        if (iChlengeTimes > 0)
        {
            if (notwarlefttime == 0)
            {
                m_ButtonChangeBatch.gameObject.SetActive(true);
                m_ButtonReset.gameObject.SetActive(false);
                m_ButtonBuyTime.gameObject.SetActive(false);
            }
            else
            {
                m_ButtonChangeBatch.gameObject.SetActive(false);
                m_ButtonReset.gameObject.SetActive(true);
                m_ButtonBuyTime.gameObject.SetActive(false);
            }
        }
        else
        {
            m_ButtonChangeBatch.gameObject.SetActive(false);
            m_ButtonReset.gameObject.SetActive(false);
            m_ButtonBuyTime.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 清除刷新列表
    /// </summary>
    public void ClearChallengeList()
    {
        m_GridEnemy.DestroyAll();
    }

    /// <summary>
    /// 更新刷新列表
    /// </summary>
    public void UpdataChallengeList()
    {
        // One row is created per opponent and named by its list index. Its PK callback is
        // OnButtonPKClick, so the row passes that index back.
        m_GridEnemy.DestroyAll();
        for (int i = 0; i < ArenaMgr.Instance.m_ChallengeListData.count; i++)
        {
            MsgData_stSkyLadderActor actor = ArenaMgr.Instance.m_ChallengeListData.szActor[i];
            GameObject mItem = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/EnemyItem") as GameObject);
            mItem.name = i.ToString();
            EnemyItem item = mItem.GetComponent<EnemyItem>();
            item.PKCallback = OnButtonPKClick;
            if (actor.sex == 0)
            {
                item.m_SpriteIcon.spriteName = "ZY_tx2";
            }
            else
            {
                item.m_SpriteIcon.spriteName = "ZY_tx1";
            }
            item.m_LabelLevel.text = actor.level.ToString();
            item.m_LabelRank.text = actor.index.ToString();
            item.m_LabelName.text = actor.name;
            item.m_LabelPower.text = actor.power.ToString();
            item.m_ButtonLabel.text = "挑战";
            item.m_ButtonTag.gameObject.SetActive(false);
            //创建机器人的等级和战力显示
            CsvTable file = CsvMgr.Instance.loadFile("robot");
            // Robot rows show level and power from the robot table instead of the values sent by
            // the server.
            if (actor.actorid < file.mList.Count + 1)
            {
                robot recordrobot = CsvLoader.GetRecordrobot(actor.actorid);
                item.m_LabelLevel.text = recordrobot.robotLevel.ToString();
                item.m_LabelPower.text = recordrobot.score.ToString();
            }
        }
        m_GridEnemy.Reposition();
        m_CurrentAwardId = ArenaMgr.Instance.GetAwardId(MainRole.Instance.skyladderCurrentRank);
        // The reward icons are filled only when the rank maps to an award. With id 0, the previous
        // icons and counts stay as they were.
        if (m_CurrentAwardId != 0)
        {
            ArenaAward record = CsvLoader.GetRecordArenaAward(m_CurrentAwardId);

            ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(record.dayitemid1);
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon0, itemdesc.itemIcon);
            m_SpriteQuality0.spriteName = itemdesc.itemQuality.ToString();
            // Counts of 100000 or more are shown in units of ten thousand with the 万 suffix, using
            // integer division. 250000 shows as "25万" and 99999 shows in full.
            if (record.dayitemcount1 < 100000)
            {
                m_LabelItemNum0.text = record.dayitemcount1.ToString();
            }
            else
            {
                m_LabelItemNum0.text = record.dayitemcount1 / 10000 + "万";
            }
            // The slot is renamed to the reward item id so that OnItemPress can parse the id from
            // the name.
            m_SpriteQuality0.gameObject.name = record.dayitemid1.ToString();

            itemdesc = CsvLoader.GetRecordItemDesc(record.dayitemid2);
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon1, itemdesc.itemIcon);
            m_SpriteQuality1.spriteName = itemdesc.itemQuality.ToString();
            if (record.dayitemcount2 < 100000)
            {
                m_LabelItemNum1.text = record.dayitemcount2.ToString();
            }
            else
            {
                m_LabelItemNum1.text = record.dayitemcount2 / 10000 + "万";
            }
            m_SpriteQuality1.gameObject.name = record.dayitemid2.ToString();
        }

        ArenaMgr.Instance.m_bChallenging = false;
        // View data is requested for every player opponent in the list, not only the first four.
        // Update3DRole waits for these responses before building player models.
        for (int i = 0; i < ArenaMgr.Instance.m_ChallengeListData.count; i++)
        {
            MsgData_stSkyLadderActor actor = ArenaMgr.Instance.m_ChallengeListData.szActor[i];
            CsvTable file = CsvMgr.Instance.loadFile("robot");
            if (actor.actorid > file.mList.Count)
            {
                NetLogicGame.Instance.sendReqActorViewData((uint)actor.actorid, eActorViewActorDataReqType.OnClickLook);
            }
        }

        // Models are built in a coroutine because player opponents need view data that arrives
        // over the network.
        StartCoroutine(Update3DRole());
    }

    /// <summary>
    /// 更新前4个挑战对手3D形象
    /// </summary>
    IEnumerator Update3DRole()
    {
        // All four overlays are cleared first, so slots without an opponent end up blank.
        for (int i = 0; i < m_InfoArray.Length; i++)
        {
            m_InfoArray[i].m_LabelName.text = string.Empty;
            m_InfoArray[i].m_LabelPower.text = string.Empty;
            m_InfoArray[i].m_LabelRank.text = string.Empty;
        }

        for (int i = 0; i < m_Arena3DUI.ModelParents.Length; i++)
        {
            if (m_Arena3DUI.ModelParents[i] == null)
            {
                continue;
            }
            // The child count is read once and Destroy takes effect at the end of the frame, so
            // every old model is removed even though the loop indexes live children.
            for (int j = 0, count = m_Arena3DUI.ModelParents[i].transform.childCount; j < count; j++)
            {
                Destroy(m_Arena3DUI.ModelParents[i].transform.GetChild(j).gameObject);
            }
        }

        CsvTable file = CsvMgr.Instance.loadFile("robot");
        for (int i = 0; i < ArenaMgr.Instance.m_ChallengeListData.count; i++)
        {
            // Only the first four opponents get a model. The coroutine stops before index 4, which
            // would be outside m_InfoArray.
            if (i > 3)
            {
                yield break;
            }
            MsgData_stSkyLadderActor actor = ArenaMgr.Instance.m_ChallengeListData.szActor[i];
            m_InfoArray[i].m_LabelName.text = actor.name;
            m_InfoArray[i].m_LabelPower.text = "战力: " + actor.power;
            m_InfoArray[i].m_LabelRank.text = "排名: " + actor.index;

            if (actor.actorid > file.mList.Count)
            {
                // The coroutine polls every 0.1 s until this player's view data has been stored,
                // and gives up if the panel's GameObject is deactivated. Opponents are handled in
                // order, so a slow response also delays the models after it.
                while (!ArenaMgr.Instance.ViewDict.ContainsKey((uint)actor.actorid))//存入玩家数据
                {
                    if (!this.gameObject.activeSelf)
                    {
                        yield break;
                    }
                    yield return new WaitForSeconds(0.1f);
                }

                MsgData_sActorViewActorData viewData = FriendMgr.Instance.ViewDict[(uint)actor.actorid];
                List<int> ids = new List<int>();
                // Card ids are taken from the non-zero positions of this team entry. If all three
                // are empty, the fallback below uses pets whose first team-position byte is
                // non-zero.
                if (viewData.teams[14].pos1 > 0)
                {
                    ids.Add(viewData.teams[14].pos1);
                }
                if (viewData.teams[14].pos2 > 0)
                {
                    ids.Add(viewData.teams[14].pos2);
                }
                if (viewData.teams[14].pos3 > 0)
                {
                    ids.Add(viewData.teams[14].pos3);
                }
                if (ids.Count < 1)
                {
                    for (int j = 0; j < viewData.pets.Count; j++)
                    {
                        byte[] teampos = NetLogicGame.Instance.getTeamPos(viewData.pets[j].teamlist);
                        if (teampos[0] > 0)
                        {
                            ids.Add(viewData.pets[j].petid);
                        }
                    }
                }

                // Only one model is shown per opponent. It comes from the first id whose card
                // record and "_JQ" prefab both load, and ids that fail either check are skipped.
                for (int j = 0; j < ids.Count; j++)
                {
                    Configs.Card cardRecord = Configs.CsvLoader.GetRecordCard(ids[j]);
                    if (cardRecord == null)
                    {
                        continue;
                    }
                    Configs.CreatureDisplayDesc creatureDisplay = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardRecord.creatureID);
                    string mModelPath = creatureDisplay.modelPath + "_JQ";
                    GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath) as GameObject;
                    if (rolePrefab == null)
                    {
                        continue;
                    }
                    GameObject roleModel = (GameObject)Instantiate(rolePrefab);
                    roleModel.transform.parent = m_Arena3DUI.ModelParents[i].transform;
                    roleModel.transform.localPosition = Vector3.zero;
                    roleModel.transform.localScale = new Vector3(1, 1, 1);
                    roleModel.GetComponent<Animation>().PlayQueued("standby");
                    break;
                }
            }
            else
            {
                robot robotDesc = Configs.CsvLoader.GetRecordrobot(actor.actorid);
                // A robot always uses its first configured card. Unlike the player path, a missing
                // card or display record is not checked here.
                Configs.Card cardRecord = Configs.CsvLoader.GetRecordCard(robotDesc.cardId[0]);
                Configs.CreatureDisplayDesc creatureDisplay = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardRecord.creatureID);
                string mModelPath = creatureDisplay.modelPath + "_JQ";
                GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath) as GameObject;
                if (rolePrefab == null)
                {
                    continue;
                }
                GameObject roleModel = (GameObject)Instantiate(rolePrefab);
                roleModel.transform.parent = m_Arena3DUI.ModelParents[i].transform;
                roleModel.transform.localPosition = Vector3.zero;
                roleModel.transform.localScale = new Vector3(1, 1, 1);
                roleModel.GetComponent<Animation>().PlayQueued("standby");
            }
        }
    }

    /// <summary>
    /// 点击刷新挑战列表
    /// </summary>
    public void OnChangeBatchClick(GameObject obj)
    {
		// Repeated refreshes within two seconds are rejected with a tip. The delay runs from the
		// accepted click, not from the server reply.
		if (!m_ButtonCanPush)
		{
			Tips.SetTipsText("你操作太快了", "OnChangeBatchClick");
			return;
		}
		m_ButtonCanPush = false;
		// The method name string must match ResetButtonState exactly, because Invoke looks the
		// method up by name.
		Invoke("ResetButtonState", 2.0f);
        NetLogicGame.Instance.sendReqSkyLadderChallengeList();
    }

	void ResetButtonState()
	{
		m_ButtonCanPush = true;
	}

    /// <summary>
    /// 点击调整阵型
    /// </summary>
    public void OnAjustClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowPanel("PanelCardTeam", false, null);
    }
    /// <summary>
    /// 点击查看战报
    /// </summary>
    public void OnRecordClick()
    {
        // This handler is not wired in Start and only shows a localized "not open" tip.
        Tips.SetTipsText(Localization.Get("COM_NotOpenVersion"), "OnRecordClick");
    }

    /// <summary>
    /// 点击重置挑战冷却时间
    /// </summary>
    public void OnResetClick(GameObject obj)
    {
        // The cost comes from GlobalConfigure record 1. The confirm callback reads the same record
        // again, so the amount shown and the amount charged come from one source.
        Configs.GlobalConfigure tConfig = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        ConfirmTips.SetTips(string.Format("是否消耗{0}元宝重置挑战时间?", tConfig.skyladderCDEraseYuanbao), OnFonfirmReset);
    }
    public void OnFonfirmReset(GameObject obj)
    {
        Configs.GlobalConfigure tConfig = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        ConfirmTips.CloseTips();
        // If the player cannot pay, the recharge prompt opens and no request is sent. Otherwise
        // the spend is logged with the balance expected afterwards, before the server confirms it.
        if(MainRole.Instance.yuanbao < tConfig.skyladderCDEraseYuanbao)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }
        DataAnalyser.instance.Coin_Use("竞技场充值",DataEvent.DE_YUANBAO,tConfig.skyladderCDEraseYuanbao, MainRole.Instance.yuanbao - tConfig.skyladderCDEraseYuanbao);
        NetLogicGame.Instance.sendReqSkyLadderCDErase();        
    }

    /// <summary>
    /// 点击购买挑战次数
    /// </summary>
    public void OnBuyTimesClick(GameObject obj)
    {
        // The purchase cap depends on the player's VIP level. Once buytimes reaches it, the tip
        // suggests raising VIP and no dialog opens.
        int maxBuyTimes = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel).param1_5;
        if (ArenaMgr.Instance.m_ArenaState.buytimes >= maxBuyTimes)
        {
            Tips.SetTipsText("次数达到上限，提升VIP等级可以增加购买次数","OnBuyTimesClick");
            return;
        }
        Configs.GlobalConfigure tConfig = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        ConfirmTips.SetTips(string.Format("是否消耗{0}元宝购买挑战次数?", tConfig.skyladderBuyTimesYuanbao), OnFonfirmBuyTimes);
    }
    public void OnFonfirmBuyTimes(GameObject obj)
    {
        Configs.GlobalConfigure tConfig = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        ConfirmTips.CloseTips();
        // The same affordability check and pre-logging as the cooldown reset is used here, but
        // with the buy-attempts price.
        if (MainRole.Instance.yuanbao < tConfig.skyladderBuyTimesYuanbao)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }
        DataAnalyser.instance.Coin_Use("竞技场购买次数",DataEvent.DE_YUANBAO,tConfig.skyladderBuyTimesYuanbao, MainRole.Instance.yuanbao - tConfig.skyladderBuyTimesYuanbao);
        NetLogicGame.Instance.sendReqSkyLadderBuyTimes();
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    public void OnReturnClick(GameObject obj)
    {
        // Returning opens PKPanel through ShowPanel. This panel's own visibility is left to
        // MainPanelMgr.
        MainPanelMgr.Instance.ShowPanel("PKPanel", true, null);
    }

}
