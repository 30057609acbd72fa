/*
 * Drives a 3v3 real-time matchmaking panel: when shown it requests the player's challenge data,
 * lays out the player's team and wires the challenge and adjust buttons. A challenge click first
 * asks the server whether the activity in Sp_Activity_ID is open; on a zero result WaitingOthers
 * packs each team member's stats into a sign-up request, and a second press while searching
 * cancels it. Three server events fill msgViewActorData, msgEnterScene and msgTargetInfo, and
 * Update polls them each frame: once all three are set it shows the enemy and counts down five
 * seconds into the scene, while a search lasting over 30 seconds is reset and cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class RealMoba3v3MatchUI : PanelBase
{
    public UIButton m_ButtonChallenge;
    public UIButton m_ButtonReturn;

    public UIGrid m_GridTeam;
    public UIGrid m_GridEnemy;
    public UIButton m_ButtonAjust;

    public UILabel m_LabelMyName;
    public UILabel m_LabelMyPower;
    public UILabel m_LabelEnemyName;
    public UILabel m_LabelEnemyPower;

    public UILabel m_LabelSearch;

    public UILabel ButtonChallenge_Label;
    public GameObject m_LeftTimes;
    public UILabel Left_Times_Num;

    public AwardTips m_AwardTips;

    /// <summary>
    /// Battle limit behind the remaining-times text, the award tier after the doubled one, and
    /// IsChallengingTimesOver.
    /// </summary>
    private const int MaxTimes = 4;

    /// <summary>
    /// Finds the remaining-times widgets and the challenge button label by name, then fetches the
    /// RealMoba game manager; if it is not a MobaBaseMgr, mobaInstance stays null, which the event
    /// handlers check for.
    /// </summary>
    void Awake()
    {
        m_LeftTimes = FindComponentDeepSearch<UILabel>("Left_Times").gameObject;
        Left_Times_Num = FindComponentDeepSearch<UILabel>("Left_Times_Num");
        ButtonChallenge_Label = FindComponentDeepSearch<UILabel>("ButtonChallenge_Label");

        RENNOTIA.OnlineGameMgr mgr = RENNOTIA.CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem(RENNOTIA.FunctionSystem.RealMoba);
        if (mgr != null)
        {
            mobaInstance = mgr as RENNOTIA.MobaBaseMgr;
            if (mobaInstance != null)
            {
                // The manager's map id is the same fixed signUpId that the sign-up and cancel
                // requests send.
                mobaInstance.MapId = signUpId;
            }
        }
       
    }
    

    /// <summary>
    /// Subscribes the three match handlers, the data handler and the sign-up sync handler while the
    /// panel is active; OnDisable and Hide(true) remove the same five.
    /// </summary>
    void OnEnable()
    {        
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, GE_MSG_1V1_Moba_TARGETACTORID);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_DATA, onGetData);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);
    }

    void OnDisable()
    {        
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, GE_MSG_1V1_Moba_TARGETACTORID);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_DATA, onGetData);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);



    }

    /// <summary>
    /// Only the enabling call does work: it schedules the top bar, asks for challenge data
    /// (answered through onGetData), fills the top description, returns the panel to idle, redraws
    /// the team and binds both buttons.
    /// </summary>
    public override void Show(bool enable)
    {
        base.Show(enable);
        if (enable)
        {
            // DelayShowTopBar runs 0.1 seconds later and stores the bar that OnReturnPrePanel
            // needs.
            Invoke("DelayShowTopBar", 0.1f);

            RENNOTIA.NetLogicGame.Instance.sendReqRealTimePK1V1DataMoba();
            var record = Configs.CsvLoader.GetRecordGlobalConfigure(1);
            if (record != null)
            {                
                // realtime1v1timesMoba2 is the same count onGetData uses to decide whether awards
                // are doubled.
                m_TopTimeDes.text = string.Format("前{0}次对战双倍奖励", record.realtime1v1timesMoba2);
            }
            Reset();
            UpdateMyTeam();
            // Assigning onClick instead of adding to it replaces the handler from an earlier Show,
            // so repeated shows do not stack clicks.
            UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeButtonClick;
            UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAdjustButtonClick;

        }
    }

    /// <summary>
    /// Time.time at which the current search started; Update subtracts it to get elapsed seconds.
    /// </summary>
    public float PiPeiTime = 0;
    /// <summary>
    /// Compared in Update against elapsed time minus one; only Reset writes it, setting 0.
    /// </summary>
    public float PiPeiTimeLast = 0;
    public UILabel m_TopTimeDes;

    /// <summary>
    /// Puts the panel back to idle: clears the three match messages so Update cannot see a stale
    /// match, stops searching, hides the enemy side and search label, shows the challenge button
    /// with its start label, sends 1 in GE_UI_COMMONTOPBAR_ENABLE_RETURN (WaitingOthers sends 0)
    /// and re-enables team adjustment. It sends nothing to the server; callers that must cancel
    /// also call CancleSignUp.
    /// </summary>
    void Reset()
    {
        PiPeiTime = Time.time;
        PiPeiTimeLast = 0;
        msgViewActorData = null;
        msgEnterScene = null;
        msgTargetInfo = null;

        bStartSearching = false;
        bReadyEnterGame = false;
        m_LabelSearch.gameObject.SetActive(false);
        m_GridEnemy.gameObject.SetActive(false);
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelEnemyPower.gameObject.SetActive(false);

        m_ButtonChallenge.gameObject.SetActive(true);
        ButtonChallenge_Label.text = "开始战斗";
        RENNOTIA.EventParameter evtParam = new RENNOTIA.EventParameter();
        evtParam.intParameter = 1;
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, evtParam);

        m_ButtonAjust.isEnabled = true;
    }

    void CancleSignUp()
    {
        RENNOTIA.NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(signUpId);
    }
    /// <summary>
    /// Fixed id sent with every sign-up and cancel request and given to the manager as MapId in
    /// Awake.
    /// </summary>
    int signUpId = 863;
    /// <summary>
    /// Does not start matching itself: it subscribes GE_IS_OPEN, asks whether Sp_Activity_ID is
    /// open and shows a wait dialog, leaving the decision to GE_IS_OPEN. DelayHide(5, null)
    /// schedules a hide besides the one GE_IS_OPEN performs.
    /// </summary>
    void OnChallengeButtonClick(GameObject btnObj)
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        RENNOTIA.NetLogicGame.Instance.sendReqReqActivityIsOpen((byte)Sp_Activity_ID);

        WaitDialog dialog = MainPanelMgr.Instance.ShowDialog("WaitDialogEx") as WaitDialog;
        if (dialog != null)
        {
            dialog.DelayHide(5, null);
        }
    }

    /// <summary>
    /// Toggles matching. When idle it sends a sign-up carrying the team's stats and switches the
    /// panel to searching; when already searching it resets and cancels, so one button both starts
    /// and stops a search.
    /// </summary>
    void WaitingOthers()
    {
        // These two manager fields are written on both branches, before the toggle is decided.
        mobaInstance.MatchingShow = true;
        mobaInstance.m_mapid = 0;
        if (!bStartSearching)
        {
            // 收集队伍数据
            List<RENNOTIA.MsgData_cCheckProp> attrList = new List<RENNOTIA.MsgData_cCheckProp>();
            // Null team slots are skipped, so the request holds one entry per filled slot.
            BaseAttr[] subList = CardMgr.Instance.TeamDict[1];
            for (int i = 0; i < subList.Length; i++)
            {
                if (subList[i] != null)
                {
                    BaseAttr baseAttr = subList[i] as BaseAttr;
                    RENNOTIA.MsgData_cCheckProp prop = new RENNOTIA.MsgData_cCheckProp();
                    prop.petid = (ushort)(baseAttr.ResID);
                    prop.props = new List<RENNOTIA.MsgData_cCheckPropItem>();

                    // 宠物属性字段编号
                    // 1：生命值
                    // 2：生命值万分比
                    // 3：物攻
                    // 4：物攻万分比
                    // 5：物防
                    // 6：物防万分比
                    // 7：魔攻
                    // 8：魔攻万分比
                    // 9：魔防
                    // 10：魔防万分比
                    // 11：速度
                    // 12：速度万分比
                    // 13：暴击几率
                    // 14：免暴几率
                    // 15：暴击伤害
                    // 16：伤害万分比
                    // 17：免伤万分比
                    // 18：攻击速度

                    // 19：攻速万分比
                    // 20：吸血
                    // 21：物伤反弹万分比
                    // 22：魔伤反弹万分比
                    // 23：治疗量
                    // 24：命中
                    // 25：闪避率
                    // 26：闪避回复
                    // 27：无视

                    BaseAttr ba = subList[i];
                    // Each stat goes out as an unsigned integer of its value times 100, truncated;
                    // e.g. a Speed of 1.5 becomes 150 and 12.345 becomes 1234. The block order
                    // fixes ntype 1 to 27.
                    RENNOTIA.MsgData_cCheckPropItem propitem;
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 1;
                        propitem.nvalue = (uint)(ba.MaxHP * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 2;
                        propitem.nvalue = (uint)(ba.m_MaxHpPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 3;
                        propitem.nvalue = (uint)(ba.PAtk * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 4;
                        propitem.nvalue = (uint)(ba.m_PAtkPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 5;
                        propitem.nvalue = (uint)(ba.PDef * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 6;
                        propitem.nvalue = (uint)(ba.m_PDefPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 7;
                        propitem.nvalue = (uint)(ba.MAtk * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 8;
                        propitem.nvalue = (uint)(ba.m_MaTkPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 9;
                        propitem.nvalue = (uint)(ba.MDef * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 10;
                        propitem.nvalue = (uint)(ba.m_MDefPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 11;
                        propitem.nvalue = (uint)(ba.Speed * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 12;
                        propitem.nvalue = (uint)(ba.SpeedPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 13;
                        propitem.nvalue = (uint)(ba.CRIRate * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 14;
                        propitem.nvalue = (uint)(ba.FreeCRIRate * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 15;
                        propitem.nvalue = (uint)(ba.CRIDmgRate * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 16;
                        propitem.nvalue = (uint)(ba.DmgRatePercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 17;
                        propitem.nvalue = (uint)(ba.DmgResistRatePercent * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 18;
                        propitem.nvalue = (uint)(ba.AtkSpeed * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 19;
                        propitem.nvalue = (uint)(ba.AtkSpeedPercent * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 20;
                        propitem.nvalue = (uint)(ba.SuckPercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 21;
                        propitem.nvalue = (uint)(ba.PBouncePercent * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 22;
                        propitem.nvalue = (uint)(ba.MBouncePercent * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 23;
                        propitem.nvalue = (uint)(ba.Heal * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 24;
                        propitem.nvalue = (uint)(ba.Hit * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 25;
                        propitem.nvalue = (uint)(ba.Evade * 100);
                        prop.props.Add(propitem);
                    }
                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 26;
                        propitem.nvalue = (uint)(ba.EvadeRecover * 100);
                        prop.props.Add(propitem);
                    }

                    {
                        propitem = new RENNOTIA.MsgData_cCheckPropItem();
                        propitem.ntype = 27;
                        propitem.nvalue = (uint)(ba.Ignore * 100);
                        prop.props.Add(propitem);
                    }

                    // The count comes from the list, 27 after the blocks above, and is stored in a
                    // byte.
                    prop.propscount = (byte)prop.props.Count;
                    attrList.Add(prop);

                }
            }

            // 先取消登记
            RENNOTIA.NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(signUpId);
            // 发送请求
            RENNOTIA.NetLogicGame.Instance.sendReqRealTimePK1V1ChallengeMoba(signUpId, attrList);
            // Setting this lets Update poll for the match messages and run the 30-second timeout;
            // PiPeiTime is restarted below so the timeout counts from this request.
            bStartSearching = true;

            m_LabelSearch.gameObject.SetActive(true);
            m_LabelSearch.text = string.Empty;
            m_ButtonChallenge.gameObject.SetActive(true);
            // The button stays visible with a cancel label because a second press reaches the else
            // branch.
            ButtonChallenge_Label.text = "取消匹配";
            PiPeiTime = Time.time;
            RENNOTIA.EventParameter evtParam = new RENNOTIA.EventParameter();
            evtParam.intParameter = 0;
            RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, evtParam);

            // Team adjustment is locked while searching; OnAdjustButtonClick also checks the
            // disabled state.
            m_ButtonAjust.isEnabled = false;
        }
        else
        {
           
            // Reset clears bStartSearching before the cancel is sent.
            Reset();
           //取消与服务器的匹配
            CancleSignUp();
        }
    }

    /// <summary>
    /// One-shot reply to the check sent on a challenge click. Replies for another activity id or of
    /// another type are ignored, yet in every case the listener is removed and the wait dialog
    /// hidden, so a mismatched reply ends the wait without matching.
    /// </summary>
    void GE_IS_OPEN(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sActivityIsOpen isOpenInfo = paramter.msgParameter as RENNOTIA.MsgData_sActivityIsOpen;
        if (isOpenInfo != null)
        {
            if (isOpenInfo.ActivityID == Sp_Activity_ID)
            {
                // A result of 0 starts matching; any other value only shows the not-open tip.
                if (isOpenInfo.result == 0)
                {
                    WaitingOthers();
                }
                else
                {
                    Tips.SetTipsText("活动未到开放时间", string.Empty);
                }
            }
        }
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
    }

    /// <summary>
    /// Opens the team adjustment dialog and points both its OK and return buttons at
    /// OnAdjustPanelClose, so either way out redraws the team.
    /// </summary>
    void OnAdjustButtonClick(GameObject btnObj)
    {
        if (m_ButtonAjust.state != UIButtonColor.State.Disabled)
        {
            var dialog = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI") as CommonTeamAjustUI;
            UIEventListener.Get(dialog.m_ButtonOK.gameObject).onClick = OnAdjustPanelClose;
            UIEventListener.Get(dialog.m_ButtonReturn.gameObject).onClick = OnAdjustPanelClose;
        }
    }

    void OnAdjustPanelClose(GameObject btnObj)
    {
        UpdateMyTeam();
    }
    /// <summary>
    /// Handles the challenge data reply: shows remaining tries, passes isopen != 0 to the red-hint
    /// update, and rebuilds the award preview. Null parameters return early; a payload of another
    /// type sets m_Data to null and returns.
    /// </summary>
    private void onGetData(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        if (parameter == null)
            return;
        if (parameter.msgParameter == null)
            return;

        m_Data = parameter.msgParameter as RENNOTIA.MsgData_sRealTimePK1v1Data;
        if (m_Data == null)
            return;

        if (m_LeftTimes != null)
            m_LeftTimes.SetActive(m_Data.times < MaxTimes);
        SetLabelText(Left_Times_Num, FormatChallengingTimes(m_Data.times));

        if (ShouldConsumeRedHintInfoData())
        {
            if (m_Data.isopen != 0)
            {
                ComsuneRedHintInfoData(true);
            }
            else
            {
                ComsuneRedHintInfoData(false);
            }
        }

        var record = CsvMgr.GetGlobalConfig();
        var expCharRecord = Configs.CsvLoader.GetRecordExpChar(1);

        // Awake is called explicitly before Clear, and the preview is rebuilt from empty on every
        // reply.
        m_AwardTips.Awake();
        m_AwardTips.Clear();
        // Three tiers by times used: below realtime1v1timesMoba2 both win items doubled, below
        // MaxTimes both at normal counts, otherwise the single xuezhanWinItem. With the config at
        // 2: times 1 doubles, times 3 is normal, times 4 gives the single item.
        if (m_Data.times < record.realtime1v1timesMoba2)//前realtime1v1timesMoba2次对战
        {
            m_AwardTips.AddItem(expCharRecord.xuezhanWinItemID_0, expCharRecord.xuezhanWinItemNum_0 * 2);
            m_AwardTips.AddItem(expCharRecord.xuezhanWinItemID_1, expCharRecord.xuezhanWinItemNum_1 * 2);
        }
        else if (m_Data.times < MaxTimes)
        {
            m_AwardTips.AddItem(expCharRecord.xuezhanWinItemID_0, expCharRecord.xuezhanWinItemNum_0);
            m_AwardTips.AddItem(expCharRecord.xuezhanWinItemID_1, expCharRecord.xuezhanWinItemNum_1);
        }
        else
        {
            m_AwardTips.AddItem(expCharRecord.xuezhanWinItemID, expCharRecord.xuezhanWinItemNum);
        }
    }
    /// <summary>
    /// Returns true once remaining tries (MaxTimes - times) fall below 1, e.g. times 4 or more;
    /// times 3 leaves 1 and returns false. The inner if is the whole body of the isDebug check, so
    /// with OnlineGameMgr.isDebug set it always returns false and shows no tip.
    /// </summary>
    public static bool IsChallengingTimesOver(int times, bool shouldTakeTips)
    {
		if(!RENNOTIA.OnlineGameMgr.isDebug)
        if (MaxTimes - times < 1)
        {
            if (shouldTakeTips)
            {
                Tips.SetTipsText("今日挑战次数用完", "OnItemClick");
            }
            return true;
        }
        return false;
    }
    public static string FormatChallengingTimes(int times)
    {
        // Remaining over maximum, clamped at zero: times 1 gives 3/4, times 6 gives -2, shown as
        // 0/4.
        int result = MaxTimes - times;
        if (result < 0)
        {
            result = 0;
        }
        return result + "/" + MaxTimes.ToString();
    }

    /// <summary>
    /// On the disabling call, cancels the sign-up unless the manager reports the game started,
    /// clears MatchingShow and removes the same five listeners as OnDisable. mobaInstance is used
    /// without a null check here, so Awake must have set it.
    /// </summary>
    public override void Hide(bool disable)
    {
        base.Hide(disable);
        if (disable)
        {
            if (!mobaInstance.IsStart())
            {
                RENNOTIA.NetLogicGame.Instance.sendReqCancelRealTimePK1V1ChallengeMoba(signUpId);
            }
            mobaInstance.MatchingShow = false;
            RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, GE_MSG_1V1_Moba_TARGETACTORID);
            RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_DATA, onGetData);
            RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);

        }
     
    }

    #region 3v3
    /// <summary>
    /// Last challenge data reply, written by onGetData and onGetDataForRedHint.
    /// </summary>
    RENNOTIA.MsgData_sRealTimePK1v1Data m_Data;
    /// <summary>
    /// Update treats a match as found only when this and the next two are all non-null; Reset
    /// clears all three.
    /// </summary>
    RENNOTIA.MsgData_sActorViewActorData msgViewActorData;
    RENNOTIA.MsgData_sEnterScene msgEnterScene;
    RENNOTIA.MsgData_sRealTimePK1v1TargetInfo msgTargetInfo;
    
    
    RENNOTIA.MobaBaseMgr mobaInstance;
    CommonTopBar m_CommonTopBar;
    /// <summary>
    /// Refreshes msgViewActorData from the manager's view data for remote player 0; an actor id of
    /// 0 means none is known yet and leaves the field unchanged.
    /// </summary>
    void GE_MSG_VIEWACTOR(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        var viewActorData = paramter.msgParameter as RENNOTIA.MsgData_sActorViewActorData;
        if (mobaInstance != null)
        {
            int enemyActorId = mobaInstance.FindRemotePlayerActorId(0);
            if (enemyActorId != 0)
            {
                msgViewActorData = mobaInstance.FindViewActorData(enemyActorId);
            }
        }
    }

    void GE_MSG_FUBEN_ON_ENTER_SCENE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Stores the payload, null if it is another type, then refreshes the enemy view data the
        // same way as GE_MSG_VIEWACTOR.
        msgEnterScene = paramter.msgParameter as RENNOTIA.MsgData_sEnterScene;
        if (mobaInstance != null)
        {
            int enemyActorId = mobaInstance.FindRemotePlayerActorId(0);
            if (enemyActorId != 0)
            {
                msgViewActorData = mobaInstance.FindViewActorData(enemyActorId);
            }
        }
    }

    void GE_MSG_1V1_Moba_TARGETACTORID(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Whichever of the three match messages arrives last completes the set that Update waits
        // for.
        msgTargetInfo = paramter.msgParameter as RENNOTIA.MsgData_sRealTimePK1v1TargetInfo;
        if (mobaInstance != null)
        {
            int enemyActorId = mobaInstance.FindRemotePlayerActorId(0);
            if (enemyActorId != 0)
            {
                msgViewActorData = mobaInstance.FindViewActorData(enemyActorId);
            }
        }
    }
    void GE_MSG_SYNSIGNINFO(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sSynToSignUpInfo info = paramter.msgParameter as RENNOTIA.MsgData_sSynToSignUpInfo;
        if (info != null)
        {
            // A negative mapid shows a data-tampering error dialog and resets the panel, which
            // also stops Update's search; no cancel request is sent here.
            if (info.mapid < 0)
            {
                TipsDialog.SetSingleText("人物数据被篡改,导致异常", "确定", null);
                Reset();
            }
        }
    }
    /// <summary>
    /// Gates Update; bReadyEnterGame then marks a found match and stops the search label and
    /// timeout until Reset clears it.
    /// </summary>
    bool bStartSearching;
    bool bReadyEnterGame = false;
    /// <summary>
    /// Counts down on m_LabelSearch from 5 to 1, one second per step, then asks the manager to
    /// enter the scene.
    /// </summary>
    IEnumerator Countdownfunc()
    {
        for (int i = 5; i > 0; i--)
        {
            m_LabelSearch.text = "匹配成功，" + i + "秒后进入战斗!";
            yield return new WaitForSeconds(1);
        }
        mobaInstance.OnEnterScene();
        yield return null;
    }
    /// <summary>
    /// Per-frame poll while searching. Match detection runs before the timeout check, so a match
    /// found in the frame that passes 30 seconds is still taken.
    /// </summary>
    private void Update()
    {
        if (bStartSearching)
        {
            if (msgViewActorData != null && msgEnterScene != null && msgTargetInfo != null)
            {
                Tips.SetTipsText("匹配成功", string.Empty);
                m_ButtonChallenge.gameObject.SetActive(false);
                SetEnemyInfo(msgViewActorData);
                mobaInstance.BeginWaitingStartGame();

                // 关闭消息循环
                msgEnterScene = null;
                msgTargetInfo = null;

                // Clearing msgEnterScene and msgTargetInfo above makes the match test false from
                // the next frame, so the countdown starts only once.
                StartCoroutine(Countdownfunc());

                bReadyEnterGame = true;
            }
            if (!bReadyEnterGame)
            {
                float PiPeiTimeCur = Time.time - PiPeiTime;
                // PiPeiTimeLast stays 0 during a search, so the label starts updating after one
                // second and then every frame while visible; Convert.ToInt32 rounds, e.g. 2.6
                // seconds shows 3.
                if (PiPeiTimeLast < PiPeiTimeCur - 1 && m_LabelSearch.gameObject.activeInHierarchy &&
                    !bReadyEnterGame)
                {
                    m_LabelSearch.text = "正在匹配:" + Convert.ToInt32(PiPeiTimeCur) + "秒";
                }


                // After more than 30 seconds without a match the search is dropped, the panel
                // reset and the server sign-up cancelled.
                if (PiPeiTimeCur > 30)
                {
                    bStartSearching = false;
                    Tips.SetTipsText("匹配失败", string.Empty);
                    Reset();
                    //取消与服务器的匹配
                    CancleSignUp();
                }
            }
        }
    }

    /// <summary>
    /// Fills the enemy side from the matched player's view data: name line, power and up to three
    /// creature cards. A slot is skipped when view data or appear data is missing or GetPlayerAttr
    /// returns null, so fewer than three cards can appear.
    /// </summary>
    void SetEnemyInfo(RENNOTIA.MsgData_sActorViewActorData view)
    {
        m_LabelEnemyName.text = "Lv." + view.level + " " + view.actorname;
        m_GridEnemy.DestroyAll();
        m_LabelSearch.gameObject.SetActive(true);
        m_GridEnemy.gameObject.SetActive(true);
        m_LabelEnemyName.gameObject.SetActive(true);
        m_LabelEnemyPower.gameObject.SetActive(true);

        // The view data is fetched again by actor id rather than taken from the argument, and the
        // attribute list is built from that result.
        RENNOTIA.MsgData_sActorViewActorData enemyViewData = mobaInstance.FindViewActorData(view.actorid);
        List<PlayerAttr> attrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(enemyViewData);
        for (byte i = 0; i < 3; i++)
        {
            if (enemyViewData == null)
            {
                continue;
            }
            RENNOTIA.MsgData_sOtherActorAppear enemyAppearData = mobaInstance.FindActorAppear(view.actorid);
            if (enemyAppearData == null)
                continue;

            BaseAttr attr = mobaInstance.GetPlayerAttr(attrList, enemyViewData, i);
            
            if (attr != null)
            {
                GameObject go = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy") as GameObject);
                MatchBattleItem item = go.GetComponent<MatchBattleItem>();

                item.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
                item.m_SliderStar.MaxValue = 8;
                item.m_SliderStar.CurValue = attr.StarLevel;
                item.m_LabelName.text = attr.CreatureDisplayDesc.name;
                item.m_LabelLevel.text = attr.Level.ToString();
                item.m_LabelScore.gameObject.SetActive(false);
                item.m_LabelScoreDead.gameObject.SetActive(false);

                item.m_LabelOrder.gameObject.SetActive(true);
                item.m_LabelOrder.text = (i + 1).ToString();

                // The awakening label appears only at StarLevel 8 or more, the slider's maximum.
                item.m_LabelJuexingLevel.gameObject.SetActive(attr.StarLevel >= 8);
                item.m_LabelJuexingLevel.text = attr.WakeupLevel.ToString();
            }
        }

        // Lays out the cards after all have been added.
        m_GridEnemy.Reposition();
        m_LabelEnemyPower.text = view.attackpower.ToString();
    }

    /// <summary>
    /// Redraws the player's own team from CardMgr's team 1 and totals PowerCount over filled slots
    /// for the power label. Order labels use the array index, so with the second slot empty the
    /// cards read 1 and 3.
    /// </summary>
    void UpdateMyTeam()
    {
        m_LabelMyName.text = "Lv." + MainRole.Instance.level + " " + MainRole.Instance.name;
        m_GridTeam.DestroyAll();

        BaseAttr[] team = CardMgr.Instance.TeamDict[1];
        int power = 0;
        for (int i = 0; i < team.Length; i++)
        {
            BaseAttr attr = team[i];

            if (attr == null)
                continue;

            GameObject go = NGUITools.AddChild(m_GridTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine") as GameObject);
            MatchBattleItem item = go.GetComponent<MatchBattleItem>();

            item.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
            item.m_SliderStar.MaxValue = 8;
            item.m_SliderStar.CurValue = attr.StarLevel;
            // Own cards take the name from CardRecord, while enemy cards use CreatureDisplayDesc.
            item.m_LabelName.text = attr.CardRecord.name;
            item.m_LabelLevel.text = attr.Level.ToString();
            power += attr.PowerCount;
            item.m_LabelScore.gameObject.SetActive(false);
            item.m_LabelScoreDead.gameObject.SetActive(false);

            item.m_LabelOrder.gameObject.SetActive(true);

            item.m_LabelOrder.text = (i+1).ToString();

            item.m_LabelJuexingLevel.gameObject.SetActive(attr.StarLevel >= 8);
            item.m_LabelJuexingLevel.text = attr.WakeupLevel.ToString();
        }

        m_GridTeam.Reposition();
        m_LabelMyPower.text = power.ToString();
    }

    /// <summary>
    /// One-shot handler for the red-hint request: updates the hint from isopen, then unsubscribes
    /// itself.
    /// </summary>
    void onGetDataForRedHint(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_Data = parameter.msgParameter as RENNOTIA.MsgData_sRealTimePK1v1Data;

        if (ShouldConsumeRedHintInfoData())
        {
            if (m_Data.isopen != 0)
            {
                ComsuneRedHintInfoData(true);
            }
            else
            {
                ComsuneRedHintInfoData(false);
            }
        }
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_DATA, onGetDataForRedHint);
    }
    /// <summary>
    /// Requests challenge data and waits for the reply in onGetDataForRedHint, which removes its
    /// own listener after one reply.
    /// </summary>
    public override void CallRedHintInfo(OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
    {
        base.CallRedHintInfo(OnGetRedHintInfoHandle, panelName, index, id);
        RENNOTIA.NetLogicGame.Instance.sendReqRealTimePK1V1DataMoba();
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_1V1_Moba_DATA, onGetDataForRedHint);
    }
    public override string getPanelName()
    {
        return "3v3实时对战";
    }
	
	/// <summary>
	/// Stores the entry id in the static Sp_Activity_ID, which the challenge click sends and
	/// GE_IS_OPEN matches against, then reports success at once.
	/// </summary>
	public override void RequireToEnter (PanelBase parentPanel, int id, Action SuccessHandle, Action FailureHandle)
	{
		Sp_Activity_ID = id;
		if (SuccessHandle != null)
		{
			SuccessHandle ();
		}
	}
	
    #endregion

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    /// <summary>
    /// Plays the top bar's leave animation and returns to GongChengUI after PanelMainUI.ANIM_TIME;
    /// only DelayShowTopBar sets m_CommonTopBar, so Show(true) must have run at least 0.1 seconds
    /// earlier.
    /// </summary>
    public override void OnReturnPrePanel( bool hasEffect )
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);      
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("GongChengUI", true);
    }

	/// <summary>
	/// Static, so the id set by RequireToEnter is shared by all instances and kept between shows;
	/// 205 applies until it is set.
	/// </summary>
	private static int Sp_Activity_ID = 205;
	
}
