/*
 * Builds an activity screen from the "baguazhen" table, with one clickable entry per row; an entry
 * that is closed today is dimmed and relabelled with its open weekdays. Clicking an open entry
 * checks the remaining daily tries and opens a difficulty dialog holding one entry per map. A map
 * entry then opens a map-info dialog, and its fight button sends a challenge request; clicking a
 * closed entry opens an award preview instead. Server replies come through event listeners added
 * in OnEnable and removed in OnDisable. Ids travel between steps in object names: entry names hold
 * the activity id, and map entry and button names hold the map id.
 */
using UnityEngine;
using System;
using Configs;
using RENNOTIA;

public class BaGuaUI : PanelBase
{

    //活动列表
    public UIGrid m_GridHuoDong;

    //活动奖励UI
    public HuoDongAwardPanel m_HuoDongAwardPanel;

    //子活动UI
    public SubHuoDongPanel m_SubHuoDongPanel;

    /// <summary>
    /// Activity id of the last clicked entry; every later dialog and the challenge request read it,
    /// so OnSubHuoDongClick must have set it first.
    /// </summary>
    int m_WantShowHuoDongId = 0;
    /// <summary>
    /// Latest daily-counter reply; null until onGetData has received one.
    /// </summary>
    RENNOTIA.MsgData_sBaguazhenData m_Data = null;
    /// <summary>
    /// Challenge reply, kept until the next scene-enter event and cleared once that event starts
    /// the fight.
    /// </summary>
    RENNOTIA.MsgData_sBaguazhenChallenge m_ChallengeResult = null;

    /// <summary>
    /// Indexed by MapDesc.StarLevel; index 0 holds "None", so real levels run 1 to 5.
    /// </summary>
    string[] m_DiffString = { "None", "简单", "中等", "困难", "噩梦", "炼狱" };
    /// <summary>
    /// Indexed by DayOfWeek, where Sunday is 0, so the first entry is Sunday's.
    /// </summary>
    string[] m_NumberArray = { "日","一","二","三","四","五","六"};

    /// <summary>
    /// Set by DelayShowTopBar about 0.1 s after enabling; OnReturnPrePanel uses it for the leave
    /// animation.
    /// </summary>
    CommonTopBar m_CommonTopBar;

    /// <summary>
    /// The as-cast yields null if the payload is of another type.
    /// </summary>
    public void onGetData(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_Data = parameter.msgParameter as MsgData_sBaguazhenData;
    }
    void Start()
    {
        
    }
    void OnEnable()
    {
        // Added on every enable and removed in OnDisable, so each enable/disable pair leaves no
        // listener behind.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BAGUAZHEN_DATA, onGetData);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BAGUAZHEN_CHALLENGE, onRequestChallenge);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);

        // The reply is handled by onGetData; until it comes, m_Data stays null and
        // OnSubHuoDongClick ignores activities 12 to 15.
        RENNOTIA.NetLogicGame.Instance.sendReqBaguazhenData();

        // The shared top bar is shown after a short delay, not during enable.
        Invoke("DelayShowTopBar", 0.1f);

        // Both embedded panels are emptied and hidden before the list is rebuilt.
        m_HuoDongAwardPanel.m_GridItems.DestroyAll();
        m_SubHuoDongPanel.m_GridCopySpace.DestroyAll();
        m_HuoDongAwardPanel.gameObject.SetActive(false);
        m_SubHuoDongPanel.gameObject.SetActive(false);

        // Entries from the previous enable are destroyed, so the list is rebuilt from scratch each
        // time.
        Transform[] transes = m_GridHuoDong.GetChildList().ToArray();
        if (transes != null)
        {
            for (int i = 0; i < transes.Length; i++)
            {
                Destroy(transes[i].gameObject);
            }
        }

        // 加载活动列表
        CsvTable huoDongConfig = CsvMgr.Instance.loadFile("baguazhen");

        // One entry per table row, in table order; the row id links it to the Activity record that
        // supplies the icon, description and weekday flags.
        for (int index = 0; index < huoDongConfig.Count; index++)
        {
            GameObject huoDongItem = NGUITools.AddChild(m_GridHuoDong.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ZhenZhan/BaGuaHuoDongItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);

            Configs.baguazhen info = huoDongConfig.mList[index] as Configs.baguazhen;
            BaGuaHuoDongItem huoDong = huoDongItem.GetComponent<BaGuaHuoDongItem>();

            Activity infoA = CsvLoader.GetRecordActivity(info.id);
            // Naming the entry with the activity id is how OnSubHuoDongClick recovers which
            // activity was clicked.
            huoDongItem.name = info.id.ToString();
            huoDong.m_SpriteIcon.spriteName = infoA.icon;
            huoDong.m_LabelDesc.text = infoA.desc;
            UIEventListener.Get(huoDongItem).onClick = OnSubHuoDongClick;

            // week has one flag per weekday, indexed by DayOfWeek (Sunday = 0); 1 means open
            // today.
            if (infoA.week[(int)RENNOTIA.MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
            {
                huoDong.m_SpriteIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                // Closed today: the icon is dimmed and the description is replaced by the list of
                // open weekdays.
                huoDong.m_SpriteIcon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);

                // Builds a format string with one numbered placeholder per open day and fills the
                // matching outString slot; e.g. week {0,1,0,1,0,0,0} gives "{0}、{1}" with slots
                // "一" and "三", producing 每周一、三开放.
                string arrayIndex = string.Empty;
                int count = 0;
                string[] outString = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                for (int i = 0; i < infoA.week.Length; i++)
                {
                    if (infoA.week[i] == 1)
                    {
                        if (count == 0)
                        {
                            arrayIndex += "{" + count + "}";
                        }
                        else
                        {
                            arrayIndex += "、{" + count + "}";
                        }
                        
                        outString[count] = m_NumberArray[i];
                        count++;
                    }
                }
                // All seven slots are passed, but the format string only references the first
                // count of them, so the empty ones are unused.
                huoDong.m_LabelDesc.text = string.Format("每周" + arrayIndex + "开放", outString[0], outString[1], outString[2], outString[3], outString[4], outString[5], outString[6]);
            }
        }
        // Asks the grid to lay out the newly added entries.
        m_GridHuoDong.repositionNow = true;
    }
    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BAGUAZHEN_DATA, onGetData);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BAGUAZHEN_CHALLENGE, onRequestChallenge);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
    }

    void OnSubHuoDongClick(GameObject obj)
    {
        // The entry's name is parsed back into the activity id set at creation.
        m_WantShowHuoDongId = int.Parse(obj.name);

        Activity infoA = CsvLoader.GetRecordActivity(m_WantShowHuoDongId);
        // Open today: check the tries and open the difficulty dialog; otherwise show the award
        // preview.
        if (infoA.week[(int)RENNOTIA.MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
        {
            // Global config row 1 holds the daily try limit for each of activities 12 to 15.
            Configs.GlobalConfigure info = Configs.CsvLoader.GetRecordGlobalConfigure(1);
            // Without the counter reply, the remaining tries for 12 to 15 can't be computed, so
            // the click is ignored.
            if (m_Data == null && infoA.id >= 12 && infoA.id <= 15)
            {
                return;
            }
            // Each of ids 12 to 15 pairs a limit with a used counter; e.g. limit 3 with 1 used
            // shows "2/3", while 3 used leaves 0, so the tip is shown and nothing opens. Other ids
            // skip this check.
            if (infoA.id == 12)
            {
                if (info.baguazhen_feng - m_Data.fengtimes < 1)
                {
                    RENNOTIA.Tips.SetTipsText("今日挑战次数已用完", "OnSubHuoDongClick");
                    return;
                }
                m_SubHuoDongPanel.m_LabelLeftTimes.text = string.Format("{0}/{1}", info.baguazhen_feng - m_Data.fengtimes, info.baguazhen_feng);
            }
            else if (infoA.id == 13)
            {
                if (info.baguazhen_huo - m_Data.huotimes < 1)
                {
                    RENNOTIA.Tips.SetTipsText("今日挑战次数已用完", "OnSubHuoDongClick");
                    return;
                }
                m_SubHuoDongPanel.m_LabelLeftTimes.text = string.Format("{0}/{1}", info.baguazhen_huo - m_Data.huotimes, info.baguazhen_huo);
            }
            else if (infoA.id == 14)
            {
                if (info.baguazhen_lei - m_Data.leitimes < 1)
                {
                    RENNOTIA.Tips.SetTipsText("今日挑战次数已用完", "OnSubHuoDongClick");
                    return;
                }
                m_SubHuoDongPanel.m_LabelLeftTimes.text = string.Format("{0}/{1}", info.baguazhen_lei - m_Data.leitimes, info.baguazhen_lei);
            }
            else if (infoA.id == 15)
            {
                if (info.baguazhen_bing - m_Data.bingtimes < 1)
                {
                    RENNOTIA.Tips.SetTipsText("今日挑战次数已用完", "OnSubHuoDongClick");
                    return;
                }
                m_SubHuoDongPanel.m_LabelLeftTimes.text = string.Format("{0}/{1}", info.baguazhen_bing - m_Data.bingtimes, info.baguazhen_bing);
            }

            // Clears the embedded sub panel's grid; the map entries themselves go into the
            // difficulty dialog's grid.
            Transform[] transes = m_SubHuoDongPanel.m_GridCopySpace.GetChildList().ToArray();
            if (transes != null)
            {
                for (int i = 0; i < transes.Length; i++)
                {
                    Destroy(transes[i].gameObject);
                }
            }
            // The dialog's grid is filled in OnSubWindowShowFinish, once the dialog calls back
            // through the registered callback.
            DifficultySelectUI difficultySelectUI = MainPanelMgr.Instance.ShowDialog("DifficultySelectUI", true) as DifficultySelectUI;
            difficultySelectUI.RegisterShowFinishCallback(OnSubWindowShowFinish);
        }
        else
        {
            // The preview is titled with the activity name; its items are added in
            // OnAwardWindowShowFinish.
            AwardShowUI awardShowUI = MainPanelMgr.Instance.ShowDialog("AwardShowUI", true) as AwardShowUI;
            awardShowUI.m_LabelName.text = infoA.name;
            awardShowUI.RegisterShowFinishCallback(OnAwardWindowShowFinish);
        }
    }

    // 打开子panel完成
    void OnSubWindowShowFinish(GameObject obj)
    {
        // obj is the dialog's own object, handed back by its show callback.
        DifficultySelectUI difficultySelectUI = obj.GetComponent<DifficultySelectUI>();

        Configs.baguazhen info = Configs.CsvLoader.GetRecordbaguazhen(m_WantShowHuoDongId);

        // mapid lists this activity's maps; 0 marks an empty slot and is skipped.
        for (int i = 0; i < info.mapid.Length; i++)
        {
            if (info.mapid[i] == 0)
            {
                continue;
            }

            Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(info.mapid[i]);
            Configs.MapDescNum mapDescNum = Configs.CsvLoader.GetRecordMapDescNum(info.mapid[i]);

            // Only the first reward item and its count are shown for each map.
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(mapDescNum.item[0]);
            int itemNum = mapDescNum.itemcount[0];

            GameObject obj_copySpace_item = NGUITools.AddChild(difficultySelectUI.m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/DifficultySelect/CopySpaceItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);

            // OnCopySpaceClick parses this map id back out of the name.
            obj_copySpace_item.name = mapDesc.iD.ToString();
            CopySpaceItem item = obj_copySpace_item.GetComponent<CopySpaceItem>();

            item.m_LabelDiff.text = m_DiffString[mapDesc.StarLevel];

            if (itemDesc.itemIcon != null)
            {
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteItemIcon, itemDesc.itemIcon);
            }
            // Quality is set even when the icon name is null.
            ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, itemDesc);

            item.m_LabelNumber.text = itemNum.ToString();
            item.m_LabelPower.text = mapDescNum.recommendationScore.ToString();

            // Maps above the player's level show the required level instead of the recommended
            // power and are dimmed; they stay clickable, so OnCopySpaceClick checks the level
            // again.
            if (mapDesc.mapLevel > RENNOTIA.MainRole.Instance.level)
            {
                item.m_LabelPower.gameObject.SetActive(false);
                item.m_LabelLevel.gameObject.SetActive(true);
                item.m_LabelLevel.text = string.Format("{0}级开启", mapDesc.mapLevel);
                item.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.7f);
            }
            else
            {
                item.m_LabelPower.gameObject.SetActive(true);
                item.m_LabelLevel.gameObject.SetActive(false);
                item.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }

            UIEventListener.Get(obj_copySpace_item).onClick = OnCopySpaceClick;

            // Each map entry also records which activity it belongs to.
            item.m_HuoDongId = m_WantShowHuoDongId;
        }

        difficultySelectUI.m_Grid.repositionNow = true;
    }

    void OnCopySpaceClick(GameObject obj)
    {
        // Recovers the map id from the entry name and refuses maps above the player's level.
        int mapId = int.Parse(obj.name);

        Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(mapId);
        if (mapDesc.mapLevel > RENNOTIA.MainRole.Instance.level)
        {
            RENNOTIA.Tips.SetTipsText("等级不足", "OnCopySpaceItemClick");
            return;
        }

        Activity infoA = CsvLoader.GetRecordActivity(m_WantShowHuoDongId);
        Configs.GlobalConfigure info = Configs.CsvLoader.GetRecordGlobalConfigure(1);

        // Opens the map-info dialog; its fight button is renamed to the map id so OnPKClick can
        // read the id back.
        CopySpaceInfo copySpaceInfo = MainPanelMgr.Instance.ShowDialog("CopySpaceInfo", true) as CopySpaceInfo;

        copySpaceInfo.m_ButtonPK.name = obj.name;
        UIEventListener.Get(copySpaceInfo.m_ButtonPK.gameObject).onClick = OnPKClick;

        copySpaceInfo.SetDesc(mapId);
        // Shows the same remaining-tries value as the earlier check, for ids 12 to 15 only.
        if (infoA.id == 12)
        {
            copySpaceInfo.m_LabelLeftTimes.text = "今日剩余次数:" + (info.baguazhen_feng - m_Data.fengtimes);
        }
        else if (infoA.id == 13)
        {
            copySpaceInfo.m_LabelLeftTimes.text = "今日剩余次数:" + (info.baguazhen_huo - m_Data.huotimes);
        }
        else if (infoA.id == 14)
        {
            copySpaceInfo.m_LabelLeftTimes.text = "今日剩余次数:" + (info.baguazhen_lei - m_Data.leitimes);
        }
        else if (infoA.id == 15)
        {
            copySpaceInfo.m_LabelLeftTimes.text = "今日剩余次数:" + (info.baguazhen_bing - m_Data.bingtimes);
        }
    }

    void OnPKClick(GameObject obj)
    {
        // Sends the current activity id with the map id taken from the button name; the reply
        // reaches onRequestChallenge.
        int mapId = int.Parse(obj.name);
        RENNOTIA.NetLogicGame.Instance.sendReqBaguazhenChallenge(m_WantShowHuoDongId, mapId);
    }

    public void onRequestChallenge(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Only stored; it is acted on when the next scene-enter event arrives.
        m_ChallengeResult = parameter.msgParameter as MsgData_sBaguazhenChallenge;
    }

    public void onEnterScene(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Scene-enter events are ignored unless a stored challenge reply with result 0 is waiting.
        if (m_ChallengeResult == null)
        {
            return;
        }

        if (m_ChallengeResult.result != 0)
        {
            return;
        }

        MsgData_sEnterScene sMsg = parameter.msgParameter as MsgData_sEnterScene;

        // Switches to the game page and starts the fight, then records this panel's name before
        // the scene loads.
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();

        CoreEntry.PanelNameBeforeEnterGame = "BaGuaUI";

        // Cleared so that a later scene-enter event with no new challenge is ignored.
        m_ChallengeResult = null;

        // The scene to load comes from the map id in the enter message.
        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(sMsg.mapid);
        LoadingWindowImpl.LoadScene(map.sceneName);
    }

    //收到子panel关闭逻辑
    public void OnSubPanelReturnClick()
    {
        // Empties the sub panel's grid and then tweens it out; the panel is deactivated only when
        // that tween ends.
        Transform[] transes = m_SubHuoDongPanel.m_GridCopySpace.GetChildList().ToArray();
        if (transes != null)
        {
            for (int i = 0; i < transes.Length; i++)
            {
                Destroy(transes[i].gameObject);
            }
        }
        StartTweenScaleHide(m_SubHuoDongPanel.m_SmallBG, OnSubWindowCloseCallback);
    }
    void OnSubWindowCloseCallback(GameObject obj)
    {
        m_SubHuoDongPanel.gameObject.SetActive(false);
    }

    void OnAwardWindowShowFinish(GameObject obj)
    {
        // obj is the award dialog, handed back once its show tween has finished.
        AwardShowUI awardShowUI = obj.GetComponent<AwardShowUI>();

        Configs.baguazhen info = Configs.CsvLoader.GetRecordbaguazhen(m_WantShowHuoDongId);

        // awarditem lists item ids; 0 marks an empty slot and is skipped.
        for (int i = 0; i < info.awarditem.Length; i++)
        {
            if (info.awarditem[i] == 0)
            {
                continue;
            }

            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(info.awarditem[i]);

            GameObject obj_copySpace_item = NGUITools.AddChild(awardShowUI.m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Item/CircularCommonItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);
            CommonItem item = obj_copySpace_item.GetComponent<CommonItem>();

            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemDesc.itemIcon);
            // Quality comes from an item built from the config id, while the icon comes straight
            // from the description.
            ItemCommonFunc.setQuartyByItemDataInfo(ref item.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(info.awarditem[i]));

            item.m_Id = info.awarditem[i];
            // The hit marker and count are hidden, leaving the icon, the quality and a coloured
            // name.
            item.m_SpriteHit.gameObject.SetActive(false);
            item.m_LabelNumber.gameObject.SetActive(false);
            // The name is prefixed with a colour string chosen by item category and quality.
            item.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
        }

        awardShowUI.m_Grid.repositionNow = true;
    }

    //点击关闭奖励持续
    public void OnAwardReturnClick()
    {
        // Same clear-then-tween-out steps as OnSubPanelReturnClick, applied to the embedded award
        // panel.
        Transform[] transes = m_HuoDongAwardPanel.m_GridItems.GetChildList().ToArray();
        if (transes != null)
        {
            for (int i = 0; i < transes.Length; i++)
            {
                Destroy(transes[i].gameObject);
            }
        }
        StartTweenScaleHide(m_HuoDongAwardPanel.m_SmallBG, OnAwardCloseCallback);
    }
    void OnAwardCloseCallback(GameObject obj)
    {
        m_HuoDongAwardPanel.gameObject.SetActive(false);
    }

    public override string getPanelName()
    {
        // Title reported for this panel.
        return "八卦阵";
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        // Plays the top bar's leave animation and waits PanelMainUI.ANIM_TIME before returning.
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
        
    }

    void DelayReturn()
    {
        // Falls back to the HuoDong panel when ReturnPrePanel reports false.
        if (!MainPanelMgr.Instance.ReturnPrePanel()) {
            PanelMgr.ShowPanel("HuoDong");
        }
    }
};
