/*
 * Shows the items won by a refine: a success effect plays, and after half its duration each award
 * drops into a five-column grid with a short tween and sound. ShowGetItems must supply the list
 * before the coroutine reaches its loop, and OnEnableShow clears old entries and restarts the
 * animation. bLianHua stays true while the animation runs, so background clicks and the return
 * button are ignored until every item is placed. Closing destroys the entries, turns the refine
 * panel's circle effect back on and hides the dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
namespace RENNOTIA
{
public class LianHuaItemTips : PanelBase {
    public UIGrid m_ItemGrid;
    public GameObject m_SmallBG;
    /// <summary>
    /// Held by reference from ShowGetItems and read only after the half-duration wait.
    /// </summary>
    private List<MsgData_sAwardItem> m_Items;
    private string m_Title;
    public BSLianHuaPanel m_lianhuaPanel;
    public BSItemInfo mCardAwardItem;
    public UISprite mBackground;
    public UIPanel m_scrollview;
    /// <summary>
    /// These four values are captured in Awake so each showing can restore the layout the previous
    /// animation shifted and clipped.
    /// </summary>
    private Vector3 pos;
    private Vector4 clip;
    private Vector2 offset;
    private Vector3 gridpos;

    public string mSuccessEff = "Effect/ui/uf_lianhuachenggong  ";
    public float ShowEffectTime = 3.0f;
    /// <summary>
    /// True while the reveal runs; OnReturnButton does nothing until the coroutine clears it.
    /// </summary>
    public bool bLianHua = true;

	void Awake () {
        gridpos = m_ItemGrid.transform.localPosition;
        pos = m_scrollview.transform.localPosition;
        clip = m_scrollview.baseClipRegion;
        offset = m_scrollview.clipOffset;
        mBackground = FindComponentDeepSearch<UISprite>("background");
        if (mBackground != null)
        {
            UIEventListener.Get(mBackground.gameObject).onClick = OnBackgroundClick;
        }
    }
	void OnDisable()
	{
	}
    public void OnEnableShow()
    {
        bLianHua = true;
        Transform[] itemList = m_ItemGrid.GetChildList().ToArray();
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                Destroy(itemList[i].gameObject);
            }
        }
        // Stops a reveal that is still running so two coroutines never add items to the same grid.
        StopAllCoroutines();
        StartCoroutine("SuccessLianHua");
    }

    IEnumerator SuccessLianHua()
    {
        bLianHua = true;
        CoreEntry.gAudioMgr.PlayUISound(100061);
        GameObject obj = (GameObject)CoreEntry.gResLoader.LoadResource(mSuccessEff);
        if (obj != null)
        {
            obj = NGUITools.AddChild(transform.parent.gameObject, obj);
            if (obj != null)
            {
                DestorySelfPwer desSelf = obj.AddComponent<DestorySelfPwer>();
                // The effect lasts for the full ShowEffectTime, while the items start appearing at
                // its halfway point.
                desSelf.Invoke("HideEffect", ShowEffectTime);
            }
        }
        yield return new WaitForSeconds(ShowEffectTime/2);

        float start = gridpos.y;
        m_ItemGrid.transform.localPosition = gridpos;
        m_scrollview.transform.localPosition = pos;
        m_scrollview.baseClipRegion = clip;
        m_scrollview.clipOffset = offset;
        // Entries with an unknown item id or a count below 1 are skipped, but they still advance i
        // and so still take up a grid slot.
        for (int i = 0; m_Items != null && i < m_Items.Count; i++)
        {
            ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(m_Items[i].itemid);
            if (itemDesc == null)
            {
                Debug.Log("GetItemTips:存在无效的物品id " + m_Items[i].itemid);
                continue;
            }
            if (m_Items[i].itemcnt < 1)
            {
                continue;
            }
            CommonItem ScriptItem = null;
            GameObject item = NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem")as GameObject);
            item.name = "Item";
            ScriptItem = item.GetComponent<CommonItem>();
            ItemCommonFunc.SetIconBySplitName(ref ScriptItem.m_SpriteIcon, itemDesc.itemIcon);
            if (itemDesc.category == (int)ITEM_CATEGORY.CHIP)
            {
                ItemCommonFunc.setQuartyByItemDesc(ref ScriptItem.m_SpriteQuality, itemDesc, string.Empty);
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref ScriptItem.m_SpriteQuality, itemDesc, string.Empty);
            }
            ScriptItem.m_SpriteHit.gameObject.SetActive(false);
			// Five columns 180 apart and rows 140 apart; after the third row the grid is raised by
			// 140 per extra row so the newest row stays in view, for example i=17 gives column 2,
			// row 3 and a shift of 140.
			int x = i%5;
			int y = i/5;
			int temp = Mathf.Max(y-2,0);
            m_ItemGrid.transform.localPosition = new Vector3(0, start + temp*140);
            // Each item starts at a fixed world point with zero scale and grows to full size at
            // its slot over 0.2 seconds.
            ScriptItem.transform.position = new Vector3(0f,6f, 0f);
            ScriptItem.transform.localScale = new Vector3(0f, 0f, 0f);
            Vector3 itempos = new Vector3(x*180 - 360, -140 * y, 0f);
            if (m_Items.Count < 5)
            {
                // With fewer than five items the row is centred; for 3 items the offset is 180,
                // which places them at -180, 0 and 180.
                itempos = new Vector3((5 - m_Items.Count) / 2f * 180f + x * 180f - 360f, -140 * y, 0f);
            }
            TweenPosition tp = TweenPosition.Begin(ScriptItem.gameObject, 0.2f, itempos);
            TweenScale ts = TweenScale.Begin(ScriptItem.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
            CoreEntry.gAudioMgr.PlayUISound(100052);
            yield return new WaitForSeconds(0.2f);
            // The labels are filled only after the tween's wait, so text appears once the item has
            // landed.
            ScriptItem.m_LabelNumber.text = m_Items[i].itemcnt.ToString();
            ScriptItem.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
            ScriptItem.m_WidgetEffect.color = ItemCommonFunc.GetWidgetColor(itemDesc.itemQuality);
            ScriptItem.m_WidgetEffect.gameObject.SetActive(true);
            ScriptItem.m_Id = m_Items[i].itemid;
            ScriptItem.m_WidgetEffect.color = ItemCommonFunc.GetWidgetColor(itemDesc.itemQuality);
        }
        bLianHua = false;
    }
    /// <summary>
    /// Builds the same entries at once without animation, marks chips with the chip sprite, and
    /// lets the grid lay them out.
    /// </summary>
    private void OnEnableFinish()
    {
        if (m_Items == null)
        {
            return;
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(m_Items[i].itemid);
            if (itemDesc == null)
            {
                Debug.Log("GetItemTips:存在无效的物品id " + m_Items[i].itemid);
                continue;
            }
            if (m_Items[i].itemcnt < 1)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem")as GameObject);
            item.name = "Item";
            CommonItem ScriptItem = item.GetComponent<CommonItem>();
            ItemCommonFunc.SetIconBySplitName(ref ScriptItem.m_SpriteIcon, itemDesc.itemIcon);
            if (itemDesc.category == (int)ITEM_CATEGORY.CHIP)
            {
                ItemCommonFunc.setQuartyByItemDesc(ref ScriptItem.m_SpriteQuality, itemDesc, string.Empty);
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref ScriptItem.m_SpriteQuality, itemDesc, string.Empty);
            }
            ScriptItem.m_SpriteHit.gameObject.SetActive(false);
            ScriptItem.m_LabelNumber.text = m_Items[i].itemcnt.ToString();
            ScriptItem.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
            ScriptItem.m_SpirteChip.gameObject.SetActive(itemDesc.category == (int)ITEM_CATEGORY.CHIP);
            ScriptItem.m_Id = m_Items[i].itemid;
           
        }
        m_ItemGrid.repositionNow = true;
    }
    public void ShowGetItems(List<MsgData_sAwardItem> items)
    {
        m_Items = items;
    }

    public void OnBackgroundClick(GameObject obj)
    {
        OnReturnButton();
    }
    public void OnReturnButton()
    {
        if (bLianHua == true)
        {
            return;
        }
        // The entries are destroyed on close, so the next showing starts from an empty grid.
        Transform[] itemList = m_ItemGrid.GetChildList().ToArray();
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                Destroy(itemList[i].gameObject);
            }
        }
        if (m_lianhuaPanel != null)
        {
            m_lianhuaPanel.mCirleEffect.SetActive(true);
        }
        MainPanelMgr.Instance.HideDialog("LianHuaItemTips");
    }

    void Start()
    {

    }
}
}
