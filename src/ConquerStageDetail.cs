/*
 * Fills and drives the stage detail popup for conquest mode. ShowStage lays out the monsters,
 * mission stars, drops, team heads and best score, plus an entry button whose state follows the
 * player's chapter and stage progress. OnBtnFight checks the team, level, bag and power before
 * entering. With networking on it sends an enter request and waits for the enter-scene event;
 * otherwise it loads the stage scene at once. The listener for that event is added in ShowStage
 * and removed in OnBtnClose, and slots are hidden by pushing them far back on z rather than by
 * deactivating them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Extension;
using Configs;
using RENNOTIA;

public class ConquerStageDetail : MonoBehaviour
{
    public GameObject m_BG;                     //背景图片
    public UILabel m_TitleName;                 //标题名字
    public UILabel m_StageName;                 //关卡名字
    public StageMonsterHead[] m_Monsters;       //怪物头像列表

    public UISprite[] m_DropFrame;              //掉落品质背景列表
    public UISprite[] m_DropIcon;               //掉落图片列表
    public UILabel[] m_DropNum;                 //掉落数量列表

    public UILabel m_MyZhanli;                  //当前武将战力
    public UISprite[] m_HeroFrame;              //武将品质背景列表
    public UISprite[] m_HeroIcon;               //武将头像列表
    public Transform[] m_HeroDeadTran;          //武将死亡红框列表

    public GameObject[] m_MissionStars;         //成就星星列表
    public UILabel[] m_MisssionLabel;           //成就文字列表

    public UILabel m_RecommendZhanli;           //推荐战力
    public UILabel m_TopScore;                  //最高挑战记录

    public UIButton m_EnterFbBtn;                //闯关按钮
    public UILabel m_EnterFbLabel;              //闯关状态
    /// <summary>
    /// Called with the tweened object once the pop-in finishes.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);

    /// <summary>
    /// Chapter and stage index of the shown stage. They are compared with the player's progress to
    /// pick the entry button state, and reused when entering.
    /// </summary>
    private int m_ConquerID;
    private int m_MapIndex;
    private MapDesc m_Map;



    /// <summary>
    /// Pops an object in: it starts at 0.1 scale, grows to 1.1, shrinks to 0.9 and settles at 1.
    /// Each step takes 0.1 seconds, so the callback fires about 0.3 seconds later.
    /// </summary>
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
            finishCallback(obj);
    }

	void Start ()
    {
        for (int i = 0; i < m_DropFrame.Length; ++i)
        {
            // Drop slots carry their item ID in their object name, set in ShowStage, which
            // OnItemPress parses.
            UIEventListener.Get(m_DropFrame[i].gameObject).onPress = OnItemPress;
        }
	}

    public void ShowStage(MapDesc map, int conquerID, int stageIndex)
    {
        // Registered on every ShowStage after removing any earlier registration, and removed in
        // OnBtnClose, so the listener is held at most once.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
        StartTweenScaleShow(m_BG);
        // With a null map the popup still registers the listener and plays its pop-in, but its
        // contents stay as they were.
        if (map == null) return;
        m_ConquerID = conquerID;
        m_MapIndex = stageIndex;
        m_Map = map;
        m_TitleName.text = string.Format("{0}", map.chapterName);
        m_StageName.text = string.Format("当前关卡：{0}", map.name);
        int i;
        CreatureDisplayDesc creatureDesc ;
        for (i = 0; i < m_Monsters.Length; ++i)
        {
            // A non-positive NPC ID marks an empty slot. map.npcId needs at least as many entries
            // as there are monster heads.
            if (map.npcId[i] <= 0)
            {
                this.SetActiveExtention(m_Monsters[i].gameObject, false);
                continue;
            }
            creatureDesc = CsvLoader.GetRecordCreatureDisplayDesc(map.npcId[i]);
            if (creatureDesc != null)
            {
                ItemCommonFunc.SetIconBySplitName(ref m_Monsters[i].m_headIcon, creatureDesc.headIcon);
                this.SetActiveExtention(m_Monsters[i].gameObject, true);
            }
            else
            {
                this.SetActiveExtention(m_Monsters[i].gameObject, false);
            }
        }

        m_MyZhanli.text = ConquerMgr.Instance.GetTeamPower().ToString();
        PassData passData = FbPassMgr.Instance.GetPassData(m_Map.iD);
        string[] descs = TaskMgr.GetTaskDescsByMapid(map.iD);
        for (i = 0; i < 3; ++i)
        {
            if (passData != null)
            {
                // Grade is a bit mask with one bit per mission star. For example, Grade 5 (binary
                // 101) lights stars 0 and 2 and leaves star 1 off. With no pass record, all three
                // stars are off.
                this.SetActiveExtention(m_MissionStars[i], (passData.Grade & (1 << i)) != 0);
            }
            else
            {
                this.SetActiveExtention(m_MissionStars[i], false);
            }
            if (i < descs.Length)
            {
                m_MisssionLabel[i].text = descs[i];
            }
            else
            {
                // Missions beyond those listed for the map show a placeholder meaning none.
                m_MisssionLabel[i].text = "无";
            }
        }
        MapDescNum mapDescNum = CsvLoader.GetRecordMapDescNum(map.iD);
        m_RecommendZhanli.text = mapDescNum.recommendationScore.ToString();

        //掉落
        for (i = 0; i < m_DropFrame.Length; ++i)
        {
            // A positive item ID fills the slot with the count, a frame sprite named by the
            // quality number, and the icon. Any other value hides the slot.
            if (mapDescNum.item[i] > 0)
            {
                ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(mapDescNum.item[i]);
                m_DropNum[i].text = mapDescNum.itemcount[i].ToString();
                m_DropFrame[i].spriteName = itemDesc.itemQuality.ToString(); 
                ItemCommonFunc.SetIconBySplitName(ref m_DropIcon[i], itemDesc.itemIcon);
                // The slot object is renamed to the item ID so the press handler can look up the
                // item.
                m_DropFrame[i].gameObject.name = itemDesc.itemID.ToString();
                this.SetActiveExtention(m_DropFrame[i].gameObject, true);
            }
            else
            {
                this.SetActiveExtention(m_DropFrame[i].gameObject, false);
            }
        }
        LoadTeamHeadList();
        m_TopScore.text = (passData != null) ? passData.score.ToString() : "0";
        // Compares this stage with the player's progress, chapter first and then stage index. For
        // progress at chapter 2 stage 3, chapter 2 stage 5 or any chapter 3 stage shows not open.
        // Chapter 1 stages and chapter 2 stage 1 show cleared, and only chapter 2 stage 3 enables
        // the button.
        if ((m_ConquerID > ConquerChapterPanel.m_ChapterID) || (m_ConquerID == ConquerChapterPanel.m_ChapterID && m_MapIndex > ConquerChapterPanel.m_StageIndex))
        {
            m_EnterFbLabel.text = "未开启";
            m_EnterFbBtn.state = UIButtonColor.State.Disabled;
            m_EnterFbBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else if((m_ConquerID < ConquerChapterPanel.m_ChapterID) || (m_ConquerID == ConquerChapterPanel.m_ChapterID && m_MapIndex < ConquerChapterPanel.m_StageIndex))
        {
            m_EnterFbLabel.text = "已通关";
            m_EnterFbBtn.state = UIButtonColor.State.Disabled;
            m_EnterFbBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else if(m_ConquerID == ConquerChapterPanel.m_ChapterID && m_MapIndex == ConquerChapterPanel.m_StageIndex)
        {
            m_EnterFbLabel.text = "闯关";
            m_EnterFbBtn.state = UIButtonColor.State.Normal;
            m_EnterFbBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// 显示道具tips
    /// </summary>
    void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips",true);
            Vector3 vecscrenpos;
            vecscrenpos = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
            // obj.name must hold a number, which ShowStage provides by naming each shown drop slot
            // after its item ID.
            tips.SetDetail(vecscrenpos, int.Parse(obj.name));
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    /// <summary>
    /// Fills up to three hero slots from the team's card list, shows the dead marker for dead cards
    /// and hides the remaining slots. With two cards, slots 0 and 1 are shown and slot 2 is hidden.
    /// </summary>
    private void LoadTeamHeadList()
    {
        int i = 0;
        for (;i < ConquerMgr.Instance.CardIdList.Count && i < 3; ++i)
        {
            int cardid = ConquerMgr.Instance.CardIdList[i];
            if (ConquerMgr.Instance.IsDead(cardid))
            {
                CommonTools.SetRenderActive(m_HeroDeadTran[i], true);
            }
            else
            {
                CommonTools.SetRenderActive(m_HeroDeadTran[i], false);
            }
            PlayerAttr card = CardMgr.Instance.getCard(cardid);
            m_HeroFrame[i].spriteName = card.StarLevelView;
            ItemCommonFunc.SetIconBySplitName(ref m_HeroIcon[i], card.CreatureDisplayDesc.headIcon);
            this.SetActiveExtention(m_HeroFrame[i].gameObject, true);
        }
        for (; i < 3; ++i)
        {
            this.SetActiveExtention(m_HeroFrame[i].gameObject, false);
        }
    }
	
	public void OnBtnFight()
    {
        // The checks run in order and stop at the first that fails: no team, whole team dead,
        // level below the map level, then a full bag.
        if (ConquerMgr.Instance.CardIdList.Count == 0)
        {
            Tips.SetTipsText("没有选择上阵武将，无法进入战斗", "onBtnFight");
            return;
        }
        if (ConquerMgr.Instance.GetTeamNumAlive() == 0)
        {
            TipsDialog.SetSingleText("上阵武将全部阵亡，无法进入战斗", "确定", null);
            return;
        }
        if (MainRole.Instance.level < m_Map.mapLevel)
        {
            // The level must be at least mapLevel, which the message phrases as greater than
            // mapLevel minus one.
            Tips.SetTipsText("主公等级不足  , 必须大于:" + (m_Map.mapLevel - 1), "onBtnFight");
            return;
        }
		if (ItemCommonFunc.IsFullBag())
		{
			ItemCommonFunc.FullBagTips();
			return;
		}

        MapDescNum mapDescNum = CsvLoader.GetRecordMapDescNum(m_Map.iD);
        // A team below the recommended power needs confirmation first. Confirming continues in
        // OnConfirmClick with the same entry steps.
        if (ConquerMgr.Instance.GetTeamPower() < mapDescNum.recommendationScore)
        {
            TipsDialog.SetTipsText("当前关卡需要较高的战力，\n你确定要进行挑战吗？", OnConfirmClick, null);
        }
        else
        {
            // With networking on, only the request is sent and the scene loads when
            // onEventEnterFuben gets the server's reply. Otherwise the stage is entered locally
            // right away.
            if (NetLogicLogin.Instance.usenet == 1)
            {
                NetLogicGame.Instance.sendEnterFuben((UInt16)m_Map.iD);
            }
            else
            {
                ConquerChapterPanel.ResetJump();
                ConquerMgr.Instance.AutoAdjustTeam();
                // Team HP is reset only when entering the stage at index 0.
                if (m_MapIndex == 0)
                {
                    ConquerMgr.Instance.ResetHP();
                }

                MainRole.Instance.mapid = m_Map.iD;
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
                CoreEntry.CoreInit();
                CoreEntry.enterFight();
                // ConquerResult's return button navigates back to this panel name after the fight.
                CoreEntry.PanelNameBeforeEnterGame = "ConquerChapterPanel";
                LoadingWindowImpl.LoadScene(m_Map.sceneName);
                // Records the chapter, map and stage index with the conquest task manager, whose
                // score the result panel later shows.
                ConquerTaskMgr.Instance.SetMapData(m_ConquerID, m_Map.iD, m_MapIndex);
            }
        }


    }

    private void onEventEnterFuben(GameEvent ge, EventParameter paramter)
    {
        if (CommonTools.IsEventMsgNull(paramter))
        {
            return;
        }
        Debug.Log("on enter fuben");
        MsgData_sEnterScene data = paramter.msgParameter as MsgData_sEnterScene;
        if (data == null)
            return;
        // A reply for a different map is logged and ignored, so a scene loads only for the stage
        // this popup asked to enter.
        if(m_Map.iD != data.mapid)
        {
            LogMgr.UnityError("服务器返回的mapID 与要进入到mapID 不一致:  map.iD:" + m_Map.iD + ";map.sceneName:" + m_Map.sceneName + ";server mapid:" + data.mapid);
            return;
        }

        // Sends the start record under the same analytics event name as the result panel's success
        // or failure record.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["actorId"] = MainRole.Instance.actorid.ToString();
        parameters["actorName"] = MainRole.Instance.name;
        parameters["mapId"] = m_Map.iD.ToString();
        parameters["mapName"] = m_Map.name;
        parameters["state"] = "开始";
        DataAnalyser.instance.OnEvent("征战天下闯关", parameters);

        ConquerChapterPanel.ResetJump();
        ConquerMgr.Instance.AutoAdjustTeam();
        if (m_MapIndex == 0)
        {
            ConquerMgr.Instance.ResetHP();
        }

        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "ConquerChapterPanel";
        LoadingWindowImpl.LoadScene(m_Map.sceneName);
        ConquerTaskMgr.Instance.SetMapData(m_ConquerID, m_Map.iD, m_MapIndex);
    }

    private void OnConfirmClick()
    {
        if (NetLogicLogin.Instance.usenet == 1)
        {
            NetLogicGame.Instance.sendEnterFuben((UInt16)m_Map.iD);
        }
        else
        {
            ConquerChapterPanel.ResetJump();
            ConquerMgr.Instance.AutoAdjustTeam();
            if (m_MapIndex == 0)
            {
                ConquerMgr.Instance.ResetHP();
            }

            MainRole.Instance.mapid = m_Map.iD;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            CoreEntry.PanelNameBeforeEnterGame = "ConquerChapterPanel";
            LoadingWindowImpl.LoadScene(m_Map.sceneName);
            ConquerTaskMgr.Instance.SetMapData(m_ConquerID, m_Map.iD, m_MapIndex);
        }
    }
    public void OnBtnClose()
    {
        // Removes the enter-scene listener so a later reply can't load a stage from a closed
        // popup.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
        this.transform.SetActiveEx(false);
    }

    /// <summary>
    /// Shows or hides an object by moving it to z 0 or z -10000; the object itself stays active.
    /// </summary>
    private void SetActiveExtention(GameObject obj, bool isShow)
    {
        Vector3 pos = obj.transform.localPosition;
        pos.z = isShow ? 0 : -10000;
        obj.transform.localPosition = pos;
    }


}
