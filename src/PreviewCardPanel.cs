/*
 * Shows the recruitment preview. It lists one row per PreviewCard table record, each with two
 * description lines and a grid of card icons. Show and Hide use the IsShow flag so OnEnableShow
 * runs once per opening. That opens the common top bar and calls ShowInfo. ShowInfo reuses cached
 * rows and rebuilds the icons inside each one, then starts ReSize. ReSize sets each row's height
 * from its icon grid and re-lays the outer table. Clicking an icon opens the card info panel for
 * an owned card, otherwise the source window for its fragment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
public class PreviewCardPanel : PanelBase  
{
    public UIScrollView mScrollview;
    public UITable mGrid;
    /// <summary>
    /// Rows are hidden, never destroyed, so this cache only grows.
    /// </summary>
    public List<Object> mChacheItems = new List<UnityEngine.Object>();
    
    private bool IsShow = false;
    private CommonTopBar m_CommonTopBar =null;
    //缩小的数字
    public int mAddToSize = 20;

    void Awake()
    {
           
    }
    

    public void OnCardItemBtn(GameObject obj)
    {
        PreviewCCardItemIcon item = obj.GetComponent<PreviewCCardItemIcon>();
        if (item == null)
            return;

        // Ownership is checked by the icon's ResID; unowned cards lead to where their fragment can
        // be obtained.
        if (CardMgr.Instance.getCard(item.CardAttr.ResID) != null)
        {
            CardMgr.Instance.CurCardItemID = item.CardAttr.ResID;
            MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
        }
        else
        {
            sourceWindow.ShowSourceItem(item.CardAttr.CardRecord.fragmentId);
        }
    }

    //显示数据到界面
    public void ShowInfo()
    {
        // All cached rows are hidden first; rows past the table's current length stay hidden.
        for (int orindex = 0; orindex < mChacheItems.Count; orindex++)
        {
            (mChacheItems[orindex] as PreviewCardItem).gameObject.SetActive(false);
        }


        CsvTable _table = CsvMgr.Instance.getTable("PreviewCard");
        if (_table == null)
        {
            Debug.LogError("检查表格PreviewCard!!!!");
            return;
        }
        //复制出新的
        for (int index = 0; index < _table.mList.Count; index++)
        {
            Configs.PreviewCard data = _table.mList[index] as Configs.PreviewCard;
            if (data == null)
                continue;
            PreviewCardItem item = null;
            // A cached row is reused by index; a new one is created only when the table has more
            // records than the cache.
            if (mChacheItems.Count > index)
            {
                item = mChacheItems[index]as PreviewCardItem;
            }
            else
            {
                GameObject TempObj = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/PreviewCardItem");
                GameObject myFrame = NGUITools.AddChild(mGrid.gameObject, TempObj);
                item = myFrame.GetComponent<PreviewCardItem>();
                mChacheItems.Add(item);
            }
            item.gameObject.SetActive(true);
            item.mSortId = index;//存储自己的ID
            //第一行文字
            item.mDesc1.text = data.DescOne;
            //第二行文字
            item.mDesc2.text = data.DescSecond;
            //清空所有卡片
            item.mGrid.DestroyAll();
            for (int idx = 0; idx < data.CardID.Length; idx++)
            {
                // Zero entries in the card id array are skipped and produce no icon.
                if (data.CardID[idx] == 0)
                {
                    continue;
                }

                GameObject TempObj = (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/PreviewCCardItemIcon");
                GameObject myFrame = NGUITools.AddChild(item.mGrid.gameObject, TempObj);
                //正常显示武将
                PreviewCCardItemIcon cardItme = myFrame.GetComponent<PreviewCCardItemIcon>();
                // Each icon gets a fresh PlayerAttr built from the id, not the player's own copy
                // of the card.
                RENNOTIA.PlayerAttr playerCard = new PlayerAttr(data.CardID[idx]);
                cardItme.CardAttr = playerCard;
                UIEventListener.Get(cardItme.gameObject).onClick = OnCardItemBtn;
            }
            item.mGrid.repositionNow = true;

        }
        mGrid.repositionNow = true;
        //重新调整位置
        StopCoroutine("ReSize");
        StartCoroutine("ReSize");
    }
    public IEnumerator ReSize()
    {
        //首先等待一周需要渲染之后才会出数据
        yield return new WaitForSeconds(0.001f);
        //然后修改widget 尺寸 
        for (int index = 0; index < mChacheItems.Count; index++)
        {
            PreviewCardItem item = mChacheItems[index] as PreviewCardItem;
            Bounds _bounds = NGUIMath.CalculateRelativeWidgetBounds(item.mGrid.transform);
            //更改父类的高度
            item.mWidget.height = Mathf.FloorToInt(_bounds.size.y) + mAddToSize;
        }
        // A second wait lets the new row heights apply before the outer table repositions.
        yield return new WaitForSeconds(0.001f);
        mGrid.repositionNow = true;
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Show(bool enable)
    {
        base.Show(true);
        SetRendereActive(true);
        // IsShow makes repeated Show calls run OnEnableShow only once until Hide resets it.
        if (!IsShow)
        {
            IsShow = true;
            OnEnableShow();
        }
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        if (IsShow)
        {
            IsShow = false;
            OnDisableShow();
        }
    }

    void OnDisableShow()
    {
    }

    private void OnEnableShow()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        ShowInfo();
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        // The top bar opened in OnEnableShow is hidden here. If no previous panel can be restored,
        // the recruit panel is shown instead.
        m_CommonTopBar.Hide(true);
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("ChouKaPanel");
        }
    }

    public override string getPanelName()
    {
        return "招募预览";
    }

}
