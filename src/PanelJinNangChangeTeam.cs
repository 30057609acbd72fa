/*
 * A team editor with one JingNang slot, a row of dragon-ball slots and two scrollable pickers.
 * JinNangMgr.TeamList holds the JingNang ID at index 0 (0 means empty) and dragon ball item IDs
 * from index 1, which fill m_TeamDragonBallItem from its first element. Clicking a team slot
 * selects it and shows the dragon-ball picker; clicking the JingNang slot shows the JingNang
 * picker. Picking a row only sends sendUpdateJinNang. The team is redrawn when the update event
 * arrives, 0.1 s later, and card attributes are then recalculated.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;



public class PanelJinNangChangeTeam : PanelBase
{
    private static ItemDesc s_itemRecord = null;

    public static void setItemDesc(ItemDesc itemRecord)
    {
        s_itemRecord = itemRecord;
    }
    public UILabel m_curName;
    public UILabel m_curDesc;

    /// <summary>
    /// Needs at least TeamList.Count - 1 elements, one per dragon ball entry after index 0.
    /// </summary>
    public TeamDragonBallItem[] m_TeamDragonBallItem;
    public JinNangToggleItem m_JinNangToggleItem;

    public UIScrollView m_scrollViewJinNang;
    public UIGrid m_gridJinNang;

    public UIScrollView m_scrollViewDragonBall;
    public UIGrid m_gridDragonBall;
    private CommonTopBar m_CommonTopBar;


    private string dragonBallPath = "UI/Prefabs/JingNangUpgrade/TeamDragonBallBar";
    private string jinNangPath = "UI/Prefabs/JingNangUpgrade/TeamJinNangBar";
    List<TeamDragonBallBar> m_TeamDragonBallBarList = new List<TeamDragonBallBar>();

    /// <summary>
    /// -1 means no slot is selected. Otherwise it holds the m_index of the clicked
    /// TeamDragonBallItem.
    /// </summary>
    private int m_curSelIndex = -1;
    List<TeamJinNangBar> m_TeamJinNangBar = new List<TeamJinNangBar>();
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        // When DragonBallList is empty on Start, makeTestData is called to fill JinNangMgr.
        if (JinNangMgr.Instance.DragonBallList.Count == 0)
        {
            JinNangMgr.Instance.makeTestData();
            
        }
        
    }

    void OnEnable()
    {
        //先判断econfig是否加载出来了
        Invoke("DelayInit", 0.001f);
        // Paired with the removals in OnDisable, so only an enabled panel handles these events.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_JINNANGLIST, onJinNangInitList);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_UPDATEJINNANG, onUpDateJinNang);
    }
    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_JINNANGLIST, onJinNangInitList);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_UPDATEJINNANG, onUpDateJinNang);
    }
    public void onJinNangInitList(RENNOTIA.GameEvent ge, EventParameter parameter)
    {
    }
    public void onUpDateJinNang(RENNOTIA.GameEvent ge, EventParameter parameter)
    {
        MsgData_sUpdateJinNang data = parameter.msgParameter as MsgData_sUpdateJinNang;
        // The redraw is deferred 0.1 s through Invoke; DelayOnUpDateJinNang then reads the current
        // JinNangMgr state.
        Invoke("DelayOnUpDateJinNang", 0.1f);
    }
    //协议先收后发，为了保证锦囊搭配改变后才下协议发伤害变化
    void DelayOnUpDateJinNang()
    {
        //SG.CardMgr.Instance 是最新的卡牌信息，可能发生了变化
        refreshTeam();
        // Runs after refreshTeam, so the new team is in place before card attributes are
        // recalculated.
        RENNOTIA.CardMgr.Instance.OnRefreshAllAttr();
    }

    void DelayInit()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);

        
        refreshTeam();

        for (int i = 0; i < m_TeamDragonBallItem.Length;i++ )
        {
            // Assigning with = instead of += replaces the earlier handler, so repeated enables do
            // not stack click handlers.
            UIEventListener.Get(m_TeamDragonBallItem[i].gameObject).onClick = onClick_TeamDragonball;
        }
        UIEventListener.Get(m_JinNangToggleItem.gameObject).onClick = onClick_JinNangLeft;
        
        // Both pickers are rebuilt on each enable; each loader destroys the rows of its previous
        // build first.
        initScroll();
    }
    //设置阵容
    public void refreshTeam()
    {
        // Index 0 is the JingNang slot; an ID of 0 clears the slot sprites and both labels.
        int id = JinNangMgr.Instance.TeamList[0];
        if (id == 0)
        {
            m_JinNangToggleItem.setJinNangData(null);
            m_curName.text = string.Empty;
            m_curDesc.text = string.Empty;
        }
        else
        {

            JingNang nowJinNang = CsvLoader.GetRecordJingNang(id);
            m_JinNangToggleItem.setJinNangData(nowJinNang);
            m_curName.text = nowJinNang.name;
            m_curDesc.text = string.Empty;
        }

        // Entry i goes to slot i - 1. TeamList [7, 1001, 1002] fills slots 0 and 1 with items 1001
        // and 1002.
        for (int i = 1; i < JinNangMgr.Instance.TeamList.Count; i++)
        {
            int itemID = JinNangMgr.Instance.TeamList[i];
            // An ID with no ItemDesc record gives null, which hides that slot's frame and icon.
            ItemDesc itemRecord = CsvLoader.GetRecordItemDesc(itemID);
            m_TeamDragonBallItem[i - 1].setJinNangData(itemRecord);
            

        }
        // Turns off the previous selection light and resets the selection, so no slot is selected
        // after a redraw.
        if (CurSelIndex >= 0)
        {
            m_TeamDragonBallItem[CurSelIndex - 2].m_spriteLight.gameObject.SetActive(false);
        }
                CurSelIndex = -1;
        
        // Updates the in-team markers to match the new TeamList.
        RefreshDragonBallsInTeam();
    }
    public void initScroll()
    {
        loadDragonBall();
        loadJinNang();
    }
    void loadDragonBall()
    {
        // Rows from an earlier call are removed from the grid and the list before rebuilding.
        for (int i = 0; i < m_TeamDragonBallBarList.Count; i++)
        {
            if (m_TeamDragonBallBarList[i] != null) NGUITools.Destroy(m_TeamDragonBallBarList[i].gameObject);
        }
        m_TeamDragonBallBarList.Clear();
        UnityEngine.Object dragonBallPrefab = RENNOTIA.CoreEntry.gResLoader.Load(dragonBallPath);
        for (int i = 0; i < JinNangMgr.Instance.DragonBallList.Count; i++)
        {
            int id = JinNangMgr.Instance.DragonBallList[i].ItemID;
            ItemDesc itemRecord = CsvLoader.GetRecordItemDesc(id);


            GameObject go = Instantiate(dragonBallPrefab) as GameObject;
            // Rows are shown at 0.7 scale inside the grid.
            go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            TeamDragonBallBar jdi = go.GetComponent<TeamDragonBallBar>();
            m_TeamDragonBallBarList.Add(jdi);

            if (jdi == null || itemRecord == null)
            {
                LogMgr.UnityError("itemRecord");
            }

            jdi.setJinNangData(itemRecord);
            NGUITools.SetChild(m_gridDragonBall.gameObject, go);
            // Rows are parented and added to the grid; Reposition lays them out and ResetPosition
            // scrolls back to the start.
            m_gridDragonBall.AddChild(go.transform);

            UIEventListener.Get(go).onClick = OnClick_DragonBall;
        }
        // Markers are applied as soon as the rows exist, so a fresh picker shows current
        // membership.
        RefreshDragonBallsInTeam();
        m_gridDragonBall.Reposition();
        m_scrollViewDragonBall.ResetPosition();
    }

    void RefreshDragonBallsInTeam()
    {
        //刷新已经在队伍里的龙珠  inTeam变亮，可以显示其他效果
        for (int i = 0; i < m_TeamDragonBallBarList.Count; i++)
        {
            // The marker only depends on whether the row's item ID occurs anywhere in TeamList.
            int index = JinNangMgr.Instance.TeamList.IndexOf(m_TeamDragonBallBarList[i].tableRecord.itemID);
            if (index < 0)
            {
                m_TeamDragonBallBarList[i].m_inTeam.gameObject.SetActive(false);
            }
            else
            {
                m_TeamDragonBallBarList[i].m_inTeam.gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < m_TeamJinNangBar.Count; i++)
        {
            // JingNang rows are matched by their record id against the same TeamList.
            int index = JinNangMgr.Instance.TeamList.IndexOf(m_TeamJinNangBar[i].tableRecord.id);
            if (index < 0)
            {
                m_TeamJinNangBar[i].m_inTeam.gameObject.SetActive(false);
            }
            else
            {
                m_TeamJinNangBar[i].m_inTeam.gameObject.SetActive(true);
            }
        }
    }
    void OnClick_DragonBall(GameObject itemObj)
    {
        
        TeamDragonBallBar jdi = itemObj.GetComponent<TeamDragonBallBar>();
        LogMgr.UnityLog("OnClick_DragonBall" + jdi.tableRecord.itemName);
        // Sends only when a slot with an index above 0 is selected; with -1, meaning nothing
        // selected, the click does nothing.
        if (CurSelIndex > 0)
        {
            int testIndex = JinNangMgr.Instance.TeamList.IndexOf(jdi.tableRecord.itemID);
            int jinNangID = 0;
            // A ball not yet in the team is sent with pick-up index 0 and ID 0. A ball already in
            // the team is sent with its TeamList position plus one and its own ID, so a ball at
            // TeamList index 2 sends 3. The drop position is the selected slot's m_index.
            if (testIndex < 0)
            {
                testIndex = 0;
            }
            else
            {
                testIndex++;
                jinNangID = jdi.tableRecord.itemID;
            }
            NetLogicGame.Instance.sendUpdateJinNang((byte)testIndex, jinNangID,(byte) CurSelIndex, jdi.tableRecord.itemID);
        }
    }
    public int CurSelIndex
    {
        set { m_curSelIndex = value; }
        get { return m_curSelIndex; }
    }
    void onClick_TeamDragonball(GameObject itemObj)
    {
        TeamDragonBallItem jdi = itemObj.GetComponent<TeamDragonBallItem>();
        LogMgr.UnityLog("onClick_TeamDragonball" + jdi.m_index);
        // The selection is the slot's own m_index, not its array position. The light marks it, and
        // the picker switches to dragon balls.
        CurSelIndex = jdi.m_index;
        jdi.m_spriteLight.gameObject.SetActive(true);
        m_scrollViewDragonBall.gameObject.SetActive(true);
        m_scrollViewJinNang.gameObject.SetActive(false);
    }
    //进入锦囊队伍
    void onClick_JinNangLeft(GameObject itemObj)
    {
        // Lights the JingNang slot and swaps the visible picker to the JingNang list.
        m_JinNangToggleItem.m_spriteLight.gameObject.SetActive(true);
        m_scrollViewDragonBall.gameObject.SetActive(false);
        m_scrollViewJinNang.gameObject.SetActive(true);
        // Nudges the scroll view and lays the grid out again, since the list was hidden when it
        // was built.
        m_scrollViewJinNang.Scroll(0.1f);
        m_gridJinNang.Reposition();
    }

    void loadJinNang()
    {
        // Every record in the JingNang table becomes a row, whatever the player owns.
        CsvTable file = CsvMgr.Instance.loadFile("JingNang");
        for (int i = 0; i < m_TeamJinNangBar.Count; i++)
        {
            if (m_TeamJinNangBar[i] != null) NGUITools.Destroy(m_TeamJinNangBar[i].gameObject);
        }
        m_TeamJinNangBar.Clear();
        Object jinNangPrefab = RENNOTIA.CoreEntry.gResLoader.Load(jinNangPath);
        for (int i = 0; i < file.mList.Count; i++)
        {
            JingNang record = file.mList[i] as JingNang;

            GameObject go = Instantiate(jinNangPrefab) as GameObject;
            go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            TeamJinNangBar jdi = go.GetComponent<TeamJinNangBar>();
            // Cleared above, so each call rebuilds the rows.
            m_TeamJinNangBar.Add(jdi);
            if (jdi == null || record == null)
            {
                LogMgr.UnityError("itemRecord");
            }

            jdi.setJinNangData(record);
            NGUITools.SetChild(m_gridJinNang.gameObject, go);
            m_gridJinNang.AddChild(go.transform);
            // Each row's click replaces any earlier handler, as with the team slots.
            UIEventListener.Get(go).onClick = OnClick_jinNang;
        }
        m_gridJinNang.Reposition();
        m_scrollViewJinNang.ResetPosition();
    }
    void OnClick_jinNang(GameObject itemObj)
    {
        TeamJinNangBar jdi = itemObj.GetComponent<TeamJinNangBar>();
        LogMgr.UnityLog("OnClick_jinNang" + jdi.tableRecord.name);
        //type = 0表示捡起所有的 , id表示捡起指定索引id,无论大小，index表示要放下的位置。
        NetLogicGame.Instance.sendUpdateJinNang(0, 0, 1, jdi.tableRecord.id);
    }
    public void OnBtnUpgrade()
    {

    }
    public override string getPanelName()
    {
        return "锦囊";
    }
    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        LogMgr.UnityLog("返回按钮:");
        // hasEffect is ignored and the return always runs without the effect.
        MainPanelMgr.Instance.ReturnPrePanel(mbPlayEffect: false);
    }
}
