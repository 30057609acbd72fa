/*
 * Lets the player pick up to three cards for the mining fight team. ShowPanel builds one entry per
 * owned card, marks excluded cards, and fills positions from team 1 only if none of its cards is
 * excluded. It then clicks the first type button to draw both lists. Type buttons filter the
 * candidates by job. Icon clicks add or remove a card and renumber positions from 0. The Go button
 * sends the chosen server ids to the server and also saves them locally. The server's result event
 * either runs the caller's callback or shows an error tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;


public class TeamSetPanel : BaseUITransformShow, ParentPanelInterface
{
    public TeamSetSelfSelectTeam mTeamGroupSubPanel;
    public TeamSetSelfFireTeam mActiveTeamGroupSubPanel;

    public UILabel mForceLabel;
    public GameObject mGoBtn;
    public GameObject CloseBtn;
    public TeamSetTypeBtn[] mTeamSetTypeBtnGroup;

    /// <summary>
    /// Holds the entry for every card. The filtered list holds the same entry objects, so changing
    /// SelectIndex on one entry shows up in both sub-panels.
    /// </summary>
    private List<TeamSetSingleRoleIconData> mActiveTeamGroup;
    private List<TeamSetSingleRoleIconData> mCurrentSelectTypeTeamGroup;
    /// <summary>
    /// Excluded cards, compared against each card's ServerID cast to byte.
    /// </summary>
    private List<byte> WithoutItemGroup;
    private Action SelectCallBack;

    void Awake()
    {
        mTeamGroupSubPanel.InitParent(this);
        mActiveTeamGroupSubPanel.InitParent(this);
        CommonTools.ApplyAllItem(mTeamSetTypeBtnGroup, C =>
        {
            C.InitParent(this);
        });
        UIEventListener.Get(mGoBtn).onClick = OnGoBtnClick;
        UIEventListener.Get(CloseBtn).onClick = OnCloseBtnClick;
        // Registered in Awake and removed in OnDestroy, so results arrive even while the panel is
        // hidden. OnSetTeamCallBack runs the selection callback only while the panel is visible.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_SELF_TEAMSET, OnSetTeamCallBack);
    }

    void OnCloseBtnClick(GameObject go)
    {
        HidePanel();
    }

    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_SELF_TEAMSET, OnSetTeamCallBack);
    }
    #region ParentPanelInteraface

    /// <summary>
    /// 提供给Root Panel的方法
    /// </summary>
    /// <param name="withoutItemGroup">不需要判断黑线的卡牌组</param>
    /// <param name="selectCallBack">选择后的回调</param>
    public void ShowPanel(List<byte> withoutItemGroup, Action selectCallBack)
    {
        SetRendereActive(true);
        WithoutItemGroup = withoutItemGroup;
        SelectCallBack = selectCallBack;
        // Entries are rebuilt from current card data on each ShowPanel, so unsaved picks from an
        // earlier opening are dropped.
        mActiveTeamGroup = GetDefaultTeamGroup();
        // Acts as a click on the first type button, which reaches OnGroupTypeBtnClick through
        // OnSubPanelCall and draws both sub-panels. At least one type button is required.
        mTeamSetTypeBtnGroup[0].OnClickItem(null);
    }
    public void OnSubPanelCall<T>(BaseSubPanel<T> subPanel, params object[] parame)
    {
        // Only calls from type buttons are handled; calls from other sub-panels are ignored.
        if (subPanel is TeamSetTypeBtn)
        {
            OnGroupTypeBtnClick(subPanel as TeamSetTypeBtn);
        }
    }

    public void HidePanel()
    {
        SetRendereActive(false);
    }

    /// <summary>
    /// 当英雄类型按钮点击时
    /// </summary>
    /// <param name="btn"></param>
    void OnGroupTypeBtnClick(TeamSetTypeBtn btn)
    {
        CommonTools.ApplyAllItem(mTeamSetTypeBtnGroup, C =>
        {
            // Each button compares itself with the clicked one to switch its own highlight.
            C.UpdatePanel(btn);
        });
        ShowTeamGroupByType(btn.mType);
    }

    #endregion

    /// <summary>
    /// 根据类型显示队伍成员情况
    /// </summary>
    /// <param name="type">类型</param>
    void ShowTeamGroupByType(TeamSetItem.HeroType type)
    {
        mCurrentSelectTypeTeamGroup = GetActiveTeamGroupByType(type);
        mTeamGroupSubPanel.ShowPanel(mCurrentSelectTypeTeamGroup);
        mActiveTeamGroupSubPanel.ShowPanel(mActiveTeamGroup);
    }

    /// <summary>
    /// 获得目前有属性的英雄，打矿队伍组
    /// </summary>
    /// <returns></returns>
    List<TeamSetSingleRoleIconData> GetActiveTeamGroupByType(TeamSetItem.HeroType type)
    {
        List<TeamSetSingleRoleIconData> selectTeamGroup = new List<TeamSetSingleRoleIconData>();
        for (int i = 0; i < mActiveTeamGroup.Count; i++)
        {
            TeamSetSingleRoleIconData data = mActiveTeamGroup[i];
            // HT_ALL matches every card. Otherwise the card's cardJob, cast to HeroType, must
            // equal the type.
            if (type == TeamSetItem.HeroType.HT_ALL || type == (TeamSetItem.HeroType)data.mBaseAttrData.CardRecord.cardJob)
            {
                selectTeamGroup.Add(data);
            }
        }
        return selectTeamGroup;
    }

    /// <summary>
    /// 得到默认打矿队伍组
    /// </summary>
    /// <returns></returns>
    List<TeamSetSingleRoleIconData> GetDefaultTeamGroup()
    {
        List<TeamSetSingleRoleIconData> mSingleRoleIconGroup = new List<TeamSetSingleRoleIconData>();
        Dictionary<RENNOTIA.BaseAttr, int> mDefaultAtkTeamGroup = GetDefaultAtkTeamGroup();
        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; i++)
        {
            RENNOTIA.BaseAttr mBaseAttrData = RENNOTIA.CardMgr.Instance.CardList[i];
            if (mBaseAttrData == null)
                continue;
            bool IsWithout = false;
            if (WithoutItemGroup != null && WithoutItemGroup.Contains((byte)mBaseAttrData.ServerID))
            {
                IsWithout = true;
            }
            // The slot the card holds in team 1, or -1 when it is not in team 1 or that team is
            // not used.
            int SelectIndex = -1;
            if (mDefaultAtkTeamGroup.ContainsKey(mBaseAttrData))
            {
                SelectIndex = mDefaultAtkTeamGroup[mBaseAttrData];
            }
            mSingleRoleIconGroup.Add(new TeamSetSingleRoleIconData()
            {
                SelectIndex = SelectIndex,
                IsWithout = IsWithout,
                mBaseAttrData = mBaseAttrData,
                ClickCallBack = OnIconClickCallBack
            });
        }
        return mSingleRoleIconGroup;
    }

    /// <summary>
    /// 当Icon被点击时
    /// </summary>
    /// <param name="clickData">点击回调的数据</param>
    void OnIconClickCallBack(TeamSetSingleRoleIconData clickData)
    {
        // A negative SelectIndex means the click adds the card; otherwise it removes it. Adding is
        // refused once three are selected. Selected entries are sorted by index, the change is
        // applied, and indexes are rewritten 0..n-1. Example: A=0 and C=2, then click B: [A,C,B]
        // becomes A=0, C=1, B=2.
        bool isSelect = clickData.SelectIndex < 0;
        List<TeamSetSingleRoleIconData> selectDataGroup = new List<TeamSetSingleRoleIconData>();
        CommonTools.ApplyAllItem(mActiveTeamGroup, C =>
        {
            if (C.SelectIndex >= 0)
                selectDataGroup.Add(C);
        });
        if (isSelect && selectDataGroup.Count >= 3)
        {
            return;
        }
        selectDataGroup.Sort((left, right) => { return left.SelectIndex < right.SelectIndex ? -1 : left.SelectIndex > right.SelectIndex ? 1 : 0; });
        if (isSelect)
        {
            selectDataGroup.Add(clickData);
        }
        else
        {
            selectDataGroup.Remove(clickData);
            clickData.SelectIndex = -1;
        }
        for (int i = 0; i < selectDataGroup.Count; i++)
        {
            selectDataGroup[i].SelectIndex = i;
        }
        // Both lists are redrawn because they share the same entry objects.
        mTeamGroupSubPanel.UpdatePanel(mCurrentSelectTypeTeamGroup);
        mActiveTeamGroupSubPanel.UpdatePanel(mActiveTeamGroup);
    }

    /// <summary>
    /// 拿到默认队伍武将
    /// </summary>
    /// <returns></returns>
    Dictionary<RENNOTIA.BaseAttr, int> GetDefaultAtkTeamGroup()
    {
        Dictionary<RENNOTIA.BaseAttr, int> mTeamGroup = new Dictionary<RENNOTIA.BaseAttr, int>();
        if (IsUsedNormalTeam())
        {
            // Team 1 of TeamDict is the default team. Null slots are skipped, so gaps remain:
            // [A,null,C] gives A at 0 and C at 2.
            RENNOTIA.BaseAttr[] mTeamInDict = RENNOTIA.CardMgr.Instance.TeamDict[1];
            for (int i = 0; i < mTeamInDict.Length; i++)
            {
                if (mTeamInDict[i] != null)
                {
                    mTeamGroup[mTeamInDict[i]] = i;
                }
            }
        }
        return mTeamGroup;
    }

    bool IsUsedNormalTeam()
    {
        // True when no card of team 1 is excluded, including when there is no exclusion list.
        bool isUsedNormalTeam = true;
        for (int i = 0; i < RENNOTIA.CardMgr.Instance.TeamDict[1].Length; i++)
        {
            RENNOTIA.BaseAttr mCardAttr = RENNOTIA.CardMgr.Instance.TeamDict[1][i];
            if (mCardAttr != null && WithoutItemGroup != null && WithoutItemGroup.Contains((byte)mCardAttr.ServerID))
            {
                isUsedNormalTeam = false;
                break;
            }
        }
        return isUsedNormalTeam;
    }

    /// <summary>
    /// 当确定按钮被点击时
    /// </summary>
    /// <param name="go"></param>
    void OnGoBtnClick(GameObject go)
    {
        // Collects the server ids of the selected entries as bytes. If none are selected, a tip is
        // shown and nothing is sent.
        List<byte> selectGroup = new List<byte>();
        CommonTools.ApplyAllItem(mActiveTeamGroup, C =>
        {
            if (C.SelectIndex >= 0)
                selectGroup.Add((byte)C.mBaseAttrData.ServerID);
        });
        if (selectGroup.Count == 0)
        {
            Tips.SetTipsText("请选择队伍");
            return;
        }
        //保存队伍数据到服务器
        NetLogicGame.Instance.SendMineralTeamSetData(selectGroup);
        //保存队伍数据到客户端
        MiningcrackData.Instance.SaveFireTeamGroup(selectGroup);
    }

    /// <summary>
    /// 当队伍设置成功时
    /// </summary>
    /// <param name="ge">事件类型</param>
    /// <param name="ep">事件参数</param>
    private void OnSetTeamCallBack(GameEvent ge, EventParameter ep)
    {
        if (ep == null || ep.msgParameter == null)
            return;
        MsgData_sMineralTeamSetResult msg = ep.msgParameter as MsgData_sMineralTeamSetResult;

        // Result 0 runs SelectCallBack only while the panel is shown. Results 1 to 3 show their
        // tips. Any other value is ignored.
        switch (msg.result)
        {
            case 0:
                if (IsRenderActive && SelectCallBack != null)
                {
                    SelectCallBack();
                }
                break;
            case 1: //设置队伍失败
                Tips.SetTipsText("设置队伍失败");
                break;
            case 2: //卡牌已被使用
                Tips.SetTipsText("卡牌已被使用");
                break;
            case 3: //卡牌不存在
                Tips.SetTipsText("卡牌不存在");
                break;
        }

    }
}
