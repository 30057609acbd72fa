/*
 * Main guild screen that shows the guild data held in GuildDataMgr.Instance.GuildInfo, sets
 * red-dot hints for applications, offerings, the guild boss and the guild war, and opens
 * sub-panels and dialogs on click. Show subscribes to guild events and sends requests for guild,
 * boss, member and event data. Incoming replies such as GE_MSG_GUILD_INFO re-run ShowInfo, which
 * redraws labels and button visibility from the shared GuildInfo. OnEnable and OnDisable
 * separately handle the guild war base info request and its listener, which drives the guild war
 * hint. Which management buttons appear depends on the player's position in the guild.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class GuildPanel : PanelBase {

	public UILabel mLevel;
	public UILabel mName;
	public UILabel mNumber;
	public UILabel mRanking;		
	public UILabel mContribute;
	public UILabel mMyContribute;
	public UILabel mGuildMoney;
	public UIInput mGonggaoInfo; 
	public GameObject mSaveGongGaoBtn;

	public UISlider msliderJunGong;
	public UILabel mLabelJunGongInformation;
	public UILabel mLabelFood;
	public UIButton mButtonAddFood;

	public GameObject mBtnApply;
	public GameObject mBtnGuildSetting;
	public GameObject mBtnGuildExit;	
	public GameObject[] mSpriteGuilds;
	public GameObject mApplySpriteHint;
	public GameObject mGongFengSpriteHint;
	public GameObject mGongGuidBossHint;
	public GameObject mGuidBattleHint;
    public GameObject mButtonContainer;
	private CommonTopBar m_CommonTopBar;
    /// <summary>
    /// Local positions for the button container, chosen in Awake depending on whether the guild
    /// fight entry is switched on.
    /// </summary>
    private Vector3 GUILD_WAR_OPEN_POS = new Vector3(-66, 0, 0);
    private Vector3 GUILD_WAR_CLOSE_POS = new Vector3(43, 0, 0);

	/// <summary>
	/// Every mSpriteGuilds entry routes clicks to OnmSpriteGuilds. Entry 3 is shown only when
	/// GuildFightSwitch is 1, so the array needs at least four entries.
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < mSpriteGuilds.Length; ++i) {
			UIEventListener.Get(mSpriteGuilds[i]).onClick = OnmSpriteGuilds;
		}
        if (CsvMgr.GetGlobalConfig().GuildFightSwitch == 1)
        {
            mButtonContainer.transform.localPosition = GUILD_WAR_OPEN_POS;
            mSpriteGuilds[3].gameObject.SetActive(true);
        }
        else
        {
            mButtonContainer.transform.localPosition = GUILD_WAR_CLOSE_POS;
            mSpriteGuilds[3].gameObject.SetActive(false);
        }
	}

	void Start() {
		UIEventListener.Get(mButtonAddFood.gameObject).onClick = OnAddFoodClick;
	}

	void OnEnable() {
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, OnGuildWarBaseInfo);

		NetLogicGame.Instance.sendGuildWarBaseInfo ();
	}

	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, OnGuildWarBaseInfo);
	}

	/// <summary>
	/// Tests bit (id - 1) of state, so ids start at 1. Example: state 5 (binary 101) with id 3
	/// gives 5 &gt;&gt; 2 = 1, so the result is true; with id 2 it gives 5 &gt;&gt; 1 = 2, and 2
	/// &amp; 1 = 0, so the result is false.
	/// </summary>
	public bool ISAward(int state,int id)
	{
		bool ans = false;
		if ( (1 & (state >> (id - 1))) > 0 )
		{
			ans = true;
		}
		return ans;
	}

	/// <summary>
	/// The guild war hint is lit when the battle slot is BATTLE, when any reward row's Process is
	/// reached by the score but its bit in score_state is unset, or when data.id has entries and
	/// prize is 0.
	/// </summary>
	private void OnGuildWarBaseInfo(GameEvent ge, EventParameter paramter){
		MsgData_sRetGuildWarBaseInfo data = paramter.msgParameter as MsgData_sRetGuildWarBaseInfo;

		CsvTable gfList = CsvMgr.Instance.getTable ("GuildFightReward");
		bool isShowRedDot = CorpsBattleMgr.GetGuildBattleState()  == CorpsBattleMgr.GUILDSBATTLE_SLOT.BATTLE;
		for (int i=0;i<gfList.mList.Count;i++)
		{
			Configs.GuildFightReward gf = gfList.mList[i] as GuildFightReward;

			// Example: score 120 against a Process of 100, with that reward's bit clear, lights
			// the hint.
			bool isEnough = data.score >= gf.Process;
			bool isAwarded = ISAward((int)data.score_state,gf.ID);

			if ( isEnough && !isAwarded )
			{
				isShowRedDot = true;
			}
		}

		if ( data.id.Count > 0 && data.prize == 0)
		{
			isShowRedDot = true;
		}

		if (isShowRedDot) {
			mGuidBattleHint.SetActive (true);
		} else {
			mGuidBattleHint.SetActive (false);
		}
	}

	void OnAddFoodClick(GameObject obj) {
        MainPanelMgr.Instance.ShowDialog("CorpsBattleFoodExchangeUI", true, 0);
	}

	/// <summary>
	/// Button0 buys 1 unit for ForageMoney yuanbao, and any other button buys 10 for ten times that
	/// price. The balance is checked first, and the spend is logged with the expected remaining
	/// balance before the request is sent.
	/// </summary>
	void OnExchangeFoodClick (GameObject obj) {
		int exchangePrice = CsvMgr.GetGlobalConfig().ForageMoney;
		int exchangeNum = CsvMgr.GetGlobalConfig().ForageNum;

		if (obj.name == "Button0") {
			if (MainRole.Instance.yuanbao < exchangePrice) {
                Tips.SetTipsText("元宝不足", "OnExchangeFoodClick");
				return;
			}
			DataAnalyser.instance.Coin_Use("军团兑换粮草", DataEvent.DE_YUANBAO, exchangePrice, MainRole.Instance.yuanbao - exchangePrice);
			NetLogicGame.Instance.sendGuildFoodExchange(1);
		} else {
			if (MainRole.Instance.yuanbao < exchangePrice * 10) {
                Tips.SetTipsText("元宝不足", "OnExchangeFoodClick");
				return;
			}
			DataAnalyser.instance.Coin_Use("军团兑换粮草", DataEvent.DE_YUANBAO, exchangePrice * 10, MainRole.Instance.yuanbao - exchangePrice * 10);
			NetLogicGame.Instance.sendGuildFoodExchange(10);
		}
	}

	/// <summary>
	/// On result 0 it shows a tip, re-requests guild info so the GE_MSG_GUILD_INFO reply refreshes
	/// the food label through ShowInfo, and plays a sound.
	/// </summary>
	void OnExchangeFoodResult(GameEvent ge, EventParameter paramter) {
		MsgData_sGuildFoodExchangeReuslt msg = paramter.msgParameter as MsgData_sGuildFoodExchangeReuslt;
		if (msg.result == 0) {
            Tips.SetTipsText("兑换粮草成功", "OnExchangeFoodResult");
			NetLogicGame.Instance.sendGetGuildInfo();
			CoreEntry.gAudioMgr.PlayUISound(300025);
		}
	}

	void OnFoodChange(GameEvent ge, EventParameter paramter) {
		MsgData_sGuildFoodUpdate msg = paramter.msgParameter as MsgData_sGuildFoodUpdate;

	}

	/// <summary>
	/// Listeners are added before the requests go out so the replies are caught; ShowInfo then
	/// draws whatever data is already cached.
	/// </summary>
	public override void Show(bool active)
	{
		base.Show (active);
		
		SetRendereActive (true);
		
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_MODIFYNOTICE, On_GUILD_MODIFYNOTICE);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_DISBAND, On_GUILD_DISBAND);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_DELETEMEMBER, On_GUILD_DELTEMEMBER);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_FOOD_EXCHANGE_RESULT, OnExchangeFoodResult);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_FOOD_CHANGE, OnFoodChange);
		NetLogicGame.Instance.SendGuildBossAwardInfo();
		NetLogicGame.Instance.sendGetGuildInfo();
		NetLogicGame.Instance.sendGetGuildBossInfo();
		NetLogicGame.Instance.sendGetGuildMember();
		NetLogicGame.Instance.sendGuildEventList();
		ShowInfo();
	}
	
	public override void Hide(bool disable)
	{
		base.Hide( false );
		
		SetRendereActive (false);
		
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_MODIFYNOTICE, On_GUILD_MODIFYNOTICE);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_DISBAND, On_GUILD_DISBAND);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_DELETEMEMBER, On_GUILD_DELTEMEMBER);			
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_FOOD_EXCHANGE_RESULT, OnExchangeFoodResult);

	}

	/// <summary>
	/// Stores the new notice in the shared GuildInfo so later ShowInfo calls keep showing it.
	/// </summary>
	public void On_GUILD_MODIFYNOTICE(GameEvent ge,EventParameter paramter)
	{
		MsgData_sModifyNotice msg = paramter.msgParameter as MsgData_sModifyNotice;		
		GuildDataMgr.Instance.GuildInfo.notice = msg.notice;
		mGonggaoInfo.value = GuildDataMgr.Instance.GuildInfo.notice;
		Tips.SetTipsText("修改成功", "On_GUILD_MODIFYNOTICE");
	}

	public void On_GUILD_INFO(GameEvent ge, EventParameter paramter)
	{
		ShowInfo();
	}

	/// <summary>
	/// Result 0 raises GE_UI_PANEL_CONNECT_SUCCESS, which pairs with the CONNECT_START raised in
	/// leftGuild, records the exit time and returns to the main UI. Any other result shows a tip
	/// and keeps the panel open.
	/// </summary>
	public void On_GUILD_DISBAND(GameEvent ge,EventParameter paramter)
	{
		MsgData_sGuildDisband msg = paramter.msgParameter as MsgData_sGuildDisband;

		if (msg.result == 0) {
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
			GuildDataMgr.Instance.SetExitSecond();

		} else {
			Tips.SetTipsText("退出失败","On_GUILD_DISBAND");
			return;
		}
		OnBtnReturn();
	}

	public void On_GUILD_APPLYRESULT(GameEvent ge, EventParameter paramter)
	{
		SetGuildMgrHint ();
	}

	/// <summary>
	/// Acts only when the removed member is the local player; removals of others are ignored here.
	/// </summary>
	public void On_GUILD_DELTEMEMBER(GameEvent ge,EventParameter paramter)
	{
		MsgData_sGuildDeleteMember msg = paramter.msgParameter as MsgData_sGuildDeleteMember;
		if (MainRole.Instance.actorid == msg.actorid) {
			OnBtnReturn();
			return;
		}
	}

	/// <summary>
	/// The apply hint is shown only when application data exists and its count is above zero.
	/// </summary>
	private void SetGuildMgrHint() {
		bool isShowGuildMgr = GuildDataMgr.Instance.OtherApplyItem != null && GuildDataMgr.Instance.OtherApplyItem.count > 0 ;
		mApplySpriteHint.SetActive (isShowGuildMgr);
	}

	/// <summary>
	/// The hints update even when GuildInfo is null, and the contribution label then keeps the
	/// "0/0" placeholder.
	/// </summary>
	public void ShowInfo() {
		SetGuildMgrHint ();
		mLabelJunGongInformation.text = "0/0";
		mGongGuidBossHint.SetActive(GuildDataMgr.Instance.CanChangelleBoss() || GuildDataMgr.Instance.CanAward());
		mGongFengSpriteHint.SetActive (GuildDataMgr.Instance.GetGongFengSpriteHint ());
		if (GuildDataMgr.Instance.GuildInfo != null)
		{
			// The level config row supplies maxmember for the member label and contribute for the
			// progress bar.
			Configs.GuildLevel  record  = (Configs.GuildLevel)Configs.CsvLoader.GetRecordGuildLevel(GuildDataMgr.Instance.GuildInfo.level);
			mLevel.text = GuildDataMgr.Instance.GuildInfo.level.ToString();
			mName.text =  GuildDataMgr.Instance.GuildInfo.guildname;
			mNumber.text = "成员:" + GuildDataMgr.Instance.GuildInfo.member + "/" + record.maxmember;
			mRanking.text = "排名:"+ GuildDataMgr.Instance.GuildInfo.rank;
			mContribute.text = "军团贡献:" + GuildDataMgr.Instance.GuildInfo.boom + "";
			mMyContribute.text = "我的贡献值:" + GuildDataMgr.Instance.GuildInfo.mygx + "";
			mGuildMoney.text = "军团币:" + RENNOTIA.MainRole.Instance.juntuanbi + "";
			mGonggaoInfo.value = GuildDataMgr.Instance.GuildInfo.notice;
			mLabelFood.text = "粮草:" + GuildDataMgr.Instance.GuildInfo.food.ToString();
			byte mypos = GuildDataMgr.Instance.GuildInfo.mypos;
			
			// Slider fraction is boom divided by contribute; for example, boom 300 with contribute
			// 1200 gives 0.25, shown as "300/1200".
			msliderJunGong.setValue(GuildDataMgr.Instance.GuildInfo.boom * 1.0f / record.contribute);
			mLabelJunGongInformation.text = string.Format("{0}/{1}", GuildDataMgr.Instance.GuildInfo.boom, record.contribute);
			// The master and vice master get the save button, an editable notice and the apply
			// button, with exit hidden and settings shown; other members get the reverse. The
			// order matters because the exit button reads the save button's state just set, and
			// settings reads the exit button's state.
			mSaveGongGaoBtn.SetActive (mypos == (int)GuildDataMgr.Guild_Pos.Guild_mast || mypos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast);
			mGonggaoInfo.GetComponent<BoxCollider> ().enabled = mypos == (int)GuildDataMgr.Guild_Pos.Guild_mast || mypos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast;
			mBtnApply.SetActive (mypos == (int)GuildDataMgr.Guild_Pos.Guild_mast || mypos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast);
			mBtnGuildExit.SetActive (!mSaveGongGaoBtn.activeSelf);
			mBtnGuildSetting.SetActive(!mBtnGuildExit.activeSelf);
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's name, and unmatched names do nothing. The store entry
	/// sets m_StoreType to 5 before opening the mall.
	/// </summary>
	public void OnmSpriteGuilds(GameObject obj) {
		string name = obj.name;
		if (name.Equals("spriteGuidBoss")) {
            MainPanelMgr.Instance.ShowPanel("GuildBossPanel", true, null);
		}
		else if (name.Equals("spriteGuidStore")) {
			CommonMallUI.m_StoreType = 5;
            MainPanelMgr.Instance.ShowPanel("CommonMallUI", true, null);
		}
		else if (name.Equals("spriteGuidGongFeng")) {
			MainPanelMgr.Instance.ShowPanel("GuildGongFengPanel", true, null);
		}
		else if (name.Equals("spriteGuidBattle")) {
			MainPanelMgr.Instance.ShowPanel("CorpsBattleMapUI", true, null);
		}
        else if (name.Equals("spriteGuidSkill"))
        {
            MainPanelMgr.Instance.ShowDialog("GuildSkillPanel", true, 0);
        }
	}

	public void OnGonggaoSave() {
		NetLogicGame.Instance.sendGuildModifyNotice(mGonggaoInfo.value);
	}

	public void OnBtnGuildMemeber() {
        MainPanelMgr.Instance.ShowDialog("GuildMemberInfoPanel", true, 0);
	}

	public void OnBtnGuildApply() {
        MainPanelMgr.Instance.ShowDialog("GuildMgrZhaomuPanel", true, 0);
	}

	/// <summary>
	/// Non-masters get a confirmation dialog whose confirm callback is leftGuild, while the master
	/// only gets a tip.
	/// </summary>
	public void OnBtnGuildExit() {
		if (GuildDataMgr.Instance.GuildInfo.mypos != (int)GuildDataMgr.Guild_Pos.Guild_mast)//不是军团长 直接退出 军团长退出时需要转交给其他人
		{
            TipsDialog.SetTipsText("离开军团会有一个小时的惩罚\n时间,你确定要离开军团吗?",  leftGuild, null);
		} else {
            Tips.SetTipsText("你需要移交军团长，才可以退出军团。", "OnOperateBtn2");
		}
	}

	/// <summary>
	/// Raises the connect-start event before sending the leave request; On_GUILD_DISBAND raises the
	/// matching success event on result 0.
	/// </summary>
	private void leftGuild() {
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
		NetLogicGame.Instance.sendLeftGuild();
	}

	public void OnBtnGuildSetting() {
        MainPanelMgr.Instance.ShowDialog("GuildMgrSetPanel", true, 0);
	}

	/// <summary>
	/// Returning means showing PanelMainUI in place of this panel.
	/// </summary>
	public void OnBtnReturn()
	{
        MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);
	}

    private void DelayShowTopBar()
    {
        // Keeps the top bar returned by ShowDialog, cast to CommonTopBar.
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0);
    }

    public override string getPanelName()
    {
        return "军团";
    }
}
