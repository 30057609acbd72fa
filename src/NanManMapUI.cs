/*
 * Shows up to four stage entries on a map panel, each built from an odd-numbered Nanmanruqin
 * record and the level requirement of that record's map. Tapping an unlocked stage stores its
 * index in the static NanManUI.g_Index and opens NanManUI. While enabled, the panel listens for
 * the data message and reports changes in the participation count to analytics. The top bar
 * arrives through a delayed Invoke, and returning plays its leave animation before switching
 * panels.
 */
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

public class NanManMapUI : PanelBase
{
    /// <summary>
    /// Static, so every instance shares it. -1 means no data message has been handled yet, so the
    /// first response only records the count and never reports a change.
    /// </summary>
    static int doTime = -1;
    private CommonTopBar m_CommonTopBar;
    public GameObject[] m_StageParents;
    public UIGrid m_Grid;
    public UILabel m_LabelLeftTimes;
    public UILabel m_LabelOpenTimes;
    public override string getPanelName()
    {
        return "南蛮入侵";
    }
    /// <summary>
    /// Runs through Invoke by its name string, 0.1 s after OnEnable. OnReturnPrePanel reads
    /// m_CommonTopBar, so it depends on this having run.
    /// </summary>
    private void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar;
    }

    Vector3[] ItemPosArr = new Vector3[]
    {
        new Vector3(-317, 83, 0),
        new Vector3(-77, -16, 0),
        new Vector3(67, 83, 0),
        new Vector3(235, -45, 0),
    };
    void OnDisable()
    {
        // Pairs with the AddListener in OnEnable, so a hidden panel gets no data messages.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_NANMANRUQIN_DATA, onGetData);
    }
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_NANMANRUQIN_DATA, onGetData);
        // The listener is added first so the reply to this request reaches onGetData.
        NetLogicGame.Instance.sendReqNanmanruqinData();
        Invoke("DelayShowTopBar", 0.1f);

        CsvTable csv = CsvMgr.Instance.getTable("Nanmanruqin");
        // Clears the entries from an earlier enable so they don't stack up.
        m_Grid.DestroyAll();
        // Each pair of table rows gives one stage, and the break caps the stages at four. For
        // example, 10 rows give 5, which is cut to stages 0 to 3. m_StageParents needs an entry
        // for every stage built.
        for (int i = 0; i < (csv.Count / 2); i++)
        {
            if (i > 3)
            {
                break;
            }
            GameObject entryChild = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/NanMan/NanManStageItem", 0.0f, string.Empty, true) as GameObject);
                // The name holds the stage index, which OnStageClick parses back.
                entryChild.name = i.ToString();
                entryChild.transform.position = m_StageParents[i].transform.position;
            UIEventListener.Get(entryChild).onClick = OnStageClick;
            // Stage i reads record i*2+1, so stages 0 to 3 use records 1, 3, 5 and 7.
            Configs.Nanmanruqin nanman = Configs.CsvLoader.GetRecordNanmanruqin(i * 2 + 1);
            Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(nanman.mapid);
            NanManStageItem item = entryChild.GetComponent<NanManStageItem>();
            item.m_SpriteIcon.spriteName = map.mapPicture;
            item.m_LabelName.text = map.name;
            item.m_LabelLevel.text = map.mapLevel+"级开启";
            // An unlocked stage hides its level label; a locked one keeps the label and gets a
            // greyed icon.
            if (MainRole.Instance.level >= map.mapLevel)
            {
                item.m_LabelLevel.gameObject.SetActive(false);
            }
            else
            {
                item.m_SpriteIcon.color = new Color(0.6f, 0.6f, 0.6f, 1); 
            }
        }
    }
    public void onGetData(GameEvent ge, EventParameter parameter)
    {
        MsgData_sNanmanruqinData data = parameter.msgParameter as MsgData_sNanmanruqinData;
        // Reports only when a count was seen before and it has changed. For example, doTime 2 with
        // times 3 sends one event carrying 3.
        if (doTime >= 0 && doTime != data.times)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param["actorId"] = MainRole.Instance.actorid.ToString();
            param["参加次数"] = data.times.ToString();
            param["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
            DataAnalyser.instance.OnEvent("南蛮入侵参与次数", param);
        }
        doTime = data.times;
    }
    void OnStageClick(GameObject obj)
    {
        // Reads back the index set in OnEnable; index 2 gives record 5.
        int index = int.Parse(obj.name);
        int nanmanId = index * 2 + 1;
        Configs.Nanmanruqin nanman = Configs.CsvLoader.GetRecordNanmanruqin(nanmanId);
        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(nanman.mapid);
        if (MainRole.Instance.level < map.mapLevel)
        {
            Tips.SetTipsText("等级不足", "OnChallengeClick");
            return;
        }
        // Set before ShowDialog because NanManUI.OnEnable reads g_Index to pick its records.
        NanManUI.g_Index = index;
        CsvTable csv = CsvMgr.Instance.getTable("Activity");
        List<int> activityList = new List<int>(csv.mIntMap.Keys);
        MainPanelMgr.Instance.ShowDialog("NanManUI",true, 0);
    }
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits ANIM_TIME so the leave animation plays before the panel switch.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }
    private void DelayReturn()
    {
        // Opens the HuoDong panel when there is no previous panel to return to.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            PanelMgr.ShowPanel("HuoDong", true, null);
        }
    }
}
