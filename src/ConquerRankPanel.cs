/*
 * Shows the player's place in the conquest ranking. OnEnable subscribes to three events, shows a
 * wait dialog with a 10-second timeout and requests the ranking. When that ranking arrives,
 * UpdateData fills the score, rank, claim state and bracket reward, and Update3DRole puts models
 * of the top three under the 3D podium's model parents. Entries with no cached actor data are
 * requested, and UpdateActorData draws them later by matching the reply against showIDs. The claim
 * button sends a request, and OnGetConquerReward shows the items and marks the weekly reward as
 * claimed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 征战天下的排名界面
/// </summary>
public class ConquerRankPanel : PanelBase
{
    /// <summary>
    /// Awake finds every public reference below by child path, which replaces any Inspector value
    /// at runtime, so renaming a child in the hierarchy breaks that lookup.
    /// </summary>
    public GameObject m_BtnReture;

    /// <summary>
    /// Slots for ranks 1 to 3. Each index is paired with the 3D model parent of the same index in
    /// Update3DRole and UpdateActorData.
    /// </summary>
    public ConquerRankInfo[] m_RankTopInfo;

    public GameObject m_YuanzhengIcon;              // 远征令
    public UILabel m_YuanzhengLabel;                // 远征令数量

    public GameObject m_RankBtn;
    public UILabel m_ScoreLabel;
    public UILabel m_RankLabel;
    public UILabel m_RewardTip;
    /// <summary>
    /// Each reward object's own UISprite is used as the quality frame. UpdateData renames the
    /// object to the item id so OnPressItem can parse the id back.
    /// </summary>
    public GameObject m_Reward0;
    public UISprite m_RewardIcon0;
    public UILabel m_RewardNum0;
    public GameObject m_Reward1;
    public UISprite m_RewardIcon1;
    public UILabel m_RewardNum1;
    public GameObject m_NextRewardBtn;
    public GameObject m_GetReward;

    /// <summary>
    /// Podium scene created in Awake under the panel manager's 3D root, not under this panel's
    /// transform. That is why OnEnable and OnDisable toggle it and OnDestroy destroys it
    /// explicitly.
    /// </summary>
    private ConquerRank3D m_Conquer3D;

    /// <summary>
    /// Player rank from the latest ranking data; 0 is shown as 未入榜 (not ranked).
    /// </summary>
    private int m_CurRank;
    /// <summary>
    /// ConquerAward row id whose inclusive rank1..rank2 bracket contains m_CurRank, or 0 when none
    /// does. OnClickNextRewardBtn treats row 1 as the best bracket.
    /// </summary>
    private int m_AwardID;

    void Awake()
    {
        Transform tranRoot = transform;
        m_BtnReture = tranRoot.FindChild("ButtonReturn").gameObject;
        // Exactly three slots, Info0 to Info2, are looked up; Update3DRole also loops a fixed
        // three times over them.
        m_RankTopInfo = new ConquerRankInfo[3];
        for (int i = 0; i < 3; ++i)
        {
            m_RankTopInfo[i] = tranRoot.FindChild("RankInfo/Info" + i).GetComponent<ConquerRankInfo>();
        }

        m_YuanzhengIcon = tranRoot.FindChild("Right/YuangzhengBg/Sprite").gameObject;
        m_YuanzhengLabel = tranRoot.FindChild("Right/YuangzhengBg/LabelYuanzheng").GetComponent<UILabel>();

        m_RankBtn = tranRoot.FindChild("Right/ButtonRank").gameObject;
        m_ScoreLabel = tranRoot.FindChild("Right/MyScore/MyScore/MyScore").GetComponent<UILabel>();
        m_RankLabel = tranRoot.FindChild("Right/MyRank/MyRank/MyRank").GetComponent<UILabel>();
        m_RewardTip = tranRoot.FindChild("Right/RewardTips/RewardTips").GetComponent<UILabel>();
        m_Reward0 = tranRoot.FindChild("Right/Reward0").gameObject;
        m_RewardIcon0 = tranRoot.FindChild("Right/Reward0/RewardIcon0").GetComponent<UISprite>();
        m_RewardNum0 = tranRoot.FindChild("Right/Reward0/RewardNum0").GetComponent<UILabel>();
        m_Reward1 = tranRoot.FindChild("Right/Reward1").gameObject;
        m_RewardIcon1 = tranRoot.FindChild("Right/Reward1/RewardIcon1").GetComponent<UISprite>();
        m_RewardNum1 = tranRoot.FindChild("Right/Reward1/RewardNum1").GetComponent<UILabel>();
        m_NextRewardBtn = tranRoot.FindChild("Right/LabelNextAward").gameObject;
        m_GetReward = tranRoot.FindChild("Right/GetBtn").gameObject;
        // The podium prefab is loaded synchronously and added under the 3D UI root, then scaled up
        // 300 times and turned 180 degrees around Y.
        GameObject prefab = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ConquerTheWorld/ConquerRank3D", 0.0f, string.Empty, true) as GameObject;
        GameObject go = NGUITools.AddChild(mPanelMgr.UIRoot3d, prefab);
        go.transform.localScale *= 300;
        go.transform.localEulerAngles = new Vector3(0, 180, 0);
        m_Conquer3D = go.GetComponent<ConquerRank3D>();
    }

    void Start()
    {
        // Handlers are bound in Start, after Awake has found their objects. Press handlers show a
        // tooltip while held and hide it on release.
        UIEventListener.Get(m_BtnReture).onClick      = OnClickReture;
        UIEventListener.Get(m_YuanzhengIcon).onPress  = OnPressYuanzhengIocn;
        UIEventListener.Get(m_RankBtn).onClick        = OnClickRankBtn;
        UIEventListener.Get(m_Reward0).onPress        = OnPressItem;
        UIEventListener.Get(m_Reward1).onPress        = OnPressItem;
        UIEventListener.Get(m_NextRewardBtn).onClick  = OnClickNextRewardBtn;
        UIEventListener.Get(m_GetReward).onClick      = OnClickGetRewardBtn;
    }

    void OnEnable()
    {
        //监听排名数据更新
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_REWARD, OnGetConquerReward);        
        // The wait dialog stays until the conquest ranking arrives. OverTime fires after 10
        // seconds unless OnRankDataUpdate cancels it first.
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx");
        Invoke("OverTime", 10);

        m_Conquer3D.gameObject.SetActive(true);

        // Clears the slot-to-actor ids left from a previous opening before the new ranking is
        // requested.
        showIDs = new int[3];
        RankData.Instance.GetNewRankeData(RankType.mConquerTheWorld);
    }

    private void OverTime()
    {
        // If no WaitDialog is still present, the timeout does nothing. Otherwise its text becomes
        // 获取数据失败 (data fetch failed), and one second later the panel is left.
        WaitDialog waitDialog = FindObjectOfType<WaitDialog>();
        if(waitDialog != null)
        {
            waitDialog.m_LabelText.text = "获取数据失败";
            Invoke("HideWaitDialogAndExit", 1);
        }
    }

    private void HideWaitDialogAndExit()
    {
        // Hides the wait dialog and switches to ConquerMapPanel, the same target as the return
        // button.
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        MainPanelMgr.Instance.ShowPanel("ConquerMapPanel");
    }

    /// <summary>
    /// Reads the conquest entry of mRankDataDic directly, so it is only called from
    /// OnRankDataUpdate after that ranking has been delivered.
    /// </summary>
    private void UpdateData()
    {
        mRankData rankData = RankData.Instance.mRankDataDic[RankType.mConquerTheWorld];
        m_CurRank           = rankData.nMyRanking;
        m_YuanzhengLabel.text = RENNOTIA.MainRole.Instance.xiyubi.ToString();
        m_RankLabel.text    = m_CurRank == 0 ? "未入榜" : m_CurRank.ToString();
        m_ScoreLabel.text   = RENNOTIA.FbPassMgr.Instance.GetConquerAllScore().ToString();
        // ConquerState.state is 0 when the reward can be claimed, 1 when it has been claimed and 2
        // when it cannot be claimed. Any other value leaves the tip and the claim button as they
        // were.
        if(RENNOTIA.FbPassMgr.Instance.ConquerState.state == 0)       // 可以领取
        {
            m_RewardTip.text = "上周排名可领取";
            m_GetReward.SetActive(true);
        }
        else if (RENNOTIA.FbPassMgr.Instance.ConquerState.state == 1) // 已经领取
        {
            m_RewardTip.text = "上周奖励已领取";
            m_GetReward.SetActive(false);
        }
        else if (RENNOTIA.FbPassMgr.Instance.ConquerState.state == 2) // 不可领取
        {
            m_RewardTip.text = "上周奖励不能领取";
            m_GetReward.SetActive(false);
        }

        // GetAwardID example: with brackets 1..1, 2..3 and 4..10, rank 5 gives id 3. If no bracket
        // contains the rank, the result is 0 and the else branch shows the row whose id equals the
        // table's row count.
        m_AwardID = GetAwardID(m_CurRank);
        Configs.ConquerAward conquerAwardData = null;
        if (m_AwardID != 0)
        {
            conquerAwardData = Configs.CsvLoader.GetRecordConquerAward(m_AwardID);
        }
        else    // 等于0，根据排名最差的奖励来领取
        {
            CsvTable tableConquerAward = CsvMgr.Instance.loadFile("ConquerAward");
            conquerAwardData = Configs.CsvLoader.GetRecordConquerAward(tableConquerAward.mList.Count);
        }
        // Slot 0 shows weekitemid1 with weekitemcount1, and slot 1 shows weekitemid2 with
        // weekitemcount2. The quality number becomes the frame sprite name, and the item id
        // becomes the object name that OnPressItem parses.
        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(conquerAwardData.weekitemid1);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_RewardIcon0, itemDesc.itemIcon);
        m_Reward0.GetComponent<UISprite>().spriteName = itemDesc.itemQuality.ToString();
        m_RewardNum0.text = conquerAwardData.weekitemcount1.ToString();
        m_Reward0.name = conquerAwardData.weekitemid1.ToString();

        itemDesc = Configs.CsvLoader.GetRecordItemDesc(conquerAwardData.weekitemid2);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_RewardIcon1, itemDesc.itemIcon);
        m_Reward1.GetComponent<UISprite>().spriteName = itemDesc.itemQuality.ToString();
        m_RewardNum1.text = conquerAwardData.weekitemcount2.ToString();
        m_Reward1.name = conquerAwardData.weekitemid2.ToString();
    }

    void OnDisable()
    {
        //移除监听排名数据更新
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_REWARD, OnGetConquerReward);

        if(m_Conquer3D != null)
        {
            m_Conquer3D.gameObject.SetActive(false);
        }
    }

    void OnRankDataUpdate(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // The ranking event is shared by all rank types, so only mConquerTheWorld refreshes this
        // panel. It cancels the timeout before closing the dialog so OverTime cannot fire
        // afterwards.
        RankType type = (RankType)parameter.intParameter;
        if (type == RankType.mConquerTheWorld)
        {
            CancelInvoke("OverTime");
            MainPanelMgr.Instance.HideDialog("WaitDialogEx");
            UpdateData();
            StartCoroutine(Update3DRole());
        }
    }

    void OnDestroy()
    {
        if (m_Conquer3D != null && m_Conquer3D.gameObject != null)
        {
            Destroy(m_Conquer3D.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the podium by clearing the three slot labels and every model child, then choosing a
    /// model source for each of the first three ranking rows. IDs up to the robot table's row count
    /// use the first card of that robot row. Other IDs use cached actor data, or else are stored in
    /// showIDs and requested so UpdateActorData can draw them later.
    /// </summary>
    IEnumerator Update3DRole()
    {
        for(int i=0;i<m_RankTopInfo.Length;++i)
        {
            m_RankTopInfo[i].m_NameLabel.text = string.Empty;
            m_RankTopInfo[i].m_Score.text = string.Empty;
            
        }

        // Unity's Destroy takes effect at the end of the frame, so childCount and GetChild(j)
        // still refer to the same children throughout this loop.
        for(int i=0;i<m_Conquer3D.m_ModelParents.Length;++i)
        {
            for(int j=0, count=m_Conquer3D.m_ModelParents[i].transform.childCount;j<count;++j)
            {
                Destroy(m_Conquer3D.m_ModelParents[i].transform.GetChild(j).gameObject);
            }
        }

        mRankData rankData = RankData.Instance.mRankDataDic[RankType.mConquerTheWorld];

        CsvTable tableRobot = CsvMgr.Instance.loadFile("robot");

        for(int i=0;i<3;++i)
        {
            // With fewer than three ranked entries the extra slots are hidden; for example,
            // DataCount 2 hides slot 2 only.
            if(i >= rankData.DataCount)
            {
                m_RankTopInfo[i].gameObject.SetActive(false);
            }
            else
            {
                RENNOTIA.MsgData_sRankingPageInfo rankDatab = rankData.RankDataGroup[i];
                Configs.ConquerAward conquerAwardData = Configs.CsvLoader.GetRecordConquerAward(rankDatab.index);
                // 设置玩家数据
                m_RankTopInfo[i].gameObject.SetActive(true);
                m_RankTopInfo[i].m_NameLabel.text = rankDatab.name;
                m_RankTopInfo[i].m_Score.text = string.Format("分数：{0}", rankDatab.Point);
                // Example: with 50 robot rows, ID 37 takes its model from robot row 37, while ID
                // 10051 is looked up in the actor data instead.
                if(rankDatab.ID <= tableRobot.mList.Count) 
                {
                    Configs.robot robotDesc = Configs.CsvLoader.GetRecordrobot((int)rankDatab.ID);
                    Configs.Card cardData   = Configs.CsvLoader.GetRecordCard(robotDesc.cardId[0]);
                    Configs.CreatureDisplayDesc creatureDisplay = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardData.creatureID);
                    
                    // The model prefab is the creature's modelPath with the _JQ suffix. If it
                    // fails to load, the slot keeps its name and score labels but gets no model.
                    string mModelPath = creatureDisplay.modelPath + "_JQ";

                    GameObject rolePrefab = RENNOTIA.CoreEntry.gResLoader.Load(mModelPath, 0.0f, string.Empty, true) as GameObject;
                    if(rolePrefab == null)
                    {
                        continue;
                    }
                    GameObject roleModel = (GameObject)Instantiate(rolePrefab);
                    // After reparenting, the prefab's own X scale is applied on all three axes,
                    // and position and rotation are reset so the model stands at its parent's
                    // origin.
                    float scale = roleModel.transform.localScale.x;
                    
                    roleModel.transform.parent = m_Conquer3D.m_ModelParents[i].transform;
                    roleModel.transform.localPosition = Vector3.zero;
                    roleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    roleModel.transform.localScale = new Vector3(scale, scale, scale);
                    roleModel.GetComponent<Animation>().PlayQueued("standby");

                    // Anchors the UI to the model. The E_top point goes through the podium camera
                    // to screen space and back through the UI camera with z set to 0 to place the
                    // title icon, and the model root does the same for the info background 0.15
                    // units lower.
                    Transform modelTop = roleModel.transform.FindChild("E_top");
                    Vector3 screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(modelTop.position);
                    Vector3 worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                    worldPos.z = 0;
                    m_RankTopInfo[i].m_TitleIcon.transform.position = worldPos;
                    
                    screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(roleModel.transform.position);
                    worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                    worldPos.z = 0;
                    worldPos.y -= 0.15f;
                    m_RankTopInfo[i].m_InfoBg.position = worldPos;

                }
                else if (RankData.Instance.mActorDataDic.ContainsKey((int)rankDatab.ID))
                {
                    // Only the first pet that has a card and a loadable prefab is shown, because
                    // the break after placing it ends the loop.
                    RENNOTIA.MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[(int)rankDatab.ID];

                    for (int j = 0; j < actorData.pets.Count; ++j)
                    {
                        Configs.Card cardData = Configs.CsvLoader.GetRecordCard(actorData.pets[j].petid);
                        if (cardData == null)
                        {
                            continue;
                        }
                        Configs.CreatureDisplayDesc creatureDisplay = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardData.creatureID);

                        string mModelPath = creatureDisplay.modelPath + "_JQ";

                        GameObject rolePrefab = RENNOTIA.CoreEntry.gResLoader.Load(mModelPath, 0.0f, string.Empty, true) as GameObject;
                        if (rolePrefab == null)
                        {
                            continue;
                        }
                        GameObject roleModel = (GameObject)Instantiate(rolePrefab);
                        float scale = roleModel.transform.localScale.x;

                        roleModel.transform.parent = m_Conquer3D.m_ModelParents[i].transform;
                        roleModel.transform.localPosition = Vector3.zero;
                        roleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        roleModel.transform.localScale = new Vector3(scale, scale, scale);
                        roleModel.GetComponent<Animation>().PlayQueued("standby");

                        Transform modelTop = roleModel.transform.FindChild("E_top");
                        Vector3 screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(modelTop.position);
                        Vector3 worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                        worldPos.z = 0;
                        m_RankTopInfo[i].m_TitleIcon.transform.position = worldPos;

                        screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(roleModel.transform.position);
                        worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                        worldPos.z = 0;
                        worldPos.y -= 0.15f;
                        m_RankTopInfo[i].m_InfoBg.position = worldPos;

                        break;  // 只有一个队长
                    }
                }
                else            // 没有找到信息，去服务器请求
                {
                    // Records which slot waits for this actor so UpdateActorData can place the
                    // model when the reply event arrives.
                    showIDs[i] = (int)rankDatab.ID;
                    RankData.Instance.GetActorData(rankDatab.ID, 1);
                }
            }
        }

        // All work above runs synchronously inside StartCoroutine; this single yield only ends the
        // coroutine one frame later.
        yield return null;
    }

    /// <summary>
    /// Actor ID awaited by each podium slot, indexed 0 to 2. It stays zero until Update3DRole
    /// requests an actor for that slot.
    /// </summary>
    private int[] showIDs = new int[3];
    /// <summary>
    /// Handles actor-data replies. It finds the slot whose pending ID equals intParameter and
    /// builds its model like the cached-actor branch of Update3DRole, ignoring IDs that no slot
    /// awaits.
    /// </summary>
    void UpdateActorData(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter data)
    {
        if(data == null)
        {
            return;
        }

        // The loop leaves i at the matching slot, or at 3 when none matches; for example, showIDs
        // {0, 10051, 0} with intParameter 10051 gives i = 1.
        int i=0;
        for(;i<3;++i)
        {
            if (showIDs[i] == data.intParameter)
            {
                break;
            }
        }
        if(i==3)
        {
            return;
        }


        // Expects the actor data to be stored in mActorDataDic under this ID before the event is
        // raised.
        RENNOTIA.MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[data.intParameter];
        for (int j = 0; j < actorData.pets.Count; ++j)
        {
            Configs.Card cardData = Configs.CsvLoader.GetRecordCard(actorData.pets[j].petid);
            if (cardData == null)
            {
                continue;
            }
            Configs.CreatureDisplayDesc creatureDisplay = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardData.creatureID);

            string mModelPath = creatureDisplay.modelPath + "_JQ";

            GameObject rolePrefab = RENNOTIA.CoreEntry.gResLoader.Load(mModelPath, 0.0f, string.Empty, true) as GameObject;
            if (rolePrefab == null)
            {
                continue;
            }
            GameObject roleModel = (GameObject)Instantiate(rolePrefab);
            float scale = roleModel.transform.localScale.x;

            roleModel.transform.parent = m_Conquer3D.m_ModelParents[i].transform;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
            roleModel.transform.localScale = new Vector3(scale, scale, scale);
            roleModel.GetComponent<Animation>().PlayQueued("standby");

            Transform modelTop = roleModel.transform.FindChild("E_top");
            Vector3 screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(modelTop.position);
            Vector3 worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            m_RankTopInfo[i].m_TitleIcon.transform.position = worldPos;

            screenPos = m_Conquer3D.m_Camera3D.WorldToScreenPoint(roleModel.transform.position);
            worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            worldPos.y -= 0.15f;
            m_RankTopInfo[i].m_InfoBg.position = worldPos;

            break;  // 只有一个队长
        }
    }

    // 查看本期奖励
    void OnClickNextRewardBtn(GameObject obj)
    {
        // Lower award ids are better brackets, so the next target is row m_AwardID - 1. For
        // example, id 3 shows row 2's reward with row 2's rank2 as the target rank, and id 0 shows
        // the last row.
        if(m_AwardID == 1)  // 已经是排名最高的奖励了
        {
            RENNOTIA.Tips.SetTipsText("当前排名已经最高了", "OnClickNextRewardBtn");
            return;
        }

        ConquerRankNextReward panel = MainPanelMgr.Instance.ShowDialog("ConquerRankNextReward") as ConquerRankNextReward;
        panel.m_RankNum.text = string.Format("您的排名：{0}", m_CurRank == 0 ? "未入榜" : m_CurRank.ToString());
        CsvTable tableConquerAward = CsvMgr.Instance.loadFile("ConquerAward");
        Configs.ConquerAward conquerAwardData = Configs.CsvLoader.GetRecordConquerAward(m_AwardID == 0 ? tableConquerAward.mList.Count : m_AwardID -  1);
        // If that row is missing, the dialog opens showing only the player's rank.
        if (conquerAwardData != null)
        {
            panel.m_DestRankNum.text = string.Format("目标排名:{0}", conquerAwardData.rank2.ToString());
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(conquerAwardData.weekitemid1);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref panel.m_RewardIcon0, itemDesc.itemIcon);
            panel.m_Reward0.GetComponent<UISprite>().spriteName = itemDesc.itemQuality.ToString();
            panel.m_RewardNum0.text = conquerAwardData.weekitemcount1.ToString();
            panel.m_Reward0.name = conquerAwardData.weekitemid1.ToString();

            itemDesc = Configs.CsvLoader.GetRecordItemDesc(conquerAwardData.weekitemid2);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref panel.m_RewardIcon1, itemDesc.itemIcon);
            panel.m_Reward1.GetComponent<UISprite>().spriteName = itemDesc.itemQuality.ToString();
            panel.m_RewardNum1.text = conquerAwardData.weekitemcount2.ToString();
            panel.m_Reward1.name = conquerAwardData.weekitemid2.ToString();
        }
    }

    /// <summary>
    /// Converts each returned item into an award entry for the item tip and reports item ids 2 and
    /// 1 to analytics as yuanbao and gold along with the role's current balance. It then sets the
    /// claim state to 1 locally and updates the tip and button the same way as UpdateData's claimed
    /// case.
    /// </summary>
    void OnGetConquerReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter data)
    {
        if(CommonTools.IsEventMsgNull(data))
        {
            return;
        }

        RENNOTIA.MsgData_sBushidoRankPrizeResult msgData = data.msgParameter as RENNOTIA.MsgData_sBushidoRankPrizeResult;
        List<RENNOTIA.MsgData_sAwardItem> listAward = new List<RENNOTIA.MsgData_sAwardItem>();
        // The loop is bounded by msgData.count, not by the items collection, so count must not
        // exceed the number of items received.
        for(int i=0;i<msgData.count;++i)
        {
            RENNOTIA.MsgData_sAwardItem itemData = new RENNOTIA.MsgData_sAwardItem();
            itemData.itemid = msgData.items[i].itemid;
            itemData.itemcnt = msgData.items[i].count;
            listAward.Add(itemData);

            //数据分析
            if (itemData.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("征战天下排名奖励", RENNOTIA.DataEvent.DE_YUANBAO, itemData.itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);

            }
            else if (itemData.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("征战天下排名奖励", RENNOTIA.DataEvent.DE_GOLD, itemData.itemcnt, 0, RENNOTIA.MainRole.Instance.money);
            }
        }

        RENNOTIA.GetItemTips.SetTipsItem(listAward, "获得物品");

        RENNOTIA.FbPassMgr.Instance.ConquerState.state = 1;
        m_RewardTip.text = "上周奖励已领取";
        m_GetReward.SetActive(false);
    }

    void OnClickGetRewardBtn(GameObject obj)
    {
        // Checks the cached claim state before sending: states 2 and 1 only show a tip, and a full
        // bag only shows the full-bag tip. The request is sent only for other states with bag
        // space, and the state becomes 1 when OnGetConquerReward handles the reply.
        if(RENNOTIA.FbPassMgr.Instance.ConquerState.state == 2)
        {
            RENNOTIA.Tips.SetTipsText("当前排名不能领取奖励", "OnClickGetRewardBtn");
            return;
        }
        else if(RENNOTIA.FbPassMgr.Instance.ConquerState.state == 1)
        {
            RENNOTIA.Tips.SetTipsText("当前排名已经领取过奖励", "OnClickGetRewardBtn");
            return;
        }
        else if (RENNOTIA.ItemCommonFunc.IsFullBag())
        {
            RENNOTIA.ItemCommonFunc.FullBagTips();
        }
        else
        {
            RENNOTIA.NetLogicGame.Instance.sendReqConquerReward();
        }
    }

    void OnPressItem(GameObject obj, bool state)
    {
        if(state)
        {
            // Relies on UpdateData having renamed the reward object to a numeric item id;
            // int.Parse throws on any other name.
            int itemID = int.Parse(obj.name);
            ItemTips tips = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            tips.SetDetail(obj.transform.position, itemID);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    // 点击远征令
    void OnPressYuanzhengIocn(GameObject obj, bool state)
    {
        // Shows the item tooltip for a fixed item id at the icon's position while held and hides
        // it on release, the same pattern as OnPressItem.
        if(state)
        {
            ItemTips tips = MainPanelMgr.Instance.ShowDialog("ItemTips") as ItemTips;
            tips.SetDetail(obj.transform.position, 6337);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    void OnClickRankBtn(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("ConquerRankListPanel");
    }

    void OnClickReture(GameObject obj)
    {
        MainPanelMgr.Instance.ShowPanel("ConquerMapPanel");
    }

    /// <summary>
    /// Scans ConquerAward ids from 1 to Count and returns the first row whose inclusive
    /// rank1..rank2 range contains rank, or 0 if none does. When brackets overlap, the lowest id
    /// wins.
    /// </summary>
    private int GetAwardID(int rank)
    {
        CsvTable tableConquerAward = CsvMgr.Instance.loadFile("ConquerAward");
        for(int i = 1; i<tableConquerAward.Count + 1; ++i)
        {
            Configs.ConquerAward conquerAwardData = Configs.CsvLoader.GetRecordConquerAward(i);
            if(rank >= conquerAwardData.rank1 && rank <= conquerAwardData.rank2)
            {
                return i;
            }
        }
        return 0;
    }
}
