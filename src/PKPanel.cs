/*
 * Builds a grid of PK entries once in Awake, keeping only top-level records that are open on the
 * current server weekday. Each time the panel is enabled, it refreshes every entry's schedule text
 * and level lock. OnEnable also registers four event listeners and sends data requests; each
 * handler finds its entry by record id and sets the hint sprite. Clicking an entry checks the
 * level, then calls the target panel's RequireToEnter, which either opens that panel or shows a
 * tip. OnDisable removes the listeners, and returning to the main UI waits for the top bar's leave
 * animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class PKPanel : PanelBase
{

    /// <summary>
    /// Optional; if it is set, its GameObject is destroyed on disable.
    /// </summary>
    private UIAtlas m_AtlasGrey;

    /// <summary>
    /// Entries created in Awake, in sorted order, and refreshed by OnEnable.
    /// </summary>
    private List<PKItem> m_ScriptList = new List<PKItem>();
    private CommonTopBar m_CommonTopBar;

    public UIGrid m_Grid;

    /// <summary>
    /// The weekday and switch filters run only here, so the set of entries reflects the day the
    /// panel first woke, not each opening.
    /// </summary>
    void Awake()
    {
        // Sorted in place below by ascending order with the same adjacent-swap passes as
        // HuoDong.Awake. The pass bound comes from PKTable.Count, while the elements come from
        // mList.
        CsvTable PKTable = CsvMgr.Instance.getTable("PK");

        //按order排序
        for (int i = PKTable.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                BaseCSVObject obj1 = PKTable.mList[j] as BaseCSVObject;
                BaseCSVObject obj2 = PKTable.mList[j + 1] as BaseCSVObject;
                Configs.PK PK1 = obj1 as Configs.PK;
                Configs.PK PK2 = obj2 as Configs.PK;
                if (PK1.order > PK2.order)
                {
                    object t = PKTable.mList[j+1];
                    PKTable.mList[j + 1] = PKTable.mList[j];
                    PKTable.mList[j] = t;
                }
            }
        }

        // Server time, not the device clock, picks the index into each record's week array.
        int dayOfWeek = (int)MainRole.Instance.GetServerCurTime().DayOfWeek; //0-星期日到6-星期六
        GlobalConfigure gl = CsvLoader.GetRecordGlobalConfigure(1);
        // Empties the grid so that every child is a generated PKItem; the handlers below call
        // GetComponent<PKItem> on every child without skipping any.
        m_Grid.DestroyAll();

        for (int i = 0; i != PKTable.mList.Count; i++)
        {
            Configs.PK Data = PKTable.mList[i] as Configs.PK;
            if (Data.parentID > 0)   //隐藏的活动
            {
                continue;
            }
            if (Data.week[dayOfWeek] == 0)  //此活动不用开放
            {
                continue;
            }
            else if ((Data.id == 10 || Data.id == 11  || Data.id == 12) && gl.LiansaiSwitch == 0)
            {
                continue;
            }
            
            GameObject Instance = NGUITools.AddChild(m_Grid.gameObject,
                 CoreEntry.gResLoader.Load("UI/Prefabs/HuoDong/PKItem", 0f, string.Empty, true) as GameObject);

            Instance.name = "a" + Data.id.ToString();

            // All entries share one click handler, which reads the id from the clicked object's
            // PKItem.
            UIEventListener.Get(Instance).onClick = OnHuoDongClick;

            // An effect is added only when a path is given, raised 17 units above the entry's
            // centre. A failed load only logs.
            if (Data.effectPath != string.Empty)
            {
                GameObject effect = (GameObject)CoreEntry.gResLoader.Load(Data.effectPath, 0f, string.Empty, true);
                if (effect == null)
                {
                    Debug.LogError("特效路径" + Data.effectPath + "有问题");
                }
                else
                {
                    GameObject effect1 = NGUITools.AddChild(Instance, effect);
                    effect1.transform.localPosition = new Vector3(0, 17, 0);
                }
            }

            PKItem item = Instance.GetComponent<PKItem>();
            item.m_Id = Data.id;
            item.m_LabelRule.text = Data.desc_1;
            item.m_SpriteHint.gameObject.SetActive(false);
          
            m_ScriptList.Add(item);

          
            // The icon is loaded as a texture from the Battlefield atlas folder, using the
            // record's icon as the file name.
            item.m_TextureIcon.mainTexture = (CoreEntry.gResLoader.Load("UI/Atlas/Battlefield/" + Data.icon, typeof(Texture), 0.0f, string.Empty) as Texture);
        }

        // Lays out the children once, after all of them have been added.
        m_Grid.Reposition();

    }

	// Use this for initialization
	void Start () {
	
	}


    void OnEnable()
    {
        // Listeners are added before the requests go out, so replies always find a handler.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, onGetKuangDongData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE,onGetArenaData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetGongChengData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, onGet1V1Data);
        NetLogicGame.Instance.sendReqSkyLadderBattleState();
        NetLogicGame.Instance.sendReqZhanchangData();
        NetLogicGame.Instance.sendReqRealTimePK1V1Data();
        MiningcrackData.Instance.GetMineralWarcraftSeftData();

        Invoke("DelayShowTopBar", 0.1f);

        // Only the schedule text and level lock are refreshed here. Hint sprites are not reset, so
        // a hint stays as the last handler left it.
        for (int i = 0; i != m_ScriptList.Count; i++)
        {
            PKItem item = m_ScriptList[i]; 
            Configs.PK Data = Configs.CsvLoader.GetRecordPK(item.m_Id);

            bool isOpen = false;
            // Same window test as the activity panel: device-clock seconds since midnight,
            // inclusive bounds. D2 pads to two digits, for example 9 becomes 09.
            int timeSec = (int)(System.DateTime.Now.TimeOfDay.TotalSeconds);
            for (int j = 0; j < Data.startHour.Length; j++)
            {
                int timeSec1 = Data.startHour[j] * 3600 + Data.startMin[j] * 60;
                int timeSec2 = Data.closeHour[j] * 3600 + Data.closeMin[j] * 60;
                if (timeSec >= timeSec1 && timeSec <= timeSec2)
                {
                    // While a window is open, the record's desc is shown without a colour tag.
                    item.m_LabelDesc.text = Data.desc;
                    isOpen = true;
                    break;
                }
            }

            // Outside every window, the next upcoming window is shown using indexes 0 and 1.
            // Example: windows 12:00-13:00 and 19:00-20:00 at 14:00 give 19:00 - 20:00.
            if (isOpen == false)
            {
                int timeSec1 = Data.startHour[0] * 3600 + Data.startMin[0] * 60;
                int timeSec2 = Data.startHour[1] * 3600 + Data.startMin[1] * 60;
                if (timeSec <= timeSec1)
                {
           
                    item.m_LabelDesc.text = string.Format("[36B23B]{0}:{1} - {2}:{3}", Data.startHour[0].ToString("D2"),
                        Data.startMin[0].ToString("D2"), Data.closeHour[0].ToString("D2"), Data.closeMin[0].ToString("D2"));

                }
                else if (timeSec <= timeSec2)
                {
          
                    item.m_LabelDesc.text = string.Format("[36B23B]{0}:{1} - {2}:{3}", Data.startHour[1].ToString("D2"), 
                        Data.startMin[1].ToString("D2"), Data.closeHour[1].ToString("D2"), Data.closeMin[1].ToString("D2"));
                }
                else
                {
                    item.m_LabelDesc.text = string.Format("[36B23B]{0}:{1} - {2}:{3}", Data.startHour[0].ToString("D2"), 
                        Data.startMin[0].ToString("D2"), Data.closeHour[0].ToString("D2"), Data.closeMin[0].ToString("D2"));
                }
            }


            // A locked entry shows its required level, or a different fixed text when that level
            // is 100 or more. Its icon switches to the grey shader, and unlocking restores the
            // normal shader.
            if (MainRole.Instance.level < Data.level)
            {
                item.m_LabelLevel.gameObject.SetActive(true);
                if (Data.level < 100)
                {
                    item.m_LabelLevel.text = (Data.level.ToString() + "级开放");
                }
                else
                {
                    item.m_LabelLevel.text = ("敬请期待");
                }
                 
                item.m_TextureIcon.shader = Shader.Find("Unlit/Transparent Colored Grey");
            }
            else
            {
                item.m_LabelLevel.gameObject.SetActive(false);
                item.m_TextureIcon.shader = Shader.Find("Unlit/Transparent Colored");
            }
        }

    }

    /// <summary>
    /// Selects the grid child by its position index, not by id. The record id is used only for the
    /// level gate, and the hint shows only when it is active and the level is met.
    /// </summary>
    void OnGetRedHintInfoHandle( string panelName, int index, int id,bool isActive )
    {
        Transform[] TempTransArray = m_Grid.GetChildList().ToArray();
        PKItem item = null;
        if (TempTransArray != null)
        {
            item = TempTransArray[index].gameObject.GetComponent<PKItem>();
        }
        if (item != null && item.m_SpriteHint != null)
        {
            Configs.PK activityInfo = CsvLoader.GetRecordPK(id);
            if (isActive && MainRole.Instance.level >= activityInfo.level)
            {
                item.m_SpriteHint.gameObject.SetActive(true);
            }
            else
            {
                item.m_SpriteHint.gameObject.SetActive(false);
            }
        }
    }

    void OnHuoDongClick(GameObject obj)
    {
        PKItem item = obj.GetComponent<PKItem>();
        int id = item.m_Id;

        Configs.PK PKData = Configs.CsvLoader.GetRecordPK(id);
        // Below the required level, the click is silently ignored.
        if (MainRole.Instance.level < PKData.level)
        {
            return;
        }

        PanelBase pb =  mPanelMgr.GetPanelInstance(PKData.panelName);

        if (pb!=null)
        {
            // The target panel decides whether it can be entered now. The first callback opens it,
            // and the second shows a tip.
            pb.RequireToEnter(this, id, delegate() 
            {
                Configs.PK tempPkData = PKData;

                PanelMgr.ShowPanel(tempPkData.panelName, true);
            }, delegate()
            {
                Tips.SetTipsText("活动未到开放时间");
            });
        }
    }

    void OnDisable()
    {
        if (m_AtlasGrey != null)
        {
            Destroy(m_AtlasGrey.gameObject);
        }

        // Mirrors the four AddListener calls in OnEnable.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, onGetKuangDongData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetArenaData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetGongChengData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_DATA, onGet1V1Data);
    }

    /*
      竞技场
    */
    private void onGetArenaData(GameEvent ge, EventParameter parameter)
    {

        MsgData_sSkyLadderBattleState msgInfo = parameter.msgParameter as MsgData_sSkyLadderBattleState;

        Configs.PK record = Configs.CsvLoader.GetRecordPK(1);

        // Remaining attempts are 5 plus bought minus used. Example: buytimes 0 and times 5 give 0.
        int rest = 5 + msgInfo.buytimes - msgInfo.times;
        // No attempts left, a level below the record's, or a running cooldown stops the hint,
        // unless ArenaMgr reports its point hint, which overrides all three.
        if (rest < 1 || MainRole.Instance.level < record.level || msgInfo.cdleftsec > 0)
        {
            if(ArenaMgr.Instance.GetSkyLaddyPointHint() == false)
            return;
        }

        GlobalConfigure gl = CsvLoader.GetRecordGlobalConfigure(1);

        var Childs = m_Grid.GetChildList();
        Transform[] TempTransArray = Childs.ToArray();
        PKItem item = null;
        if (TempTransArray != null)
        {
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                item = TempTransArray[i].gameObject.GetComponent<PKItem>();
                // The hint is only turned on here; once shown, this handler never clears it.
                if (item.m_Id == 1)
                {
                    item.m_SpriteHint.gameObject.SetActive(true);
                    break;
                }
            }
        }


    }
    /*
        采矿
   */
    private void onGetKuangDongData(GameEvent ge, EventParameter parameter)
    {
        MsgData_sRetMineralWarcraftSeft msgInfo = parameter.msgParameter as MsgData_sRetMineralWarcraftSeft;

        var Childs = m_Grid.GetChildList();
        Transform[] TempTransArray = Childs.ToArray();
        PKItem item = null;


        if (TempTransArray != null)
        {
            for (int i = 0; i != TempTransArray.Length; i++)
            {
                item = TempTransArray[i].gameObject.GetComponent<PKItem>();
                if (item.m_Id == 9)
                {
                    Configs.PK record = Configs.CsvLoader.GetRecordPK(item.m_Id);
                    // The level gate is folded into the flag, so this handler can also clear the
                    // hint.
                    bool flag = MainRole.Instance.level >= record.level;

                    item.m_SpriteHint.gameObject.SetActive
                    ( flag && MiningcrackData.Instance.IsEmptyKuangDong(msgInfo));
               
                    break;
                }
            }
        }

    }

    /*
        攻城
   */
    private void onGetGongChengData(GameEvent ge, EventParameter parameter)
    {
        MsgData_sZhanchangData msgInfo = parameter.msgParameter as MsgData_sZhanchangData;

        Configs.PK record = Configs.CsvLoader.GetRecordPK(2);
        if (MainRole.Instance.level < record.level)
        {
            return;
        }

        // Three attempts are allowed. Example: times 2 leaves 1 and shows the hint; once no
        // attempts remain, the hint is not changed.
        if (3 - msgInfo.times > 0)
        {
            var Childs = m_Grid.GetChildList();
            Transform[] TempTransArray = Childs.ToArray();
            PKItem item = null;


            if (TempTransArray != null)
            {
                for (int i = 0; i != TempTransArray.Length; i++)
                {
                    item = TempTransArray[i].gameObject.GetComponent<PKItem>();
                    if (item.m_Id == 2)
                    {
                        item.m_SpriteHint.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }

    }
    /*
     实时1V1
     */
    private void onGet1V1Data(GameEvent ge, EventParameter parameter)
    {
        MsgData_sRealTimePK1v1Data msgInfo = parameter.msgParameter as MsgData_sRealTimePK1v1Data;

        // There is no level gate here: isopen alone sets or clears the hint on entry 4.
        if (msgInfo != null)
        {
            PKItem item = null;
            if (m_Grid != null)
            {
                var Childs = m_Grid.GetChildList();
                Transform[] TempTransArray = Childs.ToArray();
                GameObject go = null;
                if (TempTransArray != null)
                {
                    for (int i = 0; i != TempTransArray.Length; i++)
                    {
                        item = TempTransArray[i].gameObject.GetComponent<PKItem>();
                        if (item.m_Id == 4)
                        {
                            go = item.m_SpriteHint.gameObject;
                            break;
                        }
                    }
                }

                if (go != null)
                {
                    if (msgInfo.isopen != 0)
                    {
                        go.SetActive(true);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
    }

    public override string getPanelName()
    {
       return "竞技";
    }


    /// <summary>
    /// Runs 0.1 s after enable. It shows the shared top bar, then notifies the guide system.
    /// </summary>
    void DelayShowTopBar()
    {

        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;

        GuidDataMgr.SendMsgToGuideMgr("PKPanel");
    }



    /// <summary>
    /// Plays the top bar's leave animation, then shows the main UI after PanelMainUI.ANIM_TIME
    /// seconds.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("PanelMainUI", true);
    }
}
