/*
 * Lists guilds in a scrolling grid and handles joining, quick-joining, searching, sorting and
 * creating a guild. Enabling the panel empties the shared GuildDataMgr guild list, requests fresh
 * lists and plays a show tween. When the tween ends, on each guild-list event and on a sort or
 * search change, RestartInitData runs the InitData coroutine, which builds rows into mCacheItem
 * one per frame and binds them to list entries. Row button clicks reach OnActioinBtn through a
 * delegate, and server replies arrive through the listeners that OnEnable adds and OnDisable
 * removes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class CreateGuildPanel : PanelBase
{
    private CommonTopBar m_CommonTopBar;
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public Vector3 scrollPos;
    public Vector2 clipoffset;

    public GameObject mBackground;
    public GameObject mSpriteselectGuidlcontain;
    public UILabel mSelectGuildLabel;
    public UIInput mGuildSearchNameInput;

    public GameObject mCreateGuildContain;
    public UIInput mGuildCreateNameInput;
    public UILabel mCreateYuanbao;
    public GameObject mSpriteselectGuidlBg;
    public GameObject mSpriteselectGuidlsortbg;
    public UIToggle mCheckToggle;

    public GameObject mGuizheContain;
    public UILabel mGuizheLabel;
    /// <summary>
    /// Rows currently under mGrid, in build order: the row at position i sits at y = -i*112 and is
    /// bound to list entry i. Emptying it without destroying the grid children would leave the old
    /// rows in the grid beside the new ones that InitData builds.
    /// </summary>
    private List<createGuildItem> mCacheItem = new List<createGuildItem>();
    /// <summary>
    /// Handle of the running InitData build, kept so RestartInitData can stop it; two builds at
    /// once would both append to mCacheItem.
    /// </summary>
    private Coroutine mInitDataRoutine;

    /// <summary>
    /// Every rebuild goes through here. Stopping the earlier coroutine first leaves a single build
    /// appending rows. A null value means the shared GuildList, sorted by the current label.
    /// </summary>
    private void RestartInitData(GuildList value = null)
    {
        if (mInitDataRoutine != null)
        {
            StopCoroutine(mInitDataRoutine);
        }
        mInitDataRoutine = StartCoroutine(InitData(value));
    }
    GameObject ChildItemTipsInstance;

    GameObject ChildItemTipsPrefab
    {
        get
        {
            UnityEngine.Object obj = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/RankList/RankChildDragTips", 0f, string.Empty, true);
            return obj as GameObject;
        }
    }

	public void HideGuizheContain()
	{
		mGuizheContain.SetActive (false);
	}

    /// <summary>
    /// Tween-out callback. Destroying the rows and emptying the cache means the next InitData
    /// restores the saved scroll position and builds every row again.
    /// </summary>
    private void OnHideFinish(GameObject obj)
    {
        this.gameObject.SetActive(false);

        CommonTools.CleanUpChild(this.mGrid.transform);
        this.mCacheItem.Clear();
    }

    public IEnumerator InitData(GuildList value = null)
    {
        // The create popup and the sort popup get panel depths one and two above the scroll view,
        // so they draw over the list.
        UIPanel panel = this.mCreateGuildContain.GetComponent<UIPanel>();
        panel.depth = mScrollView.GetComponent<UIPanel>().depth + 1;

        panel = this.mSpriteselectGuidlcontain.GetComponent<UIPanel>();
        panel.depth = mScrollView.GetComponent<UIPanel>().depth + 2;

        // An empty cache means a fresh build, so the scroll view goes back to the position and
        // clip offset captured in Awake.
        if (mCacheItem.Count == 0)
        {
            panel = this.mScrollView.GetComponent<UIPanel>();
            panel.clipOffset = clipoffset;
            this.mScrollView.transform.localPosition = scrollPos;
        }
        mCreateYuanbao.text = CsvLoader.GetRecordGuild(1).createuseyuanbao.ToString();
        GuildList items = GuildDataMgr.Instance.GuildList;
        // Without a given list, the shared list is sorted in place by the mode the sort label
        // shows; selectlevelGuildBtn and selectTimeGuildBtn set that text. A given list, such as
        // search results, is shown as it is.
        if (value == null)
        {

            if (this.mSelectGuildLabel.text.Equals("按军团等级"))
            {
                items.SortByLevel();
            }
            else
            {
                items.SortByTime();
            }
        }
        else
        {
            items = value;
        }
        // Creates one row per frame (yield return null) until every entry has a row. Rows stack
        // 112 units apart, so entry 3 lands at y = -336.
        while (items.items.Count > mCacheItem.Count)
        {
            int index = mCacheItem.Count;
            GameObject childObj = null;
            createGuildItem item = LoadCreateGuildItem(this.mGrid, index);
            item.gameObject.SetActive(true);
            item.mDelegateOnActioinBtn = this.OnActioinBtn;
            item.SetItem(items.items[index]);
            mCacheItem.Add(item);

            item.transform.localPosition = new Vector3(0, -index * 112);
            yield return null;
        }

        // Rebinds every cached row, reused ones included, to the entry at its position, so a
        // resorted list shows in its new order.
        for (int i = 0; i < mCacheItem.Count; i++)
        {
            mCacheItem[i].SetItem(items.items[i]);
        }

        int maxCount = items.maxCount;
    }

    /// <summary>
    /// Runs when a scroll-view drag ends. It asks for the next guild-list page, then hides rows far
    /// from the view.
    /// </summary>
    private void OnDragFinised()
    {
        LogMgr.UnityLog("OnDragFinised");

		GuildDataMgr.Instance.SendGetNextGuildList ();

        createGuildItem centerObj = null;
        // The first row whose |y| is within 110 of the scroll view's |y| becomes the centre. With
        // the view at y = 330, the row at -336 (difference 6) is chosen.
        foreach (createGuildItem p in mCacheItem)
        {
            Vector3 diff = mScrollView.transform.localPosition;
            float dis = Mathf.Abs(Mathf.Abs(diff.y) - Mathf.Abs(p.transform.localPosition.y));
            if (dis < 110f)
            {
                centerObj = p;
                break;
            }
        }
        if (centerObj != null)
        {
            // Rows within 1500 units of the centre row, about 13 rows each side at 112 apart, stay
            // active and the rest are hidden. With no centre row, nothing changes.
            foreach (createGuildItem p in mCacheItem)
            {
                Vector3 diff = centerObj.transform.localPosition;
                float dis = Mathf.Abs(Mathf.Abs(diff.y) - Mathf.Abs(p.transform.localPosition.y));
                bool active = dis < 1500;
                p.gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Instantiates the row prefab under the grid and names both the row and its action button by
    /// index, e.g. CreateGuildItem4.
    /// </summary>
    public createGuildItem LoadCreateGuildItem(UIGrid parent, int index, string createItem = "UI/Prefabs/Guild/createGuildItem")
    {
        GameObject childObj = NGUITools.AddChild(parent.gameObject,
        RENNOTIA.CoreEntry.gResLoader.Load(createItem, 0f, string.Empty, true) as GameObject);
        childObj.name = string.Format("CreateGuildItem{0}", index);
        createGuildItem item = childObj.GetComponent<createGuildItem>();
        item.mActionbutton.name = string.Format("CreateGuildItem{0}", index);
        return item;
    }

    /// <summary>
    /// Linear search of the shared GuildList by guild id; returns null when no entry has that id.
    /// </summary>
    protected MsgData_stGuildItemEx GetGuildItem(int guild)
    {
        GuildList list = GuildDataMgr.Instance.GuildList;
        for (int i = 0; i < list.items.Count; i++)
        {
            if (list.items[i].guildid == guild)
            {
                return list.items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Runs after a join-apply reply. Each cached row's mIndex is looked up as a guild id. Rows
    /// with a match are reactivated, undoing drag culling, and rebound; rows without one are left
    /// untouched.
    /// </summary>
    public void RefshData()
    {
        GuildList list = GuildDataMgr.Instance.GuildList;
        for (int i = 0; i < this.mCacheItem.Count; i++)
        {
            MsgData_stGuildItemEx Guild = GetGuildItem(this.mCacheItem[i].mIndex);
            if (Guild == null)
            {
                continue;
            }
            createGuildItem itemObj2 = this.mCacheItem[i];
            itemObj2.gameObject.SetActive(true);

            itemObj2.SetItem(Guild);
        }
        this.mGrid.repositionNow = true;
    }

    /// <summary>
    /// Matches names exactly with string.Equals, so case and spacing count: "alpha" does not find
    /// "Alpha". The grid is emptied so InitData rebuilds from the reset scroll position with only
    /// the matches.
    /// </summary>
    public void serachGuild(string name)
    {
        GuildList value = GuildDataMgr.Instance.GuildList;

        List<MsgData_stGuildItemEx> serachList = new List<MsgData_stGuildItemEx>();
        GuildList serachItems = new GuildList();
        serachItems.items = serachList;
        for (int i = 0; i < value.items.Count; i++)
        {
            if (value.items[i].guildname.Equals(name))
            {
                serachList.Add(value.items[i]);
            }
        }
        CommonTools.CleanUpChild(this.mGrid.transform);
        this.mCacheItem.Clear();
        // Any earlier build still running is stopped before this one starts.
        RestartInitData(serachItems);
    }
    /// <summary>
    /// Captures the scroll view's starting position and clip offset so InitData can restore them on
    /// each fresh build.
    /// </summary>
    void Awake()
    {
        scrollPos = this.mScrollView.transform.localPosition;
        UIPanel panel = this.mScrollView.GetComponent<UIPanel>();
        clipoffset = panel.clipOffset;
        mScrollView.onDragFinished = this.OnDragFinised;

        UIEventListener.Get(mSpriteselectGuidlsortbg).onClick = this.HideSelectGuildSort;
        UIEventListener.Get(mSpriteselectGuidlBg).onClick = this.HideCreateContain;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_CREATE, On_GUILD_CREATE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_JOINAPPLY, On_GUILD_JOINAPPLY);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_LIST, On_GUILD_LIST);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_ADDMEMBER, On_GUILD_ADDMEMBER);

        // Cached rows are destroyed and the shared list emptied first, so the count check below
        // always passes. Every enable therefore requests both guild-list calls and the application
        // list.
        for (int i = this.mCacheItem.Count - 1; i >= 0; --i)
        {
            NGUITools.Destroy(this.mCacheItem[i].gameObject);
        }

        mCacheItem.Clear();
        GuildList list = GuildDataMgr.Instance.GuildList;
        list.items.Clear();

        if (list.items.Count == 0)
        {
            NetLogicGame.Instance.sendGetGuildList(1);
            NetLogicGame.Instance.sendGetGuildList(2);
            NetLogicGame.Instance.sendGetGuildAppList();
        }

        // The scroll view stays hidden while the show tween plays; OnWindowShowFinish reveals it
        // and starts the first build.
        StartTweenScale();
        mGuildSearchNameInput.defaultText = "查找军团";
    }

    void OnDisable()
    {
        // Removes the same seven listeners OnEnable added, so a disabled panel receives none of
        // these guild events.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_CREATE, On_GUILD_CREATE);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_JOINAPPLY, On_GUILD_JOINAPPLY);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_LIST, On_GUILD_LIST);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_ADDMEMBER, On_GUILD_ADDMEMBER);
    }

    public void On_GUILD_ADDMEMBER(GameEvent ge, EventParameter paramter)
    {
        MainPanelMgr.Instance.HideDialog("CreateGuildPanel");
        MainPanelMgr.Instance.ShowPanel("GuildPanel");
    }
    public void On_GUILD_APPLYRESULT(GameEvent ge, EventParameter paramter)
    {

    }

    /// <summary>
    /// The index is a guild id, since GetGuildItem matches it against guildid. A guild already in
    /// the application list gets a cancel request (argument 2). Otherwise the checks below run in
    /// order, the first failure shows a tip, and an apply request (argument 1) goes out only when
    /// all pass.
    /// </summary>
    public void OnActioinBtn(int index)
    {
        MsgData_stGuildItemEx guild = this.GetGuildItem(index);
        if (guild != null)
        {
            //已申请中的取消
            if (GuildDataMgr.Instance.InAppliyList(index))
            {
                NetLogicGame.Instance.sendJoinGuildApply(index, 2);
                return;
            }
        }

        // A GetSecond value strictly between 0 and 3600 blocks the action, while 0, negatives and
        // 3600 or more pass. CreateGuildRealBtn and quickGuildBtn use the same test.
        if (GuildDataMgr.Instance.GetSecond() < 3600 && GuildDataMgr.Instance.GetSecond() > 0)
        {
            Tips.SetTipsText("你离开军团的时间不足一小时", "CreateGuildRealBtn2");
            return;
        }

        // Three or more pending applications block a new one; a null application list does not.
        if (GuildDataMgr.Instance.GuildApplist != null && GuildDataMgr.Instance.GuildApplist.items.Count >= 3)
        {
            Tips.SetTipsText("你最多只能申请三个军团", "OnActioinBtn");
            return;
        }

        GuildList list = GuildDataMgr.Instance.GuildList;
        MsgData_stGuildItem data = null;
        for (int i = 0; i < list.items.Count; i++)
        {
            data = list.items[i];
            if (list.items[i].guildid == index)
            {
                break;
            }
        }
        if (data == null)
        {
            LogMgr.UnityError("检查申请表!");
            return;
        }

        if (data.joinlevel > MainRole.Instance.level)
        {
            Tips.SetTipsText("等级不足", "OnActioinBtn");
            return;
        }
        if (data.joinpower > CardMgr.Instance.getFightPower())
        {
            Tips.SetTipsText("战斗力不足", "OnActioinBtn");
            return;
        }

        GuildLevel guildLevel = CsvLoader.GetRecordGuildLevel(data.level);
        if (guildLevel == null)
        {
            LogMgr.UnityError("请检查公会等级表");
            return;
        }
        // A guild counts as full only when its member count equals maxmember from the guild-level
        // record for its level.
        if (data.member == guildLevel.maxmember)
        {
            Tips.SetTipsText("军团已经满员", "OnActioinBtn");
            return;
        }

        NetLogicGame.Instance.sendJoinGuildApply(index, 1);
    }
    /// <summary>
    /// Result 0 closes the popup and dialog, opens GuildPanel, requests guild info and stores the
    /// new guild id on MainRole. Any other result shows the name-taken tip.
    /// </summary>
    public void On_GUILD_CREATE(GameEvent ge, EventParameter paramter)
    {
        MsgData_sCreateGuild msg = paramter.msgParameter as MsgData_sCreateGuild;

        if (msg.result == 0)
        {
            mCreateGuildContain.SetActive(false);
            MainPanelMgr.Instance.HideDialog("CreateGuildPanel");
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
            NetLogicGame.Instance.sendGetGuildInfo();
            MainRole.Instance.guildid = msg.guildid;
        }
        else
        {
            Tips.SetTipsText("名字被占用请重新输入", "On_GUILD_CREATE");
        }
    }
    public void On_GUILD_INFO(GameEvent ge, EventParameter paramter)
    {
    }
    public void On_MSG_GUILD_NEW(GameEvent ge, EventParameter paramter)
    {
    }
    public void On_GUILD_JOINAPPLY(GameEvent ge, EventParameter paramter)
    {
        MsgData_sJoinApply msg = paramter.msgParameter as MsgData_sJoinApply;
        if (msg.result == 0)
        {
        }
        else if (msg.result == 1)
        {
        }

        RefshData();
    }

    public void On_GUILD_OTHERAPPLY(GameEvent ge, EventParameter paramter)
    {
    }
    public void On_GUILD_LIST(GameEvent ge, EventParameter paramter)
    {
        // Each guild-list event restarts the build, creating rows for newly added entries and
        // rebinding all rows.
        RestartInitData();
    }
    public void GuizheBtn()
    {
        this.mGuizheContain.SetActive(true);
        // The rules text in guild record 1 marks line breaks with '#', which become newlines here.
        this.mGuizheLabel.text = CsvLoader.GetRecordGuild(1).GuildGuizhe.Replace('#', '\n');
    }
    public void checkGuildBtn(GameObject obj)
    {

    }

    public void HideSelectGuildSort(GameObject obj)
    {
        this.mSpriteselectGuidlcontain.SetActive(false);
    }
    public void HideCreateContain(GameObject obj)
    {
        this.mCreateGuildContain.SetActive(false);
    }
    /// <summary>
    /// Checks the name, the illegal-word table, level, currency and leave cooldown in that order
    /// and stops at the first failure with a tip. It then logs the spend and sends the create
    /// request.
    /// </summary>
    public void CreateGuildRealBtn()
    {
        String guildname = this.mGuildCreateNameInput.value;

        if (guildname.Equals(string.Empty))
        {
            Tips.SetTipsText("请输入军团名", "CreateGuildRealBtn");
            return;
        }
        // Each non-empty illegalChar entry is a forbidden substring, compared case-insensitively.
        // Empty entries are skipped because every string contains the empty string.
        CsvTable cst = CsvMgr.Instance.getTable("illegalChar");
        foreach (object t in cst.mList)
        {
            illegalChar d = (illegalChar)t;
            if (d.name == string.Empty)
            {
                continue;
            }
            if (guildname != string.Empty &&
                guildname.ToLower().Contains(d.name.ToLower()))
            {
                Tips.SetTipsText("输入非法字符", "OnEnterMainBtn" + UnityEngine.Random.Range(0, 10000));
                return;
            }
        }


        if (CsvLoader.GetRecordGuild(1).createlevel > MainRole.Instance.level)
        {
            Tips.SetTipsText(CsvLoader.GetRecordGuild(1).createlevel.ToString()+"级以上的玩家才可创建军团", "CreateGuildRealBtn");
                return;
        }
        if (MainRole.Instance.yuanbao < CsvLoader.GetRecordGuild(1).createuseyuanbao)
        {
            Tips.SetTipsText("元宝不足", "CreateGuildRealBtn1");
            return;
        }
        if (GuildDataMgr.Instance.GetSecond() < 3600 && GuildDataMgr.Instance.GetSecond() > 0)
        {
            Tips.SetTipsText("你离开军团的时间不足一小时", "CreateGuildRealBtn2");
            return;
        }
        // Logs the cost and the balance after it: with 500 owned and a cost of 200, 300 is logged.
        DataAnalyser.instance.Coin_Use("创建军团",DataEvent.DE_YUANBAO,CsvLoader.GetRecordGuild(1).createuseyuanbao,
            MainRole.Instance.yuanbao- CsvLoader.GetRecordGuild(1).createuseyuanbao);
        // Convert.ToInt32 gives 1 for a checked toggle and 0 for an unchecked one, so 1 is sent
        // when checked and 2 when unchecked.
        int icon = Convert.ToInt32(this.mCheckToggle.value);
        icon = 2 - icon;
        NetLogicGame.Instance.sendCreateGuild(guildname, 2, (byte)icon);
    }
    public void GuildCreateNameInput( )
    {
        
    }
    /// <summary>
    /// An empty search box rebuilds the full sorted list; any other text runs an exact-name search.
    /// </summary>
    public void inputBtn()
    {
        String guildname = this.mGuildSearchNameInput.value;
        if (guildname.Equals(string.Empty))
        {
            RestartInitData();
        }
        else
        {
            serachGuild(guildname);
        }

    }

    public void createGuildBtn()
    {
        this.mCreateGuildContain.SetActive(true);
        mGuizheContain.SetActive (false);
    }
    public void quickGuildBtn()
    {
        if (GuildDataMgr.Instance.GetSecond() < 3600 && GuildDataMgr.Instance.GetSecond() > 0)
        {
            Tips.SetTipsText("你离开军团的时间不足一小时", "CreateGuildRealBtn2");
            return;
        }
        NetLogicGame.Instance.sendGuildFastJoin();
    }

    public void selectGuildBtn()
    {
        this.mSpriteselectGuidlcontain.SetActive(true);
    }
    /// <summary>
    /// The label text is the sort state InitData reads, so a rebuild happens only when the mode
    /// changes. The sort popup closes either way.
    /// </summary>
    public void selectlevelGuildBtn()
    {
        if (this.mSelectGuildLabel.text != "按军团等级")
        {
            this.mSelectGuildLabel.text = "按军团等级";
            RestartInitData();
        }
        this.mSpriteselectGuidlcontain.SetActive(false);
    }

    public void selectTimeGuildBtn()
    {
        if (this.mSelectGuildLabel.text != "按军团时间")
        {
            this.mSelectGuildLabel.text = "按军团时间";
            RestartInitData();
        }
        this.mSpriteselectGuidlcontain.SetActive(false);
    }

    public void OnReturn(GameObject obj)
    {
        // Plays the hide tween on ScaleContainer; OnHideFinish then deactivates the panel and
        // clears its rows.
        this.StartTweenScaleHide(base.gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }

    public void StartTweenScale()
    {
        mScrollView.gameObject.SetActive(false);
        StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }
    private void OnWindowShowFinish(GameObject obj)
    {
        mScrollView.gameObject.SetActive(true);
        RestartInitData();
    }

}
