/*
 * Runs a repeated capture-attempt loop and lists each attempt's outcome as a row in a scrolling
 * grid. StartSweep records the item, the target and the attempt count, then schedules Sweeping.
 * Sweeping checks energy and sends one request. The reply arrives as a GE_MSG_DUOBAO_RESULT event
 * handled by onSweepFinish, which adds a row and either stops on success or schedules Sweeping
 * again. The event listener lives only while the panel is enabled, and grid repositioning keeps
 * the view shifted once rows exceed three.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

public class DuoBaoSweepUI : PanelBase
{
    public GameObject m_SmallBG;
    public UIGrid m_Grid;
    public UIButton m_ButtonFinish;
    public UIScrollView m_ScrollView;
    /// <summary>
    /// Baseline clip offset and position captured in Awake; OnGridReposition restores them before
    /// each shift so shifts never accumulate.
    /// </summary>
    private Vector2 Clipoffset;
    private Vector3 ScrollPos;
    /// <summary>
    /// Attempts still allowed; decremented per received result and forced to 0 on success or low
    /// energy.
    /// </summary>
    private int m_LeftTimes;
    private int m_ItemId;
    private int m_TargetId;
    /// <summary>
    /// Overwritten in Awake from global config record 1; used only as the amount reported to
    /// analytics.
    /// </summary>
    public int mConsumeHuoli = 4;
    /// <summary>
    /// 1-based attempt number printed on each row; reset to 1 by StartSweep.
    /// </summary>
    private int ShowNum = 1;
    public delegate void VoidDelegate(GameObject go);

    /// <summary>
    /// Starts at 0.1 scale; the coroutine then pops to 1.1, 0.9 and 1.0, each over 0.1 s, about 0.3
    /// s in total, before invoking the callback.
    /// </summary>
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }
    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    /// <summary>
    /// Shrinks to 0.1 over 0.1 s, then calls the callback; OnReturnClick passes OnHideFinish, which
    /// closes the dialog.
    /// </summary>
    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }
    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);

        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    void Awake()
    {
        // Snapshot taken once, before any rows exist, so it is the unscrolled baseline.
        var panel = m_ScrollView.GetComponent<UIPanel>();
        Clipoffset = panel.clipOffset;
        ScrollPos = m_ScrollView.transform.localPosition;
        GlobalConfigure g = CsvLoader.GetRecordGlobalConfigure(1);
        mConsumeHuoli = g.duobaohuoli;
      
    }
    void Start()
    {
        
    }
    void OnGridReposition()
    {
        // With 5 rows, lost is 2: the baseline is restored, then the view moves by 2 × cellHeight
        // on y.
        Transform[] childlist = m_Grid.GetChildList().ToArray();
        if (childlist != null && childlist.Length > 3)
        {
            int lost = childlist.Length - 3;
            UIPanel panel = m_ScrollView.GetComponent<UIPanel>();
            panel.clipOffset = Clipoffset;
            m_ScrollView.transform.localPosition = ScrollPos;
            m_ScrollView.MoveRelative(new Vector3(0, lost * m_Grid.cellHeight));
        }
    }
    void OnEnable()
    {
        // Hooked before DestroyAll, which clears rows left from a previous sweep.
        m_Grid.onReposition = OnGridReposition;
        m_Grid.DestroyAll();
        // Paired with RemoveListener in OnDisable.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_RESULT, onSweepFinish);
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
        m_ScrollView.ResetPosition();
        m_ButtonFinish.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Stops a pending Sweeping so a disabled panel sends no more requests; ConnectSuccess
        // balances ConnectStart from StartSweep.
        CancelInvoke("Sweeping");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_RESULT, onSweepFinish);
        ConnectSuccess();
    }
    void OnShowFinish(GameObject obj)
    {
    }
    void OnHideFinish(GameObject obj)
    {
        PanelMgr.HideDialog("DuoBaoSweepUI", true);
        var panel = (DuoBaoUI)PanelMgr.GetPanel("DuoBaoUI");
        if(panel!=null)
        {
            panel.RefreshCurrentBook();
        }
        var enemyui = (DuoBaoEnemyUI)PanelMgr.GetPanel("DuoBaoEnemyUI");
        if(enemyui!=null)
        {
            enemyui.RefreshJingLi();
        }
    }
    public void OnReturnClick()
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
        DuoBaoUI d = Object.FindObjectOfType<DuoBaoUI>();
        if(d!=null)
        {
            d.OnCloseSweep();
        }
    }
    public void OnFinishClick()
    {
    }
    /// <summary>
    /// The first attempt runs 0.5 s after ConnectStart.
    /// </summary>
    public void StartSweep(int itemId, int targetId, int sweepNum)
    {
        ConnectStart();
        m_ItemId = itemId;
        m_TargetId = targetId;
        m_LeftTimes = sweepNum;
        ShowNum = 1;
        Invoke("Sweeping",0.5f);
    }
    void Sweeping()
    {
        // m_LeftTimes is not decremented here but in onSweepFinish, once per received result.
        if (m_LeftTimes > 0)
        {
            GlobalConfigure g = CsvLoader.GetRecordGlobalConfigure(1);
            // Reads the energy cost from config on every attempt rather than using mConsumeHuoli.
            if (MainRole.Instance.huoli < g.duobaohuoli)
            {
                Tips.SetTipsText("精力不足", "Sweeping");
                m_ButtonFinish.gameObject.SetActive(true);
                m_LeftTimes = 0;
                return;
            }
            NetLogicGame.Instance.sendReqDuoBaoSweep(m_ItemId, m_TargetId);
            System.Collections.Generic.Dictionary<string, string> paramMap = new System.Collections.Generic.Dictionary<string, string>();
            paramMap["actorId"] = MainRole.Instance.actorid.ToString();
            paramMap["actorName"] = MainRole.Instance.name;
            paramMap["state"] = "挑战";
            DataAnalyser.instance.OnEvent("夺宝", paramMap);
        }
        else
        {
            // Reached when every allowed attempt failed; a success zeroes the count but never
            // calls Sweeping again.
            Tips.SetTipsText("此次扫荡未获得碎片", "Sweeping");
            m_ButtonFinish.gameObject.SetActive(true);
        }
    }
    void onSweepFinish(GameEvent ge, EventParameter parameter)
    {
        ConnectSuccess();
        MsgData_sDuoBaoResult m = parameter.msgParameter as MsgData_sDuoBaoResult;
        // Returns before decrementing or adding a row, so the loop stalls if no DuoBaoSweepUI is
        // in the scene.
        DuoBaoSweepUI d = Object.FindObjectOfType<DuoBaoSweepUI>();
        if (d == null)
            return;

        m_LeftTimes--;
        GameObject box = NGUITools.AddChild(m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoSweepItem", 0f, string.Empty, true));
        //扣除精力
        DataAnalyser.instance.Coin_Use("夺宝", RENNOTIA.DataEvent.DE_JINLI, mConsumeHuoli, MainRole.Instance.huoli);
        DuoBaoSweepItem item = box.GetComponent<DuoBaoSweepItem>();
        item.m_LabelTimes.text = ShowNum.ToString();
        ShowNum++;

        ItemDesc iDesc;
        // A result of 0 counts as success: the count is zeroed and nothing is rescheduled, but the
        // finish button appears only if the item description is found.
        if (m.result == 0)
        {
            iDesc = CsvLoader.GetRecordItemDesc(m.itemid);
            if (iDesc != null)
            {
                //声音
                CoreEntry.gAudioMgr.PlayUISound(100043);
                item.m_Label0.text = "恭喜主公！抢夺成功！";
                item.m_Label1.text = "获得 " + ItemCommonFunc.GetItemColorString(iDesc.category, iDesc.itemQuality) + iDesc.itemName;
                PanelMgr.HideDialog("DuoBaoEnemyUI", true);
                m_ButtonFinish.gameObject.SetActive(true);
            }
            m_LeftTimes = 0;
        }
        else
        {
            //声音
            CoreEntry.gAudioMgr.PlayUISound(300038);
            item.m_Label0.text = "很遗憾没有抢夺到碎片";
            item.m_Label1.text = "请主公继续努力~~~";
            // A failure schedules the next attempt after 1 s; this repeats until m_LeftTimes
            // reaches 0 and Sweeping shows the closing tip.
            Invoke("Sweeping", 1.0f);
        }
        // The reward in getitem is shown on the row whatever the outcome.
        iDesc = Configs.CsvLoader.GetRecordItemDesc(m.getitem.itemid);
        item.m_LabelName.text = ItemCommonFunc.GetItemColorString(iDesc.category, iDesc.itemQuality) + iDesc.itemName+"\n x"+m.getitem.itemcnt.ToString();
        ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, iDesc.itemIcon);

        //Category 8是装备要单独处理
        if (iDesc.category != (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            item.m_LabelName.text = ItemCommonFunc.GetItemColorString(iDesc.category, iDesc.itemQuality) + iDesc.itemName + "\n x" + m.getitem.itemcnt.ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, iDesc.itemIcon);
            if (iDesc.category != (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                // Non-card-chip items get a "cir"-prefixed quality sprite, which
                // setQuartyByItemDesc then adjusts.
                item.m_SpriteQuality.spriteName = "cir" + iDesc.itemQuality;
                ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, iDesc, string.Empty);
            }
            else
            {
                item.m_SpriteQuality.spriteName = iDesc.itemQuality.ToString();
            }
        }
        else
        {
            // Card chips use the bare quality number as the sprite name.
            item.m_SpriteQuality.spriteName = iDesc.itemQuality.ToString();
        }

        item.m_LabelNumber.text = m.getitem.itemcnt.ToString();



        // Triggers a grid reposition, which calls OnGridReposition through onReposition.
        m_Grid.repositionNow = true;
    }
}
