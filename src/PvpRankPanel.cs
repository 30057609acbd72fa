/*
 * Main PvP ranking screen: it shows the player's rank and score, the weekly reward for that rank,
 * and 3D models with name plates for the top three entries. OnEnable shows a wait dialog,
 * schedules OverTime after 10 seconds and sends the score and first-page ranking requests. The
 * GE_RANK_NEW_RANK_DATA reply cancels the timeout, fills the labels through UpdateData and starts
 * Update3DRole. For top entries with no cached actor data, Update3DRole records the ID in showIDs
 * and requests it, and UpdateActorData later places that model in the matching slot. If no ranking
 * reply arrives in time, OverTime changes the wait text and leaves the screen a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class PvpRankPanel : PanelBase
{
    public GameObject m_BtnReture;

    public PvpRankInfo[] m_RankTopInfo;//前三名信息
    public GameObject m_RankBtn;

    public UILabel m_ScoreLabel;
    public UILabel m_RankLabel;
    public UILabel m_RewardTip;

    /// <summary>
    /// Each reward slot's GameObject name is set to its item ID in UpdateData so OnPressItem can
    /// read it back.
    /// </summary>
    public GameObject m_Reward0;
    public UISprite m_RewardIcon0;
    public UILabel m_RewardNum0;

    public GameObject m_Reward1;
    public UISprite m_RewardIcon1;
    public UILabel m_RewardNum1;

    public GameObject m_NextRewardBtn;

    /// <summary>
    /// 3D stage added under the panel manager's 3D UI root in Awake; it lives outside this panel,
    /// so OnDisable hides it and OnDestroy destroys it.
    /// </summary>
    PvpRank3D m_Pvp3D;
    int m_CurRank;//当前排名
    /// <summary>
    /// Row ID in the PvpWeekAward table for m_CurRank, or 0 when no row's range contains it.
    /// </summary>
    int m_AwardID;



    private void Awake()
    {
        Transform t = transform;
        m_BtnReture = t.FindChild("ButtonReturn").gameObject;

        //前三玩家预览
        m_RankTopInfo = new PvpRankInfo[3];
        for (int i = 0; i < 3; i++)
        {
            // Info0 to Info2 match ranks 1 to 3 and the stage's m_ModelParents at the same index.
            m_RankTopInfo[i] = t.FindChild("RankInfo/Info" + i).GetComponent<PvpRankInfo>();
        }
        m_RankBtn = t.FindChild("Right/ButtonRank").gameObject;

        m_ScoreLabel = t.FindChild("Right/MyScore/MyScore/MyScore").GetComponent<UILabel>();
        m_RankLabel = t.FindChild("Right/MyRank/MyRank/MyRank").GetComponent<UILabel>();
        m_RewardTip = t.FindChild("Right/RewardTips/RewardTips").GetComponent<UILabel>();

        m_Reward0 = t.FindChild("Right/Reward0").gameObject;
        m_RewardIcon0 = t.FindChild("Right/Reward0/RewardIcon0").GetComponent<UISprite>();
        m_RewardNum0 = t.FindChild("Right/Reward0/RewardNum0").GetComponent<UILabel>();

        m_Reward1 = t.FindChild("Right/Reward1").gameObject;
        m_RewardIcon1 = t.FindChild("Right/Reward1/RewardIcon1").GetComponent<UISprite>();
        m_RewardNum1 = t.FindChild("Right/Reward1/RewardNum1").GetComponent<UILabel>();

        m_NextRewardBtn = t.FindChild("Right/LabelNextAward").gameObject;

        GameObject pvp3DPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/PvpRank/PvpRank3D") as GameObject;
        GameObject pvp3DObj = NGUITools.AddChild(mPanelMgr.UIRoot3d, pvp3DPrefab);
        pvp3DObj.transform.localScale *= 300;
        pvp3DObj.transform.localEulerAngles = new Vector3(0, 180, 0);
        m_Pvp3D = pvp3DObj.GetComponent<PvpRank3D>();
    }

    private void Start()
    {
        UIEventListener.Get(m_BtnReture).onClick = OnClickReture;
        UIEventListener.Get(m_RankBtn).onClick = OnClickRankBtn;

        // Both reward slots share OnPressItem, which tells them apart by object name.
        UIEventListener.Get(m_Reward0).onPress = OnPressItem;
        UIEventListener.Get(m_Reward1).onPress = OnPressItem;

        UIEventListener.Get(m_NextRewardBtn).onClick = OnClickNextRewardBtn;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
        MainPanelMgr.Instance.ShowDialog("WaitDialog");
        // Cancelled in OnRankDataUpdate when the ranking reply arrives; otherwise OverTime runs
        // after 10 seconds.
        Invoke("OverTime", 10);
        m_Pvp3D.gameObject.SetActive(true);
        // Clears pending top-three IDs so actor data events from an earlier opening do not match a
        // slot.
        showIDs = new int[] { 0, 0, 0 };
        NetLogicGame.Instance.SendReqPvpScoreRankInfo();
        // Only the ranking reply is handled in this class, through OnRankDataUpdate.
        RankData.Instance.GetNewRankeData(RankType.PvpRongYuAwardRank);
    }

    void OverTime()
    {
        // Acts only if the wait dialog is still present; the changed text stays for one second
        // before the screen closes.
        WaitDialog wait = FindObjectOfType<WaitDialog>();
        if (wait != null)
        {
            wait.m_LabelText.text = "获取数据失败";
            Invoke("HideWaitDialogAndExit", 1f);
        }
    }
    void HideWaitDialogAndExit()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialog");
        // Leaves by the same path as the return button.
        OnClickReture(null);
    }

    void UpdateData()
    {
        mRankData rankData = RankData.Instance.mRankDataDic[RankType.PvpRongYuAwardRank];
        m_CurRank = rankData.nMyRanking;
        // A ranking of 0 means not ranked, and the label shows a fixed text instead of a number.
        m_RankLabel.text = m_CurRank == 0 ? "未入榜" : m_CurRank.ToString();
        m_ScoreLabel.text = WinningStreakMgr.Instance.OnGetPvpScoreRankInfo().ToString();
        m_AwardID = GetAwardID(m_CurRank);
        PvpWeekAward rewardData;
        // With no matching award row, the row whose ID equals the table's row count is used; e.g.
        // rank 0 with 10 rows shows the rewards of row 10.
        if (m_AwardID != 0)
        {
            rewardData = CsvLoader.GetRecordPvpWeekAward(m_AwardID);
        }
        else
        {
            CsvTable tbl = CsvMgr.Instance.loadFile("PvpWeekAward");
            rewardData = CsvLoader.GetRecordPvpWeekAward(tbl.mList.Count);
        }

        // Two reward items are shown, from positions 0 and 1 of itemID and itemCount; each slot's
        // background sprite is named after the item's quality number.
        ItemDesc itemData = CsvLoader.GetRecordItemDesc(rewardData.itemID[0]);
        ItemCommonFunc.SetIconBySplitName(ref m_RewardIcon0, itemData.itemIcon);
        m_Reward0.GetComponent<UISprite>().spriteName = itemData.itemQuality.ToString();
        m_RewardNum0.text = rewardData.itemCount[0].ToString();
        m_Reward0.name = rewardData.itemID[0].ToString();

        itemData = CsvLoader.GetRecordItemDesc(rewardData.itemID[1]);
        ItemCommonFunc.SetIconBySplitName(ref m_RewardIcon1, itemData.itemIcon);
        m_Reward1.GetComponent<UISprite>().spriteName = itemData.itemQuality.ToString();
        m_RewardNum1.text = rewardData.itemCount[1].ToString();
        m_Reward1.name = rewardData.itemID[1].ToString();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
        if (m_Pvp3D != null)
            m_Pvp3D.gameObject.SetActive(false);
    }

    private void OnRankDataUpdate(GameEvent ge, EventParameter parameter)
    {
        RankType type = (RankType)parameter.intParameter;
        if (type == RankType.PvpRongYuAwardRank)
        {
            // The timeout is cancelled before the wait dialog is hidden, so OverTime cannot close
            // the screen once data has arrived.
            CancelInvoke("OverTime");
            MainPanelMgr.Instance.HideDialog("WaitDialog");
            UpdateData();
            StartCoroutine(Update3DRole());
        }
    }

    void OnDestroy()
    {
        if (m_Pvp3D != null &&  m_Pvp3D.gameObject != null)
            Destroy(m_Pvp3D.gameObject);
    }

    IEnumerator Update3DRole()
    {
        //清空上一次场景中ui及模型
        for (int i = 0; i < m_RankTopInfo.Length; i++)
        {
            m_RankTopInfo[i].m_NameLabel.text = string.Empty;
            m_RankTopInfo[i].m_Score.text = string.Empty;
        }
        // Destroy only takes effect at the end of the frame, so the child count read before the
        // loop stays valid and GetChild(j) still finds each old model.
        for (int i = 0; i < m_Pvp3D.m_ModelParents.Length; i++)
        {
            int childCount = m_Pvp3D.m_ModelParents[i].transform.childCount;
            for (int j = 0; j < childCount; j++)
            {
                Destroy(m_Pvp3D.m_ModelParents[i].transform.GetChild(j).gameObject);
            }
        }

        // OnRankDataUpdate starts this only after the ranking reply, so this entry is expected to
        // be present.
        mRankData rankData = RankData.Instance.mRankDataDic[RankType.PvpRongYuAwardRank];
        
        CsvTable tbl = CsvMgr.Instance.loadFile("robot");//排行中玩家有可能为机器人（玩家未登录时）
        
        for (int n = 0; n < 3; n++)
        {
            // With fewer than three entries the remaining slots are hidden; e.g. with 2 entries,
            // slot 2 is hidden and slots 0 and 1 are shown.
            if (n >= rankData.DataCount)
            {
                m_RankTopInfo[n].gameObject.SetActive(false);
                continue;
            }
            MsgData_sRankingPageInfo data = rankData.RankDataGroup[n];
            ConquerAward conquerAwardData = CsvLoader.GetRecordConquerAward(data.index);
            m_RankTopInfo[n].gameObject.SetActive(true);

            m_RankTopInfo[n].m_NameLabel.text = data.name;
            m_RankTopInfo[n].m_Score.text = string.Format("分数：{0}",data.Point);

            // Cached actor data is drawn now; otherwise the ID is kept in showIDs[n] and
            // requested, and UpdateActorData draws it when the data event arrives.
            if (RankData.Instance.mActorDataDic.ContainsKey((int)data.ID))
            {
                MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[(int)data.ID];

                // Only the first pet with a card record and a loadable model is shown; the break
                // ends the loop after it.
                for (int i = 0; i < actorData.pets.Count; i++)
                {
                    Card card = CsvLoader.GetRecordCard(actorData.pets[i].petid);
                    if (card == null)
                        continue;
                    CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                    // Adds the _JQ suffix to the display record's model path; pets whose prefab
                    // fails to load are skipped.
                    string mModelPath = creatureDisplay.modelPath + "_JQ";

                    GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath) as GameObject;
                    if (rolePrefab == null)
                        continue;
                    GameObject roleModel = (GameObject)Instantiate(rolePrefab);
                    // Setting parent keeps the world transform and rewrites local values, so the
                    // prefab's own x scale is read first and reapplied uniformly afterwards.
                    float scale = roleModel.transform.localScale.x;
                    roleModel.transform.parent = m_Pvp3D.m_ModelParents[n].transform;
                    roleModel.transform.localPosition = Vector3.zero;
                    roleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    roleModel.transform.localScale = new Vector3(scale, scale, scale);

                    roleModel.GetComponent<Animation>().PlayQueued("standby");
                    Transform modelTop = roleModel.transform.FindChild("E_top");
                    // The E_top point is projected through the 3D camera to the screen and back
                    // through the UI camera to get a UI world position for the title icon; z is
                    // zeroed to keep it on the UI plane.
                    Vector3 screenPos = m_Pvp3D.m_Camera3D.WorldToScreenPoint(modelTop.position);
                    Vector3 worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                    worldPos.z = 0;
                    m_RankTopInfo[n].m_TitleIcon.transform.position = worldPos;

                    screenPos = m_Pvp3D.m_Camera3D.WorldToScreenPoint(roleModel.transform.position);
                    worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
                    worldPos.z = 0;
                    // The info background goes at the model root's UI position, 0.15 world units
                    // lower.
                    worldPos.y -= 0.15f;
                    m_RankTopInfo[n].m_InfoBg.position = worldPos;
                    break;
                }
            }else
            {
                showIDs[n] = (int)data.ID;
                RankData.Instance.GetActorData(data.ID, 1);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Actor IDs awaiting data for top slots 0 to 2; 0 marks a slot with nothing requested.
    /// </summary>
    private int[] showIDs = new int[] { 0, 0, 0 };

    private void UpdateActorData(GameEvent ge, EventParameter data)
    {
        if (data == null)
            return;
        // Finds the top slot waiting for this actor ID, the first match winning; reaching 3 means
        // no slot waits for it and the event is ignored.
        int index = 0;
        for (; index < 3; index++)
        {
            if (showIDs[index] == data.intParameter)
                break;
        }
        if (index == 3)
            return;
        MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[data.intParameter];

        // Same model and name plate placement as in Update3DRole, for the found slot.
        for (int i = 0; i < actorData.pets.Count; i++)
        {
            Card card = CsvLoader.GetRecordCard(actorData.pets[i].petid);
            if (card == null)
                continue;
            CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
            string mModelPath = creatureDisplay.modelPath + "_JQ";

            GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath) as GameObject;
            if (rolePrefab == null)
                continue;
            GameObject roleModel = (GameObject)Instantiate(rolePrefab);
            float scale = roleModel.transform.localScale.x;
            roleModel.transform.parent = m_Pvp3D.m_ModelParents[index].transform;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
            roleModel.transform.localScale = new Vector3(scale, scale, scale);

            roleModel.GetComponent<Animation>().PlayQueued("standby");
            Transform modelTop = roleModel.transform.FindChild("E_top");
            Vector3 screenPos = m_Pvp3D.m_Camera3D.WorldToScreenPoint(modelTop.position);
            Vector3 worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            m_RankTopInfo[index].m_TitleIcon.transform.position = worldPos;

            screenPos = m_Pvp3D.m_Camera3D.WorldToScreenPoint(roleModel.transform.position);
            worldPos = MainPanelMgr.Instance.camera.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            worldPos.y -= 0.15f;
            m_RankTopInfo[index].m_InfoBg.position = worldPos;
            break;
        }
    }

    void OnClickNextRewardBtn(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("PvpRankAwardPanel", true);
    }

    void OnPressItem(GameObject obj, bool state)
    {
        if (state)
        {
            // The slot name holds the item ID set in UpdateData; pressing shows the tips dialog at
            // the slot and releasing hides it.
            int itemType = int.Parse(obj.name);
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            tips.SetDetail(obj.transform.position, itemType);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    void OnPressYuanzhengIocn(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            tips.SetDetail(obj.transform.position, 6337);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    void OnClickRankBtn(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("PvpRankListPanel");
    }

    void OnClickReture(GameObject obj)
    {
        // Goes back to the previous panel, and if ReturnPrePanel returns false, opens PKPanel
        // instead.
        if(!MainPanelMgr.Instance.ReturnPrePanel())
            MainPanelMgr.Instance.ShowPanel("PKPanel");
    }

    int GetAwardID(int rank)
    {
        CsvTable tbl = CsvMgr.Instance.loadFile("PvpWeekAward");
        // Scans rows 1 to Count and returns the first whose activityidS to activityidE range holds
        // rank, inclusive at both ends; e.g. with row 1 covering 1 to 1 and row 2 covering 2 to
        // 10, rank 5 returns 2.
        for (int i = 1; i < tbl.Count + 1; i++)
        {
            PvpWeekAward awardData = CsvLoader.GetRecordPvpWeekAward(i);
            if (rank >= awardData.activityidS && rank <= awardData.activityidE)
                return i;
        }
        // Reached when no range contains the rank, such as rank 0 when no range includes 0.
        return 0;
    }
}
