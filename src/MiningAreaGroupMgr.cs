/*
 * Shows one page of mining areas for a single level, paging left and right with a slide between
 * two reused panels. Init picks or creates the panel pair for a prefab and hides pairs made from
 * other prefabs. It then either asks the parent panel for the page or shows the supplied data at
 * once. Page buttons change CurrentPage, request that page from the parent and store the slide
 * direction in TargetMoveSize. OnUpdateMiningAreaData applies that direction through MoveItem,
 * then resets it to Center. Each shown page also refreshes the army label and reward icon.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class MiningAreaGroupMgr : MonoBehaviour
{
    /// <summary>
    /// 需要移动的方向
    /// </summary>
    public enum MoveItemSize
    {
        /// <summary>
        /// Center refreshes the visible panel in place; Left and Right make MoveItem switch to the
        /// other panel and slide both panels.
        /// </summary>
        Center = 0,
        Left = 1,
        Right = 2,
    }

    public UISprite mRewardIcon;
    public UILabel ArmyNameLabel;
    public UILabel CurrentPageLabel;
    /// <summary>
    /// Parent for every instantiated panel; panel positions are set as localPosition relative to
    /// it.
    /// </summary>
    public GameObject Grid;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    public GameObject ChatBtn;

    /// <summary>
    /// 当前项
    /// </summary>
    int CurrentIndex = 0;
    /// <summary>
    /// 项宽度
    /// </summary>
    float ItemWidth;
    /// <summary>
    /// 矿区项集合
    /// </summary>
    Dictionary<GameObject, BaseMiningAreaPanel[]> AreaPanelGroup = new Dictionary<GameObject, BaseMiningAreaPanel[]>();
    /// <summary>
    /// 目前所有激活的矿区矿场
    /// </summary>
    BaseMiningAreaPanel[] CurrentActivePanelGroup;
    /// <summary>
    /// 目标矿区的移动大小
    /// </summary>
    MoveItemSize TargetMoveSize;

    /// <summary>
    /// 归属类型
    /// </summary>
    public MiningAreaLevel AreaLevel;
    /// <summary>
    /// 当前页数
    /// </summary>
    public int CurrentPage;
    /// <summary>
    /// 最大页数
    /// </summary>
    int MaxPage = 0;

    /// <summary>
    /// Set by Init. Init and both page handlers call SendGetMinecrackData on it, so Init must run
    /// before any page button is clicked.
    /// </summary>
    public MinecrackPanel mParent { get; private set; }

    void Start()
    {
        UIEventListener.Get(LeftBtn).onClick = OnLefgBtnClick;
        UIEventListener.Get(RightBtn).onClick = OnRightBtnClick;
        UIEventListener.Get(ChatBtn).onClick = OnChatBtnClick;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="prefab">项的模型</param>
    /// <param name="itemWidth">矿区项的宽度</param>
    /// <param name="parent">矿战父面板</param>
    /// <param name="currentPage">默认页数</param>
    /// <param name="defaultData">默认数据</param>
    public void Init(GameObject prefab, float itemWidth, MiningAreaLevel areaLevel, MinecrackPanel parent, int currentPage = 1, MsgData_sRetMineralWarcraft defaultData = null, int DefaultBtnIndex = 0)
    {
        mParent = parent;
        // Index 0 is the panel placed at the origin below, so it starts as the visible one.
        CurrentIndex = 0;
        CurrentPage = currentPage;
        ItemWidth = itemWidth;
        AreaLevel = areaLevel;
        //首先初始化最大页数
        InitMaxPage();
        //考虑资源优化，解决从新Resource.Load的问题
        BaseMiningAreaPanel[] currentNewActiveItemGroup;
        // Panel pairs are cached per prefab. Returning to a prefab used before reuses its two
        // instances instead of instantiating again. A new pair is given this manager through Init
        // only once, when it is created.
        if (!AreaPanelGroup.TryGetValue(prefab, out currentNewActiveItemGroup))
        {
            currentNewActiveItemGroup = new BaseMiningAreaPanel[2];
            currentNewActiveItemGroup[0] = NGUITools.AddChild(Grid, prefab).GetComponent<BaseMiningAreaPanel>();
            currentNewActiveItemGroup[1] = NGUITools.AddChild(Grid, prefab).GetComponent<BaseMiningAreaPanel>();
            AreaPanelGroup[prefab] = currentNewActiveItemGroup;
            CommonTools.ApplyAllItem(AreaPanelGroup[prefab], C =>
            {
                C.Init(this);
            });
        }
        else
        {
            // A cached pair may have been hidden by an earlier Init with another prefab, so it is
            // made visible again.
            CommonTools.ApplyAllItem(currentNewActiveItemGroup, C =>
            {
                CommonTools.SetRenderActive(C.transform, true);
            });
        }
        //对矿区两个item进行位置初始化
        currentNewActiveItemGroup[0].transform.localPosition = new Vector3(0, 0);
        // Panel 1 starts offset from panel 0 by ItemWidth. MoveItem sets it to plus or minus
        // ItemWidth on x before it is first shown.
        currentNewActiveItemGroup[1].transform.localPosition = new Vector3(0, ItemWidth);
        CurrentActivePanelGroup = currentNewActiveItemGroup;
        //隐藏其他模型的矿区项
        CommonTools.ApplyAllItem(AreaPanelGroup, C =>
        {
            // Only one pair stays visible: every pair cached under a different prefab is hidden.
            if (C.Key != prefab)
            {
                CommonTools.ApplyAllItem(C.Value, v =>
                {
                    CommonTools.SetRenderActive(v.transform, false);
                });
            }
        });
        // The first data shown after Init refreshes the current panel without sliding.
        TargetMoveSize = MoveItemSize.Center;
        // Without default data, the page is only requested from the parent and nothing is drawn
        // here yet. With default data, it is drawn at once, using DefaultBtnIndex.
        if (defaultData == null)
        {
            mParent.SendGetMinecrackData(areaLevel, currentPage);
        }
        else
        {
            OnUpdateMiningAreaData(defaultData, DefaultBtnIndex);
        }
    }

    /// <summary>
    /// 当向左翻页时
    /// </summary>
    /// <param name="go"></param>
    public void OnLefgBtnClick(GameObject go)
    {
        // Pages are 1-based, so a click on page 1 is ignored. The direction is only stored,
        // because the slide happens when the requested page's data is shown.
        if (CurrentPage > 1)
        {
            --CurrentPage;
            mParent.SendGetMinecrackData(AreaLevel, CurrentPage);
            TargetMoveSize = MoveItemSize.Left;
        }
    }

    /// <summary>
    /// 当向右翻页时
    /// </summary>
    /// <param name="go"></param>
    public void OnRightBtnClick(GameObject go)
    {
        // The upper bound comes from the kuangdong table. If no row matches this level, MaxPage
        // stays 0 and right clicks do nothing.
        if (CurrentPage < MaxPage)
        {
            ++CurrentPage;
            mParent.SendGetMinecrackData(AreaLevel, CurrentPage);
            TargetMoveSize = MoveItemSize.Right;
        }
    }

    /// <summary>
    /// 初始化最大页数
    /// </summary>
    /// <returns></returns>
    int InitMaxPage()
    {
        // MaxPage becomes the largest Page among kuangdong rows whose Type equals the level's
        // integer value. For example, rows for this type with pages 1, 3 and 2 give 3. Init
        // ignores the return value and uses the field.
        CsvTable mCsvTalbe = CsvMgr.Instance.loadFile("kuangdong");
        MaxPage = 0;
        for (int i = 0; i < mCsvTalbe.mList.Count; i++)
        {
            Configs.kuangdong mKuangdongRecord = mCsvTalbe.mList[i] as Configs.kuangdong;
            if (mKuangdongRecord.Type == (int)AreaLevel && mKuangdongRecord.Page > MaxPage)
            {
                MaxPage = mKuangdongRecord.Page;
            }
        }
        return MaxPage;
    }

    /// <summary>
    /// 矿战主界面刷新数据时，可能会有页面index的更改，因此控制器发送命令改变位置
    /// </summary>
    /// <param name="data">矿区矿场显示数据</param>
    /// <param name="showBtnIndex">当选中的矿区矿场移动之后需要显示的按钮索引</param>
    public void OnUpdateMiningAreaData(MsgData_sRetMineralWarcraft data, int showBtnIndex = 0)
    {
        // The label shows CurrentPage over MaxPage, for example 2/5.
        CommonTools.SetText(CurrentPageLabel, string.Format("当前矿区：{0}/{1}", CurrentPage, MaxPage));
        MoveItem(TargetMoveSize, data, showBtnIndex);
        // Resetting after each move means a later refresh of the same page, with no button click,
        // updates in place.
        TargetMoveSize = MoveItemSize.Center;
    }

    /// <summary>
    /// 移动Item，处理Item的位置转换
    /// </summary>
    /// <param name="moveSize">移动方向</param>
    /// <param name="newItemData">新项的数据</param>
    /// <param name="showBtnIndex">当选中的矿区矿场移动之后需要显示的按钮索引</param>
    void MoveItem(MoveItemSize moveSize, MsgData_sRetMineralWarcraft newItemData, int showBtnIndex)
    {
        SetArmyLabel(newItemData);
        BaseMiningAreaPanel mItem = null;
        // Center refreshes the visible panel without moving; TargetMoveSize is not reset here, the
        // caller sets it back to Center after each move.
        if (moveSize == MoveItemSize.Center)
        {
            mItem = CurrentActivePanelGroup[CurrentIndex];
        }
        else
        {
            // The hidden panel becomes current and is placed one width to the left for Left or to
            // the right for Right. Every panel then tweens its x by one width the other way over
            // 0.2 s. Example with ItemWidth 800 and Left: the new panel goes from -800 to 0, and
            // the old one from 0 to 800.
            CurrentIndex = CurrentIndex == 0 ? 1 : 0;
            mItem = CurrentActivePanelGroup[CurrentIndex];
            mItem.transform.localPosition = new Vector3(moveSize == MoveItemSize.Left ? -1 * ItemWidth : ItemWidth, 0);
            for (int i = 0; i < CurrentActivePanelGroup.Length; i++)
            {
                Vector3 targetPos = CurrentActivePanelGroup[i].transform.localPosition;
                targetPos.x = moveSize == MoveItemSize.Left ? targetPos.x + ItemWidth : targetPos.x - ItemWidth;
                TweenPosition.Begin(CurrentActivePanelGroup[i].gameObject, 0.2f, targetPos);
            }
        }
        // ShowRewardIcon reads the first kuangdong record the panel is showing, so it runs after
        // Show.
        mItem.Show(newItemData, AreaLevel, showBtnIndex);
        ShowRewardIcon(mItem);
    }

    /// <summary>
    /// 刷新军团名，按照第一个矿区为基准
    /// </summary>
    /// <param name="data"></param>
    void SetArmyLabel(MsgData_sRetMineralWarcraft data)
    {
        // Starts with the no-occupier text. The first item whose kuangdong record, looked up by
        // the item's index, has IsGuild 1 supplies the guild name, and the loop stops there.
        CommonTools.SetText(ArmyNameLabel, "暂无帮派占领");
        for (int i = 0; i < data.items.Count; i++)
        {
            Configs.kuangdong mKuangdongRecord = Configs.CsvLoader.GetRecordkuangdong((int)data.items[i].index);
            if (mKuangdongRecord != null && mKuangdongRecord.IsGuild == 1)
            {
                CommonTools.SetText(ArmyNameLabel, data.items[i].guildname);
                break;
            }
        }
    }

    /// <summary>
    /// 刷新当前矿区奖励图标
    /// </summary>
    /// <param name="currentPanel"></param>
    void ShowRewardIcon(BaseMiningAreaPanel currentPanel)
    {
        Configs.kuangdong mKuangdongRecord = currentPanel.CurrentShowKuangdongDataGroup[0];
        // ItemID_0Icon is split on '#', and only the first part is used as the icon name.
        string[] IconName = mKuangdongRecord.ItemID_0Icon.Split('#');
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mRewardIcon, IconName[0]);
        // The handler is reassigned on each refresh. It reads the current panel at click time, not
        // the panel passed here.
        UIEventListener.Get(mRewardIcon.gameObject).onClick = OnRewardIconClick;
    }

    /// <summary>
    /// 当look详情图标按下时
    /// </summary>
    /// <param name="go"></param>
    void OnRewardIconClick(GameObject go)
    {
        // The detail tip shows ItemID[0] of the current panel's first record. If ShowDialog
        // returns null, nothing is set.
        BaseMiningAreaPanel mItem = CurrentActivePanelGroup[CurrentIndex];
        Configs.kuangdong mKuangdongRecord = mItem.CurrentShowKuangdongDataGroup[0];
        ItemDetailDynamicTips mItemDetailTips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true);
        if (mItemDetailTips != null)
        {
            mItemDetailTips.SetDetail(mKuangdongRecord.ItemID[0]);
        }
    }

    /// <summary>
    /// 当聊天按钮被点击时
    /// </summary>
    /// <param name="go"></param>
    void OnChatBtnClick(GameObject go)
    {
        // Guild chat opens when the role has a nonzero guild id or guild info is loaded; otherwise
        // only a tip is shown.
        if (RENNOTIA.MainRole.Instance.guildid != 0 || GuildDataMgr.Instance.GuildInfo != null)
        {
            ChatPanel.g_MarkIndex = 1;
            ChatPanel mChatPanel = MainPanelMgr.Instance.ShowDialog("ChatPanel", true) as ChatPanel;
        }
        else
        {
            RENNOTIA.Tips.SetTipsText("未加入军团，无法打开军团聊天界面");
        }
    }
}
