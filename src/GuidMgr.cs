/*
 * Drives the tutorial (guide) flow, reacting to game events. RegisterNetMsg subscribes the
 * handlers and groups the Guide table rows by Level into mData. TriggerGuid, EnterGame and
 * TriggerTaskCrateDrops build a linked chain of Step objects in mState, with mState.mStep as the
 * current step. Window-show events, raised through SendMsgToGuideMgr, run a step when its Wnd
 * matches the shown panel, and step-end events move mState.mStep to mNextStep. A second chain in
 * mStatePve holds the stage-selection steps so onFubenSynResult can restore or record them after a
 * stage result. Separate flags drive the fight-scene skill hints, and finished guide ids live in
 * StoryTiggerMgr.GuideList.
 */
using RENNOTIA;
using System;
using System.Collections.Generic;
using StoryDlg;
using Configs;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class GuidMgr:MonoBehaviour
{
    public bool  FirstEnterGame     = false;
    /// <summary>
    /// True when the date stamp saved under the PlayerPrefs key differs from today's stamp. Setting
    /// true writes today's stamp, so the property reads false for the rest of that day.
    /// </summary>
    public bool DayFirstEnterGame
    {
        get
        {
            DateTime t = System.DateTime.Now;
            // The same format is used in the setter, so a stamp saved earlier today compares equal
            // to this one.
            string timestr = t.ToString("yyyMMdd");
            string guidstr = PlayerPrefs.GetString("DayFirstEnterGame");
            if (guidstr == null)
            {
                return true;
            }
            else
            {
                if (guidstr != timestr)
                {
                    return true;
                }
                
            }
            return false;
        }
        set
        {
            // Assigning false writes nothing, so the stored stamp and the getter's result stay as
            // they were.
            if(value == true)
            {
                DateTime t = System.DateTime.Now;
                string timestr = t.ToString("yyyMMdd");
                PlayerPrefs.SetString("DayFirstEnterGame", timestr);
            }
        }
    }
    
    /// <summary>
    /// 手动跳过指引
    /// 1.手动点击后
    /// 2.spuer会员
    /// 3.导量账号
    /// </summary>
    private static bool mSkipGuide = false;
    /// <summary>
    /// Reading this property also sets SkipGuidLoading to true, so SkipGuidLoading shows whether
    /// the flag has been read since it was last false.
    /// </summary>
    public static bool SkipGuide
    {
        get
        {
            if (!SkipGuidLoading)
            {
                SkipGuidLoading = true;
                
            }
            
            return mSkipGuide;
        }
        set { mSkipGuide = value; }
    }
    public static bool SkipGuidLoading = false;


    /// <summary>
    /// Guide rows keyed by their Level column, filled once in RegisterNetMsg. Each list's order is
    /// the step order used when TriggerGuid, EnterGame and OnEventGuidWndShow link Steps.
    /// </summary>
    Dictionary<int, List<Guide>> mData = new Dictionary<int, List<Guide>>();

    /// <summary>
    /// The running guide chain. mState.mStep is null when no guide is active, and most handlers
    /// return early in that case.
    /// </summary>
    GuidStepState mState = new GuidStepState();
    public GuidStepState CurrState
    {
        get { return mState; }
    }
    /// <summary>
    /// Holds the stage-selection part of the current level. OnEventGuidWndShow fills it and
    /// onFubenSynResult consumes it; while it holds a step, OnEventGuidStepEnd does not record
    /// finished ids.
    /// </summary>
    GuidStepState mStatePve = new GuidStepState();


    /// <summary>
    /// -1 marks the value as not yet read, so the global config is queried on first access only. A
    /// configured value of -1 would be re-read on every access.
    /// </summary>
    private int mGuideMapId = -1;
    public int GuideMapID
    {
        get
        {
            if (mGuideMapId == -1)
            {
                GlobalConfigure tmp = CsvMgr.GetGlobalConfig();
                mGuideMapId = tmp.GuideMapid;
            }
            return mGuideMapId;
        }

    }

    private int mGuideSwitchCaptain = -1;
    public int GuideSwitchCaptain
    {
        get
        {
            if (mGuideSwitchCaptain == -1)
            {
                GlobalConfigure tmp = CsvMgr.GetGlobalConfig();
                mGuideSwitchCaptain = tmp.GuideSwitchCaptain;
            }
            return mGuideSwitchCaptain;
        }
    }

    public bool GuidScence
    {
        get
        { return RENNOTIA.MainRole.Instance.mapid == GuideMapID; }
    }
    private bool mBLevelGuidTrigger = false;
    public bool BLevelGuidTrigger
    {
        get { return mBLevelGuidTrigger; }
        set { mBLevelGuidTrigger = value; }
    }

    private bool mWuJiangShangzhanGuid = false;
    public bool WuJiang
    {
        get { return mWuJiangShangzhanGuid; }
        set { mWuJiangShangzhanGuid = value; }
    }

    /// <summary>
    /// Set to the current step's id each time a window-show event is handled, and to -1 when no
    /// step is active. The Wujian checks compare against this value, so they reflect the last shown
    /// step.
    /// </summary>
    private int mCurGuidID = 0; 
    public int CurGuidID
    {
        get { return mCurGuidID; }
        set
        {
            mCurGuidID = value;
        }
    }

    /// <summary>
    /// Once true, onGuideHeji stops showing its skill hint for the rest of the session.
    /// </summary>
    private bool mCanHeji = false;
    /// <summary>
    /// 是否处于吴将的第一次指引状态
    /// </summary>
    /// <returns></returns>
    public bool WujianFirstGuid()
    {
        // True only when the current step targets the literal window name checked here and the
        // last shown guide id equals the client setting for the first Wujian guide.
        bool result = false;
        if (mState != null)
        {
            if (mState.mStep != null)
            {
                if (mState.mStep.mGData.Wnd == "xxxxxxx" && mCurGuidID == ClientSetting.Instance.GetIntValue("WujianFirstGuid"))
                {
                    result = true;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// 是否处于吴将的第二次指引状态
    /// </summary>
    /// <returns></returns>
    public bool WujianSecondGuid()
    {
        bool result = false;
        if (mState != null)
        {
            if (mState.mStep != null)
            {
                if (mState.mStep.mGData.Wnd == "xxxxxxx" && mCurGuidID == ClientSetting.Instance.GetIntValue("WujianSecondGuid"))
                {
                    result = true;
                }
            }
        }

        return result;
    }
    //是否吴将招募指引。
    public bool WujianZhaomuGuid()
    {
        // Matches the recruit step by window and control name only, with no id check.
        bool result = false;
        if (mState.mStep != null)
        {
            if (mState.mStep.mGData.Wnd.Equals("PanelCardTeam") && mState.mStep.mGData.Control.Equals("cardItemGray0"))
            {
                result = true;
            }
        }

        return result;
    }
    
    /// <summary>
    /// The instance is owned by CoreEntry; this class keeps no static reference of its own.
    /// </summary>
    static public GuidMgr Instance
    {
        get { return RENNOTIA.CoreEntry.GuideMgr; }
    }
    static public void LoadSkipGuidCfg(string use = null)
    {
        // Reset first so every path below decides the flag anew, and an early return leaves it
        // true only when a rule matched.
        SkipGuide = false;
        byte[] datas = NGUITools.Load(LoginWndMgr.mUseConfig);
        string name = string.Empty;
        // An explicit name in use takes priority, and the config file is then ignored even when
        // present. Otherwise the account name is the first '|' field of the file.
        if (datas != null && use == null)
        {
            string resulttemp = System.Text.Encoding.UTF8.GetString(datas);
            string[] values = resulttemp.Split('|');
            name = values[0];
        }
        else
        {
            name = use ?? string.Empty;
        }

        // ToUpper makes the match case-insensitive, so "vip" and "Vip" anywhere in the name both
        // skip the guide.
        if (name.ToUpper().Contains("VIP"))
        {
            SkipGuide = true;
            return;
        }
        if (name.Equals("test8") || name.Equals("test9") || name.Equals("test10"))
        {
            SkipGuide = true;
            return;
        }

     
            TextAsset text = RENNOTIA.CoreEntry.gResLoader.Load("Data/NoGuidAccount", typeof(TextAsset)) as TextAsset;
            // Each line is a name prefix. TrimEnd removes a trailing carriage return, and tabs
            // become spaces before the final trim.
            string[] textarray = text.ToString().Split('\n');
            if (textarray != null)
            {
                for (int i = 0; i < textarray.Length; i++)
                {
                    string skipName = textarray[i].TrimEnd();
                    skipName = skipName.Replace('\t', ' ');
                    skipName = skipName.Trim();
                    // Lines shorter than two characters are skipped, so a blank line cannot become
                    // the bare pattern that matches any name with a 9 followed by a digit.
                    if (skipName.Length < 2)
                    {
                        continue;
                    }
                    // The line is used as a regex prefix followed by 9 and one digit, matched
                    // anywhere in the name. For the line "abc", "abc95" and "xabc90y" match, while
                    // "abc12" does not.
                    if (Regex.Matches(name, skipName + "9\\d").Count > 0)
                    {
                        SkipGuide = true;
                        return;
                    }
                    else
                    {
                        // The second rule is an exact match. For the line "abc", only the name
                        // "abc100" passes.
                        if (name.Equals(skipName + "100"))
                        {
                            SkipGuide = true;
                            return;
                        }
                    }
                }
            }
        }
    


    /// <summary>
    /// Wraps the panel name in MsgData_Guide and raises GE_Guide_Wnd_Show. Once RegisterNetMsg has
    /// subscribed, OnEventGuidWndShow handles the event.
    /// </summary>
    static public void SendMsgToGuideMgr(string paneName)
    {
        EventParameter para = new EventParameter();

        MsgData_Guide msgdata = new MsgData_Guide();
        msgdata.PanelName = paneName;

        


        para.msgParameter = msgdata;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Wnd_Show, para);
    }

    static public void EnterGuidMap()
    {
        // Clearing both skill flags lets OnEventGuidSkill show its skill hints again in this map.
        GuidMgr.Instance.GuideSkillOne = false;
        GuidMgr.Instance.GuideSkillTwo = false;
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(RENNOTIA.MainRole.Instance.mapid);

        // The order matters: page and core setup and the data load come before enterFight and the
        // scene load for the player's current map.
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.gGameDBMgr.loadDatas();
        CoreEntry.enterFight();
        LoadingWindowImpl.LoadScene(mapDesc.sceneName);
    }

    static public void WujiangGuidEnd()
    {
        // OnEventGuidStepEnd handles this event and advances the active chain by one step.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Step_End, null);  
    }
    /// <summary>
    /// 本地创建服务器才需要执行的监听
    /// 1.引导技能
    /// </summary>
    public void RegisterNetMsg()
    {
       
        // Each call adds every listener again and appends every table row to its level list again,
        // so a second call doubles the steps of each level.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Story_end, Story_end);
      

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_Guide_End, OnEventGuidEnd);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Skill, OnEventGuidSkill);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Step_End, OnEventGuidStepEnd);

        


        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Wnd_Show, OnEventGuidWndShow);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_System_finish, OnEventGuidSystemFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_dodge, OnEventGuideDodge);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, onFubenSynResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_heji, onGuideHeji);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_SwitchCaption, EventSwitchCaption);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Mask_Show, EventMaskShow);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Mask_Hide, EventMaskHide);
        CsvTable tab = CsvMgr.Instance.getTable("Guide");
        // The keys are copied into a list so the loop indexes a fixed snapshot.
        List<int> keys = new List<int>(tab.mIntMap.Keys);

        for (int index = 0; index < keys.Count; index++)
        {
            Guide gData = CsvLoader.GetRecordGuide(keys[index]);


            // The first row seen for a level creates that level's list, and later rows are
            // appended in the order the key collection yields them.
            if (!mData.ContainsKey(gData.Level))
            {
                mData[gData.Level] = new List<Guide>();
            }

            List<Guide> lGData = mData[gData.Level];
            lGData.Add(gData);
        }

    }

    public void EventSwitchCaption(GameEvent ge, EventParameter paramter)
    {
        // Any non-null parameter skips the map checks and goes straight to the second skill hint.
        if (paramter != null)
        {
            TriggerSkillOne();
            return;
        }
        // Without a parameter, the captain-switch hint shows only in a fight on the configured map
        // that has not been passed yet.
        if (RENNOTIA.MainRole.Instance.mapid == GuideSwitchCaptain)
        {
            if (RENNOTIA.CoreEntry.InFightScene && !GetFubenPass(GuideSwitchCaptain))
            {

                GameObject obj = GetExeObj("PanelFightUI/PanelFightUI", "PBF_Background2");
                if (obj != null)
                {
                    RENNOTIA.GuidPanel.Guid(obj, 0.2f, "更换队长，队长可以手动操作释放技能", Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.RIGHT, 0);

                    obj.SetActive(true);
                }

            }
        }
    }

    public void EventMaskShow(GameEvent ge, EventParameter paramter)
    {
        MainPanelMgr.Instance.ShowDialog("GuidMaskPanel");
    }
    public void EventMaskHide(GameEvent ge, EventParameter paramter)
    {
        MainPanelMgr.Instance.HideDialog("GuidMaskPanel");
    }

    public void Story_end(GameEvent ge, EventParameter paramter)
    {

        // The two hints below are independent checks, so both the joystick hint and the
        // auto-battle hint can show in the same call.
        if (RENNOTIA.CoreEntry.gGameMgr.GuidScence)
        {
            GameObject obj = null;
            obj = GetExeObj("PanelFightUI/JoystickBtn", "thumbAlpha");

            if (obj != null)
            {
                GuidPanel.Guid(obj, 0.2f, "[ff5411]前进吧[-]", Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.RIGHT, 200012);
                obj.SetActive(true);
            }
        }
        
        int mapid = RENNOTIA.MainRole.Instance.mapid;
        // The auto-battle hint needs a fight scene, the map configured as fightauto, and that map
        // not yet passed.
        if (RENNOTIA.CoreEntry.InFightScene && mapid == CsvMgr.GetGlobalConfig().fightauto && !GetFubenPass(mapid))
        {
            GameObject obj = null;
            obj = GetExeObj("PanelFightUI/PanelFightUI", "AutoBtn");

            if (obj != null)
            {
                GuidPanel.Guid(obj, 0.2f, "点击开启自动战斗", Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT, 200047);
                obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Depth-first search that returns the first transform with the given name, or null. Each child
    /// is tested before its own subtree, but all of child 0's subtree is searched before child 1.
    /// </summary>
    public static Transform FindTransformInChild(Transform trans, string childName)
    {
        if (trans.name == childName)
        {
            return trans;
        }

        for (int i = 0; i < trans.childCount; i++)
        {
            if (trans.GetChild(i).name == childName)
            {
                return trans.GetChild(i);
            }
            Transform findChildRecursively = FindTransformInChild(trans.GetChild(i), childName);
            if (findChildRecursively != null)
            {
                return findChildRecursively;
            }
        }

        return null;
    }

    /// <summary>
    /// Fight-scene windows come from FrameManager, using paths such as "PanelFightUI/PanelFightUI";
    /// other windows come from MainPanelMgr by panel name. Returns null if the window is not open
    /// or holds no such control.
    /// </summary>
    public static GameObject GetExeObj(string wndName, string controlName)
    {
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            GameObject wnd = null;
            if (FrameManager.FM.QueryFrameWithName(wndName, out wnd))
            {
                Transform tran = FindTransformInChild(wnd.transform, controlName);
                if (tran != null)
                {
                    return tran.gameObject;
                }
            }

        }
        else
        {
            PanelBase panel = MainPanelMgr.Instance.GetPanel(wndName);
            if (panel != null)
            {
                Transform tran = FindTransformInChild(panel.transform, controlName);
                if (tran != null)
                {
                    return tran.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 指引判断,最终检查点
    /// </summary>
    /// <param name="paneName"></param>
    public void GuidCheck(string paneName)
    {
        // Only re-shows the current step's mask when the named panel is that step's window. It
        // never advances or starts a step.
        if (SkipGuide)
        {
            return;
        }

        if (paneName.Equals("choukaAwardPanel"))
        {
            return;
        }

        if (mState.mStep != null)
        {
            if (mState.mStep.mGData.Wnd.Equals(paneName))
            {
                
                mState.mStep.ShowMask();
                
            }
        }
    }

 

    /// <summary>
    /// 获取本地pve关卡指引Id
    /// </summary>
    /// <returns></returns>
    public int GetPveMapId()
    {
        // Returns the MapId of the stage0 stage-selection step if it is the current step,
        // otherwise the next step's, otherwise 0. It looks only one step ahead.
        int mapid = 0;
        if (mState.mStep != null)
        {

            if (mState.mStep.mGData.Wnd.Equals("PanelChooseStage") && mState.mStep.mGData.Control.Contains("stage0"))
            {
                mapid = mState.mStep.mGData.MapId;
            }

            if (mapid == 0)
            {
                if (mState.mStep.mNextStep != null)
                {
                    if (mState.mStep.mNextStep.mGData.Wnd.Equals("PanelChooseStage") && mState.mStep.mNextStep.mGData.Control.Contains("stage0"))
                    {
                        mapid = mState.mStep.mNextStep.mGData.MapId;
                    }
                }
            }
        }
        return mapid;
    }

    public static bool GetFubenPass(int mapid)
    {
        return FbPassMgr.Instance.IsPass(mapid);
    }

   






    public void OnEventGuidEnd(GameEvent ge, EventParameter paramter)
    {
        // Index 1 of the scene's arrow array is the arrow shown when the guide story ends on the
        // guide map.
        if (RENNOTIA.CoreEntry.gGameMgr.GuidScence)
        {
            GameObject temp = RENNOTIA.CoreEntry.gSceneMgr.ArrowBbjArray[1];
            if (temp != null)
            {
                temp.SetActive(true);
            }
        }

    }

    private bool bGuideSkillOne = false;
    public bool GuideSkillOne
    {
        get { return bGuideSkillOne; }
        set { bGuideSkillOne = value; }
    }
    private bool bGuideSkillTwo = false;
    public bool GuideSkillTwo
    {
        get { return bGuideSkillTwo; }
        set { bGuideSkillTwo = value; }
    }
    private bool bGuideSkill = false;
    public void OnEventGuidSkill(GameEvent ge, EventParameter paramter)
    {

        // Zone 0 sets up the first skill hint and zone 1 the second; each runs once until
        // EnterGuidMap or ClearData clears its flag.
        if (RENNOTIA.CoreEntry.gGameMgr.GuidScence)
        {
            if (RENNOTIA.CoreEntry.gSceneMgr.curOpenZoneID == 0)
            {
                // Shows the fight UI with only the first skill container visible: containers 05,
                // 02, 03 and 04 are hidden, then 01 is shown and highlighted.
                if (!bGuideSkillOne)
                {
                    bGuideSkillOne = true;
                    FrameManager.FM.ShowUIByName("PanelFightUI/PanelFightUI");
                    GameObject obj = GetExeObj("PanelFightUI/PanelFightUI","SkillUI");
                    if (obj != null)
                    {
                        obj.SetActive(true);
                    }

                    obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_05");
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                    obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_02");
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                    obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_03");
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                    obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_04");
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                    obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_01");
                    if (obj != null)
                    {
                        obj.SetActive(true);
                        GuidPanel.Guid(obj, 0.2f, string.Empty, Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT, 0);

                    }

                }

            }
            if (RENNOTIA.CoreEntry.gSceneMgr.curOpenZoneID == 1)
            {
                // Only zone 1 reads the parameter, so zone 0 works with any parameter value.
                int nskillId = paramter.intParameter1;
                if (nskillId == 2 && !bGuideSkillTwo)
                {
                    bGuideSkillTwo = true;
                    TriggerSkillTwo();

                }
            }
           
        }
    }
    public void TriggerSkillOne()
    {
        
            GameObject obj = null;

            // Reveals the second skill container with a highlight, then arrow index 2 if the array
            // has more than two entries.
            obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_02");
            if (obj != null)
            {
                obj.SetActive(true);
                GuidPanel.Guid(obj, 0.2f, string.Empty, Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT, 0);

            }

            if (RENNOTIA.CoreEntry.gSceneMgr.ArrowBbjArray.Length > 2)
            {
                if (RENNOTIA.CoreEntry.gSceneMgr.ArrowBbjArray[2] != null)
                {
                    RENNOTIA.CoreEntry.gSceneMgr.ArrowBbjArray[2].SetActive(true);
                }
                else
                {
                    Debug.LogError("越界判断"); 
                }
            }
    }
    public void TriggerSkillTwo()
    {
        

            GameObject obj = null;
            // Container 04 is only made visible, while container 03 gets the highlight.
            obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_04");
            if (obj != null)
            {
                obj.SetActive(true);
            }
            obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_03");
            if (obj != null)
            {
                GuidPanel.Guid(obj, 0.2f, string.Empty, Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT, 0);
                obj.SetActive(true);
            }
        
    }
    public void OnEventGuidStepEnd(GameEvent ge, EventParameter paramter)
    {
        // Step-end events are ignored in a fight on the fightauto map, and whenever the guide is
        // skipped.
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            if ((CsvMgr.GetGlobalConfig().fightauto == RENNOTIA.MainRole.Instance.mapid) == true) 
            {
                return;
            }
        }
        if (SkipGuide)
        {
            return;
        }
        if (mState.mStep == null)
        {
            mCurGuidID = -1;
            return;
        }

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_MAINUI_BottomCtl_Show,null);

        // Finished ids are recorded here only when no stage-selection chain exists. Those steps
        // are recorded by onFubenSynResult after a nonzero grade instead.
        if (mStatePve.mStep == null)
        {
            StoryDlg.StoryTiggerMgr.Instance.addGuide((ushort)mState.mStep.mGData.id);
        }

        int storyid = mState.mStep.mGData.BehindStoryId;

        
        // Both branches advance the chain. Leaving the special window step also closes the
        // GuideWujiang dialog.
        if (mState.mStep.mGData.Wnd.Equals("xxxxxxx"))
        {
            mState.mStep = mState.mStep.mNextStep;
            MainPanelMgr.Instance.HideDialog("GuideWujiang");
        }
        else
        {
            mState.mStep = mState.mStep.mNextStep;
        }

        if (mState.mStep != null)
        {
            GuidPanel.GuidShowMask();
            
        }

        if (mState.mStep != null)
        {
            // Steps whose Animation column holds "否" run right away, after a front story if one is
            // set. Other steps wait for their window-show event or finish event 8.
            if (mState.mStep.mGData.Animation=="否")
            {
                if (!TriggerStoryFront())
                {
                    TriggerGuideStep();
                }
            }
            
        }
        
    }

    /// <summary>
    /// 进游戏外显开始指引
    /// </summary>
    public void startFirstGuid()
    {
        // Marks the main UI as the panel to return to, then starts the level 0 guide.
        RENNOTIA.CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
        TriggerGuid(0);
    }

    //震惊弹窗外显指引回MainUI
    public void LevelGuidGoToMainUI()
    {
        // Clears the level-guide flag. In a fight it hides the result panel, restores normal time
        // scale and quits the fight; otherwise it shows the main UI.
        CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
        mBLevelGuidTrigger = false;
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            FrameManager.FM.HideUIByName("StageResult/PanelResult1");
            CoreEntry.gTimeMgr.TimeScale = 1f;
            GameMgr.QuitGame();
        }
        else
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }
    /// <summary>
    /// 主线剧情任务出现时的Guid指引，若有掉落指引，主线剧情任务将不出现
    /// </summary>
    public int nMainTaskCount = 1;
    /// <summary>
    /// Shows the tip for the level -2 row whose Step equals nMainTaskCount. If none exists, a
    /// random Step from 1 to 3 is tried; for example, count 5 with steps 1–4 defined picks 1, 2 or
    /// 3.
    /// </summary>
    public void TriggerMainTaskTimeOut()
    {
        int step = nMainTaskCount;
        int level =-2;

        List<Guide> lGData=new List<Guide>();
            if (!mData.TryGetValue(level, out lGData))//有这个引导列表
            {
                return;
            }

            Guide tmp=lGData.Find((Guide s) => { return s.Step== step; });
            if(tmp==null)
            {
                int index = 6;
                System.Random ran=new System.Random();
                step = ran.Next(1, 4);
                tmp = lGData.Find((Guide s) => { return s.Step == step; });
            }
            if (tmp == null)
            {
                return;
            }
            // The counter rises only when a row was found, so a missing level or step leaves it
            // unchanged.
            nMainTaskCount++;
            MainTaskTipsPanel.Guid(GetExeObj(tmp.Wnd, tmp.Control), 0, tmp.Text, (Guide.CanShowPicEnum)tmp.CanShowPic, (Guide.PicPositonEnum)tmp.PicPositon, tmp.speechID);

    }

    /// <summary>
    /// Replaces the active chain with all rows of the level, in list order. Levels 1 to 9999 also
    /// set the level-guide flag, and only levels above 20000 run the first step at once; others
    /// wait for a window-show event.
    /// </summary>
    public void TriggerGuid(int level)
    {

        if (SkipGuide)
        {
            return;
        }

        //每一级的表格
        List<Guide> lGData = new List<Guide>();
        if (!mData.TryGetValue(level, out lGData))//有这个引导列表
        {
            return;
        }

        if(level<10000&&level>0)
        {
            mBLevelGuidTrigger = true;
        }

        LogMgr.LogError(string.Format("triggerGuid level : {0}",level));

        Step step = new Step();
        for (int index = 0; index < lGData.Count; index++)
        {
            // Only the first row is checked against finished ids. If it is done, the whole level
            // is skipped, unless the guideTest client setting allows a replay.
            if (index == 0)
            {
                //第一次判断
                if (IsContainStoryID(lGData[index].id))
                {
                    LogMgr.DebugLog(string.Format("已指引id: {0}", lGData[index].id));
                    if (!ClientSetting.Instance.GetBoolValue("guideTest"))
                    {
                        return; //直接判断是否走完指引
                    }

                }
                step.mGData = lGData[index];
                mState.mStep = step;
            }
            else
            {
                Step tmpStep = new Step();
                tmpStep.mGData = lGData[index];
              
                step.mNextStep = tmpStep;
                step = tmpStep;
            }
        }


        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_MAINUI_BottomCtl_Show, null);
        //执行引导逻辑
        if (mState != null)
        {
            // Level 20001 runs its first step with a near-zero delay, while level 5 only sets the
            // flag and chain here.
            if (level > 20000)
            {
                mState.mStep.exe(0.0001f);
            }
        }
    }

    /// <summary>
    /// Read from client settings on every access rather than cached.
    /// </summary>
    private int m_CrateDropGuidID
    {
        get
        {
            return ClientSetting.Instance.GetIntValue("CrateDropGuidID");
        }
    }
    /// <summary>
    /// Offers the crate-drop guide only when guides are not skipped, no chain is active, and its id
    /// is not yet recorded as finished.
    /// </summary>
    public bool IsCanTaskCrateDrops()
    {
        if (SkipGuide)
        {
            return false;
        }
        if (mState.mStep!=null)
        {
            return false;
        }
        //到这里,没有指引的情况下,大部分指引会删除了,而掉落指引可能还没删除
        return !StoryTiggerMgr.Instance.IsContainStoryID(m_CrateDropGuidID);
    }

    public void TriggerTaskCrateDrops()
    {
        // Drops any stage-selection chain and replaces the active chain with this single step,
        // which runs at once.
        mStatePve.mStep = null;
        Step step = new Step();
        step.mGData = CsvLoader.GetRecordGuide(m_CrateDropGuidID);
        mState.mStep = step;
        step.mNextStep = null;
        mState.mStep.exe(0.0001f);
    }

    void TriggerGuideStep()
    {
        // Nothing happens unless the step's window is currently shown.
        if (mState.mStep.IsWndShow())
        {
            if (mState.mStep.mGData.Wnd.Equals("DuoBaoUI") && mState.mStep.mGData.Control.Contains("item"))
            {
                int index = 0;
                // The text after "item" is the book index, so "item3" scrolls DuoBaoUI to book 3.
                // A failed parse leaves 0.
                int.TryParse(mState.mStep.mGData.Control.Substring(4), out index);
                DuoBaoUI duoBaoUI = (DuoBaoUI)MainPanelMgr.Instance.GetPanel("DuoBaoUI");
                duoBaoUI.LocationToCurrentBook(index);
            }

            if (mState.mStep.mGData.id == ClientSetting.Instance.GetIntValue("baowujinlianID") || mState.mStep.mGData.id == ClientSetting.Instance.GetIntValue("baowutupoID"))
            {
                RENNOTIA.PlayerAttr petDate = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
                if (petDate != null)
                {
                    // These two steps are skipped instead of shown when slot 4 of the current
                    // card's equipment holds 0.
                    if (petDate.EquipArray[4] == 0)
                    {
                        mState.mStep.GuideSkip();
                        return;
                    }
                }
            }

            if (mState.mStep.mGData.Wnd.Equals("GirlSelectUI") && mState.mStep.mGData.Control.Equals("g1"))
            {
                List<UInt32> beautyList = GirlMgr.Instance.GirlInfo.beautyid;
                if (beautyList.Count > 0)
                {
                    // Rewrites the Guide row's control to the last owned beauty, so [3, 7] gives
                    // "g7". Later uses of the same row see the new control.
                    mState.mStep.mGData.Control = "g" + beautyList[beautyList.Count - 1];
                }
            }

            //强化宝物前置指引
            if (mState.mStep.mNextStep != null && mState.mStep.mNextStep.mGData.Wnd.Equals("HuoDong") &&
                (mState.mStep.mNextStep.mGData.Control.Equals("HuoDongItem4") || mState.mStep.mNextStep.mGData.Control.Equals("HuoDongItem11") || mState.mStep.mNextStep.mGData.Control.Equals("HuoDongItem18"))) 
            {
                // Set before exe when the next step targets one of the listed HuoDong items.
                HuoDong.sJumpLast = true;
            }




            mState.mStep.exe(0.2f);

            LevelUpOpenNews news = CsvLoader.GetRecordLevelUpOpenNews(mState.mStep.mGData.OpenNewID);
            if(news != null)
            {
            }
        }
    }
    /// <summary>
    /// 引导前置,true 需要剧情;false不需要剧情
    /// </summary>
    /// <returns></returns>
    public bool TriggerStoryFront()
    {
        // Starts the step's front story, if one is set, and returns true; the step itself is not
        // run here. It then waits for a later event such as GE_STORY_Guide_System_finish.
        if (mState.mStep == null)
        {
            return false;
        }
        int storyID = mState.mStep.mGData.FrontStoryId;
        if (storyID != 0)
        {
            
            EventParameter para = new EventParameter();
            para.intParameter1 = storyID;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_System, para);
            return true;
        }
        
        return false;
    }
    /// <summary>
    /// 引导后置,true 需要剧情;false不需要剧情
    /// </summary>
    /// <returns></returns>
    public bool TriggerStoryAfter()
    {
        return false;
    }


    public void TriggerStoryFighting(int storyID)
    {
        
        // A story id of 0 raises nothing.
        if(storyID != 0)
        {
            EventParameter para = new EventParameter();
            para.intParameter1 = storyID;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_System_fighting, para);
        }

    }
    public void OnEventGuidWndShow(GameEvent ge, EventParameter paramter)
    {
        if (SkipGuide)
        {
            return;
        }

        // A missing parameter or no active step also resets the id used by the Wujian checks.
        if (paramter == null || mState.mStep == null)
        {
            mCurGuidID = -1;
            return;
        }
        MsgData_Guide msgdata = paramter.msgParameter as MsgData_Guide;
        //记录当前引导id 用于日志记录
        mCurGuidID = mState.mStep.mGData.id;

        // On the stage0 selection step, rebuilds the stage-selection chain from the same level's
        // rows.
        if (mState.mStep.mGData.Wnd.Equals("PanelChooseStage") && mState.mStep.mGData.Control.Contains("stage0"))//找出引导关卡和其下步骤
        {
            List<Guide> lGData = new List<Guide>();
            if (mData.TryGetValue(mState.mStep.mGData.Level, out lGData))
			{
                int firstStep = 0;
				Step step = new Step();
                for (int index = 0; index < lGData.Count; index++)
				{
                    // The loop keeps overwriting firstStep, so the last matching row in the list
                    // is where the chain starts.
                    if (lGData[index].Wnd.Equals("PanelChooseStage") && lGData[index].Control.Contains("stage0"))
					{
                        firstStep = lGData[index].id;
					}
				}

				for (int index = 0; index < lGData.Count; index++)
				{
                    // Rows with smaller ids are left out. For ids 101–105 with 103 the stage0 row,
                    // the chain is 103→104→105.
                    if (lGData[index].id < firstStep)
					{
						continue;
					}
                    if (firstStep==lGData[index].id)
					{
                        step.mGData = lGData[index];
						mStatePve.mStep = step;
                    }
                    else
					{
						Step tmpStep = new Step();
                        tmpStep.mGData = lGData[index];
						step.mNextStep = tmpStep;
						step = tmpStep;
					}
				}
			}
        }
        // Any step outside the stage-selection window discards the stage-selection chain.
        if (!mState.mStep.mGData.Wnd.Equals("PanelChooseStage"))
        {
            mStatePve.mStep = null;
        }
        //吴将的打开招募界面强制替换为执行
        if (msgdata.PanelName == "PanelCardTeam" && mState.mStep.mGData.Wnd.Equals("PanelCardTeam") && mState.mStep.mGData.Control.Equals("DragRoleRange3"))
        {
            BaseAttr[] defteam = CardMgr.Instance.GetDefaultTeam();
            // On the recruit drag step, if default team slot 2 is empty, the client sends the
            // team-change request itself for the card from guideZhaomuId.
            if (defteam != null && defteam.Length>2&& defteam[2] == null)
            {
                PlayerAttr card = CardMgr.Instance.getCard(ClientSetting.Instance.GetIntValue("guideZhaomuId"));
                if (card != null)
                {
                    NetLogicGame.Instance.sendPetChangeTeam((byte)card.ServerID, 0, 0, 1, 3);
                }
            }
        }

        // A front story takes priority. When one starts, the step waits for the story's finish
        // event.
        if (mState.mStep.mGData.Wnd.Equals(msgdata.PanelName))
        {
            if (TriggerStoryFront())
            {
                return;
            }
        }
        if (mState.mStep.mGData.Wnd.Equals(msgdata.PanelName))
        {
            if (msgdata.PanelName == "xxxxxxx")
            {
                MainPanelMgr.Instance.ShowDialog("GuideWujiang");
               
            }
            else
            {
                TriggerGuideStep();
            }
        }
    }

    public void OnEventRoleLeveup(GameEvent ge, EventParameter parameter)
    {
        // The guide for the new level starts only when the level actually changed.
        int level = parameter.intParameter1;
        int newLevel = parameter.intParameter2;
        if (level != newLevel)
        {
            Instance.TriggerGuid(newLevel);
        }
    }

    public void OnEventGuidSystemFinish(GameEvent ge, EventParameter parameter)
    {
        // Value 6 runs the current step as it stands. Value 8 runs it only for steps marked "否" in
        // Animation, playing any front story first. Other values only show the bottom controls.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_MAINUI_BottomCtl_Show, null);
        int name = parameter.intParameter;
        switch (name)
        {
            case 6:
                {
                    if (mState.mStep == null)
                    {
                        break;
                    }
                    if (mState.mStep.mGData.Wnd == "xxxxxxx")
                    {
                        MainPanelMgr.Instance.ShowDialog("GuideWujiang");
                    }
                    else
                    {
                        TriggerGuideStep();
                    }
                    break;
                }
            case 8:
                {
                    if (mState.mStep != null)
                    {
                        if (mState.mStep.mGData.Animation.Equals("否"))
                        {
                            if (!TriggerStoryFront())
                            {
                                TriggerGuideStep();
                            }
                        }
                    }
                }
                break;
            default:
                break;



        }
    }
    public void OnEventGuideDodge(GameEvent ge, EventParameter parameter)
    {
        
        int skillId = parameter.intParameter;
        // Runs once until ClearData clears the flag, and only for the skill id from the
        // guideSkillId client setting.
        if (!bGuideSkill && skillId == ClientSetting.Instance.GetIntValue("guideSkillId"))
        {
            bGuideSkill = true;
            
            GameObject obj = null; 
            obj = GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_05");
            if (obj != null)
            {
                obj.SetActive(true);
                GuidPanel.Guid(obj, 0.2f, string.Empty, Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT,0);
            }

        }
        
    }
    /// <summary>
    /// 闯关结算界面关闭
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    public void onFubenSynResult(GameEvent ge, EventParameter parameter)
    {
        // On the guide map, a nonzero grade starts the first main-UI guide, and the method returns
        // either way. Elsewhere it needs a stage-selection chain and a chapter 1 COMMON map.
        MsgData_sSynFuBenResultAndLevelChange z_rsp = parameter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;
        MsgData_sSynFuBenResult result = z_rsp.award;
        if (RENNOTIA.CoreEntry.gGameMgr.GuidScence)
        {
            if (result.grade != 0)
            {
                GuidMgr.Instance.startFirstGuid();
            }
            return;
           
        }
        if (mStatePve.mStep == null)
        {
            return;
        }
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(RENNOTIA.MainRole.Instance.mapid);
        if (mapDesc == null)
        {
            return;
        }
        if (mapDesc.clientChapter != 1)
        {
            return;
        }
        if (mapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.COMMON)
        {
            return;
        }


        // A zero grade copies the stage-selection head into the active chain so that guide
        // repeats, and the stage-selection chain is kept.
        if (result.grade == 0)
        {
            Step step = new Step();
            step.mGData = mStatePve.mStep.mGData;
            step.mNextStep = mStatePve.mStep.mNextStep;

            
            mState.mStep = step;
           
            
        }
        else
        {
            // Otherwise only the head and its next step are recorded as finished. For 103→104→105,
            // ids 103 and 104 are recorded and the chain is dropped.
            if (mStatePve.mStep != null)
            {
                if (mStatePve.mStep != null)
                {
                    StoryDlg.StoryTiggerMgr.Instance.addGuide((ushort)mStatePve.mStep.mGData.id);
                }
                if (mStatePve.mStep.mNextStep != null)
                {
                    StoryDlg.StoryTiggerMgr.Instance.addGuide((ushort)mStatePve.mStep.mNextStep.mGData.id);
                }
                mStatePve.mStep = null;  

            }
           
      
        }
        
    }

    /// <summary>
    /// 发起合击指引
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    public void onGuideHeji(GameEvent ge, EventParameter parameter)
    {
        // A non-null parameter records id 9999 as done. A null one shows the skill hint if 9999 is
        // not yet recorded and the button is active in the hierarchy.
        if (parameter != null)
        {
            if (!mCanHeji)
            {
                StoryDlg.StoryTiggerMgr.Instance.addGuide(9999);
                mCanHeji = true;
            }
        }
        else
        {
            if (!mCanHeji)
            {
                mCanHeji = StoryDlg.StoryTiggerMgr.Instance.IsContainStoryID(9999);
            }

            if (!mCanHeji)
            {
                GameObject obj = null;
                obj = GetExeObj("PanelFightUI/PanelZhuZhan", "ButtonSkill");
                if (obj != null && obj.activeInHierarchy)
                {
                    obj.SetActive(true);
                    GuidPanel.Guid(obj, 0.2f, "释放美人技技能，体验全屏秒杀", Guide.CanShowPicEnum.YES, Guide.PicPositonEnum.LEFT, 200024);
                }
            }
        }

    }



    public void upDateStoryID(int storyid)
    {
        // Ids already recorded are not added or sent again. The ushort cast wraps large ids, so
        // 70000 is stored as 4464.
        if (!IsContainStoryID(storyid))
        {
            StoryTiggerMgr.Instance.GuideList.Add((ushort)storyid);
            NetLogicGame.Instance.sendFinishGuide(storyid);
        }
       

       
    }
    public bool IsContainStoryID(int storyid)
    {
        // Both sides are cast to ushort, so lookups match the ids stored by upDateStoryID.
        return StoryTiggerMgr.Instance.GuideList.Exists((ushort id) => { return id == (ushort)storyid; });
    }
    //强制执行是时取消指引的技能按钮的触摸问题
    public static void DoEndTouch()
    {
        // Ends the joystick's touch only in a fight scene and only when the joystick frame is
        // found.
        if (CoreEntry.InFightScene)
        {
            GameObject obj = null;
            bool result = FrameManager.FM.QueryFrameWithName("PanelFightUI/JoystickBtn", out obj);
            if (result)
            {
                JoystickImpl joy = obj.GetComponent<JoystickImpl>();
                joy.DoEndTouch();
            }
        }
    }

    /// <summary>
    /// 进入游戏,指引判断
    /// </summary>
    public void EnterGame()
    {
        // Resumes from the last finished id, and does nothing if a chain is active, guides are
        // skipped, the player is on the guide map, or there are no cards.
        FirstEnterGame = true;
        if (mState.mStep != null)
        {
            return;
        }
        if (SkipGuide)
        {
            return;
        }

        if (CoreEntry.gGameMgr.GuidScence)
        {
            return;
        }


        List<ushort> idList = StoryDlg.StoryTiggerMgr.Instance.GuideList;
        if (CardMgr.Instance.CardList.Count == 0)
        {
            return;
        }
        // An empty list or a stored 0 starts from 1001, and a last id of 1002 is treated as 1003.
        int lastId = 0;
        if (idList.Count == 0)
        {
            lastId = 1001;
        }
        else
        {
            lastId = idList[idList.Count - 1];
        }
        if (lastId == 0)
        {
            lastId = 1001;
        }
        if (lastId == 1002)
        {
            lastId = 1003;
        }

        Guide theGuide = Configs.CsvLoader.GetRecordGuide(lastId);
        if (theGuide == null)
        {
            return;
        }

        // Level 999 and a GuideId of 0 mean there is nothing to resume. So does a GuideId equal to
        // the id of the level's last row.
        if (theGuide.Level == 999)
        {
            return;
        }

        List<Guide> lGData = mData[theGuide.Level];
        if (lGData == null)
        {
            return;
        }

        if (lGData[lGData.Count - 1].id == theGuide.GuideId)
        {
            return;
        }

        if (theGuide.GuideId == 0)
        {
            return;
        }



        Guide tmpGuide = Configs.CsvLoader.GetRecordGuide(theGuide.GuideId);


        // GuideId names the row to resume at. If that row's map is already passed, later ids are
        // walked while their map is passed or 0.
        int exitGuidId = theGuide.GuideId;
        if (tmpGuide.MapId != 0)
        {

            if (GetFubenPass(tmpGuide.MapId) == true)
            {
                int tmplevel = tmpGuide.Level;
                // For example, 1006 passed, 1007 with map 0 and 1008 not passed resumes at 1008.
                // Crossing into another level stops at that level's first row.
                do
                {
                    exitGuidId++;
                    tmpGuide = Configs.CsvLoader.GetRecordGuide(exitGuidId);
                    if (tmpGuide == null)
                    {
                        return;
                    }
                    if (tmplevel != tmpGuide.Level)//过一个区
                    {
                        lGData = mData[tmpGuide.Level];
                        if (lGData == null)
                        {
                            return;
                        }

                        break;
                    }
                } while (GetFubenPass(tmpGuide.MapId) || tmpGuide.MapId == 0);
            }
            
        }



        Debug.Log(string.Format("GuidMgr last id: {0}-- exitGuid id: {1}", lastId, exitGuidId));

        Step step = new Step();
        for (int i = 0; i < lGData.Count; i++)
        {
            // Builds the chain from exitGuidId onward in list order. If no row has that id, the
            // chain stays empty.
            if (exitGuidId > lGData[i].id)
            {
                continue;
            }
            if (exitGuidId == lGData[i].id)
            {
                // A nonzero AgainId puts that row's step in front of the resumed step. Its shared
                // row's id becomes 0, so ending that step records id 0.
                if (lGData[i].AgainId != 0)
                {
                    Guide guide = Configs.CsvLoader.GetRecordGuide(lGData[i].AgainId);

                    Step againStep = new Step();
                    againStep.mGData = guide;
                    againStep.mNextStep = step;

                    guide.id = 0;
                    mState.mStep = againStep;
                    step.mGData = lGData[i];
                }
                else
                {
                    step.mGData = lGData[i];
                    mState.mStep = step;
                }
            }
            else
            {
                Step tmpStep = new Step();
                tmpStep.mGData = lGData[i];
                step.mNextStep = tmpStep;
                step = tmpStep;
            }
        }
        theGuide = Configs.CsvLoader.GetRecordGuide(exitGuidId);

    }

    /// <summary>
    /// 结束指引
    /// </summary>
    public void OnSkipGuideBtn()
    {
        
        // Ends both chains at once. Only the crate-drop step is recorded as finished here, so
        // IsCanTaskCrateDrops stops offering it.
        if (mState==null||mState.mStep == null)
        {
            return;
        }

        if (mState.mStep.mGData.id == m_CrateDropGuidID)
        {
            if (!StoryTiggerMgr.Instance.IsContainStoryID(m_CrateDropGuidID))
            {
                StoryTiggerMgr.Instance.addGuide((ushort)m_CrateDropGuidID);
            }

        }
        Guide gData = mState.mStep.mGData;
        List<Guide> lGData = new List<Guide>();
        mState.mStep = null;
        mStatePve.mStep = null;
        
    }
    public void ClearData()
    {
        // Resets both chains, all three skill flags and the main-task counter, and sets
        // FirstEnterGame to true. mData, mCanHeji, mCurGuidID and the level-guide flag keep their
        // values.
        if (mState != null)
        {
            mState.mStep = null;
        }
        if (mStatePve != null)
        {
            mStatePve.mStep = null;
        }
        bGuideSkillOne = false;
        bGuideSkillTwo = false;
        bGuideSkill = false;
        FirstEnterGame = true;
        nMainTaskCount = 1;
    }
   

}
