/*
 * Entry screen of the conquest mode. It shows twelve chapter tiles per page, the remaining resets,
 * the reset cost, the highest record and a marker on the current chapter. Show registers for the
 * state, reset, sweep and team events, opens a wait dialog and requests state and team info from
 * the server. If no state reply arrives within 10 seconds, the dialog shows a failure text and the
 * player is sent to the activity panel. Each reply recomputes progress through FbPassMgr and
 * redraws the page in InitData. Hide removes the listeners and destroys the grey atlas copy made
 * in Show. Clicking an open tile hands its ID to ConquerChapterPanel.
 */
using UnityEngine;
using RENNOTIA;

public class ConquerMapPanel : PanelBase
{
    public UILabel m_ResetCostYuanbao;
    public UILabel m_HighestRecrod;
    public UILabel m_ResetTime;
    public Transform m_RankHint;

    /// <summary>
    /// Filled in Awake from the children "Texture/0" to "Texture/11", so the array must already
    /// have at least twelve slots.
    /// </summary>
    public ConquerMapItem[] m_MapItems;
    public Transform m_CurItemEffect;

    public Transform m_PreBtn;
    public Transform m_NextBtn;
    public GameObject m_Cloud;

    /// <summary>
    /// Row count of the chapter table, set in InitMapInfo.
    /// </summary>
    private int m_TotalConquers=0;
    /// <summary>
    /// Progress chapter. Tiles with higher IDs are locked and refuse clicks.
    /// </summary>
    private int m_ConquerID=0;
    private int m_StageIndex = 0;
    private Configs.VIPEffect m_VIPCfg;

    private CommonTopBar m_CommonTopBar;

    private UIAtlas m_GrayAtlas;
    private UIAtlas m_NormalAtlas;
    /// <summary>
    /// Zero-based tile page. Page p shows chapters p*12+1 to p*12+12.
    /// </summary>
    private int m_CurPage = 0;

    void Awake()
    {
        for (int i = 0; i < 12; i++)
        {
            m_MapItems[i] = transform.FindChild("Texture/" + i).GetComponent<ConquerMapItem>();
        }
    }
    public override void Show(bool active)
    {
        base.Show(active);

        SetRendereActive(true);
        
        m_Cloud.SetActive(false);
        m_Cloud.SetActive(true);
        CommonTools.SetRenderActive(m_CurItemEffect, false);
        InitGrayAtlas();

        // Reading Instance creates the manager if needed. Its constructor subscribes to team-info
        // events before the team-info request below goes out.
        ConquerMgr ConquerMgr = ConquerMgr.Instance;
        
        InitMapInfo();

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_STATE, OnConquerState);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_RESET, OnConquerReset);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, OnConquerSweepResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_TEAMINFO, OnConquerTeamInfo);
        
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0);

        // Timeout for the state reply, which OnConquerState cancels.
        Invoke("OverTime", 10);
        NetLogicGame.Instance.sendReqConquerState();
        NetLogicGame.Instance.sendReqConquerTeamInfo();

        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", false, 450);

        // The VIP record supplies param1_14, the reset allowance used for the remaining-resets
        // text and the reset check.
        m_VIPCfg = Configs.CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
    }
    
    public override void Hide(bool disable)
    {
        base.Hide(false);

        SetRendereActive(false);

        CommonTools.SetRenderActive(m_CurItemEffect, false);

        ClearAtlas();

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_STATE, OnConquerState);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_RESET, OnConquerReset);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, OnConquerSweepResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_TEAMINFO, OnConquerTeamInfo);
    }

    void OverTime()
    {
        // Acts only if a WaitDialog is still open. One second later the dialog closes and the
        // activity panel opens.
        WaitDialog dialog = FindObjectOfType<WaitDialog>();
        if (dialog != null)
        {
            dialog.m_LabelText.text = "获取数据失败";
            Invoke("HideWaitDialogAndExit",1);
        }
    }

    void HideWaitDialogAndExit()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        MainPanelMgr.Instance.ShowPanel("HuoDong");
    }

    void OnConquerState(GameEvent ge, EventParameter parameter)
    {
        CancelInvoke("OverTime");
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        // Remaining resets are the allowance minus resets used: an allowance of 3 with 1 used
        // shows 2.
        m_ResetTime.text = string.Format("今日可重置次数{0}", m_VIPCfg.param1_14 - FbPassMgr.Instance.ConquerState.resetnum);
        
        // The cost row is chosen by the number of the next reset, so the first reset reads row 1.
        // A missing row leaves the previous cost text.
        Configs.BuyTili cost = Configs.CsvLoader.GetRecordBuyTili(FbPassMgr.Instance.ConquerState.resetnum + 1);
        if (cost != null)
        {
            m_ResetCostYuanbao.text = cost.resetZhengZhanTianXia_yuanbao.ToString();
        }

        if (FbPassMgr.Instance.ConquerState.state == 0)
        {
            CommonTools.SetRenderActive(m_RankHint, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_RankHint, false);
        }

        InitData();
        ConnectSuccess();
    }

    void OnConquerReset(GameEvent ge, EventParameter parameter)
    {
        // A result of 1 is the failure answer, and any other value is handled as success.
        if (CommonTools.IsEventMsgNull(parameter)) return;

        MsgData_sBushidoReset msg = parameter.msgParameter as MsgData_sBushidoReset;
        if (msg.result == 1)
        {
            ConnectSuccess();
            Tips.SetTipsText("重置失败", "OnClickResetBtn");
            return;
        }

        m_ResetTime.text = string.Format("今日可重置次数{0}", m_VIPCfg.param1_14 - FbPassMgr.Instance.ConquerState.resetnum);
        Configs.BuyTili cost = Configs.CsvLoader.GetRecordBuyTili(FbPassMgr.Instance.ConquerState.resetnum + 1);
        if (cost != null)
        {
            m_ResetCostYuanbao.text = cost.resetZhengZhanTianXia_yuanbao.ToString();
        }
        
        // A reset returns the view to the first tile page.
        m_CurPage = 0;
        InitData();
        // After a reset, every team member gets full HP back and the team is sent to the server.
        OnResetTeam();
        ConnectSuccess();
        {
            var para = new System.Collections.Generic.Dictionary<string, string> {
                 { "actorId", MainRole.Instance.actorid.ToString() },
                 { "actorName", MainRole.Instance.name },
                 { "重置次数", FbPassMgr.Instance.ConquerState.resetnum.ToString() },
             };
            DataAnalyser.instance.OnEvent("征战天下重置", para);
        }
    }

    void OnConquerSweepResult(GameEvent ge, EventParameter parameter)
    {
        ConnectSuccess();
        m_ConquerID = -1;
        m_StageIndex = -1;
        // Progress is recomputed here so the page can follow the chapter the sweep reached:
        // chapter 14 gives page (14−1)/12 = 1.
        FbPassMgr.Instance.CalConquerProgress(ref m_ConquerID, ref m_StageIndex);
        // If the ID stays −1 because stage index is 8, (−1−1)/12 truncates to 0 and the clamp
        // keeps page 0.
        if (m_ConquerID < 0 && m_StageIndex != 8)
        {
            m_ConquerID = m_TotalConquers;
        }
        m_CurPage = (m_ConquerID - 1) / 12;
        if (m_CurPage < 0) m_CurPage = 0;

        InitData();

        // The page is redrawn even without message data. The result dialog opens only when count
        // is above 0.
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }
        MsgData_sBushidoSweepResult msg = parameter.msgParameter as MsgData_sBushidoSweepResult;
        if (msg.count <= 0)
        {
            return;
        }
        ConquerSweepPanel panel = MainPanelMgr.Instance.ShowDialog("ConquerSweepPanel", true, 0)as ConquerSweepPanel;
        panel.InitData(msg);
        {
            var para = new System.Collections.Generic.Dictionary<string, string> {
                 { "actorId", MainRole.Instance.actorid.ToString() },
                 { "actorName", MainRole.Instance.name },
             };
            DataAnalyser.instance.OnEvent("征战天下扫荡", para);
        }
    }

    void InitMapInfo()
    {
        CsvTable ct = CsvMgr.Instance.loadFile("ConquerTheWorld");
        m_TotalConquers = ct.Count;
        m_CurPage = 0;
    }

    void InitData()
    {
        // Both values start at −1 before CalConquerProgress. A negative ID afterwards is handled
        // as every chapter reached and set to the table size.
        m_ConquerID = -1;
        m_StageIndex = -1;
        FbPassMgr.Instance.CalConquerProgress(ref m_ConquerID, ref m_StageIndex);
        if (m_ConquerID < 0)
        {
            m_ConquerID = m_TotalConquers;
        }
        // The marker moves only when the current chapter falls on the shown page, and it is placed
        // 40 units above that tile.
        if (m_ConquerID > 0 && (((m_ConquerID - 1) / 12) == m_CurPage))
        {
            if (m_ConquerID != m_TotalConquers)
            {
                m_CurItemEffect.localPosition = new Vector3(m_MapItems[(m_ConquerID - 1) % 12].transform.localPosition.x, m_MapItems[(m_ConquerID - 1) % 12].transform.localPosition.y + 40f, 0);
            }
            else if (m_ConquerID == m_TotalConquers && m_StageIndex != -1)
            {
                m_CurItemEffect.localPosition = new Vector3(m_MapItems[(m_ConquerID - 1) % 12].transform.localPosition.x, m_MapItems[(m_ConquerID - 1) % 12].transform.localPosition.y + 40f, 0);
            }
        }
        for (int i = 0; i < 12; i++)
        {
            // Tiles past the table end get a null record, which Init and the click handler ignore.
            Configs.ConquerTheWorld cw = Configs.CsvLoader.GetRecordConquerTheWorld(m_CurPage * 12 + i + 1);
            m_MapItems[i].Init(cw, m_NormalAtlas, m_GrayAtlas,m_ConquerID, OnClickMapItem);
        }

        int highestID = FbPassMgr.Instance.GetConquerHighestID();
        // A non-positive highest ID or an unknown record shows the placeholder text.
        if (highestID > 0)
        {
            Configs.ConquerTheWorld cw = Configs.CsvLoader.GetRecordConquerTheWorld(highestID);
            m_HighestRecrod.text = cw == null ? "无" : cw.name;
        }
        else
        {
            m_HighestRecrod.text= "无";
        }

        CommonTools.SetRenderActive(m_PreBtn, (m_CurPage > 0));
        // The page count rounds up, so a trailing partial page (for example 30 chapters giving 3 pages)
        // can be reached.
        CommonTools.SetRenderActive(m_NextBtn, (m_CurPage + 1 < ((m_TotalConquers + 11) / 12)));
    }
    void OnClickMapItem(int conquerID)
    {
        // Tiles above progress show a tip. Otherwise the chapter panel opens with that chapter as
        // its jump target.
        if (conquerID > m_ConquerID)
        {
            Tips.SetTipsText("章节尚未开启", "OnClickMapItem");
            return;
        }

        ConquerChapterPanel.JumpToMapID(conquerID);
        PanelMgr.ShowPanel("ConquerChapterPanel");
    }

    public void OnClickShopBtn()
    {
        CommonMallUI.m_StoreType = 8;
        MainPanelMgr.Instance.ShowPanel("CommonMallUI");
    }

    public void OnClickRankBtn()
    {
        PanelMgr.ShowPanel("ConquerRankPanel");
    }

    public void OnClickResetBtn()
    {
        // Refused when no resets remain.
        if ((m_VIPCfg.param1_14 - FbPassMgr.Instance.ConquerState.resetnum) <= 0)
        {
            Tips.SetTipsText("今日无剩余重置次数", "OnClickResetBtn");
            return;
        }
        // A known cost row is checked against yuanbao. Without a row, the reset request is still
        // sent.
        Configs.BuyTili cost = Configs.CsvLoader.GetRecordBuyTili(FbPassMgr.Instance.ConquerState.resetnum + 1);
        if (cost != null)
        {
            if (MainRole.Instance.yuanbao < cost.resetZhengZhanTianXia_yuanbao)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
                return;
            }
        }
        
        if (cost != null)
        {
            // Reports the spend and the balance expected after it, before the server replies.
            DataAnalyser.instance.Coin_Use("征战天下重置", DataEvent.DE_YUANBAO, cost.resetZhengZhanTianXia_yuanbao, MainRole.Instance.yuanbao - cost.resetZhengZhanTianXia_yuanbao);
        }
        ConnectStart();
        NetLogicGame.Instance.sendReqConquerReset();
    }

    public void OnClickSweepBtn()
    {
        // A full bag blocks sweeping before any request is made.
        if (ItemCommonFunc.IsFullBag())
        {
            ItemCommonFunc.FullBagTips();
            return;
        }
        if(!FbPassMgr.Instance.CanConquerSweep())
        {
            Tips.SetTipsText("没有可扫荡关卡", "OnSweepBtn");
            return;
        }
        ConnectStart();
        NetLogicGame.Instance.sendReqConquerSweep();
    }

    void OnResetTeam()
    {
        ConquerMgr.Instance.ResetHP();

        OnSendTeamSet();
    }
    void OnConquerTeamInfo(GameEvent ge, EventParameter parameter)
    {

        if (ConquerMgr.Instance.CheckTeam())
        {
            OnSendTeamSet();
        }
    }

    void OnSendTeamSet()
    {
        System.Collections.Generic.List<MsgData_sC2SBushidoTeamInfo> teams = new System.Collections.Generic.List<MsgData_sC2SBushidoTeamInfo>();
        // Sends every member with its stored HP, with petuid narrowed to a byte. TeamHPDict needs
        // an entry for each card in CardIdList.
        for (int i = 0 ; i < ConquerMgr.Instance.CardIdList.Count ; i++)
        {
            int cardID = ConquerMgr.Instance.CardIdList[i];
            MsgData_sC2SBushidoTeamInfo player = new MsgData_sC2SBushidoTeamInfo();
            player.petuid = (byte)cardID;
            player.hp = (uint)ConquerMgr.Instance.TeamHPDict[cardID];
            teams.Add(player);
        }
        NetLogicGame.Instance.sendReqConquerTeamSet(1, 0, (byte)teams.Count, teams);
    }
    void DelayReturn()
    {
        PanelMgr.ShowPanel("HuoDong");
    }
    public override string getPanelName()
    {
        return "征战天下";
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits for the top bar's leave animation before switching to the activity panel.
        this.Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void InitGrayAtlas()
    {
        // Copies the tile prefab's atlas and gives the copy a grey mask material on the same
        // texture. Locked tiles switch to the copy without changing the shared original.
        GameObject prefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/ConquerTheWorld/ConquerMapItem", 0, string.Empty, true);

        UISprite icon = prefab.GetComponent<UISprite>();

        m_NormalAtlas = icon.atlas;
        m_GrayAtlas = UnityEngine.Object.Instantiate(icon.atlas) as UIAtlas;
        Material mat = new Material(Shader.Find("Unlit/Transparent Colored Mask Grey"));
        mat.mainTexture = icon.atlas.spriteMaterial.mainTexture;
        // The mask texture is copied only when the source material has one.
        if (icon.atlas.spriteMaterial.HasProperty("_MaskTex"))
        {
            mat.SetTexture("_MaskTex", icon.atlas.spriteMaterial.GetTexture("_MaskTex"));
        }
        m_GrayAtlas.spriteMaterial = mat;
    }


    void ClearAtlas()
    {
        // Destroys the copy's object. The shared normal atlas is only dereferenced.
        if (m_GrayAtlas != null)
        {
            if (m_GrayAtlas.gameObject != null)
            {
                GameObject.Destroy(m_GrayAtlas.gameObject);
            }
        }
        m_GrayAtlas = null;
        m_NormalAtlas = null;
    }

    public void OnPrePageClick()
    {
        if (m_CurPage <= 0)
        {
            return;
        }
        m_CurPage--;
        m_Cloud.SetActive(false);
        m_Cloud.SetActive(true);
        InitData();
    }

    public void OnNextpageClick()
    {
        // The page count rounds up: 30 chapters give (30+11)/12 = 3 pages, so the highest
        // m_CurPage is 2.
        if ((m_CurPage + 1) >= ((m_TotalConquers + 11) / 12))
        {
            return;
        }
        m_CurPage++;
        m_Cloud.SetActive(false);
        m_Cloud.SetActive(true);
        InitData();
    }
}
