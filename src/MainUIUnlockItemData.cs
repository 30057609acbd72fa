/*
 * Keeps a lazily created, shared list of main UI config entries that are already open, and decides
 * whether a player level-up should pull the game back to the main UI. The constructor fills the
 * list from the MainUIConfig table using IsOpend and subscribes to the level-up and user-data
 * cleanup events. On level-up, IsShowMainUIForce looks for a level-triggered entry that is open
 * but not yet in the list; if one exists, the player is sent back to the main panel, whether from
 * a fight or from open dialogs. Entries join the list through AddOpendConfigData, and cleanup
 * drops the whole instance.
 */
using UnityEngine;


public class MainUIUnlockItemData
{
    static MainUIUnlockItemData instance;

    /// <summary>
    /// Entries already treated as open; IsShowMainUIForce compares the table against it with
    /// List.Contains.
    /// </summary>
    public System.Collections.Generic.List<Configs.MainUIConfig> mUIConfigGroup = new System.Collections.Generic.List<Configs.MainUIConfig>();

    /// <summary>
    /// Created on first access; after OnBackToLoginUI nulls it, the next access builds a new one,
    /// rereading the table and subscribing again.
    /// </summary>
    public static MainUIUnlockItemData Instance
    {
        get
        {
            if (instance == null)
                instance = new MainUIUnlockItemData();
            return instance;
        }
        
    }

    /// <summary>
    /// Takes a snapshot of which entries are open right now, so entries that open later stay out
    /// until AddOpendConfigData adds them.
    /// </summary>
    public MainUIUnlockItemData()
    {
        CsvTable configTable = CsvMgr.Instance.getTable("MainUIConfig");
        CommonTools.ApplyAllItem(configTable.mIntMap, (child) => 
        {
            Configs.MainUIConfig mainUIConfig = Configs.CsvLoader.GetRecordMainUIConfig(child.Key);
            if (IsOpend(mainUIConfig))
            {
                mUIConfigGroup.Add(mainUIConfig);
            }
        });

        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MAINUI_ONLEVELUP, OnLevelUpdate);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_CLEANUP_USER_DATA, OnBackToLoginUI);
    }

    void CleanUpEvent()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MAINUI_ONLEVELUP, OnLevelUpdate);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_CLEANUP_USER_DATA, OnBackToLoginUI);
    }

    /// <summary>
    /// On user-data cleanup, empties the list, unsubscribes both handlers and drops the singleton,
    /// so a later login starts from a fresh scan.
    /// </summary>
    private void OnBackToLoginUI(RENNOTIA.GameEvent gEvent, RENNOTIA.EventParameter param)
    {
        mUIConfigGroup.Clear();
        CleanUpEvent();
        instance = null;
    }

    /// <summary>
    /// In a fight, hides the result panel, sets time scale back to 1, sends the exit message,
    /// leaves and resumes the game, then switches to the main panel and hides the other frame UI.
    /// Outside a fight it closes dialogs and shows the main panel.
    /// </summary>
    private void OnLevelUpdate(RENNOTIA.GameEvent gEvent, RENNOTIA.EventParameter param)
    {
        if (IsShowMainUIForce())
        {
            if (RENNOTIA.CoreEntry.InFightScene)
            {
                RENNOTIA.FrameManager.FM.HideUIByName("StageResult/PanelResult1");
                RENNOTIA.CoreEntry.gTimeMgr.TimeScale = 1f;
                // 战斗结束通知Express断线
                RENNOTIA.NetLogicGame.Instance.sendExitFuben();
                RENNOTIA.CoreEntry.leaveFight();
                
                RENNOTIA.CoreEntry.gGameMgr.resumeGame();
                MainPanelMgr.gotoPanel("PanelMainUI");
                RENNOTIA.FrameManager.FM.HideAllUI();
                
                return;
            }
            else
            {
                MainPanelMgr.Instance.HideAllDialog();
                
                MainPanelMgr.Instance.ShowPanel("PanelMainUI");
            }
        }
    }

    // 保存已解锁的数据
    public void AddOpendConfigData(Configs.MainUIConfig config)
    {
        // Adds each entry at most once, so repeated unlock calls leave a single copy.
        if (!mUIConfigGroup.Contains(config))
        {
            mUIConfigGroup.Add(config);
        }
    }

    //强制显示入口
    public bool IsShowMainUIForce()
    {
        // True only when the level guide trigger is set and some entry is open, not yet in the
        // list and level-triggered (TriggerType 1); stage-triggered entries never force the
        // return. The list is not changed here, so the result stays true until that entry is
        // added.
        bool result = false;
        CsvTable configTable = CsvMgr.Instance.getTable("MainUIConfig");
        if (GuidMgr.Instance.BLevelGuidTrigger)
        {
            foreach(int key in configTable.mIntMap.Keys)
            {
                Configs.MainUIConfig mainUIConfig = Configs.CsvLoader.GetRecordMainUIConfig(key);
                if (IsOpend(mainUIConfig))
                {
                    if(!mUIConfigGroup.Contains(mainUIConfig))
                    {
                        if(mainUIConfig.TriggerType == 1)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
        }
        return result;
    }

    // 总的入口
    public bool IsOpend(Configs.MainUIConfig config)
    {
        // Two-stage check that starts from open: FunIndex values with a case ask their activity or
        // feature manager, and any other value stays open.
        bool bTemp = true;
        switch((MainUIButtonFunType)config.FunIndex)
        {
            //----------------------活动------------------
            case MainUIButtonFunType.type_BaoWuOperating:  // 高价值永久礼包
                bTemp = BaowuOperatingActivityMgr.Instance.GetOpenActive();
                break;
            case MainUIButtonFunType.type_RechargeBack:  //充值回馈
                bTemp = RechargeBackMgr.Instance.IsShowMainUI();
                break;
            //运营活动
            case MainUIButtonFunType.type_AcitiveBox: //广告宝箱
                bTemp = OperationalActivityMgr.Instance.AciveBoxOpen();
                break;
            case MainUIButtonFunType.type_AcitiveCard: //黑曜卡牌
                bTemp = OperationalActivityMgr.Instance.AciveCardOpen();
                break;
            case MainUIButtonFunType.type_League: // 联盟
                bTemp = LeagueMgr.Intance.IsShowInMainUI();
                break;
            case MainUIButtonFunType.type_FortuneCat:  //聚宝转盘  开启自此
                // Open only while the activity lookup returns an ID other than -1.
                bTemp = OperationalActivityMgr.Instance.GetZcjbAcitiveId() != -1 ;
                break;
            case MainUIButtonFunType.type_Wheel:  //转盘
                bTemp = OperationalActivityMgr.Instance.GetAcitiveId(15) != -1;
                break;
            case MainUIButtonFunType.type_NewFeature:
                break;

            
            //----------------------活动------------------
            // 触发特殊
            
            case MainUIButtonFunType.type_ShouChong:
                bTemp = !RechargeMgr.Instance.GetChouChongReward();
                break;
            case MainUIButtonFunType.type_QiTianFuLi:
                bTemp = SevenDaysAwardMgr.Instance.IsInHudongDay();
                break;
            case MainUIButtonFunType.type_DengluSongLi:
                // Shown only when HintMainUI returns more than 1.
                bTemp = RENNOTIA.SevendayLoginMgr.Instance.HintMainUI() > 1;
                break;
            case MainUIButtonFunType.type_BianQiang:
                bTemp = true; // 无效果
                break;
        }

        // 触发类型
        if (bTemp)
        {
            // Only entries that pass the feature check get the trigger check. Type 1 needs the
            // role level to be at least TriggerValue, so TriggerValue 20 gives false at level 19
            // and true at level 20. Type 2 needs stage TriggerValue passed, and other types keep
            // the earlier result.
            switch (config.TriggerType)
            {
                
                case 1: // 等级
                    bTemp = RENNOTIA.MainRole.Instance.level >= config.TriggerValue;
                    break;
                case 2: // 关卡
                    bTemp = RENNOTIA.FbPassMgr.Instance.IsPass(config.TriggerValue);
                    break;
            }
        }

        return bTemp;
    }
}
