/*
 * Arena sub-view that lists robot opponents from the "robotsolo" table and the player's defending
 * team (TeamDict[4]), each with a power total. The int that the list items pass back is used as a
 * row index into the same table, and as the child position in the enemy grid. So grid order has to
 * match table order. A challenge copies the robot row into PvpPlayerDataSource and enters map 2
 * through the local enter-scene sequence, not a server match.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class SubKofPK : MonoBehaviour
{
    public UILabel m_LabelShengWang;
    public UILabel m_LabelLeftTimes;
    public UIGrid m_GridMyTeam;
    public UIGrid m_GridEnemy;
    public UIButton m_ButtonRecord;
    public UIButton m_ButtonChangeBatch;
    public UIButton m_ButtonAjust;
    public UILabel m_LabelAwardShengWang;
    public UILabel m_LabelAwardMoney;

    public UILabel m_LabelPower;
    public UILabel m_LabelCurrentRank;
    public ArenaViewWindow m_ViewWindow;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Rebuilds the defending team each time the view is enabled, so team edits appear on
        // return.
        UpdateDefendTeam();
    }

    public void UpdataChallengeList()
    {
        // Clears the old items first, so repeated calls do not pile up duplicates.
        m_GridEnemy.DestroyAll();

        CsvTable cfgLeiTaiTable = CsvMgr.Instance.loadFile("robotsolo");
        for (int i = 0; i < cfgLeiTaiTable.mList.Count; i++)
        {
            Configs.robotsolo tempConfig = cfgLeiTaiTable.mList[i] as Configs.robotsolo;//查出擂台机器人

            GameObject go = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/EnemyItem", 0f) as GameObject);
            go.name = i.ToString();

            EnemyItem item = go.GetComponent<EnemyItem>();
            // Both callbacks receive the row index, which the handlers use to read this row again.
            item.PKCallback = OnButtonPKClick;
            item.IconCallback = OnEnmemyIconClick;
            item.m_LabelLevel.text = tempConfig.robotLevel.ToString();
            item.m_LabelRank.text = string.Empty;
            item.m_LabelName.text = tempConfig.name;
            item.m_ButtonLabel.text = "挑战";

            // 计算战力
            int nPower = 0;
            // cardId, cardlev and starlevel are parallel arrays indexed by j. A cardId of 0 marks
            // an empty slot, which adds no power.
            for (int j = 0; j < tempConfig.cardId.Length; j++)
            {
                if (tempConfig.cardId[j] == 0)
                {
                    continue;
                }

                Configs.Card Ka = Configs.CsvLoader.GetRecordCard(tempConfig.cardId[j]);

                PlayerAttr PlayerData = new PlayerAttr(tempConfig.cardId[j]);
                PlayerData.SetLevel(tempConfig.cardlev[j]);
                PlayerData.SetStarLevel(tempConfig.starlevel[j]);
                List<ItemDataInfo> tInfoVec = new List<ItemDataInfo>();

                // Equips the card's initial items. Equipment gets the robot's equiplevel with star
                // level 0, a BINGSHU item gets only star level 0, and other categories are added
                // as created.
                for (int k = 0; k < Ka.initequip.Length; k++)
                {
                    int EquipId = Ka.initequip[k];
                    int EquipLevel = tempConfig.equiplevel;
                    int ForceLevel = 0;
                    ItemDataInfo tItemInfo = new ItemDataInfo();
                    tItemInfo.ItemID = EquipId;
                    tItemInfo.ItemConfig = Configs.CsvLoader.GetRecordItemDesc(tItemInfo.ItemID);
                    if (tItemInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                    {
                        tItemInfo.ItemEquipAttr.mLevel = EquipLevel;
                        tItemInfo.ItemEquipAttr.mStarLevel = ForceLevel;
                    }
                    else if (tItemInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
                    {
                        tItemInfo.ItemEquipAttr.mStarLevel = ForceLevel;
                    }

                    tInfoVec.Add(tItemInfo);
                }

                PlayerData.setAllEquipInfo(tInfoVec);

                nPower += PlayerData.GetPower();
            }
            item.m_LabelPower.text = nPower.ToString();

        }

        m_GridEnemy.Reposition();
    }

    void UpdateDefendTeam()
    {
        int nPower = 0;
        m_GridMyTeam.DestroyAll();
        // Team 4 is read as the defending team; null slots are skipped, with no item created.
        for (int i = 0; i < CardMgr.Instance.TeamDict[4].Length; i++)
        {
            if (CardMgr.Instance.TeamDict[4][i] == null)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(m_GridMyTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem", 0f) as GameObject);
            ArenaTeamItem item = go.GetComponent<ArenaTeamItem>();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, CardMgr.Instance.TeamDict[4][i].CreatureDisplayDesc.headIcon);
            item.m_SpriteQuality.spriteName = CardMgr.Instance.TeamDict[4][i].StarLevelView.ToString();

            // The awakening label is shown only at star level 8 or above, though its text is set
            // in every case.
            item.m_JuexingLevel.gameObject.SetActive(CardMgr.Instance.TeamDict[4][i].StarLevel >= 8);
            item.m_JuexingLevel.text =  CardMgr.Instance.TeamDict[4][i].WakeupLevel.ToString();

            PlayerAttr playerAttr = (PlayerAttr)CardMgr.Instance.TeamDict[4][i];
            nPower += playerAttr.GetPower();
        }
        m_GridMyTeam.Reposition();
        m_LabelPower.text = nPower.ToString();
    }

    public void UpdateMainRoleProperty()
    {
        // A positive breakaward is reset to 0 once read, so the same award is reported only once.
        // The rank gain is last top rank minus top rank; for example, 120 and 100 give 20.
        if (KofMgr.Instance.BattleResult != null
            && KofMgr.Instance.BattleResult.breakaward > 0)
        {
            string txt = string.Format("突破历史排名{0}名!奖励{1}元宝!", MainRole.Instance.skyladderLastTopRank - MainRole.Instance.skyladderTopRank, KofMgr.Instance.BattleResult.breakaward);

            KofMgr.Instance.BattleResult.breakaward = 0;
        }
        // Syncs the last top rank so the next gain is measured from the current one.
        MainRole.Instance.skyladderLastTopRank = MainRole.Instance.skyladderTopRank;

        m_LabelCurrentRank.text = MainRole.Instance.skyladderCurrentRank.ToString();
    }

    public void OnChangeBatchClick()
    {
    }

    public void OnAjustClick()
    {
        MainPanelMgr.Instance.ShowPanel("PanelCardTeam", false);
    }

    public void OnFonfirmBuyTimes(GameObject obj)
    {
        ConfirmTips.CloseTips();
    }

    public void OnEnmemyIconClick(int index)
    {
        m_ViewWindow.gameObject.SetActive(true);

        // 查看信息
        EnemyItem tItem = m_GridEnemy.GetChild(index).GetComponent<EnemyItem>();
        m_ViewWindow.m_LabelName.text = tItem.m_LabelName.text;
        m_ViewWindow.m_LabelLevel.text = tItem.m_LabelLevel.text;
        m_ViewWindow.m_LabelRank.text = tItem.m_LabelRank.text;
        m_ViewWindow.m_LabelPower.text = tItem.m_LabelPower.text;


        CsvTable cfgLeiTaiTable = CsvMgr.Instance.loadFile("robotsolo");
        Configs.robotsolo tempConfig = cfgLeiTaiTable.mList[index] as Configs.robotsolo;//查出擂台机器人
        m_ViewWindow.m_GridHeroes.DestroyAll();

        {
            int i = 0;

            // Shows at most the first three cardIds; a slot whose Card record is missing is
            // skipped.
            for (; i < 3; i++)
            {
                Configs.Card Ka = Configs.CsvLoader.GetRecordCard(tempConfig.cardId[i]);
                if (Ka == null)
                {
                    continue;
                }
                Configs.CreatureDesc kCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(Ka.creatureID);
                Configs.CreatureDisplayDesc kCreatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(Ka.creatureID);

                GameObject go = NGUITools.AddChild(m_ViewWindow.m_GridHeroes.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ViewHeroItem", 0f) as GameObject);
                ViewHeroItem item = go.GetComponent<ViewHeroItem>();

                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, kCreatureDisplayDesc.headIcon);
                item.m_LabelName.text = Ka.name;
                // Star levels start at 1, so star 1 picks colorStarLevel[0]; star level 0 would
                // index out of range.
                item.m_LabelName.color = NGUIMath.UIntToColor(AttrViewUtil.colorStarLevel[tempConfig.starlevel[i] - 1]);
                item.m_SpriteQuality.spriteName = tempConfig.starlevel[i].ToString();
                item.m_SliderStars.CurValue = tempConfig.starlevel[i];

            }
        }
        m_ViewWindow.m_GridHeroes.Reposition();
    }

    public void OnButtonPKClick(int index)
    {
        CsvTable cfgCardTable = CsvMgr.Instance.loadFile("robotsolo");
        Configs.robot kRobot = new Configs.robot();
        Configs.robotsolo tempConfig = cfgCardTable.mList[index] as Configs.robotsolo;//查出擂台机器人

        // Copies the robot row field by field into the descriptor read by the PvP data source;
        // IsRealPlayer false marks the opponent as a robot.
        kRobot.robotId = tempConfig.robotId;
        kRobot.name = tempConfig.name;
        kRobot.robotLevel = tempConfig.robotLevel;
        kRobot.equiplevel = tempConfig.equiplevel;
        kRobot.cardId = tempConfig.cardId;
        kRobot.starlevel = tempConfig.starlevel;
        kRobot.cardlev = tempConfig.cardlev;
        PvpPlayerDataSource.Instance.RobotPlayerDesc = kRobot;
        PvpPlayerDataSource.Instance.IsRealPlayer = false;

        MsgData_sEnterScene tEnterData = new MsgData_sEnterScene();
        tEnterData.mapid = 2; //竞技场
        tEnterData.sceneid = 2;

        // Fires the connect event, calls onEnterScene on the main role, stores the message on
        // NetLogicGame, and then fires the enter-scene event.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CONNECTINFO, new EventParameter((int)ConnectType.EnterSceneGame));
        MainRole.Instance.onEnterScene(tEnterData);
        NetLogicGame.Instance.m_MsgData_sEnterScene = tEnterData;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventParameter(tEnterData));

    }
}
