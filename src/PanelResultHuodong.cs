/*
 * Shows the activity-stage result panel. On enable it clears old reward icons, pauses the game and
 * plays the monster deaths, then runs a coroutine that turns the shared JiesuanMgr result data
 * into a reward list, builds one icon per entry and pops the icons in one by one before fading in
 * the OK button. The reward list lives in JiesuanMgr.mItemList, which result2Anim appends to and
 * loadDropItemList reads. mDropItemList holds the built icons so that destroyItems can remove them
 * on the next enable. Pressing an icon shows an item tip, and OnBtnOk, called directly or five
 * seconds after DelayReturn, clears the result data and quits the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class PanelResultHuodong : NGUI_Base
{
    private enum AnimStep
    {
        STEP_Begin,
        STEP_mainRole_end,
        STEP_content_end,
        STEP_ShowDropItem_Start,
        STEP_Exp_begin,
        STEP_all_end
    }

    public UITexture victory;

    public UIWidget itemParent;

    public UIWidget btnOk;

    public UILabel mLabelScore;

    public string strPvpName = "当前积分:   ";

    public static int resultStarCount = 2;

    private string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";

    /// <summary>
    /// Icons built by loadDropItemList for the current reward list, in list order; destroyItems
    /// destroys their objects.
    /// </summary>
    private List<DropItemIcon> mDropItemList = new List<DropItemIcon>();

    private AnimStep m_curStep;

    private bool isResult2Show = true;

    private void Awake()
    {
        // Binds the title texture by a deep search for a child named "vectory", replacing any
        // inspector assignment; OnEnable then sets its image.
        victory = FindComponentDeepSearch<UITexture>("vectory");
    }

    private void OnEnable()
    {
        // Old icons are destroyed first so a re-opened panel does not show the previous result's
        // icons next to the new ones.
        destroyItems();
        startAnimation();
        SetUITexture(victory, "UI/Atlas/stageResult/ZD_zdls_word");
        CoreEntry.gAudioMgr.PlayUISound(300031);
    }

    /// <summary>
    /// Pauses the game and plays the monster death actions, then jumps straight to the drop-item
    /// step; the time scale goes back to 1, as PanelResult1's does, so that the step's waits run.
    /// </summary>
    private void startAnimation()
    {
        CoreEntry.gGameMgr.pauseGame();
        CoreEntry.gGameMgr.PlayAllMonsterDeathAction();
        CoreEntry.gTimeMgr.TimeScale = 1.0f;
        m_curStep = AnimStep.STEP_ShowDropItem_Start;
        ShowDropItem();
    }

    private bool isLockClickTimes = true;

    private void ShowDropItem()
    {
        isResult2Show = true;
        StartCoroutine(result2Anim());
    }

    private IEnumerator result2Anim()
    {
        // Items and the OK button start invisible and are faded in below, once the list is built.
        itemParent.alpha = 0f;
        btnOk.alpha = 0f;
        // When there is neither base nor extra result data, sample data is built instead: fixed
        // exp, gold and card exp, plus four fixed items that replace the list, so the panel still
        // has something to show.
        if (JiesuanMgr.sResultData == null && JiesuanMgr.ExtraData == null)
        {
            MsgData_sSynFuBenResult sResultData = new MsgData_sSynFuBenResult();
            sResultData.exp = 1000;
            sResultData.gold = 1000;
            sResultData.cardexp = 100;
            JiesuanMgr.mItemList.Clear();
            MsgData_stFuBenAwardItem item = new MsgData_stFuBenAwardItem();
            item.itemid = 1;
            item.count = 1000;
            JiesuanMgr.mItemList.Add(item);
            item = new MsgData_stFuBenAwardItem();
            item.itemid = 6;
            item.count = 1;
            JiesuanMgr.mItemList.Add(item);
            item = new MsgData_stFuBenAwardItem();
            item.itemid = 26;
            item.count = 1;
            JiesuanMgr.mItemList.Add(item);
            item = new MsgData_stFuBenAwardItem();
            item.itemid = 43;
            item.count = 1;
            JiesuanMgr.mItemList.Add(item);
            JiesuanMgr.sResultData = sResultData;
        }
        // Gold and yuanbao are appended as items with ids 1 and 2 when non-zero; the list is not
        // cleared here, so these follow whatever JiesuanMgr.mItemList already holds.
        if (JiesuanMgr.sResultData != null)
        {
            if (JiesuanMgr.sResultData.gold != 0)
            {
                MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
                awardItem.itemid = 1;
                awardItem.count = JiesuanMgr.sResultData.gold;
                JiesuanMgr.mItemList.Add(awardItem);
            }
            if (JiesuanMgr.sResultData.yuanbao != 0)
            {
                MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
                awardItem.itemid = 2;
                awardItem.count = JiesuanMgr.sResultData.yuanbao;
                JiesuanMgr.mItemList.Add(awardItem);
            }
        }
        if (JiesuanMgr.ExtraData != null)
        {
            // The score line is shown only when a current score exists and the label is bound; for
            // example, currScor 120 and addScor 15 give the prefix followed by "120 (+15)".
            if (JiesuanMgr.ExtraData.currScor != 0 && mLabelScore != null)
            {
                mLabelScore.gameObject.SetActive(value: true);
                mLabelScore.text = string.Format("{0}{1} (+{2})", strPvpName, JiesuanMgr.ExtraData.currScor, JiesuanMgr.ExtraData.addScor);
            }
            // Extra currencies become items with fixed ids, then each extra item that is non-null
            // and has a non-zero id is appended with its count.
            if (JiesuanMgr.ExtraData.xuezhanbi != 0)
            {
                MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
                awardItem.itemid = 6384;
                awardItem.count = JiesuanMgr.ExtraData.xuezhanbi;
                JiesuanMgr.mItemList.Add(awardItem);
            }
            if (JiesuanMgr.ExtraData.medal != 0)
            {
                MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
                awardItem.itemid = 6655;
                awardItem.count = JiesuanMgr.ExtraData.medal;
                JiesuanMgr.mItemList.Add(awardItem);
            }
            for (int j = 0; j < JiesuanMgr.ExtraData.items.Count; j++)
            {
                MsgData_sAwardItem extraItem = JiesuanMgr.ExtraData.items[j];
                if (extraItem != null && extraItem.itemid != 0)
                {
                    MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
                    awardItem.itemid = extraItem.itemid;
                    awardItem.count = extraItem.itemcnt;
                    JiesuanMgr.mItemList.Add(awardItem);
                }
            }
        }
        // The icon objects are created inactive here, so the loop below controls when each one
        // appears.
        loadDropItemList();
        m_curStep = AnimStep.STEP_Exp_begin;
        TweenAlpha tweenAlpha = TweenAlpha.Begin(itemParent.gameObject, 0.1f, 1f);
        yield return new WaitForSeconds(0.1f);
        // Each icon is enabled, given one short wait so it is active before the tween, blown up to
        // 6x and shrunk back to normal size over 0.2 s with a sound. Four icons take about 0.8 s
        // before the final 0.2 s pause and the OK button's 0.8 s fade.
        foreach (DropItemIcon mDropItem in mDropItemList)
        {
            mDropItem.gameObject.SetActive(value: true);
            yield return new WaitForSeconds(0.001f);
            mDropItem.gameObject.transform.localScale = new Vector3(6f, 6f, 7f);
            TweenScale tweenScale = TweenScale.Begin(mDropItem.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
            CoreEntry.gAudioMgr.PlayUISound(100062);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        tweenAlpha = TweenAlpha.Begin(btnOk.gameObject, 0.8f, 1f);
    }

    public void destroyItems()
    {
        // Destroys every built icon and empties the list, so loadDropItemList starts from an empty
        // list.
        foreach (DropItemIcon mDropItem in mDropItemList)
        {
            UnityEngine.Object.Destroy(mDropItem.gameObject);
        }
        mDropItemList.Clear();
    }

    public void OnBtnOk()
    {
        // A pending AutoReturn from DelayReturn is cancelled so a manual OK does not run the quit
        // path a second time.
        CancelInvoke("AutoReturn");
        // Only sResultData and sLevelChange are cleared; ExtraData and mItemList are left as they
        // are.
        JiesuanMgr.sResultData = null;
        JiesuanMgr.sLevelChange = null;
        LogMgr.UnityLog("         OnBtnOk");
        GameMgr.QuitGame();
        base.gameObject.SetActive(value: false);
    }

    private void loadDropItemList()
    {
        mDropItemList.Clear();
        GameObject prefab = (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, typeof(GameObject));
        // The prefab's collider size gives the icon width; icons are spaced by that width plus 20,
        // and each is offset by half a width.
        Vector2 itemSize = prefab.GetComponent<BoxCollider>().size;
        float offsetX = itemSize.x * 0.5f;
        float posY = 0f;
        itemSize.x += 20f;
        int index = 0;
        // With a width of 100 the step is 120, so three icons sit at x 50, 170 and 290. The parent
        // is then moved to -180 (half of 3 × 120), placing them at -130, -10 and 110.
        for (int i = 0; i < JiesuanMgr.mItemList.Count; i++)
        {
            MsgData_stFuBenAwardItem awardItem = JiesuanMgr.mItemList[index];
            GameObject itemObj = NGUITools.AddChild(itemParent.gameObject, (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, 0f));
            // Each icon's widgets get 4 more depth than the previous icon's, so later icons draw
            // above earlier ones.
            NGUITools.AdjustDepth(itemObj, index * 4);
            DropItemIcon icon = itemObj.GetComponent<DropItemIcon>();
            itemObj.SetActive(value: false);
            mDropItemList.Add(icon);
            // The press and click handlers read ItemResID from the icon, which is set just below.
            UIEventListener.Get(itemObj).onClick = OnClick_Item;
            UIEventListener.Get(itemObj).onPress = OnItemPress;
            icon.ItemCount = awardItem.count;
            icon.ItemResID = awardItem.itemid;
            itemObj.transform.localPosition = new Vector3(index * itemSize.x + offsetX, posY, 0f);
            index++;
        }
        float totalWidth = itemSize.x * JiesuanMgr.mItemList.Count;
        Vector3 localPosition = itemParent.gameObject.transform.localPosition;
        localPosition.x = (0f - totalWidth) / 2f;
        itemParent.gameObject.transform.localPosition = localPosition;
    }

    private void OnClick_Item(GameObject obj)
    {
        DropItemIcon icon = obj.GetComponent<DropItemIcon>();
        int itemResID = icon.ItemResID;
    }

    public void OnItemPress(GameObject obj, bool state)
    {
        DropItemIcon icon = obj.GetComponent<DropItemIcon>();
        int itemResID = icon.ItemResID;
        // Pressing shows the tip at the icon's world position and releasing hides it. In a fight
        // scene the tip goes through FrameManager at tooltip strata; elsewhere it goes through the
        // main panel dialog manager.
        if (state)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject tipsObj = null;
                // The tip frame is loaded before it is queried; if the query fails, nothing is
                // shown.
                FrameManager.FM.LoadUIWithName("Tips/ItemTips", FRAMESTRATA_T.FS_TOOLTIP, true, false);
                if (FrameManager.FM.QueryFrameWithName("Tips/ItemTips", out tipsObj))
                {
                    ItemTips tips = tipsObj.GetComponent<ItemTips>();
                    FrameManager.FM.ShowUIByName("Tips/ItemTips");
                    tips.SetDetail(obj.gameObject.transform.position, itemResID);
                }
            }
            else
            {
                ItemTips itemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
                itemTips.SetDetail(obj.gameObject.transform.position, itemResID);
            }
        }
        else if (CoreEntry.InFightScene)
        {
            FrameManager.FM.HideUIByName("Tips/ItemTips");
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    public void DelayReturn()
    {
        // AutoReturn runs OnBtnOk after 5 s unless OnBtnOk cancels it first.
        Invoke("AutoReturn", 5f);
    }

    private void AutoReturn()
    {
        OnBtnOk();
    }
}
