/*
 * Shows the players applying to join the guild, read from GuildDataMgr.Instance.OtherApplyItem, as
 * a pooled set of GuildApplyItem rows in a grid. Enabling the panel subscribes to three guild
 * apply events and starts a show tween. When the tween finishes, InitData builds the rows, and
 * each subscribed event rebuilds them from the current data. A row's button calls back
 * OnActioinBtn with its index to send result 1 for that applicant, and clearApplyList sends result
 * 0 for every applicant. Clicking the background plays a hide tween and then deactivates the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class GuildMgrZhaomuPanel : PanelBase {

    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public UIPanel mParent;
    public UILabel mLabelApplyNumber;
    public GameObject mBackground;
    /// <summary>
    /// Row pool that only grows; when there are fewer applicants than rows, the extra rows are
    /// hidden rather than destroyed.
    /// </summary>
    private List<GuildApplyItem> mCacheItem = new List<GuildApplyItem>();

    private void Awake() {
        UIEventListener.Get(mBackground).onClick = OnBtnReturn;
    }
    /// <summary>
    /// Listeners are added here and removed in OnDisable, so the list only refreshes while the
    /// panel is active.
    /// </summary>
    private void OnEnable() {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_DELETEAPPLY, On_GUILD_DELETEAPPLY);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
        StartTweenScale();
    }
    private void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_APPLYRESULT, On_GUILD_APPLYRESULT);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_DELETEAPPLY, On_GUILD_DELETEAPPLY);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_OTHERAPPLY, On_GUILD_OTHERAPPLY);
    }

    public void On_GUILD_APPLYRESULT(GameEvent ge, EventParameter paramter) {
        InitData();
    }
    public void On_GUILD_DELETEAPPLY(GameEvent ge, EventParameter paramter) {
        InitData();
    }
    public void On_GUILD_OTHERAPPLY(GameEvent ge, EventParameter paramter) {
        InitData();
    }
    /// <summary>
    /// Sends result 0 once per applicant and does nothing when there is no application data; the
    /// local list is left for the server events to refresh.
    /// </summary>
    public void clearApplyList() {
        MsgData_sOtherApply data = GuildDataMgr.Instance.OtherApplyItem;
        if (data == null)
            return;
        for (int i = 0; i < data.items.Count; ++i) {
            NetLogicGame.Instance.sendJoinApplyResult(0, data.items[i].actorid);
        }
    }
    /// <summary>
    /// index is the row's mIndex, set in InitData to its position in data.items, so it picks the
    /// matching applicant's actorid.
    /// </summary>
    public void OnActioinBtn(int index) {
        MsgData_sOtherApply data = GuildDataMgr.Instance.OtherApplyItem;
        NetLogicGame.Instance.sendJoinApplyResult(1, data.items[index].actorid);
    }

    /// <summary>
    /// The count label is reset to "0" first so it reads 0 when there is no data. Example: with 3
    /// pooled rows and 5 applicants, rows 3 and 4 are created; with 5 pooled rows and 2 applicants,
    /// rows 2 to 4 are hidden and rows 0 and 1 are filled.
    /// </summary>
    public void InitData() {
        mLabelApplyNumber.text = "0";
        MsgData_sOtherApply data = GuildDataMgr.Instance.OtherApplyItem;
        if (data == null)
            return;
        mLabelApplyNumber.text = data.items.Count.ToString();
        for (int i = mCacheItem.Count; i < data.items.Count; ++i) {
            GameObject item = NGUITools.AddChild(mGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Guild/GuildApplyItem") as GameObject);
            item.name = string.Format("GuildApplyItem{0}", i);
            GuildApplyItem mono = item.GetComponent<GuildApplyItem>();
            // The action button gets the same name as its row.
            mono.mActionbutton.name = string.Format("GuildApplyItem{0}", i);
            mCacheItem.Add(mono);

        }
        for (int i = data.items.Count; i < mCacheItem.Count; ++i) {
            GuildApplyItem mono = mCacheItem[i];
            mono.gameObject.SetActive(false);
        }
        for (int i = 0; i < data.items.Count; ++i) {
            Configs.GuildLevel record = (Configs.GuildLevel)CsvLoader.GetRecordGuildLevel((int)data.items[i].level);
            GuildApplyItem mono = mCacheItem[i];
            mono.mDelegateOnActioinBtn = OnActioinBtn;
            mono.mName.text = data.items[i].actorname;
            mono.mIndex = i;
            mono.mLevel.text = data.items[i].level.ToString();
            mono.gameObject.SetActive(true);
            // sex 0 selects one avatar sprite and any other value selects the other.
            mono.mIcon.spriteName = data.items[i].sex == 0 ? "ZY_tx2" : "ZY_tx1"; 
            mono.mDesc.text = string.Format("战力:{0}", data.items[i].power);
        }
        // Makes the grid lay out its children again after rows were shown or hidden.
        mGrid.repositionNow = true;
    }
    public void OnBtnReturn(GameObject obj) {
        // Hides the ScaleContainer child with a tween; OnHideFinish then deactivates the panel,
        // which triggers OnDisable and removes the listeners.
        StartTweenScaleHide(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }

    /// <summary>
    /// Called from OnEnable; the list is filled only when this show tween completes.
    /// </summary>
    public void StartTweenScale() {
        StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    private void OnWindowShowFinish(GameObject obj) {
        InitData();
    }

    private void OnHideFinish(GameObject obj) {
        this.gameObject.SetActive(false);
    }
}
