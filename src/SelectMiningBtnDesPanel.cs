/*
 * Shows the detail popup for one mining seat chosen on the mine map. The popup displays the seat's
 * name, its hourly reward, the guild bonus multipliers, the owner, the owner's power and a
 * countdown with the rewards gathered so far. Show fills every widget from a SingleMiningBtn and
 * starts UpdateTimeLimit once per second; closing or disabling the popup cancels that timer. An
 * attack runs AtkBtn, then the team setup panel, then OnSetTeamCallBack, which sends the request;
 * the server reply reaches OnGoBattleEvent, and GotoBattle loads the battle scene. For a
 * real-player owner, Show also requests actor view data, which GetRoleViewDataCallBack stores in
 * BattlefieldMgr for GotoBattle to hand on.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;
using System;
using Configs;

public class SelectMiningBtnDesPanel : MonoBehaviour
{
    public UILabel MiningNameLabel;
    public MiningItemIconShow[] RewardLabel;
    public UILabel SingleArmyAddLabel;
    public UILabel ArmyAddLabel;
    public UILabel RoleNameLabel;
    public UILabel RoleArmyLabel;
    public UILabel ForceLabel;
    public UILabel TimeLimit;
    public UILabel StatusLabel;
    public UILabel ChiTanItemLabel;
    public UISprite mIconSprite;
    public MiningItemIconShow[] AwardItemByTimeLimit;
    public UILabel AtkTimeLabel;
    public GameObject HelpBtn;
    public GameObject AtkBtn;
    public GameObject CloseBtn;
    public GameObject ShowTargetTeamBtn;
    private SingleMiningBtn mShowBtn;
    private TeamSetPanel mTeamSetPanel;
    private MinecrackTargetInfoShow mMinecrackTargetInfoShowPanel;
    /// <summary>
    /// Loads the prefab on every access, but it is only read when the child panel has not been
    /// created yet.
    /// </summary>
    private GameObject TeamSetPanelPrefab
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/TeamSetUI/CommonTeamSetUI"); }
    }
    private GameObject MinecrackTargetInfoShowPrefab
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/ViewTargetInfoPanel"); }
    }
    void Start()
    {
        UIEventListener.Get(AtkBtn).onClick = OnGoBtnClick;
        UIEventListener.Get(HelpBtn).onClick = OnHelpBtnClick;
        // These listeners are added in Start and removed in OnDestroy, so they stay active while
        // the popup is hidden.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GetRoleViewDataCallBack);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_MINERALISCANENTER, OnGoBattleEvent);
        UIEventListener.Get(CloseBtn).onClick = OnCloseBtnClick;
        UIEventListener.Get(ShowTargetTeamBtn).onClick = OnShwoTargetTeamBtnClick;
    }
    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GetRoleViewDataCallBack);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_MINERALISCANENTER, OnGoBattleEvent);
    }

    public void OnCloseBtnClick(GameObject go)
    {
        // The value 1 makes SingleMiningBtn.SetEffectActive show seat effects again after Show hid
        // them by sending 0.
        mShowEventParame.intParameter = 1;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);
        // Stops the UpdateTimeLimit repetition started by Show.
        CancelInvoke();
        CommonTools.SetRenderActive(transform, false);
    }
    /// <summary>
    /// One parameter object is reused by both Show and OnCloseBtnClick.
    /// </summary>
    RENNOTIA.EventParameter mShowEventParame = new RENNOTIA.EventParameter();
    /// <summary>
    /// UpdateTimeLimit also calls Show when a seat's protection ends, so every widget is rebuilt
    /// from the button's current data on each call.
    /// </summary>
    public void Show(SingleMiningBtn btn)
    {
        mShowEventParame.intParameter = 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);
        if (mTeamSetPanel != null)
        {
            mTeamSetPanel.HidePanel();
        }
        UpdateChiTanLabel();
        mShowBtn = btn;
        CommonTools.SetRenderActive(transform, true);
        bool isSelf = IsSelf();
        AtkBtn.SetActive(!isSelf);
        HelpBtn.SetActive(!isSelf);
        Configs.kuangdong configData = btn.mKuangDongConfigData;
        mIconSprite.spriteName = btn.SpriteIcon.spriteName;
        CommonTools.SetText(MiningNameLabel, configData.seatName);
        CommonTools.SetText(AtkTimeLabel, string.Format("剩余挑战次数：{0}", MiningcrackData.Instance.mMineralWarcraftSeftData.warnum));
        // Converts gainTime from seconds to whole hours, so the rate 1/hours makes RewardLabel
        // show per-hour amounts; for example, 7200 becomes 2 hours, the rate is 0.5, and a Num of
        // 100 shows 50.
        int secondSum = CsvMgr.GetGlobalConfig().gainTime / 60 / 60;
        SetRewardLabel(RewardLabel, 1 / (float)secondSum);
        // A real owner shows its power, and a robot shows its score.
        CommonTools.SetText(ForceLabel, string.Format("战力：{0}", btn.mData != null ? (int)btn.mData.power : btn.mRobotData.score));
        CommonTools.SetText(RoleArmyLabel, btn.mData != null ? btn.mData.guildname : string.Empty);
        CommonTools.SetText(ArmyAddLabel, GetArmyAdd(btn).ToString() + "倍");
        // A multiplier of exactly 1 means no same-guild seat adds a bonus.
        if (GetArmyAdd(btn) == 1)
        {
            CommonTools.SetText(ArmyAddLabel, "无加成");
        }
        if (mShowBtn.mKuangDongConfigData != null)
        {
            // GuildAdd is a percentage, so 50 is displayed as 1.5倍.
            CommonTools.SetText(SingleArmyAddLabel, (mShowBtn.mKuangDongConfigData.GuildAdd / 100f + 1).ToString() + "倍");
            if (mShowBtn.mKuangDongConfigData.GuildAdd == 0)
            {
                CommonTools.SetText(SingleArmyAddLabel, "无加成");
            }
        }
        // A robot seat (mData null) counts here like the player's own seat, so the spy button and
        // the spy item label are hidden for both.
        bool isSelfData = mShowBtn.mData == null || mShowBtn.mData.actorid == MainRole.Instance.actorid;
        ShowTargetTeamBtn.gameObject.SetActive(!isSelfData);
        ChiTanItemLabel.gameObject.SetActive(!isSelfData);
        if (btn.mData != null)
        {
            CommonTools.SetText(RoleNameLabel, string.Empty + btn.mData.actorname);
            // The reply arrives through GE_MSG_VIEWACTOR and is stored by GetRoleViewDataCallBack.
            GetRoleData(btn.mData.actorid);
        }
        else
        {
            CommonTools.SetText(RoleNameLabel, btn.mRobotData.name);
        }
        // The first tick runs after 0.1 s, then one runs each second.
        InvokeRepeating("UpdateTimeLimit", 0.1f, 1f);
    }

    /// <summary>
    /// Slot i gets the i-th '#'-separated icon name, or an empty name when the list is shorter, and
    /// Num[i] times rate, truncated to int; Num needs an entry for every slot. The last argument is
    /// false only for the first slot.
    /// </summary>
    private void SetRewardLabel(MiningItemIconShow[] showIconLabel,float rate)
    {
        Configs.kuangdong configData = mShowBtn.mKuangDongConfigData;
        string[] itemIconName = configData.ItemID_0Icon.Split('#');
        for (int i = 0; i < showIconLabel.Length; i++)
        {
            MiningItemIconShow roleIconLabel1 = showIconLabel[i];
            string iconName = itemIconName.Length <= i ? string.Empty : itemIconName[i];
            int itemNumber = configData.Num[i];
            itemNumber = (int)(itemNumber * rate);
            roleIconLabel1.ShowItem(iconName, itemNumber, i != 0);
        }

    }

    void OnDisable()
    {
        // Stops the countdown whenever the component is disabled, not only when the close button
        // is used.
        CancelInvoke();
    }
    private void GetRoleData(uint actorID)
    {
        NetLogicGame.Instance.sendReqActorViewData(actorID, eActorViewActorDataReqType.OnClickLook);
    }
    private void GetRoleViewDataCallBack(GameEvent ge, EventParameter eventParam)
    {
        MsgData_sActorViewActorData data = eventParam.msgParameter as MsgData_sActorViewActorData;
        BattlefieldMgr.Instance.ViewActorData = data;
    }
    /// <summary>
    /// A null seat, state 0 or an unlisted state gives "可抢夺"; state 1 gives protection and state 2
    /// gives in battle.
    /// </summary>
    private string GetStatusStr(MsgData_sMineralInfo data)
    {
        string status = "可抢夺";
        if (data != null)
        {
            switch (data.state)
            {
                case 0:
                    status = "可抢夺";
                    break;
                case 1:
                    status = "保护期";
                    break;
                case 2:
                    status = "正在战斗";
                    break;
                default:
                    break;
            }
        }
        return status;
    }
    /// <summary>
    /// Adds the GuildAdd of every seat in the same area panel whose owner shares the target's
    /// nonzero guild, including the target itself; seats with GuildAdd 20 and 30 give 1.5. Robot or
    /// guildless seats give 1.
    /// </summary>
    private float GetArmyAdd(SingleMiningBtn btn)
    {
        int adAdd = 0;
        if (btn.mData != null && btn.mData.guildid != 0)
        {
            foreach (var item in btn.mParent.mBtnGroup.Values)
            {
                if (item.mData != null && item.mData.guildid == btn.mData.guildid)
                {
                    adAdd += item.mKuangDongConfigData.GuildAdd;
                }
            }
        }
        return 1 + (adAdd / 100f);
    }
    private bool IsSelf()
    {
        // A robot seat is never the player's own.
        bool isSelf = false;
        if (mShowBtn.mData != null)
        {
            uint roleID = mShowBtn.mData.actorid;
            isSelf = roleID == MainRole.Instance.actorid;
        }
        return isSelf;
    }

    /// <summary>
    /// Handles the server reply to OnSetTeamCallBack's request: it closes the wait dialog, then
    /// result 0 enters battle and results 1 to 3 show the reason.
    /// </summary>
    private void OnGoBattleEvent(GameEvent ge, EventParameter ep)
    {
        if (ep == null)
        {
            return;
        }
        if (ep.msgParameter == null)
        {
            return;
        }

        MainPanelMgr.Instance.HideDialog("WaitDialog", true);

        MsgData_sMineralIsCanChallenge data = ep.msgParameter as MsgData_sMineralIsCanChallenge;
        switch (data.result)
        {
            case 0:
                GotoBattle();
                break;
            case 1:
                Tips.SetTipsText("无法进入副本", string.Empty);
                break;
            case 2:
                Tips.SetTipsText("超过每天挑战次数", string.Empty);
                break;
            case 3:
                Tips.SetTipsText("对方处于保护中", string.Empty);
                break;
            default:
                break;
        }
    }

    private void GotoBattle()
    {
        // The data is cleared first, because doing it after the assignments below would wipe them.
        MiningcrackData.Instance.CleanUpAllData();
        // A roleID of 0 marks a robot opponent.
        MiningcrackData.Instance.roleID = mShowBtn.mData != null ? (int)mShowBtn.mData.actorid : 0;
        MiningcrackData.Instance.mMiningIndex = mShowBtn.mKuangDongConfigData.Id;
        MiningcrackData.Instance.mKuangDongData = mShowBtn.mKuangDongConfigData;
        MiningcrackData.Instance.TempKuangDongRoleName = mShowBtn.RoleNameLabel.text;
        bool isRealPlayer = mShowBtn.mData != null;
        PvpPlayerDataSource.Instance.IsRealPlayer = BattlefieldMgr.Instance.IsRealPlayer = isRealPlayer;
        if (!isRealPlayer)
        {
            PvpPlayerDataSource.Instance.RobotPlayerDesc = mShowBtn.mRobotData;
            BattlefieldMgr.Instance.RobotPlayerDesc = mShowBtn.mRobotData;
        }
        else
        {
            // This view data was stored by GetRoleViewDataCallBack after Show requested it.
            PvpPlayerDataSource.Instance.ViewActorData = BattlefieldMgr.Instance.ViewActorData;
        }

        PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.MW;
        PvpPlayerDataSource.Instance.FightStart = false;
        // Resets the game flags and page and initialises the core before entering the fight; the
        // panel name records where to return.
        CoreEntry.GameStart = false;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();

        CoreEntry.enterFight();

        CoreEntry.PanelNameBeforeEnterGame = "MinecrackPanel";
        MapDesc infoMD = CsvLoader.GetRecordMapDesc(808);
        // The scene is loaded only when map record 808 exists.
        if (infoMD != null)
        {
            LoadingWindowImpl.LoadScene(infoMD.sceneName);
        }
    }

    void OnHelpBtnClick(GameObject go)
    {
        // The player counts as having a guild through either the role's guild id or the cached
        // guild info.
        if (MainRole.Instance.guildid != 0 || GuildDataMgr.Instance.GuildInfo != null)
        {
            OnCloseBtnClick(null);
            // The seat position is encoded as area level, page and seat index joined by '_', and
            // placed after the MinecrackPanel field of the '#'-separated chat text.
            string tmpStr = string.Format("{0}_{1}_{2}",(int)mShowBtn.mParent.mParent.AreaLevel,mShowBtn.mParent.mParent.CurrentPage, mShowBtn.PosIndex);
            string s = string.Format("JunTuan#OpendUI#MinecrackPanel#{0}#[u][25ea00]{1}[-]请求攻击矿洞!!![/u]       [u](点击跳转)[/u]", tmpStr, MainRole.Instance.name);
            NetLogicGame.Instance.sendChat(s, (int)CHAT_TYPE.CHAT_TYPE_JUNTUAN, 0, 0);
            // The chat tab index is set before the chat panel is opened.
            ChatPanel.g_MarkIndex = 1;
            ChatPanel page = MainPanelMgr.Instance.ShowDialog("ChatPanel", true, 0) as ChatPanel;
        }
        else
        {
            Tips.SetTipsText("未加入军团，无法发送求助信息", string.Empty);
        }

    }

    private void UpdateTimeLimit()
    {
        // The remaining time is cd minus the seconds since the button last received data, floored
        // at 0; cd 3700 with 100 s elapsed shows 01:00:00. A robot seat has cd 0, so it shows
        // 00:00:00 and stops after the first tick.
        float timeSpan = Time.realtimeSinceStartup - mShowBtn.StartLimitTime;
        int second = (int)((mShowBtn.mData != null ? mShowBtn.mData.cd : 0) - timeSpan);
        second = second <= 0 ? 0 : second;
        int hour = second / 60 / 60;
        int minute = second / 60 % 60;
        int tempSecond = second % 60;
        CommonTools.SetText(TimeLimit, string.Format("{0}:{1}:{2}", hour.ToString("00"), minute.ToString("00"), tempSecond.ToString("00")));
        ShowRewardByTimeLimit(second);
        CommonTools.SetText(StatusLabel, GetStatusStr(mShowBtn.mData));

        // At zero the timer stops; a protected seat becomes seizable with a fresh gainTime cd, and
        // calling Show again restarts the timer.
        if (hour == 0 && minute == 0 && tempSecond == 0)
        {
            CancelInvoke();
            if (mShowBtn.mData != null && mShowBtn.mData.state == 1)
            {
                mShowBtn.mData.state = 0;
                mShowBtn.mData.cd = (uint)CsvMgr.GetGlobalConfig().gainTime;
                Show(mShowBtn);
            }
        }
    }

    private void ShowRewardByTimeLimit(int timeLimitSecond)
    {
        // Elapsed whole minutes are total minutes minus remaining minutes. The rate is elapsed
        // 10-minute blocks over total blocks, times the guild multiplier; with gainTime 3600 and
        // 1500 s left, 35 minutes have elapsed, giving 3/6 = 0.5.
        int totalCountDown = CsvMgr.GetGlobalConfig().gainTime / 60;
        int currentCountDown = timeLimitSecond / 60;
        int recordTime = (totalCountDown - currentCountDown);
        // After ten elapsed minutes, a protected seat is marked seizable in the local data.
        if (recordTime >= 10 && mShowBtn.mData != null && mShowBtn.mData.state == 1)
        {
            mShowBtn.mData.state = 0;
        }
        float rate = (recordTime / 10) / (float)(totalCountDown / 10);

        float armyAdd = GetArmyAdd(mShowBtn);
        rate *= armyAdd;
        SetRewardLabel(AwardItemByTimeLimit, rate);
    }
    private void OnGoBtnClick(GameObject go)
    {
        ShowTeamSetPanel();
    }
    public void ShowTeamSetPanel()
    {
        // The team panel is created once as a child and reused; confirming in it calls
        // OnSetTeamCallBack.
        if (mTeamSetPanel == null)
        {
            mTeamSetPanel = NGUITools.AddChild(gameObject, TeamSetPanelPrefab).GetComponent<TeamSetPanel>();
        }
        List<byte> currentFightGroup = MiningcrackData.Instance.GetFireTeamGroup();
        mTeamSetPanel.ShowPanel(currentFightGroup, OnSetTeamCallBack);
    }

    private void OnShwoTargetTeamBtnClick(GameObject go)
    {
        UpdateChiTanLabel();
        int needItemID = CsvMgr.GetGlobalConfig().spyCost_id;
        int hasCount = BagMgr.Instance.GetItemCountByItemID(needItemID);
        // With spy items, the label shows one fewer than the bag count before the target panel
        // opens.
        if (hasCount > 0)
        {
            hasCount--;
            CommonTools.SetText(ChiTanItemLabel, string.Format("刺探令： {0}", GetLeftChiTanStr(hasCount)));
            ShowTargetTeamPanel();
        }
        else
        {
            // With no item, yuanbao covering spyCost logs the coin use and opens the panel;
            // otherwise the recharge prompt is shown.
            if (MainRole.Instance.yuanbao >= CsvMgr.GetGlobalConfig().spyCost)
            {
                DataAnalyser.instance.Coin_Use("购买矿洞刺探令", DataEvent.DE_YUANBAO, CsvMgr.GetGlobalConfig().spyCost, MainRole.Instance.yuanbao - CsvMgr.GetGlobalConfig().spyCost);
                ShowTargetTeamPanel();
            }
            else
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
            }
        }
    }
    private void UpdateChiTanLabel()
    {
        int needItemID = CsvMgr.GetGlobalConfig().spyCost_id;
        int hasCount = BagMgr.Instance.GetItemCountByItemID(needItemID);
        // The label's first child is shown only when the price, not the item count, is displayed.
        if (hasCount > 0)
        {
            CommonTools.SetText(ChiTanItemLabel, string.Format("刺探令： {0}", GetLeftChiTanStr(hasCount)));
            ChiTanItemLabel.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            CommonTools.SetText(ChiTanItemLabel, CsvMgr.GetGlobalConfig().spyCost);
            ChiTanItemLabel.transform.GetChild(0).gameObject.SetActive(true);
        }

    }

    private string GetLeftChiTanStr(int num)
    {
        // Red when the count is zero or less, otherwise green, shown as "n/1".
        string temp = num <= 0 ? "[ea0000]" : "[25ea00]";
        temp = string.Format("{0}{1}/1[-]", temp, num);
        return temp;
    }

    private void ShowTargetTeamPanel()
    {
        if (mMinecrackTargetInfoShowPanel == null)
        {
            mMinecrackTargetInfoShowPanel = NGUITools.AddChild(gameObject, MinecrackTargetInfoShowPrefab).GetComponent<MinecrackTargetInfoShow>();
        }
        mMinecrackTargetInfoShowPanel.ShowPanel(new object[] { mShowBtn.mData });
    }

    private void OnSetTeamCallBack()
    {
        Debug.Log("发送战斗请求");
        // The wait dialog stays open until OnGoBattleEvent closes it on the reply.
        MainPanelMgr.Instance.ShowDialog("WaitDialog", true, 0);
        // A robot target is sent as id 0.
        int roleID = mShowBtn.mData != null ? (int)mShowBtn.mData.actorid : 0;
        NetLogicGame.Instance.SendMineralAtkData((uint)roleID, (uint)mShowBtn.mKuangDongConfigData.Id);
        MiningcrackData.Instance.mBeAtkTeam.Clear();

        // Only a real owner's three team positions are recorded; a robot leaves mBeAtkTeam empty.
        if (mShowBtn.mData != null)
        {
            MiningcrackData.Instance.mBeAtkTeam.Add(mShowBtn.mData.pos1);
            MiningcrackData.Instance.mBeAtkTeam.Add(mShowBtn.mData.pos2);
            MiningcrackData.Instance.mBeAtkTeam.Add(mShowBtn.mData.pos3);
        }
    }

}
