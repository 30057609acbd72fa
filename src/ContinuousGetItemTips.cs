/*
 * Shows a batch of received items one after another. LocateItems first creates empty slots in the
 * grid and sizes the scroll area. Each AddItem call then fills the next slot with an item icon
 * that flies in from the tag sprite. The static ShowTips and AddItemToTips reach the same panel
 * through the frame manager in fight scenes and through MainPanelMgr elsewhere. Enabling the panel
 * clears old grid children and starts the effect and OK-button timers; disabling cancels those
 * timers and resets the slot list and index.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;

public class ContinuousGetItemTips : PanelBase
{
    public UIGrid m_GridItems;
	public UISprite m_SpriteTag;
	public UIButton m_ButtonOK;
	
	public GameObject m_SmallBG;
    public UIScrollView m_ScrollView;

	public GameObject m_Effect;
	
	List<GameObject> m_LocateItems;
	int m_ItemIndex;

	void Awake()
	{
		// Overwrites any inspector value with the child named PrefabLoader.
		m_Effect = transform.FindChild("PrefabLoader").gameObject;
		m_LocateItems = new List<GameObject>();
		m_ItemIndex = 0;
	}
	
	void Start()
	{
	}
	
	void OnEnable()
	{
		m_Effect.SetActive(true);
		m_LocateItems.Clear();
		m_ItemIndex = 0;

		// Destroys items left over from a previous showing.
		Transform[] itemChildren = m_GridItems.GetChildList().ToArray();
		if (itemChildren != null)
		{
			for (int i = 0; i < itemChildren.Length; i++)
			{
				Destroy(itemChildren[i].gameObject);
			}
		}
        // The effect hides after 2 seconds and the OK button appears after 15; OnDisable cancels
        // both, so a closed panel does not receive them later.
        Invoke("HideEffect", 2.0f);
		Invoke("ShowOkButton", 15.0f);
	}
	
	void ShowOkButton()
	{
		m_ButtonOK.gameObject.SetActive(true);
	}
	
	void HideEffect()
	{
		m_Effect.SetActive(false);
	}
	
	void OnDisable()
	{
		CancelInvoke("ShowOkButton");
		CancelInvoke("HideEffect");

		m_LocateItems.Clear();
		m_ItemIndex = 0;
		
    }

    public static void ShowTips()
    {

        if (RENNOTIA.CoreEntry.InFightScene)
        {
            GameObject containerTipsObject = null;
            if (RENNOTIA.FrameManager.FM.QueryFrameWithName("Tips/ContinuousGetItemTips", out containerTipsObject))
            {
                ContinuousGetItemTips c = containerTipsObject.GetComponent<ContinuousGetItemTips>();
                // In a fight scene, the GetItemTips frame is shown by name before the panel itself
                // is shown.
                RENNOTIA.FrameManager.FM.ShowUIByName("Tips/GetItemTips");
                c.Show(true);
            }
        }
        else
        {
            ContinuousGetItemTips c = (MainPanelMgr.Instance as MainPanelMgr).GetPanel("ContinuousGetItemTips") as ContinuousGetItemTips;
            c.Show(true);
           
        }
    }

    public static void AddItemToTips(RENNOTIA.MsgData_stLotteryItem msg)
    {
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            GameObject containerTipsObject = null;
            if (RENNOTIA.FrameManager.FM.QueryFrameWithName("Tips/ContinuousGetItemTips", out containerTipsObject))
            {
                ContinuousGetItemTips c = containerTipsObject.GetComponent<ContinuousGetItemTips>();
                RENNOTIA.FrameManager.FM.ShowUIByName("Tips/GetItemTips");
                c.AddItem(msg);
            }
        }
        else
        {
            ContinuousGetItemTips c = (MainPanelMgr.Instance as MainPanelMgr).GetPanel("ContinuousGetItemTips") as ContinuousGetItemTips;
            c.AddItem(msg);
        }
    }

    public void AddItem(RENNOTIA.MsgData_stLotteryItem msg)
    {
		CoreEntry.gAudioMgr.PlayUISound(100052);
        
        GameObject commonItemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject), 0);

		// Fills slot m_ItemIndex, so LocateItems must have created more slots than the number of
		// items added since the last enable; otherwise the index is out of range.
		GameObject childItem = NGUITools.AddChild(m_LocateItems[m_ItemIndex], commonItemPrefab);
		
        // Each item starts at the tag sprite's world position with zero scale, then tweens over
        // 0.2 seconds to the slot's local origin at full scale.
        childItem.transform.position = m_SpriteTag.gameObject.transform.position;

        childItem.transform.localScale = new Vector3(0,0,0);

		TweenPosition tmpPos = TweenPosition.Begin(childItem,0.2f,new Vector3(0,0,0));
		TweenScale   tmpScale = TweenScale.Begin(childItem,0.2f,new Vector3(1,1,1));
		m_ItemIndex++;

        CommonItem cItem = childItem.GetComponent<CommonItem>();
        Configs.ItemDesc rItem = Configs.CsvLoader.GetRecordItemDesc(msg.itemid);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref cItem.m_SpriteIcon, rItem.itemIcon);
        cItem.m_SpriteQuality.spriteName = rItem.itemQuality.ToString();
        cItem.m_SpriteHit.gameObject.SetActive(false);
        cItem.m_LabelNumber.text = msg.itemcount.ToString();
        cItem.m_LabelName.text = RENNOTIA.ItemCommonFunc.GetItemColorString(rItem.category, rItem.itemQuality) + rItem.itemName;
        cItem.m_Id = msg.itemid;

        cItem.m_WidgetEffect.color = RENNOTIA.ItemCommonFunc.GetWidgetColor(rItem.itemQuality);

        // Only non-white qualities get the quality effect widget turned on.
        if (rItem.itemQuality != (int)ITEM_COMMON_QUALITY.WHITE)
        {
            cItem.m_WidgetEffect.gameObject.SetActive(true);
        }
    }

    public void LocateItems(int num)
    {
		// Up to 5 slots use a width of 200 per item at height 180, so 3 slots give 600 by 180;
		// more slots use a fixed 1000 by 360 area.
		if (num <= 5)
		{
			m_ScrollView.GetComponent<UIPanel>().SetRect(0,0,200*num, 180);
		}
		else
		{
			m_ScrollView.GetComponent<UIPanel>().SetRect(0,0,1000, 360);
		}
		
        for (int i = 0; i < num; i++)
        {
            GameObject titlePrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/LocateItem", typeof(GameObject), 0);

            GameObject childItem = NGUITools.AddChild(m_GridItems.gameObject, titlePrefab);

            m_LocateItems.Add(childItem);
        }

        // Asks the grid to lay out the newly added slots.
        m_GridItems.repositionNow = true;
    }
	
	public void OnClose()
	{
		// Destroys all slots and items before hiding; the slot list itself is cleared later in
		// OnDisable.
		Transform[] itemChildren = m_GridItems.GetChildList().ToArray();
		if (itemChildren != null)
		{
			for (int i = 0; i < itemChildren.Length; i++)
			{
				Destroy(itemChildren[i].gameObject);
			}
		}

		Hide();
	}
	
	void OnHideFinish(GameObject obj)
	{
		Hide();
	}

}
