/*
 * Popup showing another player's or a robot opponent's profile from a ranking list. The static
 * Show keeps one shared panel instance, creating it under root the first time and reparenting it
 * afterwards, and ShowPanel clears the old icons and fills rank and defaults. Real players are
 * filled asynchronously: a view request goes to the server and the GE_MSG_VIEWACTOR reply,
 * received while the panel renders, is matched against TempActorID. Robots are filled at once from
 * the robot and card tables. The close, add-friend and attack buttons all hide the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class TargetRoleInfoPanel : BaseUITransformShow
{
    /// <summary>
    /// 职业图片
    /// </summary>
    public UISprite HeadIconSprite;
    /// <summary>
    /// 名字标签
    /// </summary>
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel RankLabel;
    public UILabel VipLabel;
    public UILabel ForceLabel;
    public UILabel ArmyLabel;

    public GameObject[] CloseBtnGroup;
    public GameObject AddFriendBtn;
    public GameObject AtkBtn;

    public GameObject IconRoot;

    GameObject HeadIconPrefab
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/CommonHeadIconByRoleView");
        }
    }

    /// <summary>
    /// Id of the actor currently shown; used to drop view replies for other actors and as the
    /// target of friend and attack requests.
    /// </summary>
    int TempActorID = 0;
    TempListItemPool<CommonHeadIconShowByActorView> TempIconGroup = new TempListItemPool<CommonHeadIconShowByActorView>();
    TempListItemPool<ArenaTeamItem> TempRobotIconGroup = new TempListItemPool<ArenaTeamItem>();
    MsgData_sRankingPageInfo mActorData;
    public static void Show(MsgData_sRankingPageInfo actor, GameObject root, int rank)
    {
        if (PanelObj == null)
        {
            PanelObj = NGUITools.AddChild(root, CommonTools.LoadResouce<GameObject>("UI/Prefabs/TargetRoleInfoPanel/TargetRoleInfoPanel"));
        }
        else
        {
            // Reuses the existing panel, moving it under the new root and to its origin; rotation
            // and scale are left as they are.
            PanelObj.transform.parent = root.transform;
            PanelObj.transform.localPosition = Vector3.zero;
        }
        PanelObj.GetComponent<TargetRoleInfoPanel>().ShowPanel(actor, rank);
    }

    /// <summary>
    /// Shared across all instances; OnDestroy clears it so the next Show builds a new panel.
    /// </summary>
    static GameObject PanelObj;
    void Start()
    {
        CommonTools.ApplyAllItem<GameObject>(CloseBtnGroup, C => UIEventListener.Get(C).onClick = OnCloseBtnClick);
        UIEventListener.Get(AddFriendBtn).onClick = OnAddFrienBtnClick; ;
        UIEventListener.Get(AtkBtn).onClick = OnAtkBtnClick;
    }

    void OnDestroy()
    {
        PanelObj = null;
    }

    public void ShowPanel(MsgData_sRankingPageInfo actor, int rank)
    {
        mActorData = actor;

        // Both pools are cleared so icons from the previous actor, player or robot, do not remain.
        TempRobotIconGroup.CleanUpActiveItem(true);
        TempIconGroup.CleanUpActiveItem(true);
        SetRendereActive(true);
        // Default guild text, replaced only when a player's view data arrives.
        CommonTools.SetText(ArmyLabel, "军团：无");
        TempActorID = (int)actor.ID;

        CommonTools.SetText(RankLabel, string.Format("排名:{0}", rank));
        bool isRobot = IsRobot((int)actor.ID);
        if (!isRobot)
        {
            NetLogicGame.Instance.sendReqActorViewData((uint)TempActorID, eActorViewActorDataReqType.OnClickLook);
        }
        else
        {
            ShowByRobot((int)actor.ID);
        }
        // The add-friend button shows only for real players who are not already friends.
        AddFriendBtn.gameObject.SetActive(!isRobot && !FriendMgr.Instance.IsFriend((uint)TempActorID));
    }

    bool IsRobot(int actorID)
    {
        CsvTable robotFile = CsvMgr.Instance.loadFile("robot");
        // Ids below the robot table's row count plus one count as robots; with 50 rows, ids up to
        // 50 are robots and 51 is a player.
        return actorID < (robotFile.mList.Count + 1);
    }

    void OnCloseBtnClick(GameObject go)
    {
        SetRendereActive(false);
    }

    public override void OnRenderEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, OnGetActorViewData);
    }

    public override void OnRenderDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, OnGetActorViewData);

    }

    void OnGetActorViewData(GameEvent ge, EventParameter ep)
    {
        MsgData_sActorViewActorData data = ep.msgParameter as MsgData_sActorViewActorData;

        // Replies for any other actor, such as a late one for a previously viewed player, are
        // ignored.
        if (data.actorid == TempActorID)
        {
            OnGetActorData(data);
        }
    }

    void OnGetActorData(MsgData_sActorViewActorData data)
    {
        HeadIconSprite.spriteName = data.sex == 0 ? "ZY_tx2" : "ZY_tx1";
        CommonTools.SetText(NameLabel, data.actorname.Replace(" ", string.Empty));
        CommonTools.SetText(LevelLabel, string.Format("等级:{0}", data.level));
        CommonTools.SetText(VipLabel, string.Format("VIP{0}", data.viplevel));
        CommonTools.SetText(ForceLabel, string.Format("{0}", data.toppower));
        CommonTools.SetText(ArmyLabel, string.Format("军团：{0}", !string.IsNullOrEmpty(data.guildname) ? data.guildname : "无"));

        // Only pets placed in a team are listed, in the order the server sent them.
        List<MsgData_stPetData> petList = new List<MsgData_stPetData>();
        for (int i=0;i<data.pets.Count;i++)
        {
            bool isInTeam = IsInTeam(data.pets[i].teamlist);
            if (isInTeam)
            {
                petList.Add(data.pets[i]);
            }
        }

        int IconCount = 0;
        for (int i = 0; i < petList.Count; i++)
        {
            MsgData_stPetData petdata = petList[i];
            if (petdata.petuid != 0)
            {
                if (petdata == null)
                {
                    string petStr = string.Empty;
                    CommonTools.ApplyAllItem(data.pets, C => petStr += (C.petuid.ToString() + ","));
                    Debug.LogError(petStr);
                    Debug.LogError("GetIDIsNull:" + petdata.petuid);
                    continue;
                }

                CommonHeadIconShowByActorView hero = TempIconGroup.GetActiveItem(IconRoot, HeadIconPrefab, true);
                hero.Show(petdata);
                // Icons are laid out left to right, 150 units apart; IconCount advances only for
                // icons shown, so skipped pets leave no gap.
                hero.transform.localPosition = new Vector3(150 * IconCount, 0);
                IconCount++;
            }
        }
    }



    void ShowByRobot(int actorID)
    {

        MsgData_sActorViewActorData robotdata = new MsgData_sActorViewActorData();
        Configs.robot robot = Configs.CsvLoader.GetRecordrobot(actorID);

        // The name comes from the robot table, but level and power come from the ranking entry
        // passed to ShowPanel.
        HeadIconSprite.spriteName = "ZY_tx2";
        CommonTools.SetText(NameLabel, robot.name.Replace(" ", string.Empty));
        CommonTools.SetText(LevelLabel, string.Format("等级:{0}", mActorData.level));
        CommonTools.SetText(VipLabel, string.Format("VIP{0}", 0));
        CommonTools.SetText(ForceLabel, string.Format("{0}", mActorData.power));

        List<MsgData_stPetData> petList = new List<MsgData_stPetData>();      

        int IconCount = 0;
        GameObject ArenaTeamItemPrefab = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem", 0f, string.Empty, true) as GameObject;

        // A robot has three card slots; a slot whose card id has no record is skipped without
        // taking an icon position.
        for (int i = 0; i <3; i++)
        {
            Configs.Card card = Configs.CsvLoader.GetRecordCard(robot.cardId[i]);
            if (card == null)
                continue;
            Configs.CreatureDesc desc = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
            Configs.CreatureDisplayDesc display = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
            
            ArenaTeamItem heroItem = TempRobotIconGroup.GetActiveItem(IconRoot, ArenaTeamItemPrefab, true);
            heroItem.transform.localPosition = new Vector3(150 * IconCount, 0);
            heroItem.transform.localScale = Vector3.one * 1.35f;
            IconCount++;

            ItemCommonFunc.SetIconBySplitName(ref heroItem.m_SpriteIcon, display.headIcon);
            // Quality sprites are named by quality plus one, so quality 0 uses sprite 1.
            heroItem.m_SpriteQuality.spriteName = (card.quality + 1).ToString();

            // Star level 8 and above shows the awakening label, and the star bar is capped at 8.
            heroItem.m_JuexingLevel.gameObject.SetActive(robot.starlevel[i] >= 8);
            heroItem.m_JuexingLevel.text = "0";
            heroItem.m_LabelLevel.text = robot.robotLevel.ToString();

            heroItem.m_StarProgress.CurValue = Mathf.Min(robot.starlevel[i], 8);
        }
    }

    bool IsInTeam(int teamList)
    {
        byte[] teaminfo = NetLogicGame.Instance.getTeamPos(teamList);
        // A pet is in a team when the first byte from getTeamPos is at least 1.
        return teaminfo[0] >= 1;
    }

    void OnAddFrienBtnClick(GameObject go)
    {
        NetLogicGame.Instance.sendReqAddFriend((uint)TempActorID, string.Empty);
        // The success tip is shown right after sending, without waiting for a server reply.
        Tips.SetTipsText("添加成功", "OnOperateBtn0");
        OnCloseBtnClick(null);
    }

    void OnAtkBtnClick(GameObject go)
    {
        OnCloseBtnClick(null);
        CompeteMgr.Instance.RequestCompete(TempActorID);
    }
}
