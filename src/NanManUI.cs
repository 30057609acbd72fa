/*
 * Drives the challenge dialog for one stage chosen on the map panel. The static g_Index picks an
 * easy record g_Index*2+1 and a hard record g_Index*2+2, which are bound to the toggles. Server
 * data messages decide the remaining attempts and whether the challenge or buy controls show. A
 * challenge reply is stored, and the later scene-entry message uses it to load the fight scene.
 * Listeners live from OnEnable to OnDisable.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;

public class NanManUI : PanelBase
{
    public GameObject m_BigBG;
    public GameObject m_SmallBG;
    public UIButton m_ButtonReturn;
    public UIGrid m_GridAward;
    public UIGrid m_GridHeroes;
    public GameObject m_AllAwardPanel;
    public UILabel m_LabelLeftTimes;
    public UILabel m_LabelName;
    public UILabel m_simplePower;
    public UILabel m_flexPower;
    public UIToggle[] m_Toggles;

    /// <summary>
    /// Latest server data. It stays null until the first data message, and the Get helpers treat
    /// null as zero.
    /// </summary>
    MsgData_sNanmanruqinData m_Data;
    /// <summary>
    /// Set by onRequestChallenge and consumed once by onEnterScene.
    /// </summary>
    MsgData_sNanmanruqinChallenge m_ChallengeResult;
    Configs.Nanmanruqin m_CurrentTableDesc;

    public GameObject m_ChallengeParent;
    public GameObject m_BuyTimeParent;
    public UILabel m_buyTimeYuanbao;

    /// <summary>
    /// Stage index set by NanManMapUI before this panel opens; OnEnable and OnChallengeClick derive
    /// record ids from it.
    /// </summary>
    public static int g_Index;
    /// <summary>
    /// Map id of the selected toggle, set by OnToggleClick and used by both challenge requests.
    /// </summary>
    int m_CurrentMapId;
    private CommonTopBar m_CommonTopBar;
    void Awake()
    {
        // Finds the background by its child name, which replaces any value assigned in the
        // inspector.
        m_BigBG = this.FindComponentDeepSearch<Transform>("大黑背景").gameObject; 
    }
    void Start()
    {
        // Tapping the background closes the dialog through the hide tween.
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
   }

    /// <summary>
    /// Returns the attempts left, buytimes+1-times; none left, or no data yet, gives 0.
    /// </summary>
    public int GetRemainTime()
    {
        int remain = 0;
        if (m_Data == null)
        {
            return remain;
        }
        // Example: buytimes 1 and times 1 give 2-1 = 1; buytimes 0 and times 1 fail the test, so
        // the result stays 0.
        if (m_Data.buytimes + 1 > m_Data.times)
        {
            remain = m_Data.buytimes + 1 - m_Data.times;
        }
        return remain;
    }
    public int GetTotalBuyTimes()
    {
        int times = 0;
        // The purchase limit comes from the VIP record for the player's VIP level; with no record
        // the limit is 0.
        Configs.VIPEffect vip = Configs.CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        if (vip == null)
        {
            return times;
        }
        times = vip.param1_13;
        return times;
    }
    public int GetBuyYuanbao()
    {
        int bao = 0;
        if (m_Data == null)
        {
            return bao;
        }
        // Price of the next purchase, read from row buytimes+1, so with no purchases yet it reads
        // row 1. A missing row gives 0.
        Configs.BuyTili buy = Configs.CsvLoader.GetRecordBuyTili(m_Data.buytimes+1);
        if (buy == null)
        {
            return bao;
        }
        bao = buy.resetNanManRuQin_yuanbao;
        return bao;
    }

    public void onGetData(GameEvent ge, EventParameter parameter)
    {
        m_Data = parameter.msgParameter as MsgData_sNanmanruqinData;
        // Challenge controls show while attempts remain, that is, while buytimes+1 > times.
        if (m_Data.buytimes + 1 > m_Data.times)
        {
            m_ChallengeParent.SetActive(true);
        }
        else
        {
            m_ChallengeParent.SetActive(false);
        }
        // They also stay shown once purchases reach the VIP limit, so buying is no longer offered.
        // With a limit of 0 the challenge controls always show.
        if (m_Data.buytimes >= GetTotalBuyTimes())
        {
            m_ChallengeParent.SetActive(true);
        }
        // The buy controls take the opposite of the challenge object's active-in-hierarchy state,
        // which also depends on that object's ancestors.
        m_BuyTimeParent.SetActive(!m_ChallengeParent.activeInHierarchy);
        m_buyTimeYuanbao.text = GetBuyYuanbao().ToString();
        // Example: buytimes 1 and times 0 display 2.
        m_LabelLeftTimes.text = (m_Data.buytimes+1 - m_Data.times).ToString();
    }
    public void onRequestChallenge(GameEvent ge, EventParameter parameter)
    {
        m_ChallengeResult = parameter.msgParameter as MsgData_sNanmanruqinChallenge;
    }
    public void onEnterScene(GameEvent ge, EventParameter parameter)
    {
        // Runs before the checks, so the wait state started in OnChallengeClick ends on any scene
        // entry.
        ConnectSuccess();
        if (m_ChallengeResult == null)
        {
            return;
        }
        // A non-zero result means the server refused, so no scene is loaded.
        if (m_ChallengeResult.result != 0)
        {
            return;
        }
        MsgData_sEnterScene msg = parameter.msgParameter as MsgData_sEnterScene;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        // Records the map panel as the panel tied to this fight.
        CoreEntry.PanelNameBeforeEnterGame = "NanManMapUI";

        // Cleared so that a later scene entry without a new challenge reply loads nothing.
        m_ChallengeResult = null;
        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(msg.mapid);
        LoadingWindowImpl.LoadScene(map.sceneName);
        Dictionary<string, string> param = new Dictionary<string, string>();
        param["actorId"] = MainRole.Instance.actorid.ToString();
        param["actorName"] = MainRole.Instance.name;
        param["mapId"] = map.iD.ToString();
        param["mapName"] = map.name;
        param["state"] = "挑战";
        DataAnalyser.instance.OnEvent("南蛮入侵", param);
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_NANMANRUQIN_DATA, onGetData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_NANMANRUQIN_CHALLENGE, onRequestChallenge);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
        // The listeners are registered first so the reply is handled.
        NetLogicGame.Instance.sendReqNanmanruqinData();
        // These defaults hold until the first data message decides which controls show.
        m_ChallengeParent.SetActive(true);
        m_BuyTimeParent.SetActive(false);
        for (int i=0;i<m_Toggles.Length;i++)
        {
            // Toggle i is named with its record id; for example, g_Index 1 names the toggles 3 and
            // 4.
            m_Toggles[i].gameObject.name = (g_Index * 2 + 1 + i).ToString();
            Configs.Nanmanruqin nanman = Configs.CsvLoader.GetRecordNanmanruqin(g_Index*2+1+i);
            Configs.MapDescNum mapdescnum = Configs.CsvLoader.GetRecordMapDescNum(nanman.mapid);
            // Toggle 0 fills the simple power label, and every later toggle writes the flex label,
            // so the last toggle's score is the one shown.
            if (i==0)
            {
                m_simplePower.text = mapdescnum.recommendationScore.ToString();
            }
            else
            {
                m_flexPower.text = mapdescnum.recommendationScore.ToString();
            }
            
            UIEventListener.Get(m_Toggles[i].gameObject).onClick = OnToggleClick;
        }
        m_Toggles[0].startsActive = true;
        m_Toggles[0].curValue = true;
        // Marks the first toggle selected, then applies it directly through OnToggleClick so the
        // name and rewards appear at once.
        OnToggleClick(m_Toggles[0].gameObject);
        UpdateTeamInfo();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }
    void OnToggleClick(GameObject obj)
    {
        // Unlike on the map panel, this name is the record id itself, not the stage index.
        int CurrentMapIndex = int.Parse(obj.name);
        Configs.Nanmanruqin nanman = Configs.CsvLoader.GetRecordNanmanruqin(CurrentMapIndex);
        m_CurrentMapId = nanman.mapid;
        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(m_CurrentMapId);
        m_LabelName.text = map.name;
        m_GridAward.DestroyAll();
        // itemid and itemcnt are parallel arrays; ids with no item record are skipped.
        for (int i=0;i<nanman.itemid.Length;i++)
        {
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(nanman.itemid[i]);
            if (itemDesc == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_GridAward.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);
            SimpleItem simple = item.GetComponent<SimpleItem>();
            simple.Init(itemDesc.itemID, nanman.itemcnt[i]);

        }
        // Asks the grid to lay out the newly added children.
        m_GridAward.repositionNow = true;
    }
    void UpdateTeamInfo()
    {
        m_GridHeroes.DestroyAll();
        
        // Team 1 from the card manager's team table; its slots may be null.
        BaseAttr[] teams = CardMgr.Instance.TeamDict[1];
        int attatCount = 0;
        // The first pass only counts the non-null slots so that the second pass knows which entry
        // is last.
        for (int i = 0; i < teams.Length; i++)
        {
            BaseAttr attr = teams[i];
            if (attr == null)
            {
                continue;
            }
            attatCount++;
        }
        for (int i = 0; i < teams.Length; i++)
        {
            BaseAttr attr = teams[i];
            if (attr == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_GridHeroes.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/CommonHeroItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);
            TeamSetItem heroitem = item.GetComponent<TeamSetItem>();
            heroitem.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref heroitem.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
            heroitem.m_SliderStars.MaxValue = 8;
            heroitem.m_SliderStars.CurValue = attr.StarLevel;
            heroitem.m_LabelLevel.text = attr.Level.ToString();
            heroitem.m_SliderHealth.gameObject.SetActive(false);
            heroitem.m_LabelName.gameObject.SetActive(false);
            heroitem.m_SpriteTag.gameObject.SetActive(false);
            // The arrow is hidden on the entry whose array index equals the count minus one; three
            // heroes in slots 0 to 2 hide it on slot 2.
            heroitem.m_Arrow.SetActive(i == attatCount - 1 ? false : true);
        }
        m_GridHeroes.Reposition();
    }
    void OnShowFinish(GameObject obj)
    {

    }
    void OnDisable()
    {
        // Ends any wait state and drops the listeners added in OnEnable.
        ConnectSuccess();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_NANMANRUQIN_DATA, onGetData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_NANMANRUQIN_CHALLENGE, onRequestChallenge);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
    }
    public void OnReturnClick(GameObject obj)
    {
        // After the hide tween, OnHideFinish deactivates the object, and that runs OnDisable.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    public void OnChallengeClick()
    {
        // Checks run in this order: full bag, level, attempts left, easy before hard, then power.
        // The first one that fails shows a tip and stops.
        if (ItemCommonFunc.IsFullBag())
        {
            ItemCommonFunc.FullBagTips();
            return;
        }
        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(m_CurrentMapId);
        if (MainRole.Instance.level < map.mapLevel)
        {
            Tips.SetTipsText("等级不足", "OnChallengeClick");
            return;
        }

        if (GetRemainTime() == 0)
        {
            Tips.SetTipsText("请明日再来挑战", "OnChallengeClick");
            return;
        }
        //挑战困难旋涡必须要挑战完简单难度旋涡
        int easyMapIndex = g_Index * 2 + 1;
        int HardMapIndex = g_Index * 2 + 2;

        Configs.Nanmanruqin challengerNanMan = Configs.CsvLoader.GetRecordNanmanruqin(HardMapIndex);

        // A pass of the easy map, meaning a pass count of at least 1, is required only when the
        // selected map is the hard record's map.
        if (challengerNanMan.mapid == m_CurrentMapId)
        {
            Configs.Nanmanruqin preNanMan = Configs.CsvLoader.GetRecordNanmanruqin(easyMapIndex);
            PassData pass = FbPassMgr.Instance.GetPassData(preNanMan.mapid);
            if (pass == null || pass.totalTimes < 1)
            {
                Tips.SetTipsText("你还未通关简单难度", "OnChallengeClick");
                return;
            }
        }

        Configs.MapDescNum map2 = Configs.CsvLoader.GetRecordMapDescNum(m_CurrentMapId);

        // When power is below the recommended score, a confirmation dialog asks first, and its OK
        // button is routed to OnPKClick.
        if (CardMgr.Instance.getFightPower() < map2.recommendationScore)
        {
            ConfirmTips confirm = MainPanelMgr.Instance.ShowDialog("ConfirmTips", true,0) as ConfirmTips;
            confirm.m_LabelText.text = "当前关卡需要较高的战力，你确定要进行挑战吗？";
            confirm.m_ButtonOK.name = m_CurrentMapId.ToString();
            UIEventListener.Get(confirm.m_ButtonOK.gameObject).onClick = OnPKClick;
        }
        else
        {
            // Sends the challenge and a fresh data request, then starts the wait state that
            // ConnectSuccess ends.
            NetLogicGame.Instance.sendReqNanmanruqinChallenge(m_CurrentMapId);
            NetLogicGame.Instance.sendReqNanmanruqinData();
            ConnectStart();
        }
    }
    public void OnPKClick(GameObject obj)
    {
        // Sends the challenge for m_CurrentMapId rather than reading the OK button's name.
        NetLogicGame.Instance.sendReqNanmanruqinChallenge(m_CurrentMapId);
    }
    public void OnAwardClick()
    {
        m_AllAwardPanel.gameObject.SetActive(true);
    }
    public void OnBuyTimes()
    {
        // The price is the next-purchase value from GetBuyYuanbao; the confirmation then runs
        // GoBuyTimes.
        if (MainRole.Instance.yuanbao < GetBuyYuanbao())
        {
            Tips.SetTipsText("元宝不足!", "OnBuyTimes");
            return;
        }
        TipsDialog.SetTipsText(string.Format("花费{0}元宝购买一次挑战机会吗?", GetBuyYuanbao()), GoBuyTimes, null);
    }
    public void GoBuyTimes()
    {
        // Logs the spend together with the expected balance, yuanbao minus the price, before
        // sending the purchase request.
        DataAnalyser.instance.Coin_Use("南蛮入侵购买次数", DataEvent.DE_YUANBAO, GetBuyYuanbao(), MainRole.Instance.yuanbao - GetBuyYuanbao());
        NetLogicGame.Instance.sendReqNanmanruqinbuytime();
    }
    public void OnAjustClick()
    {
        CommonTeamAjustUI teamAjust = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI",true, 0) as CommonTeamAjustUI;
        // Replaces both buttons' click handlers, so OK and return both rebuild the hero list
        // through OnAjustPanelClose.
        UIEventListener.Get(teamAjust.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
        UIEventListener.Get(teamAjust.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
    }
    void OnAjustPanelClose(GameObject obj)
    {
        UpdateTeamInfo();
    }
    public override string getPanelName()
    {
        return "南蛮入侵";
    }
    private void DelayShowTopBar()
    {
        // A direct cast throws if the dialog isn't a CommonTopBar, whereas an as-cast would give
        // null.
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0);
    }
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits ANIM_TIME so the leave animation plays before the panel switch.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }
    private void DelayReturn()
    {
        // Opens the HuoDong panel when there is no previous panel to return to.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            PanelMgr.ShowPanel("HuoDong", true);
        }
    }
}
