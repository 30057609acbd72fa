/*
 * Builds a list of challenge activities from the "zhengzhantianxia" table and keeps it current
 * from server data. Unity calls Awake before OnEnable, so the items exist before OnEnable
 * registers its event listeners and requests data behind a wait dialog. When the data event
 * arrives, onGetData sorts and repaints the items. Clicking an item stores its id in
 * m_WantShowHuoDongId and the sweep flag in m_sweep, then opens either a difficulty dialog or a
 * reward preview whose callbacks read that state. A stage click sends a challenge or sweep
 * request, and the enter-scene and sweep events finish the round trip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

/// <summary>
/// Panel that owns the activity grid, its dialogs and the challenge and sweep round trips; the
/// event handlers it registers live only while the object is enabled.
/// </summary>
public class ZhenZhan : PanelBase
{
	// 滚动按钮
	public UIButton m_ButtonLeft;
	public UIButton m_ButtonRight;
	public UICenterOnChild m_CenterOnChild;
	
	private CommonTopBar m_CommonTopBar = null;
	
	public UILabel m_LabelSubName;
	public UILabel m_LabelLeftTimes;
	public UIGrid m_GridHuoDongList;
	public UIGrid m_GridCopySpaceList;
	public UIGrid m_GridAwardList;

	public GameObject m_SubHuoDong;
	public GameObject m_ClosePanel;

	public UILabel m_LabelClosePanelName;
	public UILabel m_labelClosePanelSuggest;
	public UIScrollView m_ScrollViewSpace;

	/// <summary>
	/// One entry per table row, created in Awake; onGetData reorders this list, and the grid's
	/// child order follows it.
	/// </summary>
	private List<ZhengZhanHuoDongItem> m_HuoDongItemScriptList = new List<ZhengZhanHuoDongItem>();

	/// <summary>
	/// Set by the two click handlers and read later by the dialog callbacks and the challenge
	/// requests, so it always refers to the last activity clicked.
	/// </summary>
	private int m_WantShowHuoDongId = 0;

	private string[] m_DiffString = { "None", "简单", "中等", "困难","噩梦", "炼狱"};

	/// <summary>
	/// Indexed by the same weekday index as the week config column, which follows System.DayOfWeek
	/// with Sunday at 0.
	/// </summary>
	private string[] m_NumberArray = { "日", "一", "二", "三", "四", "五", "六" };
	//scroll event
	public void OnScrollGoToNextPage(int index) 
	{
	}
	
	public void OnScrollGoToPrePage(int index)
	{
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	public override void Show(bool enable)	
	{
		base.Show(enable);
	}

	// 判断当前对应的活动子项的状态
	// 0可进入
	// 1.不是今天的活动
	// 2.等级不足
	// 3.周期内次数已用完
	int IsOpen(Configs.Activity HuoDongDesc)
	{
		// Each check overwrites status, so the last one that matches wins: a wrong day plus a low
		// level gives 2. For ids 6, 7, 9 and 16, status is reset to 0 when the level is met and
		// the total count is below the cap, even on a day the week column marks closed. A used
		// count at the cap then gives 3. Example: cap 3, used 3 gives 3 whatever came before.
		int status = 0;
		// The week array must hold at least seven entries, one per DayOfWeek value, and a value of
		// 1 marks an open day.
		if (HuoDongDesc.week[(int)RENNOTIA.MainRole.Instance.GetServerCurTime().DayOfWeek] != 1)
		{
			status = 1;
		}
		if(HuoDongDesc.level > RENNOTIA.MainRole.Instance.level)
		{
			status = 2;
		}

		// Server counters cached by ZhengZhanMgr; they reflect the last data response, not the
		// current frame.
		MsgData_sZhengzhantianxiaData data = ZhengZhanMgr.Instance.m_ZhengZhanData;
		GlobalConfigure globalconfig = CsvLoader.GetRecordGlobalConfigure(1);
		if (HuoDongDesc.id == 6)
		{
			if (RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
			    && data.gongchenglueditimes_total< globalconfig.GongChengTimes)
			{
				status = 0;
			}

			if (data.gongchenglueditimes >= globalconfig.GongChengTimes)
			{
				status = 3;
			}
		}
		else if (HuoDongDesc.id == 7)//剿匪
		{
			if (RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
			    && data.taofaqunxiongtimes_total< globalconfig.TaoFaTimes)
			{
				status = 0;
			}
			
			if (data.taofaqunxiongtimes >= globalconfig.TaoFaTimes)
			{
				status = 3;
			}
		}
		else if (HuoDongDesc.id == 9)//远征
		{
			if (RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
			    && data.yuanzhengliaodongtimes_total < globalconfig.YuanZhengTimes)
			{
				status = 0;
			}
			
			if (data.yuanzhengliaodongtimes >= globalconfig.YuanZhengTimes)
			{
				status = 3;
			}
		}
		else if (HuoDongDesc.id == 16) //机关
		{
			if (RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
			    && data.jiguanmizhentimes_total < globalconfig.JiGuanTimes)
			{
				status = 0;
			}
			
			if (data.jiguanmizhentimes >= globalconfig.JiGuanTimes)
			{
				status = 3;
			}
		}

		return status;
	}
	
	void Awake()
	{
		// Removes the placeholder children left in the grid so that only the table-driven items
		// remain.
		Transform[] children = m_GridHuoDongList.GetChildList().ToArray();
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				GameObject.Destroy(children[i].gameObject);
			}
		}

		// 加载所有的活动
		CsvTable table = CsvMgr.Instance.loadFile("zhengzhantianxia");	
		m_HuoDongItemScriptList.Clear();
		// Each row's id must have a matching Activity record, because icon, description and award
		// text are read from it without a null check.
		for (int huoDongIndex = 0; huoDongIndex < table.Count; ++huoDongIndex)
		{
			GameObject huoDongItem = NGUITools.AddChild(m_GridHuoDongList.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ZhenZhan/ZhengZhanHuoDongItem", typeof(GameObject), 0, string.Empty) as GameObject);
			Configs.zhengzhantianxia table_row = table.mList[huoDongIndex] as Configs.zhengzhantianxia;
			ZhengZhanHuoDongItem itemScript = huoDongItem.GetComponent<ZhengZhanHuoDongItem>();
		
			Configs.Activity HuoDongDesc = Configs.CsvLoader.GetRecordActivity(table_row.id);
			itemScript.m_SpriteIcon.spriteName = HuoDongDesc.icon;
			itemScript.m_LabelDesc.text = HuoDongDesc.desc;
			itemScript.m_LabelAward.text = HuoDongDesc.award;
			itemScript.m_HuoDongId = table_row.id;
			itemScript.m_ZhenZhan = this;

			m_HuoDongItemScriptList.Add(itemScript);
		}
		// repositionNow defers the layout to the grid's next update rather than doing it
		// immediately.
		m_GridHuoDongList.repositionNow = true;
	}

	void OnEnable()
	{
		// These four listeners are paired one for one with the removals in OnDisable, so each
		// enable gets exactly one subscription.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_CHALLENGE_RESULT, onRequest);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWEEP_RESULT, OnSweepResult);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, onGetData);
		
		// The wait dialog and a 10-second timeout are set up before the request, and onGetData
		// cancels the timeout once data arrives.
		UIConnectStart();
		NetLogicGame.Instance.sendReqZhengzhantianxiaData();

		// Both sub-windows start hidden on every enable.
		m_SubHuoDong.SetActive(false);
		m_ClosePanel.SetActive(false);
		
		// The top bar is shown 0.1 s later through Invoke, so m_CommonTopBar stays null until
		// then.
		Invoke("DelayShowTopBar",0.1f);
	}

	void UIConnectStart()
	{
		MainPanelMgr.Instance.ShowDialog("WaitDialogEx",true);
		// If no data event arrives within 10 s, UIConnectTimeOut runs.
		Invoke("UIConnectTimeOut",10);
	}
	
	/// <summary>
	/// Timeout path: hide the wait dialog, show a failure tip, and leave the panel one second
	/// later.
	/// </summary>
	void UIConnectTimeOut()
	{
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
		Tips.SetTipsText("获取数据失败", "UIConnectTimeOut");
		Invoke("FailedExit", 1f);
	}
	
	void UIConnectSuccess()
	{
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
		CancelInvoke("UIConnectTimeOut");
	}
	
	void FailedExit()
	{
		// Falls back to the "HuoDong" panel when there is no previous panel to return to.
		if (!MainPanelMgr.Instance.ReturnPrePanel())
			PanelMgr.ShowPanel("HuoDong");
	}
	
	public override void Hide(bool disable)
	{
		base.Hide(disable);
	}

	private void DelayShowTopBar()
	{
		m_CommonTopBar = (MainPanelMgr.Instance.ShowDialog("CommonTopBar", true)) as CommonTopBar;
	}
	
	/// <summary>
	/// Plays the top bar's leave animation first and switches panels only after
	/// PanelMainUI.ANIM_TIME, so the animation can finish.
	/// </summary>
	public override void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}
	
	private void DelayReturn()
	{
		if (!MainPanelMgr.Instance.ReturnPrePanel())
			PanelMgr.ShowPanel("HuoDong");
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_CHALLENGE_RESULT, onRequest);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SWEEP_RESULT, OnSweepResult);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, onGetData);
		// Called on every disable so that a connection state started by a request does not outlive
		// the panel.
		ConnectSuccess();
	}

	public void OnSubWindowShowFinish(GameObject obj)
	{
		// Fills the difficulty dialog with one CopySpaceItem per non-zero map id of the chosen
		// activity. Each stage shows its first reward item, the recommended power, and a label for
		// either challenge or one-click completion. Stages above the player's level are locked and
		// shown greyed.
		DifficultySelectUI winScript = obj.GetComponent<DifficultySelectUI>();

		Configs.Activity HuoDongDesc = Configs.CsvLoader.GetRecordActivity(m_WantShowHuoDongId);
		Configs.zhengzhantianxia zhengzhanDesc = Configs.CsvLoader.GetRecordzhengzhantianxia(HuoDongDesc.id);

		for (int spaceIndex = 0; spaceIndex < zhengzhanDesc.mapid.Length; ++spaceIndex)
		{
			// Zero entries in mapid are gaps in the config and get no stage.
			if (zhengzhanDesc.mapid[spaceIndex] == 0)
			{
				continue;
			}
			
			PassData data = FbPassMgr.Instance.GetPassData(zhengzhanDesc.mapid[spaceIndex]);
			Configs.MapDesc mapDescConfig = Configs.CsvLoader.GetRecordMapDesc(zhengzhanDesc.mapid[spaceIndex]);
			Configs.MapDescNum mapDescNumConfig = Configs.CsvLoader.GetRecordMapDescNum(zhengzhanDesc.mapid[spaceIndex]);
			
			// Only the first reward slot is shown; a zero item id falls back to item 1 so that the
			// icon lookup still finds a record.
			int awardItemId = mapDescNumConfig.item[0];
			if (awardItemId == 0)
			{
				awardItemId = 1;
			}
			Configs.ItemDesc itemConfig = Configs.CsvLoader.GetRecordItemDesc(awardItemId);
			
			int awardItemCount = mapDescNumConfig.itemcount[0];
			
			GameObject space = NGUITools.AddChild(winScript.m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/DifficultySelect/CopySpaceItem", typeof(GameObject), 0, string.Empty) as GameObject);
			CopySpaceItem spaceItemScriptItem = space.GetComponent<CopySpaceItem>();
			spaceItemScriptItem.m_SpriteQuality.name = awardItemId.ToString();
			spaceItemScriptItem.m_LabelDiff.text = mapDescConfig.name;
			
			ItemCommonFunc.SetIconBySplitName(ref spaceItemScriptItem.m_SpriteItemIcon, itemConfig.itemIcon);
			ItemCommonFunc.setQuartyByItemDesc(ref spaceItemScriptItem.m_SpriteQuality, itemConfig,string.Empty);
			// A zero or negative count leaves the number label empty.
			if (awardItemCount > 0)
			{
				spaceItemScriptItem.m_LabelNumber.text = awardItemCount.ToString();
			}
			else
			{
				spaceItemScriptItem.m_LabelNumber.text = string.Empty;
			}
			spaceItemScriptItem.m_LabelPower.text = mapDescNumConfig.recommendationScore.ToString();

			// 显示文字
			if (m_sweep && data != null && data.totalTimes >= 1)
			{
				spaceItemScriptItem.m_LabelName.text = "一键完成";
			}
			else
			{
				spaceItemScriptItem.m_LabelName.text = "挑战";
			}

			// 等级不够
			if (mapDescConfig.mapLevel > RENNOTIA.MainRole.Instance.level)
			{
				spaceItemScriptItem.m_LabelPower.gameObject.SetActive(false);
				spaceItemScriptItem.m_LabelLevel.gameObject.SetActive(true);
				spaceItemScriptItem.m_LabelLevel.text = string.Format("{0}级开启", mapDescConfig.mapLevel);
				// A locked stage is tinted to half brightness at 0.7 alpha and shows its unlock
				// level instead of the power.
				spaceItemScriptItem.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.7f);
			}
			else
			{
				spaceItemScriptItem.m_LabelPower.gameObject.SetActive(true);
				spaceItemScriptItem.m_LabelLevel.gameObject.SetActive(false);
				spaceItemScriptItem.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}
			
			// These ids let OnCopySpaceItemClick find the map and the activity when this stage is
			// clicked.
			spaceItemScriptItem.m_ZhenZhan = this;
			spaceItemScriptItem.m_SpaceId = mapDescConfig.iD;
			spaceItemScriptItem.m_HuoDongId = m_WantShowHuoDongId;
		}
		winScript.m_Grid.repositionNow = true;
	}

	/// <summary>
	/// False after a normal item click and true after a sweep-button click; the stage list and the
	/// stage click both branch on it.
	/// </summary>
	private bool m_sweep = false;
	public void OnHuoDongItemClick(GameObject obj)
	{
		m_sweep = false;
		m_WantShowHuoDongId = obj.GetComponent<ZhengZhanHuoDongItem>().m_HuoDongId;
		Configs.Activity HuoDongDesc = Configs.CsvLoader.GetRecordActivity(m_WantShowHuoDongId);

		ZhengZhanHuoDongItem zhezhanitem = obj.GetComponent<ZhengZhanHuoDongItem>();
		// onGetData shows m_LabelTimes only for activities that can be played. With it visible,
		// the stage list opens; otherwise only a reward preview opens.
		if (zhezhanitem.m_LabelTimes.gameObject.activeSelf)
		{
			DifficultySelectUI winScript = (MainPanelMgr.Instance.ShowDialog("DifficultySelectUI", true)) as DifficultySelectUI;
			winScript.RegisterShowFinishCallback(this.OnSubWindowShowFinish);
		}
		else
		{
			AwardShowUI winScript = (MainPanelMgr.Instance.ShowDialog("AwardShowUI", true)) as AwardShowUI;
			winScript.m_LabelName.text = HuoDongDesc.name;
			winScript.RegisterShowFinishCallback(this.OnAwardWindowShowFinish);
		}
	}

	public void OnHuoDongSweepItemClick(GameObject obj)
	{
		// The VIP check runs before any state changes, so a rejected sweep click leaves m_sweep
		// and the chosen id as they were.
		if (MainRole.Instance.viplevel < CsvMgr.GetGlobalConfig().ZhanzhanSweepLevel)
		{
			Tips.SetTipsText(string.Format("VIP{0}开启",CsvMgr.GetGlobalConfig().ZhanzhanSweepLevel), "OnHuoDongSweepItemClick");
			return;
		}

		m_sweep = true;
		// The sweep button is a child of the activity item, so the item script is read from its
		// parent.
		m_WantShowHuoDongId = obj.transform.parent.GetComponent<ZhengZhanHuoDongItem>().m_HuoDongId;
		Configs.Activity HuoDongDesc = Configs.CsvLoader.GetRecordActivity(m_WantShowHuoDongId);

		ZhengZhanHuoDongItem zhezhanitem = obj.transform.parent.GetComponent<ZhengZhanHuoDongItem>();
		if (zhezhanitem.m_LabelTimes.gameObject.activeSelf)
		{
			DifficultySelectUI winScript = (MainPanelMgr.Instance.ShowDialog("DifficultySelectUI", true)) as DifficultySelectUI;
			winScript.RegisterShowFinishCallback(this.OnSubWindowShowFinish);
		}
		else
		{
			AwardShowUI winScript = (MainPanelMgr.Instance.ShowDialog("AwardShowUI", true)) as AwardShowUI;
			winScript.m_LabelName.text = HuoDongDesc.name;
			winScript.RegisterShowFinishCallback(this.OnAwardWindowShowFinish);
		}
	}

	/// <summary>
	/// Fills the reward preview with one circular item per non-zero awarditem entry, hiding the hit
	/// marker and the count and colouring the name by the item's category and quality.
	/// </summary>
	public void OnAwardWindowShowFinish(GameObject obj)
	{
		AwardShowUI winScript = obj.GetComponent<AwardShowUI>();

		Configs.zhengzhantianxia zhengzhanDesc = Configs.CsvLoader.GetRecordzhengzhantianxia(m_WantShowHuoDongId);
		for (int awardIndex = 0; awardIndex < zhengzhanDesc.awarditem.Length; ++awardIndex)
		{
			if (zhengzhanDesc.awarditem[awardIndex] == 0)
			{
				continue;
			}
			Configs.ItemDesc itemConfig = Configs.CsvLoader.GetRecordItemDesc(zhengzhanDesc.awarditem[awardIndex]);
			GameObject item = NGUITools.AddChild(winScript.m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CircularCommonItem", typeof(GameObject), 0, string.Empty) as GameObject);
			CommonItem itemScript = item.GetComponent<CommonItem>();
			ItemCommonFunc.SetIconBySplitName(ref itemScript.m_SpriteIcon, itemConfig.itemIcon);
			// Quality is taken from an item built from the config id, not from anything the player
			// owns.
			ItemCommonFunc.setQuartyByItemDataInfo(ref itemScript.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(zhengzhanDesc.awarditem[awardIndex]),string.Empty);
			itemScript.m_Id = zhengzhanDesc.awarditem[awardIndex];
			itemScript.m_SpriteHit.gameObject.SetActive(false);
			itemScript.m_LabelNumber.gameObject.SetActive(false);
			itemScript.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemConfig.category, itemConfig.itemQuality) + itemConfig.itemName;
		}
		winScript.m_Grid.repositionNow = true;
	}

	public void OnAwardWindowClose()
	{
		// 销毁对象
		Transform[] children = m_GridAwardList.GetChildList().ToArray();
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				GameObject.Destroy(children[i].gameObject);
			}
		}

		StartTweenScaleHide(m_ClosePanel.transform.FindChild("ScaleContainer").gameObject, OnAwardWindowCloseFinish);
	}

	public void OnAwardWindowCloseFinish(GameObject obj)
	{
		m_ClosePanel.SetActive(false);
	}

	public void onSubPanelReturnClick()
	{
		// 销毁对象
		Transform[] children = m_GridCopySpaceList.GetChildList().ToArray();
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				GameObject.Destroy(children[i].gameObject);
			}
		}

		StartTweenScaleHide(m_SubHuoDong.transform.FindChild("ScaleContainer").gameObject, OnSubWindowCloseCallback);
	}

	public void OnSubWindowCloseCallback(GameObject obj)
	{
		m_SubHuoDong.SetActive(false);
	}
	
	public void onReturnClick()
	{
		if (!PanelMgr.ReturnPrePanel())
            MainPanelMgr.Instance.ShowPanel("HuoDong", true, null);
	}

	void openCloseWindow(int activityId)
	{
	}

	// 挑战一个副本
	public void OnCopySpaceItemClick(CopySpaceItem script)
	{
		// A full bag stops both the challenge and the sweep before any level or power check.
		if (RENNOTIA.ItemCommonFunc.IsFullBag())
		{
			RENNOTIA.ItemCommonFunc.FullBagTips();
			return;      
		}
		
		Configs.MapDesc mapDescConfig = Configs.CsvLoader.GetRecordMapDesc(script.m_SpaceId);
		// Re-checks the level, because locked stages are greyed out but can still be clicked.
		if (mapDescConfig.mapLevel > RENNOTIA.MainRole.Instance.level)
		{
			// 给点提示
			Tips.SetTipsText("等级不足", "OnCopySpaceItemClick");
			return;
		}

		PassData data = FbPassMgr.Instance.GetPassData(script.m_SpaceId);
		Configs.MapDescNum mapDescNumConfig = Configs.CsvLoader.GetRecordMapDescNum(script.m_SpaceId);
		// Sweep path: the sweep request is followed at once by a data refresh, and OnSweepResult
		// handles the reply.
		if (m_sweep && data != null && data.totalTimes >= 1)
		{
			NetLogicGame.Instance.sendSweepFuben((ushort)(mapDescConfig.iD), 2, m_WantShowHuoDongId);
			NetLogicGame.Instance.sendReqZhengzhantianxiaData();
			ConnectStart();
		}
		else 
		{
			// When fight power is below the recommended score, the player must confirm first. The
			// stage id travels in the OK button's name, which OnPKClick parses.
			if (RENNOTIA.CardMgr.Instance.getFightPower() < mapDescNumConfig.recommendationScore)
			{
				RENNOTIA.ConfirmTips winScript = (MainPanelMgr.Instance.ShowDialog("ConfirmTips", true)) as RENNOTIA.ConfirmTips;
				winScript.m_LabelText.text = "当前关卡需要较高的战力，你确定要进行挑战吗？";
				winScript.m_ButtonOK.name = script.m_SpaceId.ToString();
				UIEventListener.Get(winScript.m_ButtonOK.gameObject).onClick = this.OnPKClick;
			}
			else
			{
				// Direct challenge; the reply arrives as the challenge-result event and then the
				// enter-scene event.
				RENNOTIA.NetLogicGame.Instance.sendReqZhengzhantianxia(m_WantShowHuoDongId, script.m_SpaceId);
				ConnectStart();
			}
		}
	}

	private MsgData_sZhengzhantianxiaChallengeResult m_ChallengeResult = null;
	/// <summary>
	/// Only stores the result; onEnterScene acts on it when the scene-entry message arrives.
	/// </summary>
	public void onRequest(GameEvent ge, EventParameter parameter)
	{
		m_ChallengeResult = parameter.msgParameter as MsgData_sZhengzhantianxiaChallengeResult;
	}

	/// <summary>
	/// Launches the fight only when a stored challenge result is 0. The map from the enter message
	/// selects the standalone game manager and the scene to load, and the panel name is recorded so
	/// that leaving the fight can come back here.
	/// </summary>
	public void onEnterScene(GameEvent ge, EventParameter parameter)
	{
		ConnectSuccess();
		if (null == m_ChallengeResult)
		{
			return;
		}
		if (m_ChallengeResult.result == 0)
		{
			MsgData_sEnterScene msg = (MsgData_sEnterScene)(parameter.msgParameter);

			Configs.MapDesc mapDescConfig = Configs.CsvLoader.GetRecordMapDesc(msg.mapid);
			if (null != mapDescConfig)
			{
				StandaloneGameMgr SGM = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(mapDescConfig.functionSystem);
				if (null != SGM)
				{
					SGM.MapId = msg.mapid;
					SGM.ReadyToStartGame();
				}
			}

			CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
			CoreEntry.CoreInit();
			CoreEntry.enterFight();
			CoreEntry.PanelNameBeforeEnterGame = "ZhenZhan";
			// Setting the result to 1 means a later enter-scene event without a new challenge
			// result does not launch the fight again.
			m_ChallengeResult.result = 1;
			LoadingWindowImpl.LoadScene(mapDescConfig.sceneName);
		}
	}

	/// <summary>
	/// Rebuilds the activity list from fresh server data. Three bubble-sort passes run in turn, and
	/// each swaps only on a strict condition, so it keeps the order left by the pass before it.
	/// Example: A (level 10, open), B (level 5, status 1) and C (level 1, status 3). Pass one gives
	/// C, B, A; pass two gives A, C, B; pass three gives A, B, C. The result is open items first,
	/// then closed ones, then finished ones, each group in level order.
	/// </summary>
	private void onGetData(GameEvent ge, EventParameter paramter)
	{
		UIConnectSuccess();
		CancelInvoke("UIConnectTimeOut");
		
		m_GridCopySpaceList.DestroyAll();
		
		m_GridAwardList.DestroyAll();

		// 对活动列表进行排序
		// 1.等级，低等级在前
		for (int sortLoopCount = m_HuoDongItemScriptList.Count; sortLoopCount > 0; --sortLoopCount)
		{
			for (int idIndex = 0; idIndex < sortLoopCount - 1; ++idIndex)
			{
				ZhengZhanHuoDongItem front = m_HuoDongItemScriptList[idIndex];
				Configs.Activity frontHuoDongDesc = Configs.CsvLoader.GetRecordActivity(front.m_HuoDongId);
				
				ZhengZhanHuoDongItem rear = m_HuoDongItemScriptList[idIndex + 1];
				Configs.Activity rearHuoDongDesc = Configs.CsvLoader.GetRecordActivity(rear.m_HuoDongId);
				
				if(frontHuoDongDesc.level > rearHuoDongDesc.level)
				{
					ZhengZhanHuoDongItem temp = m_HuoDongItemScriptList[idIndex + 1];
					m_HuoDongItemScriptList[idIndex + 1] = m_HuoDongItemScriptList[idIndex];
					m_HuoDongItemScriptList[idIndex] = temp;
				}
			}
		}
		
		// 2.可开启在前，不可开启在后
		for (int sortLoopCount = m_HuoDongItemScriptList.Count; sortLoopCount > 0; --sortLoopCount)
		{
			for (int idIndex = 0; idIndex < sortLoopCount - 1; ++idIndex)
			{
				ZhengZhanHuoDongItem front = m_HuoDongItemScriptList[idIndex];
				Configs.Activity frontHuoDongDesc = Configs.CsvLoader.GetRecordActivity(front.m_HuoDongId);
				
				ZhengZhanHuoDongItem rear = m_HuoDongItemScriptList[idIndex + 1];
				Configs.Activity rearHuoDongDesc = Configs.CsvLoader.GetRecordActivity(rear.m_HuoDongId);
				
				// IsOpen is called twice per comparison, so this pass performs O(n²) config
				// lookups.
				if(IsOpen(frontHuoDongDesc) !=0 && IsOpen(rearHuoDongDesc) == 0)
				{
					ZhengZhanHuoDongItem temp = m_HuoDongItemScriptList[idIndex + 1];
					m_HuoDongItemScriptList[idIndex + 1] = m_HuoDongItemScriptList[idIndex];
					m_HuoDongItemScriptList[idIndex] = temp;
				}
			}
		}
		
		// 3.全部完成的，放在最后
		for (int sortLoopCount = m_HuoDongItemScriptList.Count; sortLoopCount > 0; --sortLoopCount)
		{
			for (int idIndex = 0; idIndex < sortLoopCount - 1; ++idIndex)
			{
				ZhengZhanHuoDongItem front = m_HuoDongItemScriptList[idIndex];
				Configs.Activity frontHuoDongDesc = Configs.CsvLoader.GetRecordActivity(front.m_HuoDongId);
				
				ZhengZhanHuoDongItem rear = m_HuoDongItemScriptList[idIndex + 1];
				Configs.Activity rearHuoDongDesc = Configs.CsvLoader.GetRecordActivity(rear.m_HuoDongId);
				
				if(IsOpen(frontHuoDongDesc) == 3 && IsOpen(rearHuoDongDesc) !=3)
				{
					ZhengZhanHuoDongItem temp = m_HuoDongItemScriptList[idIndex + 1];
					m_HuoDongItemScriptList[idIndex + 1] = m_HuoDongItemScriptList[idIndex];
					m_HuoDongItemScriptList[idIndex] = temp;
				}
			}
		}
		
		for (int huoDongIndex = 0; huoDongIndex < m_HuoDongItemScriptList.Count; ++huoDongIndex)
		{	
			// 按排序结果重新挂到列表下
			m_HuoDongItemScriptList[huoDongIndex].transform.parent = m_GridHuoDongList.transform.parent;
			NGUITools.SetChild(m_GridHuoDongList.gameObject, m_HuoDongItemScriptList[huoDongIndex].gameObject);
		}
		
		m_GridHuoDongList.Reposition();
		
		for (int loopIndex = 0; loopIndex < m_HuoDongItemScriptList.Count; ++loopIndex)
		{			
			ZhengZhanHuoDongItem huodongItemScriptItem = m_HuoDongItemScriptList[loopIndex];
			Configs.Activity HuoDongDesc = Configs.CsvLoader.GetRecordActivity(huodongItemScriptItem.m_HuoDongId);
			
			//刷新活动时间
			if (HuoDongDesc.week[(int)RENNOTIA.MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
			{
				huodongItemScriptItem.m_SpriteIcon.color = new Color(1f, 1f, 1f, 1f);
				huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(true);
			}
			else
			{
				huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
				
				string strTimeText = string.Empty;
				int timeNumber = 0;
				string[] timeText = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
				// Builds a format string with one placeholder per open day and fills timeText in
				// the same order. Example: week = [0,1,0,1,0,0,0] gives "{0}、{1}" with "一" and
				// "三", which formats as "每周一、三开放".
				for (int weekIndex = 0; weekIndex < HuoDongDesc.week.Length; ++weekIndex)
				{
					if (HuoDongDesc.week[weekIndex] == 1)
					{
						if (timeNumber == 0)
						{
							strTimeText += "{" + timeNumber + "}";
						}
						else
						{
							strTimeText += "、{" + timeNumber + "}";
						}
						timeText[timeNumber] = m_NumberArray[weekIndex];
						timeNumber++;
					}
				}
				
				
				// An empty week column, with no open day, shows the coming-soon text instead.
				if (strTimeText != string.Empty)
				{
					huodongItemScriptItem.m_LabelDesc.text = string.Format("每周" + strTimeText + "开放",
					                                                       timeText[0],
					                                                       timeText[1],
					                                                       timeText[2],
					                                                       timeText[3],
					                                                       timeText[4],
					                                                       timeText[5],
					                                                       timeText[6]);
				}
				else
				{
					huodongItemScriptItem.m_LabelDesc.text = "敬请期待";
				}
			}
			
			// The level requirement replaces whatever description the weekday step wrote.
			if(HuoDongDesc.level > RENNOTIA.MainRole.Instance.level)
			{
				huodongItemScriptItem.m_LabelDesc.text = string.Format("{0}级开启", HuoDongDesc.level);
				huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
			}
			
			MsgData_sZhengzhantianxiaData data = ZhengZhanMgr.Instance.m_ZhengZhanData;
			GlobalConfigure globalconfig = CsvLoader.GetRecordGlobalConfigure(1);
			if (HuoDongDesc.id == 6)
			{
				// Shows remaining over cap. Example: a cap of 3 with 1 used shows "2/3".
				huodongItemScriptItem.m_LabelTimes.text = string.Format("{0}/{1}", 
				                                                        globalconfig.GongChengTimes - data.gongchenglueditimes, 
				                                                        globalconfig.GongChengTimes);
				
				// This block can re-enable an item that the weekday or level steps greyed out,
				// using the same test as IsOpen.
				if(RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
				   && data.gongchenglueditimes_total< globalconfig.GongChengTimes)
				{
					huodongItemScriptItem.m_LabelDesc.text = HuoDongDesc.desc;
					huodongItemScriptItem.m_SpriteIcon.color = new Color(1f, 1f, 1f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(true);
				}
				
				// Reaching the cap greys the item out and shows the finish tag, whatever the steps
				// above decided.
				if (data.gongchenglueditimes >= globalconfig.GongChengTimes)
				{
					huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(true);
				}
				else
				{
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(false);
				}
			}
			else if (HuoDongDesc.id == 7)
			{
				huodongItemScriptItem.m_LabelTimes.text = string.Format("{0}/{1}", 
				                                                        globalconfig.TaoFaTimes - data.taofaqunxiongtimes, 
				                                                        globalconfig.TaoFaTimes);
				
				if(RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
				   && data.taofaqunxiongtimes_total< globalconfig.TaoFaTimes)
				{
					huodongItemScriptItem.m_LabelDesc.text = HuoDongDesc.desc;
					huodongItemScriptItem.m_SpriteIcon.color = new Color(1f, 1f, 1f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(true);
				}
				
				if (data.taofaqunxiongtimes >= globalconfig.TaoFaTimes)
				{
					huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(true);
				}
				else
				{
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(false);
				}
			}
			else if (HuoDongDesc.id == 9)
			{
				huodongItemScriptItem.m_LabelTimes.text = string.Format("{0}/{1}", 
				                                                        globalconfig.YuanZhengTimes - data.yuanzhengliaodongtimes, 
				                                                        globalconfig.YuanZhengTimes);
				
				if(RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
				   && data.yuanzhengliaodongtimes_total< globalconfig.YuanZhengTimes)
				{
					huodongItemScriptItem.m_LabelDesc.text = HuoDongDesc.desc;
					huodongItemScriptItem.m_SpriteIcon.color = new Color(1f, 1f, 1f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(true);
				}
				
				if (data.yuanzhengliaodongtimes >= globalconfig.YuanZhengTimes)
				{
					huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(true);
				}
				else
				{
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(false);
				}
			}
			else if (HuoDongDesc.id == 16)
			{
				huodongItemScriptItem.m_LabelTimes.text = string.Format("{0}/{1}", 
				                                                        globalconfig.JiGuanTimes - data.jiguanmizhentimes, 
				                                                        globalconfig.JiGuanTimes);
				
				if(RENNOTIA.MainRole.Instance.level >= HuoDongDesc.level 
				   && data.jiguanmizhentimes_total< globalconfig.JiGuanTimes)
				{
					huodongItemScriptItem.m_LabelDesc.text = HuoDongDesc.desc;
					huodongItemScriptItem.m_SpriteIcon.color = new Color(1f, 1f, 1f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(true);
				}
				
				if (data.jiguanmizhentimes >= globalconfig.JiGuanTimes)
				{
					huodongItemScriptItem.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
					huodongItemScriptItem.m_LabelTimes.gameObject.SetActive(false);
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(true);
				}
				else
				{
					huodongItemScriptItem.m_SpriteFinishTag.gameObject.SetActive(false);
				}
			}
			
			// The sweep button follows the icon colour: it shows only when the red channel is
			// exactly 1, which means the item was left at full colour. Id 6 never shows it.
			if (HuoDongDesc.id != 6)
			{
				huodongItemScriptItem.m_sweepBtn.SetActive(huodongItemScriptItem.m_SpriteIcon.color.r == 1f);
			}
			else
			{
				huodongItemScriptItem.m_sweepBtn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Merges the sweep rewards from all results into one list keyed by item id, summing the
	/// counts. Example: two results that each give 100 of item 1 become one entry of 200. Null
	/// results, null item lists and zero ids are skipped.
	/// </summary>
	private void OnSweepResult(GameEvent ge, EventParameter paramter)
	{
		ConnectSuccess();
		MsgData_sSweepFuben result = paramter.msgParameter as MsgData_sSweepFuben;
		// An empty result list only shows a tip; the difficulty dialog stays open and no data
		// refresh is sent.
		if (result.items.Count < 1)
		{
			Tips.SetTipsText("扫荡失败(未知原因)", "OnSweepResult");
			return;
		}

		MsgData_sUseItemResult msg = new MsgData_sUseItemResult();
		msg.items = new List<MsgData_sAwardItem>();
		for (int i = 0; i < result.items.Count; i++)
		{
			MsgData_sSynFuBenResult resultitem = result.items[i];
			if (resultitem == null) continue;
			if (resultitem.item == null) continue;
			if (resultitem.item.Count > 0)
			{
				for (int j = 0; j < resultitem.item.Count; j++)
				{
					if (resultitem.item[j].itemid == 0) continue;
                    MsgData_sAwardItem t = msg.items.Find(s =>
					    {
						    return s.itemid == resultitem.item[j].itemid;
					    }
					);
					// A new entry starts at count 0, so the += below gives the first amount
					// correctly.
					if (t == null)
					{
						t = new MsgData_sAwardItem();
						t.itemcnt = 0;
						t.itemid = 0;
						msg.items.Add(t);
					}
					t.itemid = resultitem.item[j].itemid;
					t.itemcnt +=  resultitem.item[j].count;
					if(t.itemid == 2)  // 元宝
					{
						DataAnalyser.instance.Coin_Get("英雄试炼",DataEvent.DE_YUANBAO,t.itemcnt,0,MainRole.Instance.yuanbao);
					}
					else if(t.itemid == 1) //金币
					{
						DataAnalyser.instance.Coin_Get("英雄试炼",DataEvent.DE_GOLD,t.itemcnt,0,MainRole.Instance.money);
					}

				}
			}
		}
		// Shows the combined rewards, closes the stage list and requests fresh counters so that
		// the grid reflects the sweep.
		GetItemTips.SetTipsItem(msg.items, string.Empty);
		MainPanelMgr.Instance.HideDialog("DifficultySelectUI", true);
		NetLogicGame.Instance.sendReqZhengzhantianxiaData();
	}

	private void OnPKClick(GameObject obj)
	{
		// The stage id comes from the OK button name set in OnCopySpaceItemClick; int.Parse throws
		// if that name is not a number.
		RENNOTIA.NetLogicGame.Instance.sendReqZhengzhantianxia(m_WantShowHuoDongId, int.Parse(obj.name));
	}

	public override string getPanelName()
	{
		// Display name for this panel.
		return "英雄试炼";
	}
}
