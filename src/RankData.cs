/*
 * Keeps a lazily created, process-wide cache of paged leaderboard data and viewed-player team
 * data, and shows it as rows in a scrolling panel. The panel asks RankData for page 1 of a board.
 * RankData sends the network request, stores each reply page by page, and raises
 * GE_RANK_NEW_RANK_DATA. The panel then builds one row per frame until its row count matches the
 * cached count. When a drag ends near the end of the list, the next page is requested. Each row
 * fills its team icons from robot config, from cached actor data, or from a request whose reply
 * arrives through GE_RANK_ACTORDATA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

/// <summary>
/// Singleton store shared by the panel and its rows. Board data is keyed by RankType and actor data
/// by actor id. Both caches are emptied when GE_CLEANUP_USER_DATA fires.
/// </summary>
public class RankData
{
    private static RankData instance = null;
    /// <summary>
    /// Filled nowhere in this class; GetActorData accepts a callback but does not store it.
    /// </summary>
    private Dictionary<int, GetActorDataDelegate> GetActorDataCallBack = new Dictionary<int, GetActorDataDelegate>();
    public Dictionary<RankType, mRankData> mRankDataDic = new Dictionary<RankType, mRankData>();
    public Dictionary<int, MsgData_sActorViewActorDataSimple> mActorDataDic = new Dictionary<int, MsgData_sActorViewActorDataSimple>();
    
    /// <summary>
    /// Subscribes on construction, so guild list replies are cached as soon as Instance is first
    /// read. The listeners are never removed, which matches the single lifetime instance.
    /// </summary>
    public RankData()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_LIST, AddGuidDataRankGroup);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_CLEANUP_USER_DATA, CleanUpData);
    }

    public static  RankData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RankData();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Drops every cached board and actor entry so the next request starts from page 1 with fresh
    /// lists.
    /// </summary>
    private void CleanUpData(GameEvent ev, EventParameter param)
    {
        mRankDataDic.Clear();
        mActorDataDic.Clear();
    }
    
    
    /// <summary>
    /// 获取最新数据
    /// </summary>
    public void GetNewRankeData(RankType type)
    {
        // Clears the cached board so a reopened tab reloads from page 1. GodCardIntegralRank is
        // left alone here; AddRankeData instead replaces its entry whenever a page arrives.
        if ((type != RankType.GodCardIntegralRank) && mRankDataDic.ContainsKey(type))
        {
            mRankDataDic.Remove(type);
        }
        GetRankDataByPage(type, 1);
        
    }

    /// <summary>
    /// 接取新一页数据
    /// </summary>
    public void GetRankDataByNewPage(RankType type)
    {
        // Without a cached entry there is no max page to extend, so nothing is requested until
        // page 1 has been stored.
        if (!mRankDataDic.ContainsKey(type))
        {
            return;
        }
        // The next page is one past the highest page stored so far. For example, with pages 1 and
        // 2 stored, mMaxPage is 2 and page 3 is requested.
        int newpage = mRankDataDic[type].mMaxPage + 1;
        List<int> newpageList = mRankDataDic[type].PreGetPageGroup;
        // PreGetPageGroup records pages already requested, so repeated drag-ends before the reply
        // arrives send the request only once.
        if (!newpageList.Contains(newpage))
        {
            newpageList.Add(newpage);
            GetRankDataByPage(type, newpage);
        }
    }

    private void GetRankDataByPage(RankType type, int page)
    {
        // Guild boards use the guild list request, whose reply comes back through the
        // GE_MSG_GUILD_LIST listener rather than AddRankeData. Every other board uses the generic
        // rank request.
        if (type == RankType.mArmyGroupOffer)
        {
            RENNOTIA.NetLogicGame.Instance.sendGetGuildList(page);
        }
        else
        {
            RENNOTIA.NetLogicGame.Instance.SendGetRankData(type, page);
        }
    }

    /// <summary>
    /// 添加rank类排行榜数据
    /// </summary>
    public void AddRankeData(RankType type, MsgData_sRankingPage data)
    {
        // For this board each incoming page discards the previous entry, so only the latest page
        // is ever kept.
        if ((type == RankType.GodCardIntegralRank) && mRankDataDic.ContainsKey(type))
        {
            mRankDataDic.Remove(type);
        }
        mRankData rankData = null;
        if (!mRankDataDic.TryGetValue(type, out rankData))
        {
            rankData = new mRankData(type);
            mRankDataDic[type] = rankData;
            // The player's own ranking is taken only from the first page that creates the entry;
            // later pages do not change it.
            rankData.nMyRanking = data.nMyRanking;
        }
        // AddPageGroup records pages actually stored, which keeps a duplicated reply from
        // appending its items twice.
        if (rankData.AddPageGroup.Contains(data.nPage))//已经存过则返回
        {
            return;
        }
        rankData.AddPageGroup.Add(data.nPage);
        // Keeps the highest page seen. If page 3 arrives before page 2, mMaxPage becomes 3 and
        // stays 3 when page 2 arrives.
        rankData.mMaxPage = data.nPage <= rankData.mMaxPage ? rankData.mMaxPage : data.nPage;
        for (int id = 0; id < data.items.Count; id++)
        {
            rankData.RankDataGroup.Add(data.items[id]);
        }
        // Items are re-sorted by index after each page, so a page that arrives out of order still
        // lands in rank order. The panel appends rows by position in this list.
        SortRankDataGroup(rankData);
        //通知界面更新
        EventParameter par = new EventParameter();
        // The board type travels as an int so listeners can ignore updates for boards they are not
        // showing.
        par.intParameter = (int)type;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_RANK_NEW_RANK_DATA, par);
    }

    /// <summary>
    /// 添加工会类排行榜数据
    /// </summary>
    private void AddGuidDataRankGroup(GameEvent ev, EventParameter data)
    {
        MsgData_sGuildList pageData = data.msgParameter as MsgData_sGuildList;
        mRankData rankData = null;
        if (!mRankDataDic.TryGetValue(RankType.mArmyGroupOffer, out rankData))
        {
            rankData = new mRankData(RankType.mArmyGroupOffer);
            mRankDataDic[RankType.mArmyGroupOffer] = rankData;
        }

        if (rankData.AddPageGroup.Contains(pageData.page))//已经存过则返回
        {
            return;
        }
        rankData.AddPageGroup.Add(pageData.page);


        rankData.nMyRanking = (ushort)pageData.myrank;
        // The max-page rule is the same as for ranked boards, with the guild page value narrowed
        // to byte to fit mMaxPage.
        rankData.mMaxPage = pageData.page <= rankData.mMaxPage ? rankData.mMaxPage : (byte)pageData.page;
        for (int id = 0; id < pageData.items.Count; id++)
        {
            rankData.ArmyRankGroup.Add(pageData.items[id]);
        }
        //通知界面更新
        EventParameter par = new EventParameter();
        par.intParameter = (int)RankType.mArmyGroupOffer;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_RANK_NEW_RANK_DATA, par);
    }

    private void SortRankDataGroup(mRankData data)
    {
        List<MsgData_sRankingPageInfo> dataGroup = data.RankDataGroup;
        // Sorts ascending by index. List.Sort is not stable, so entries with equal index may end
        // up in either order.
        dataGroup.Sort(delegate(MsgData_sRankingPageInfo left, MsgData_sRankingPageInfo right) 
        {
            if (left.index < right.index)
            {
                return -1;
            }
            else if (left.index > right.index)
                return 1;

            return 0;
        }
        );

    }
    
    /// <summary>
    /// Only sends the view request; the type and callback arguments do not trigger any local state
    /// change here.
    /// </summary>
    public void GetActorData(uint id, byte type = 1, GetActorDataDelegate getActorDataCallBack = null)
    {
        NetLogicGame.Instance.sendReqActorViewData(id, type);
    }
    public   void AddActorData(MsgData_sActorViewActorDataSimple data)
    {
        int id = data.actorid;
        // The first record stored for an actor id is kept and later ones are ignored. The event
        // still fires every time, so waiting rows refresh either way.
        if (!mActorDataDic.ContainsKey(id))
        {
            mActorDataDic[id] = data;

        }
        //通知界面更新
        EventParameter par = new EventParameter();
        par.intParameter = data.actorid;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_RANK_ACTORDATA, par);
    }
    public delegate void GetActorDataDelegate(MsgData_sActorViewActorDataSimple data);
}

/// <summary>
/// Per-board page state. PreGetPageGroup holds requested pages and AddPageGroup holds stored pages.
/// Which item list is used depends on mRankType.
/// </summary>
public class mRankData
{
    public RankType mRankType;
    public ushort nMyRanking = 0;                           //我的排名
    public byte mMaxPage = 0;
    public List<int> PreGetPageGroup = new List<int>();
    public List<int> AddPageGroup = new List<int>();
    public List<MsgData_sRankingPageInfo> RankDataGroup = new List<MsgData_sRankingPageInfo>();
    public List<MsgData_stGuildItem> ArmyRankGroup = new List<MsgData_stGuildItem>();
    public mRankData(RankType type)
    {
        mRankType = type;
    }

    /// <summary>
    /// Fixed cap of 100 rows. The panel stops requesting pages once it has built this many, and
    /// shows the drag tip only below it.
    /// </summary>
    public int MaxCount
    {
        get 
        {
            return 100;
        }
    }

    /// <summary>
    /// Guild boards count ArmyRankGroup and all others count RankDataGroup. The panel compares this
    /// count with its built rows to decide how many rows are still missing.
    /// </summary>
    public int DataCount
    {
        get 
        {
            if (mRankType == RankType.mArmyGroupOffer)
            {
                return ArmyRankGroup.Count;
            }
            return RankDataGroup.Count;
        }
    }
}


/// <summary>
/// One ranked-player row. Rows are pooled and reused, so Show must reset label visibility, colours,
/// text and team icons each time it is called.
/// </summary>
public class RankListChildItem:BaseRankChild
{
    private UILabel ForceLabel;
    private UILabel NameLabel;
    private UILabel LevelLabel;
    private UILabel StarLabel;
    private GameObject IconRoot;
    private RankListPanel mParent;
    public MsgData_sRankingPageInfo mPageData;

    /// <summary>
    /// Colours for ranks 1, 2 and 3. Ranks below that use white for the force and star labels and
    /// ColorDefault for name and level.
    /// </summary>
    public Color Color1 = new Color(233f/255, 153f/255, 36f/255);
    public Color Color2 = new Color(222f/255, 66f/255, 221f/255);
    public Color Color3 = new Color(46f/255, 187f/255, 252f/255);
    public Color ColorDefault = new Color(174f/255, 204f/255, 1f);

    /// <summary>
    /// Icons currently shown in this row. DisableIconGroup holds hidden icons that GetIconObj hands
    /// out again before creating new ones.
    /// </summary>
    List<GameObject> ActiveIconGroup = new List<GameObject>();
    private Queue<GameObject> DisableIconGroup = new Queue<GameObject>();

    public override void Awake()
    {
        base.Awake();
        ForceLabel = transform.FindChild("Label_Force").GetComponent<UILabel>();
        NameLabel = transform.FindChild("LabelBg/Label_Name").GetComponent<UILabel>();
        LevelLabel = transform.FindChild("LabelBg/Label_LV").GetComponent<UILabel>();
        StarLabel = transform.FindChild("Label_Star").GetComponent<UILabel>();
        IconRoot = transform.FindChild("Grid").gameObject;
        // Listens for actor data replies so a row that requested its team can fill its icons when
        // the data arrives; the listener is removed in OnDestroy.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);

        UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
    }

    private void OnClickSelf(GameObject go)
    {
        // Clicking the local player's own row does nothing.
        if (mPageData.ID == MainRole.Instance.actorid)
        {
            return;
        }
        TargetRoleInfoPanel.Show(mPageData, mParent.gameObject, mPageData.index);
    }

    private void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
    }

    public  void Show(RankType type, MsgData_sRankingPageInfo pageInfo,RankListPanel parent)
    {
        mParent = parent;
        mPageData = pageInfo;
        
        // Runs first because it also recycles the previous occupant's icons before this row places
        // new ones.
        SetComponentActive(type);
        ShowRankNum(pageInfo.index);
        if (pageInfo.index == 1)
        {
            ForceLabel.color = Color1;
            NameLabel.color = Color1;
            LevelLabel.color = Color1;
            StarLabel.color = Color1;
        }
        else if (pageInfo.index == 2)
        {
            ForceLabel.color = Color2;
            NameLabel.color = Color2;
            LevelLabel.color = Color2;
            StarLabel.color = Color2;
        }
        else if (pageInfo.index == 3)
        {
            ForceLabel.color = Color3;
            NameLabel.color = Color3;
            LevelLabel.color = Color3;
            StarLabel.color = Color3;
        }
        else
        {
            ForceLabel.color = Color.white;
            NameLabel.color = ColorDefault;
            LevelLabel.color = ColorDefault;
            StarLabel.color = Color.white;
        }
        
        // Every listed board fills name, level and team icons. They differ in which label carries
        // the value: force for team and arena, star count for level stars, and points for the
        // ranked PvP and conquest boards. Types not listed get only colours and rank number.
        switch (type)
        {
            case RankType.mTeamForceRank:           //队伍战力排行榜
            case RankType.mPvPRank:                 //竞技场排行
                CommonTools.SetText(ForceLabel, string.Format("战力:{0}", pageInfo.power));
                CommonTools.SetText(NameLabel, pageInfo.name);
                CommonTools.SetText(LevelLabel, "Lv:" + pageInfo.level);
                SetActorHeadIcon();
                break;
            case RankType.mPassLevelStarRank:     //个人关卡星级排行
                CommonTools.SetText(StarLabel, pageInfo.Point.ToString());
                CommonTools.SetText(NameLabel, pageInfo.name);
                CommonTools.SetText(LevelLabel, "Lv:" + pageInfo.level);
                SetActorHeadIcon();
                break;
            case RankType.PvpRongYuAwardRank:               //PVP排位赛排行
                CommonTools.SetText(ForceLabel, string.Format("积分:{0}", pageInfo.Point));
                CommonTools.SetText(NameLabel, pageInfo.name);
                CommonTools.SetText(LevelLabel, "Lv:" + pageInfo.level);
                SetActorHeadIcon();
                break;
            case RankType.mConquerTheWorld:                 //逐鹿天下
                CommonTools.SetText(ForceLabel, string.Format("积分:{0}", pageInfo.Point));
                CommonTools.SetText(NameLabel, pageInfo.name);
                CommonTools.SetText(LevelLabel, "Lv:" + pageInfo.level);
                SetActorHeadIcon();
                break;
        }
    }
    private void SetComponentActive(RankType type)
    {
        StarLabel.gameObject.SetActive(type == RankType.mPassLevelStarRank);
        // The force label is shown for exactly the four board types that write to it in Show.
        ForceLabel.gameObject.SetActive((type == RankType.mTeamForceRank) || (type == RankType.mPvPRank) || (type == RankType.PvpRongYuAwardRank) || (type == RankType.mConquerTheWorld));
        CleanupIconGroup();
    }

    private  void SetActorHeadIcon()
    {
        int id = (int)mPageData.ID;
        CsvTable robotCSV = CsvMgr.Instance.loadFile("robot");
        // Ids up to the robot table's row count are treated as robots and drawn from robot config.
        // For example, with 50 robot rows, id 50 is a robot and id 51 is a real player.
        if (id < robotCSV.mList.Count + 1)
        {
            SetRobotIcon(id);
        }
        else if (RankData.Instance.mActorDataDic.ContainsKey(id))
        {
            SetActorIcon(RankData.Instance.mActorDataDic[id]);
        }
        else
        {
            // With no cached data, a request is sent and the icons stay empty until
            // UpdateActorData receives the matching event.
            RankData.Instance.GetActorData(mPageData.ID);
        }
    }

    private void UpdateActorData(GameEvent GE, EventParameter data)
    {
        // Every row receives every actor event, so only the row whose player id matches the
        // event's id redraws.
        if (this.gameObject == null || mPageData == null || data.intParameter != (int)mPageData.ID)
        {
            return;
        }
        MsgData_sActorViewActorDataSimple pageData = RankData.Instance.mActorDataDic[data.intParameter];
        SetActorIcon(pageData);
    }

    private void SetActorIcon(MsgData_sActorViewActorDataSimple data)
    {
        // Counts placed icons only, so skipped pets leave no gaps. Icons sit 100 units apart: the
        // first at x 0, the second at x 100.
        int index = 0;
        for (int id = 0; id < data.pets.Count; id++)
        {
            Card cardCfg = CsvLoader.GetRecordCard(data.pets[id].petid);
            if (null == cardCfg)
            {
                continue;
            }
            CreatureDesc descRecord = CsvLoader.GetRecordCreatureDesc(cardCfg.creatureID);
            CreatureDisplayDesc displayRecord = CsvLoader.GetRecordCreatureDisplayDesc(cardCfg.creatureID);
            byte[] battlePos = NetLogicGame.Instance.getTeamPos(data.pets[id].teamlist);
            // Pets whose first team position byte is below 1 are skipped and get no icon.
            if (battlePos[0] < 1 )
            {
                continue;
            }
            GameObject iconObj = GetIconObj();
            iconObj.transform.localPosition = new Vector3(100 * index, 0, 0);
            index++;
            ArenaTeamItem icon = iconObj.GetComponent<ArenaTeamItem>();
            if(icon.m_SpriteIcon && (displayRecord != null))
            {
                ItemCommonFunc.SetIconBySplitName(ref icon.m_SpriteIcon, displayRecord.headIcon);
            }
            // The quality sprite name is the quality value plus one, so quality 0 uses sprite "1".
            icon.m_SpriteQuality.spriteName = (cardCfg.quality+1).ToString();
            // The awakening label appears only from star 8 upward, and the star bar is capped at
            // 8. A 10-star pet therefore shows a full bar plus its awakening level.
            icon.m_JuexingLevel.gameObject.SetActive(data.pets[id].star >= 8);
            icon.m_JuexingLevel.text = data.pets[id].juexinglevel.ToString();
            icon.m_LabelLevel.text = data.pets[id].level.ToString();
            icon.m_StarProgress.CurValue = Mathf.Min(data.pets[id].star, 8);
        }
    }
    private void SetRobotIcon(int actorid)
    {
        robot robotCfg = CsvLoader.GetRecordrobot(actorid);
        int index = 0;
        // Robots always have three card slots. Level comes from the robot's single level and the
        // awakening text is fixed at "0".
        for (int id = 0; id < 3; id++)
        {
            Card cardCfg = CsvLoader.GetRecordCard(robotCfg.cardId[id]);
            if (null == cardCfg)
            {
                continue;
            }
            CreatureDesc descRecord = CsvLoader.GetRecordCreatureDesc(cardCfg.creatureID);
            CreatureDisplayDesc displayRecord = CsvLoader.GetRecordCreatureDisplayDesc(cardCfg.creatureID);
            GameObject iconObj = GetIconObj();
            iconObj.transform.localPosition = new Vector3(100 * index, 0, 0);
            index++;
            ArenaTeamItem icon = iconObj.GetComponent<ArenaTeamItem>();
            ItemCommonFunc.SetIconBySplitName(ref icon.m_SpriteIcon, displayRecord.headIcon);
            icon.m_SpriteQuality.spriteName = (cardCfg.quality+1).ToString();
            icon.m_JuexingLevel.gameObject.SetActive(robotCfg.starlevel[id] >= 8);
            icon.m_JuexingLevel.text = "0";
            icon.m_LabelLevel.text = robotCfg.robotLevel.ToString();
            icon.m_StarProgress.CurValue = Mathf.Min(robotCfg.starlevel[id], 8);
        }

    }

    /// <summary>
    /// Reuses a hidden icon when one is queued, otherwise instantiates the team item prefab under
    /// the icon grid. Either way the icon is tracked as active and shown.
    /// </summary>
    private GameObject GetIconObj()
    {
        GameObject iconObj = null;
        if (DisableIconGroup.Count > 0)
        {
            iconObj = DisableIconGroup.Dequeue();
        }
        else
        {
            iconObj = NGUITools.AddChild(IconRoot, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem") as GameObject);
        }
        ActiveIconGroup.Add(iconObj);
        iconObj.SetActive(true);
        return iconObj;
    }

    /// <summary>
    /// Hides every active icon and queues it for reuse, leaving the row with no visible icons.
    /// </summary>
    private void CleanupIconGroup()
    {
        CommonTools.ApplyAllItem(ActiveIconGroup, C =>
        {
            C.gameObject.SetActive(false);
            DisableIconGroup.Enqueue(C);
        });
        ActiveIconGroup.Clear();
    }

}
/// <summary>
/// Leaderboard window with six board tabs and one scroll list of pooled rows. Rows for the current
/// tab are tracked in RankChildObjGroup, whose count drives paging, culling and layout.
/// </summary>
public class RankListPanel : PanelBase
{
    private GameObject ChildItemTipsInstance;
    private RankRoleInfoBtnPanel RankRoleInfoPanelInstance ;

    private GameObject mChildItemRoot;
    private UIScrollView mUIScrollView;
    private RankSelfInfoTitle mRankSelfInfoTitle;
    private List<BaseRankChild> RankChildObjGroup = new List<BaseRankChild>();
    private TempListItemPool<RankListChildItem> RankChildTempListItemPool = new TempListItemPool<RankListChildItem>();
    private TempListItemPool<RannkArmyChildItem> ArmyChildTempListItemPool = new TempListItemPool<RannkArmyChildItem>();
    private RankType mCurrentRankType;
    private List<RankButton> mRankBtnGroup = new List<RankButton>();
    private CommonTopBar m_topBar;
    /// <summary>
    /// Tab opened by the next Show. Hide resets it to the team force board, so SetDefaultPanel
    /// affects only the next opening.
    /// </summary>
    private RankType DefaultPanelType = RankType.mTeamForceRank;

    
    /// <summary>
    /// These properties load the prefab through the resource loader on every read.
    /// </summary>
    private GameObject TeamForceChildItemPrefab
    {
        get 
        {
           return CoreEntry.gResLoader.Load("UI/Prefabs/RankList/RankChildItem") as GameObject;
        }
    }
    private GameObject ArmyChildItemPrefab
    {
        get 
        {
            return CoreEntry.gResLoader.Load("UI/Prefabs/RankList/ArmyRankChildItem") as GameObject;
        }
    }

    private GameObject ChildItemTipsPrefab
    {
        get 
        {
            return CoreEntry.gResLoader.Load("UI/Prefabs/RankList/RankChildDragTips") as GameObject;

        }
    }

    private GameObject RankRoleInfoPanelPrefab
    {
        get 
        {
            return CoreEntry.gResLoader.Load("UI/Prefabs/RankList/RankRoleBtnGroup") as GameObject;
        }
    }

    private void Awake()
    {
        mChildItemRoot = transform.FindChild("ScaleRoot/RightItemGroupPanel/RightItemGroup/Root").gameObject;
        mUIScrollView = transform.FindChild("ScaleRoot/RightItemGroupPanel/RightItemGroup").GetComponent<UIScrollView>();
        // Each button is bound to one RankType and kept in mRankBtnGroup so a tab change can
        // update every button's selected state.
        RankButton TeamRankeBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/TeamRankeBtn").GetComponent<RankButton>();
        RankButton PVPRankeBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/PVPRankeBtn").GetComponent<RankButton>();
        RankButton ArmyRankBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/ArmyRankBtn").GetComponent<RankButton>();
        RankButton LevelStarRankBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/LevelStarRankBtn").GetComponent<RankButton>();
        RankButton PvpRongYuRankBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/RealPvpRankBtn").GetComponent<RankButton>();
        RankButton ConquerTheWorldBtn = transform.FindChild("ScaleRoot/LeftBtnGroupPanel/SubPanel/ConquerTheWorldBtn").GetComponent<RankButton>();
        
        mRankSelfInfoTitle=transform.FindChild("ScaleRoot/RightItemGroupPanel/SelfInfoTitle").GetComponent<RankSelfInfoTitle>();
        TeamRankeBtn.SetBtnType(this, RankType.mTeamForceRank);
        PVPRankeBtn.SetBtnType(this, RankType.mPvPRank);
        LevelStarRankBtn.SetBtnType(this, RankType.mPassLevelStarRank);
        ArmyRankBtn.SetBtnType(this, RankType.mArmyGroupOffer);
        PvpRongYuRankBtn.SetBtnType(this, RankType.PvpRongYuAwardRank);
        ConquerTheWorldBtn.SetBtnType(this, RankType.mConquerTheWorld);
        mRankBtnGroup.Add(TeamRankeBtn);
        mRankBtnGroup.Add(PVPRankeBtn);
        mRankBtnGroup.Add(LevelStarRankBtn);
        mRankBtnGroup.Add(ArmyRankBtn);
        mRankBtnGroup.Add(PvpRongYuRankBtn);
        mRankBtnGroup.Add(ConquerTheWorldBtn);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
        mUIScrollView.onDragFinished = OnDragFinised;
    }

    private void OnDragFinised()
    {
        // Does nothing until the current board has data cached.
        if (!RankData.Instance.mRankDataDic.ContainsKey(mCurrentRankType))
        {
            return;
        }
        SetDragItemActive();

        var scroll = mUIScrollView;
        scroll.UpdateScrollbars(true);

        // When the y constraint offset is at most 1 and fewer than 100 rows exist, the next page
        // is requested. GetRankDataByNewPage ignores pages already requested.
        var offset = scroll.panel.CalculateConstrainOffset(scroll.bounds.min, scroll.bounds.min);
        if (offset.y <= 1f)
        {
            int mychildCount = RankChildObjGroup.Count;
            int maxCount = RankData.Instance.mRankDataDic[mCurrentRankType].MaxCount;
            if (mychildCount < maxCount)
            {
                RankData.Instance.GetRankDataByNewPage(mCurrentRankType);
            }
        }
    }

    /// <summary>
    /// Culls rows to limit active objects. It finds the first row whose height is within 110 (one
    /// row spacing) of the scroll offset, then shows only rows within 1500 of it.
    /// </summary>
    private void SetDragItemActive()
    {
        BaseRankChild topObj = null;
        foreach(BaseRankChild obj in RankChildObjGroup)
        {
            // For example, with the scroll view at y 880, row 8 sits at y -830, a distance of 50,
            // so it becomes the top row. Row 21 at y -2260 is 1430 away and stays visible; row 22
            // at y -2370 is 1540 away and is hidden.
            float dis = Mathf.Abs(Mathf.Abs(mUIScrollView.transform.localPosition.y) - Mathf.Abs(obj.transform.localPosition.y));
            if (dis < 110)
            {
                topObj = obj;
                break;
            }
        }
        // If no row is near the scroll offset, visibility is left unchanged.
        if (topObj != null)
        {

            foreach (BaseRankChild obj in RankChildObjGroup)
            {
                float dis = Mathf.Abs(Mathf.Abs(topObj.transform.localPosition.y) - Mathf.Abs(obj.transform.localPosition.y));
                bool show = dis < 1500;
                obj.gameObject.SetActive(show);
            }

        }
    }
    private void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
    }

    public override void Show(bool active = true)
    {
        base.Show(active);
        SetRendereActive(true);
        // Opens the default tab, which also clears the list and requests page 1 of that board.
        OnRankBtnClick(DefaultPanelType);

        m_topBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        DefaultPanelType = RankType.mTeamForceRank;
    }

    private void OnEnable()
    {

    }

    private void OnDesable()
    {
      
    }

    public void SetDefaultPanel(RankType rankType)
    {
        DefaultPanelType = rankType;
    }

    /// <summary>
    /// Every button receives the chosen type so each can set its own selected look, then the list
    /// is rebuilt for that type.
    /// </summary>
    public void OnRankBtnClick(RankType type)
    {
        foreach(RankButton item in mRankBtnGroup)
        {
            item.SetSelectActiveStatus(type);
        }
        ShowRankItemGroup(type);
    }

    private void ShowRankItemGroup(RankType type)
    {
        // Stops any row building still running for the previous tab, so its rows are not appended
        // after the list is cleared.
        StopAllCoroutines();
        StartCoroutine(ShowRankItemGroupForFarm(type));
    }
    private IEnumerator ShowRankItemGroupForFarm(RankType type)
    {
        // The scroll position is reset two frames before the pools are recycled. The current type
        // changes only after clearing, then fresh data is requested.
        mUIScrollView.ResetPosition();
        yield return null;
        yield return null;
        RankChildTempListItemPool.CleanUpActiveItem(true);
        ArmyChildTempListItemPool.CleanUpActiveItem(true);
        RankChildObjGroup.Clear();
        mCurrentRankType = type;
        RankData.Instance.GetNewRankeData(type);
    }

    private void OnRankDataUpdate(GameEvent ge, EventParameter parameter)
    {
        // Updates are ignored while the panel is not rendering, and updates for boards other than
        // the shown tab are ignored too.
        if (!IsRenderActive)
        {
            return;
        }
        RankType type = (RankType)parameter.intParameter;
        if (type == mCurrentRankType)
        {
            StartCoroutine(AddRankItemByData(type));
        }
    }

    private IEnumerator AddRankItemByData(RankType type)
    {
        if (ChildItemTipsInstance != null)
        {
            Destroy(ChildItemTipsInstance);
        }
        mRankData rankData = RankData.Instance.mRankDataDic[type];
        mRankSelfInfoTitle.ShowRankData(type, rankData);

        // Builds one row per frame until the rows match the cached count. The next row's data
        // index is the current row count, so new pages append without rebuilding existing rows.
        while (rankData.DataCount  > RankChildObjGroup.Count)
        {
            yield return null;
            int index = RankChildObjGroup.Count;
            if (type == RankType.mArmyGroupOffer)
            {
                RannkArmyChildItem childItem = ArmyChildTempListItemPool.GetActiveItem(mChildItemRoot, ArmyChildItemPrefab);
                childItem.gameObject.SetActive(true);
                // Rows step down 110 units from y 50: row 0 at 50, row 1 at -60, row 3 at -280.
                childItem.transform.localPosition = new Vector3(0, 50 - index * 110);
                childItem.Show(rankData.ArmyRankGroup[RankChildObjGroup.Count]);
                RankChildObjGroup.Add(childItem);
            }
            else
            {
                RankListChildItem childItem = RankChildTempListItemPool.GetActiveItem(mChildItemRoot, TeamForceChildItemPrefab);
                childItem.gameObject.SetActive(true);
                childItem.transform.localPosition = new Vector3(0, 50 - index * 110);
                childItem.Show(type, rankData.RankDataGroup[RankChildObjGroup.Count],this);
                RankChildObjGroup.Add(childItem);
            }

        }
        int maxCount = RankData.Instance.mRankDataDic[mCurrentRankType].MaxCount;
        // With fewer than six rows the scroll position is reset.
        if (RankChildObjGroup.Count < 6)
        {
            mUIScrollView.ResetPosition();
        }
        // The drag tip is placed 30 units above where the next row would go, but only between 20
        // rows and the cap. With 20 rows it sits at y -2120. It is destroyed at the start of the
        // next update.
        if ( (RankChildObjGroup.Count >= 20) && (RankChildObjGroup.Count < maxCount))
        {
            ChildItemTipsInstance = NGUITools.AddChild(mChildItemRoot, ChildItemTipsPrefab);
            ChildItemTipsInstance.transform.localPosition = new Vector3(0, 50 - RankChildObjGroup.Count * 110 + 30);

        }
    }


    /// <summary>
    /// The button panel is created once on first use and reused for later rows.
    /// </summary>
    public void ShowRankRoleInfo(RankListChildItem rankChild)
    {
        if (RankRoleInfoPanelInstance == null)
        {
            RankRoleInfoPanelInstance = NGUITools.AddChild(this.gameObject, RankRoleInfoPanelPrefab).GetComponent<RankRoleInfoBtnPanel>();
        }
        RankRoleInfoPanelInstance.Show(rankChild);
    }

    /// <summary>
    /// Hides the shared top bar, sends the main UI name to the guide manager, then shows the main
    /// UI panel.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        m_topBar.Hide();
        GuidDataMgr.SendMsgToGuideMgr("PanelMainUI");
        MainPanelMgr.Instance.ShowPanel("PanelMainUI");
    }


    /// <summary>
    /// Returns the panel's fixed display title.
    /// </summary>
    public override string getPanelName()
    {
        return "英雄榜";
    }
}
