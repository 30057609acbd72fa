/*
 * Manages one area of main UI buttons. Init fills BtnItemGroup from the already unlocked configs
 * for this area, sorts them by mIndex, then either defers to the area's toggle button or lays out
 * directly. Buttons are also added and removed through global events, and through the unlock flow
 * driven by MainUIItemMgr, which creates a button, records its config as opened and has it fly in.
 * Layout places each button at (list position + 1) times a per-area spacing along the area's axis
 * and stretches an optional background sprite to match. Hiding shrinks that background to zero
 * width. When a toggle button is assigned, its saved IsShow state gates layout requests.
 */
using RENNOTIA;
using System;
using System.Collections.Generic;
using System.Linq;
using Configs;
using Bundle;
using UnityEngine;

public class MainUISide : MonoBehaviour
{
    #region Parameter
    public UISprite mBackSprite;
    public MainUISideTweenShowBtn mMainUISideTweenShowBtn;
    /// <summary>
    /// Holds the running width tween, so starting a new one destroys the old one and the two never
    /// write the width at the same time.
    /// </summary>
    private GameObject tweenFloatOBj;

    public MainUIAreaType mMainUIAreaType { get; set; }

    /// <summary>
    /// 功能按钮
    /// </summary>
    public List<SingleMainUIBtnItem> BtnItemGroup = new List<SingleMainUIBtnItem>();

    /// <summary>
    /// 单个功能按钮实例
    /// </summary>
    private GameObject CommonBtnPrefab { get { return AssetBundleLoadManager.Instance.Load<GameObject>("UI/Prefabs/MainUI/SingleMainUIBtnPrefab"); } }

    /// <summary>
    /// 父节点
    /// </summary>
    public MainUIItemMgr mParent { get; set; }

    /// <summary>
    /// Duration of the background tweens and of the toggle arrow rotation.
    /// </summary>
    public float AnimTime = 0.3f;

    /// <summary>
    /// Spacing in UI units between neighbouring buttons. UpLeft and any unlisted area fall back to
    /// 75.
    /// </summary>
    private int MoveDistance
    {
        get
        {
            switch (mMainUIAreaType)
            {
                case MainUIAreaType.BottomRight:
                    return 95;

                case MainUIAreaType.BottomLeft:
                    return 80;

                case MainUIAreaType.UpRight:
                    return 78;

                case MainUIAreaType.LeftBottom:
                    return 75;

                case MainUIAreaType.Right:
                    return 75;
            }
            return 75;
        }
    }

    #endregion

    #region EventHandle

    private void Awake()
    {
        // Every side receives both events; the area check in each handler decides which side
        // responds.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MAINUI_REMOVEITEM, RemoveMainUIItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MAINUI_ADDITEM, AddMainUIItem);
    }

    private void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MAINUI_REMOVEITEM, RemoveMainUIItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MAINUI_ADDITEM, AddMainUIItem);
    }

    private void AddMainUIItem(GameEvent ge, EventParameter ep)
    {
        MainUIConfig config = ep.objParameter as MainUIConfig;
        // Duplicates are skipped: IsExistBtnItem compares the config's PositionIndex with each
        // button's mIndex.
        if (config.area == (int)mMainUIAreaType && IsExistBtnItem(config) == false)
        {
            SingleMainUIBtnItem btnItem = NGUITools.AddChild(gameObject, CommonBtnPrefab).GetComponent<SingleMainUIBtnItem>();
            btnItem.gameObject.name = gameObject.name + "_" + config.Icon;
            btnItem.Init(config, this);
            BtnItemGroup.Add(btnItem);
            SortBtnItemGroup();
            // Records the config as opened, so later unlock scans no longer report it.
            MainUIUnlockItemData.Instance.AddOpendConfigData(config);          
            //刷新下布局
            UpdateBtnItemGroupPosition(null);
        }
    }

    private void RemoveMainUIItem(GameEvent ge, EventParameter ep)
    {
        MainUIConfig config = ep.objParameter as MainUIConfig;
        if (config != null && config.area == (int)mMainUIAreaType)
        {
            for (int i = 0; i < BtnItemGroup.Count; i++)
            {
                // Matches on FunIndex and removes only the first match, then re-lays out the
                // remaining buttons.
                if (BtnItemGroup[i].mMainUIConfig.FunIndex == config.FunIndex)
                {
                    SingleMainUIBtnItem btnItem = BtnItemGroup[i];
                    UnityEngine.Object.Destroy(btnItem.gameObject);
                    BtnItemGroup.RemoveAt(i);
                    //刷新下布局
                    UpdateBtnItemGroupPosition(null);
                    break;
                }
            }
        }
    }

    #endregion

    public void Init(MainUIAreaType areaType, MainUIItemMgr parent)
    {
        mMainUIAreaType = areaType;
        mParent = parent;
        CsvTable roomTab = CsvMgr.Instance.getTable("MainUIConfig");

        /*初始化解锁ConfigGroup*/
        MainUIUnlockItemData.Instance.mUIConfigGroup.ApplyAllItem((config) =>
        {
            // Creates one button per unlocked config that belongs to this area, skipping any
            // position that is already filled.
            if (config.area == (int)mMainUIAreaType && IsExistBtnItem(config) == false)
            {
                SingleMainUIBtnItem btnItem = NGUITools.AddChild(gameObject, CommonBtnPrefab).GetComponent<SingleMainUIBtnItem>();
                btnItem.gameObject.name = gameObject.name + "_" + config.Icon;
                btnItem.Init(config, this);

                BtnItemGroup.Add(btnItem);
            }
        });

        SortBtnItemGroup();

        // With a toggle, its Init shows or hides the group according to the saved state; without
        // one, the group is laid out immediately.
        if (mMainUISideTweenShowBtn != null)
        {
            mMainUISideTweenShowBtn.Init();
        }
        else
        {
            UpdateBtnItemGroupPosition(null);
        }
    }

    /// <summary>
    /// 刷新有效状态
    /// </summary>
    public void UpdateHitStatus()
    {
        if (mMainUISideTweenShowBtn != null)
        {
            mMainUISideTweenShowBtn.UpdateTipsActive();
        }
    }

    #region UpdateBackSprite

    private void TweenShowBackSprite()
    {
        if (mBackSprite == null)
        {
            return;
        }

        // Width is MoveDistance × count + 140. For example, BottomRight (95) with 3 buttons gives
        // 285 + 100 + 40 = 425.
        float targetTLeft = -100;
        float targetTRight = MoveDistance * BtnItemGroup.Count - targetTLeft + 40;
        Vector3 toPos = Vector3.zero;
        // UpLeft matches no case and keeps Vector3.zero.
        switch (mMainUIAreaType)
        {
            case MainUIAreaType.BottomLeft:
                toPos = new Vector3(targetTLeft, -14);
                break;

            case MainUIAreaType.BottomRight:
                toPos = new Vector3(-targetTLeft, -5);
                break;

            case MainUIAreaType.UpRight:
                toPos = new Vector3(-targetTLeft, -12.4f);
                break;

            case MainUIAreaType.LeftBottom:
                toPos = new Vector3(-targetTLeft, -7);
                break;

            case MainUIAreaType.Right:
                toPos = new Vector3(-targetTLeft, -7);
                break;
        }

        TweenPosition.Begin(mBackSprite.gameObject, AnimTime, toPos);

        TweenFloat.ChangeValueDelegate tweenFloatAction = (f) => { mBackSprite.width = (int)f; };
        // Destroys the previous tween object so only the new width tween runs.
        if (tweenFloatOBj != null)
        {
            GameObject.Destroy(tweenFloatOBj);
        }

        tweenFloatOBj = TweenFloat.Begin(AnimTime, mBackSprite.width, targetTRight, tweenFloatAction);
    }

    private void TweenHideBackSprite()
    {
        if (mBackSprite == null)
        {
            return;
        }

        // oriTLeft is -100, so BottomRight hides at x = 100. LeftBottom, Right and UpLeft move to
        // the origin.
        float oriTLeft = 40 - 140;
        Vector3 toPos = Vector3.zero;

        switch (mMainUIAreaType)
        {
            case MainUIAreaType.BottomLeft:
                toPos = new Vector3(-100, -34);
                break;

            case MainUIAreaType.BottomRight:
                toPos = new Vector3(Math.Abs(oriTLeft), -34);
                break;

            case MainUIAreaType.LeftBottom:
                break;

            case MainUIAreaType.Right:
                break;

            case MainUIAreaType.UpRight:
                toPos = new Vector3(200, -12.4f);
                break;
        }

        TweenPosition.Begin(mBackSprite.gameObject, AnimTime, toPos);
        TweenFloat.ChangeValueDelegate tweenFloatAction = (f) => { mBackSprite.width = (int)f; };
        if (tweenFloatOBj != null)
        {
            GameObject.Destroy(tweenFloatOBj);
        }
        tweenFloatOBj = TweenFloat.Begin(AnimTime, mBackSprite.width, 0, tweenFloatAction);
    }

    #endregion

    /// <summary>
    /// 更新按钮的位置
    /// </summary>
    public void UpdateBtnItemGroupPosition(SingleMainUIBtnItem withOutItem, bool isWithAnim = true, bool IgonreBtnShow = false)
    {
        // A collapsed toggle blocks layout unless IgonreBtnShow is set; the unlock flow sets it so
        // the layout still happens.
        if (IgonreBtnShow == false && mMainUISideTweenShowBtn != null && mMainUISideTweenShowBtn.IsShow == false)
        {
            return;
        }

        //改背景框
        TweenShowBackSprite();
        // withOutItem is skipped so the button currently flying in is not moved by the layout.
        BtnItemGroup.ApplyAllItem(C =>
        {
            if (withOutItem != null && withOutItem == C)
            {
                return;
            }
            else
            {
                C.UpdateShowPosition(isWithAnim);
            }
        });
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void TweenShowBtnGroup(bool isWithAnim = true, bool isSaveStatus = false)
    {
        if (mMainUISideTweenShowBtn != null)
        {
            // Only persists the open state when asked; the toggle click passes true.
            if (isSaveStatus)
            {
                mMainUISideTweenShowBtn.IsShow = true;
            }
        }
        UpdateBtnItemGroupPosition(null, isWithAnim, false);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void TweenHideBtnGroup(bool isSaveStatus = false)
    {
        if (mMainUISideTweenShowBtn != null)
        {
            if (isSaveStatus)
            {
                mMainUISideTweenShowBtn.IsShow = false;
            }
        }

        TweenHideBackSprite();
        // Hiding does not check the toggle state and always collapses every button.
        BtnItemGroup.ApplyAllItem(C =>
        {
            C.TweenHide();
        });
    }
    #region UnLock Item

    /// <summary>
    /// 获取新解锁的按钮
    /// </summary>
    public void GetNewUnLockBtnConfig(ref List<MainUIConfig> configGroup)
    {
        // Walks every row of the MainUIConfig table and adds configs that are opened for this area
        // but not yet in the recorded unlocked set.
        CsvTable roomTab = CsvMgr.Instance.getTable("MainUIConfig");

        /*初始化解锁ConfigGroup*/
        foreach (var item in roomTab.mIntMap)
        {
            MainUIConfig config = CsvLoader.GetRecordMainUIConfig(item.Key);
            if (IsOpend(config) && MainUIUnlockItemData.Instance.mUIConfigGroup.Contains(config) == false)
            {
                configGroup.Add(config);
            }
        }
    }

    public void UnLockNewBtnItem(MainUIConfig config, Action finishCallBack)
    {
        if (config.area != (int)mMainUIAreaType)
        {
            return;
        }

        // The button is created before the existence check. When that position is already filled,
        // the new button is left out of BtnItemGroup and its fly target comes from the existing
        // button.
        SingleMainUIBtnItem btnItem = NGUITools.AddChild(gameObject, CommonBtnPrefab).GetComponent<SingleMainUIBtnItem>();
        btnItem.gameObject.name = gameObject.name + "_" + config.Icon;
        btnItem.Init(config, this);

        bool IsExist = IsExistBtnItem(config);
        if (IsExist == false)
        {
            BtnItemGroup.Add(btnItem);
            SortBtnItemGroup();
        }

        // Recorded so the next GetNewUnLockBtnConfig scan skips this config.
        MainUIUnlockItemData.Instance.AddOpendConfigData(config);

        Vector3 from = Vector3.zero;
        // The fly-in starts from the manager's world position.
        mParent.ShowUnLockItemAnim(ref from);
        btnItem.transform.position = from;

        btnItem.TweenFlyToTargetForTime(IsExist, finishCallBack);
    }

    private void SortBtnItemGroup()
    {
        // Sorts ascending by mIndex. List.Sort is not stable, so buttons with equal indices may
        // swap.
        BtnItemGroup.Sort((left, right) =>
        {
            if (left.mIndex < right.mIndex)
            {
                return -1;
            }
            else if (left.mIndex > right.mIndex)
            {
                return 1;
            }
            return 0;
        }
        );
    }

    private bool IsExistBtnItem(MainUIConfig config)
    {
        // Compares the config's PositionIndex with each button's mIndex.
        return BtnItemGroup.FirstOrDefault(C => C.mIndex == config.PositionIndex) != null;
    }

    #endregion

    #region Position

    public Vector3 GetItemTargetPosition(int itemIndex)
    {
        // First throws if no button has that mIndex.
        SingleMainUIBtnItem fItem = BtnItemGroup.First(C => C.mIndex == itemIndex);
        return GetItemTargetPosition(fItem);
    }

    public Vector3 GetItemTargetPosition(SingleMainUIBtnItem btnItem)
    {
        Vector3 toPos = Vector3.zero;
        // Adding 1 puts the first button one spacing away from the anchor. For example, the second
        // button on Right gives distance 150 and y = -140. A button missing from the list gets
        // index 0, so Right would place it at y = 10.
        int Index = BtnItemGroup.IndexOf(btnItem) + 1;
        int distance = Index * MoveDistance;
        switch (mMainUIAreaType)
        {
            case MainUIAreaType.UpRight:
                toPos = new Vector3(-distance, 0, 0);
                break;

            case MainUIAreaType.Right:
                toPos = new Vector3(0, -(distance - 10), 0);
                break;

            case MainUIAreaType.LeftBottom:
                toPos = new Vector3(0, (distance - 10), 0);
                break;

            case MainUIAreaType.BottomRight:
                toPos = new Vector3(-distance, 0, 0);
                break;

            case MainUIAreaType.BottomLeft:
            case MainUIAreaType.UpLeft:
                toPos = new Vector3(distance, 0, 0);
                break;
        }
        return toPos;
    }

    /// <summary>
    /// Both conditions must hold: the config's area matches this side and the unlock data reports
    /// it as opened.
    /// </summary>
    public bool IsOpend(MainUIConfig config)
    {
        bool baseIsOpen = config.area == (int)mMainUIAreaType;
        return baseIsOpen && MainUIUnlockItemData.Instance.IsOpend(config);
    }
    #endregion
}
