/*
 * Shows a popup with two star-up gift packs, one for the left activity card and one for the right,
 * and lets the player buy either pack. On enable it scales its ScaleContainer child in with a
 * short tween and then fills both sides through ShowInfo. It also redraws whenever the
 * GE_MSG_DIANJIANGTAIINFO event arrives while enabled. For each side, ShowInfo picks the first
 * unclaimed prize at or above the card's star tier, shows its price and lays out that pack's items
 * from a pooled list of VipGoodsItem views that only grows. Buying checks the activity window and
 * yuanbao, then sends a purchase request and an info request, and the info reply triggers the
 * redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

using Configs;


public class AcitiveCardAwardPanel : PanelBase
{

	/// <summary>
	/// Loads the prefab through the shared resource loader and returns an instantiated copy, or
	/// null when loading fails; ShowInfo loads its item prefab separately and does not call this.
	/// </summary>
	private GameObject InstantiateResource(string strPrefab)
	{
		GameObject gb = RENNOTIA.CoreEntry.gResLoader.Load(strPrefab, 0, string.Empty, true) as GameObject;
		if (null == gb)
		{
			return gb;
		}
		gb = Instantiate(gb) as GameObject;

		return gb;
	}

	#region Member
	public GameObject mMaskobj;
	public GameObject mReturnBtnobj;

	public UIScrollView m_scrollviewLeft;
	public UIScrollView m_scrollviewRight;
	public UIGrid m_gridLeft;
	public UIGrid m_gridRight;

	public GameObject mLeftNoGift;
	public GameObject mRightNoGift;

	public GameObject mLeftGift;
	public GameObject mRightGift;

	public UILabel mLeftYuanbaoLabel;
	public UILabel mRightYuanbaoLabel;
	/// <summary>
	/// Price of the left pack currently shown; each ShowInfo resets it, OnBuyLeft compares it with
	/// yuanbao, and it stays 0 when no prize is selected.
	/// </summary>
	public int m_leftYuanbao = 0;
	public int m_rightYuanbao = 0;




	public UILabel mLeftCardName;
	public UILabel mRightCardName;

	/// <summary>
	/// Per-side pools of item views; entries are added when a pack has more items than the pool
	/// holds and are never removed, only hidden.
	/// </summary>
	public List<VipGoodsItem> mLeftCache = new List<VipGoodsItem>();
	public List<VipGoodsItem> mRightCache = new List<VipGoodsItem>();
	#endregion

	#region MonoBehaviour
	void Awake()
	{
		// The return button and the background mask both close the panel through the scale-out
		// tween.
		UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
	}
	void Start()
	{
	}
	#endregion
	
	/// <summary>
	/// Handles the info reply that both buy methods request, redrawing both sides.
	/// </summary>
	public void onRetDianJiangTaiInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		this.ShowInfo();
	}
	void OnEnable()
	{
        // ShowInfo runs only after the show tween ends, about 0.3 seconds later, through
        // OnWindowShowFinish.
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);

		// Added on enable and removed on disable, so a hidden panel does not redraw on info
		// events.
		CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DIANJIANGTAIINFO, onRetDianJiangTaiInfo);
	}
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DIANJIANGTAIINFO, onRetDianJiangTaiInfo);

		// Hides pooled items so stale gifts are not visible when the panel reopens.
		for (int i = 0; i < mLeftCache.Count; i++)
		{
			CommonTools.SetRenderActive(mLeftCache[i].transform, false);
		}
		for (int i = 0; i < mRightCache.Count; i++)
		{
			CommonTools.SetRenderActive(mRightCache[i].transform, false);
		}
	}


	#region Buttons
	/// <summary>
	/// Can be called repeatedly, since it hides every pooled view first and reuses them instead of
	/// creating new ones each time.
	/// </summary>
	void ShowInfo()
	{
		for (int i = 0; i < mLeftCache.Count; i++)
		{
			CommonTools.SetRenderActive(mLeftCache[i].transform, false);
		}
		for (int i = 0; i < mRightCache.Count; i++)
		{
			CommonTools.SetRenderActive(mRightCache[i].transform, false);
		}


		int card_id_L = OperationalActivityMgr.Instance.GetActiveLeftCardID();
		int card_id_R = OperationalActivityMgr.Instance.GetActiveRightCardId();
		RENNOTIA.PlayerAttr card_L = RENNOTIA.CardMgr.Instance.getCard(card_id_L);
        RENNOTIA.PlayerAttr card_R = RENNOTIA.CardMgr.Instance.getCard(card_id_R);
		if (card_L != null)
		{
			mLeftCardName.text = card_L.CardRecord.name + "升星礼包";
		}
		if (card_R != null)
		{
			mRightCardName.text = card_R.CardRecord.name + "升星礼包";
		}

		// The no-gift placeholder shows when the card is not found, and the gift view takes the
		// opposite state.
		mLeftNoGift.SetActive((card_L == null));
		mRightNoGift.SetActive((card_R == null));
		mLeftGift.SetActive(!mLeftNoGift.activeSelf);
		mRightGift.SetActive(!mRightNoGift.activeSelf);

		m_leftYuanbao = 0 ;
		m_rightYuanbao = 0 ;
		int id_L = 0;
		int id_R = 0;
		// At star level 8 the lookup is skipped, leaving id 0 and price 0; the side then shows the
		// no-gift view if no Libao record has id 0.
		if (card_L != null && card_L.StarLevel != 8)
		{
			// Maps star level to a starting prize index clamped to 0..6: star 1 or lower starts at
			// 0, star 4 at 3, star 7 or higher at 6.
			int L_star_level = Mathf.Min(Mathf.Max(card_L.StarLevel - 1, 0), 6);
			// Config 1 holds the left prizes; the loop takes the first prize from that index
			// onward whose 1-based box is not yet awarded, e.g. star 3 with box 3 claimed starts
			// at index 2, skips it and picks index 3 (box 4).
			RENNOTIA.MsgData_stPointSetCfg acitivecardInfo_L = OperationalActivityMgr.Instance.GetCardId(1);
			if (acitivecardInfo_L != null)
			{
				for (int i = L_star_level; i < acitivecardInfo_L.prize.Count; i++)
				{
					if (!OperationalActivityMgr.Instance.ISAcitiveBoxLeftAward(i + 1))
					{
						id_L = (int)acitivecardInfo_L.prize[i].libaoid;
						m_leftYuanbao = (int)acitivecardInfo_L.prize[i].price;
						break;
					}
				};
			}

		}

		if (card_R != null && card_R.StarLevel != 8)
		{
			// Same selection as the left side, using config 2 and the right-side award flags.
			int R_star_level = Mathf.Min(Mathf.Max(card_R.StarLevel - 1, 0), 6);
			RENNOTIA.MsgData_stPointSetCfg acitivecardInfo_R = OperationalActivityMgr.Instance.GetCardId(2);
			if (acitivecardInfo_R != null)
			{
				for (int i = R_star_level; i < acitivecardInfo_R.prize.Count; i++)
				{
					if (!OperationalActivityMgr.Instance.ISAcitiveBoxRightAward(i + 1))
					{
						id_R = (int)acitivecardInfo_R.prize[i].libaoid;
						m_rightYuanbao = (int)acitivecardInfo_R.prize[i].price;                 
						break;
					}
				};
			}

		}

		mLeftYuanbaoLabel.text = m_leftYuanbao.ToString();
		mRightYuanbaoLabel.text = m_rightYuanbao.ToString();

		Libao leftLibao = CsvLoader.GetRecordLibao(id_L);
		Libao rightLibao = CsvLoader.GetRecordLibao(id_R);

		// A missing Libao record overrides the card check and forces the no-gift view.
		if (leftLibao == null)
		{
			mLeftNoGift.SetActive(true);
			mLeftGift.SetActive(!mLeftNoGift.activeSelf);
		}
		if (rightLibao == null)
		{
			mRightNoGift.SetActive(true);
			mRightGift.SetActive(!mRightNoGift.activeSelf);
		}

		if (leftLibao != null)
		{

			int leftCount = 0;
            leftCount = leftLibao.itemid.Length;



			// Grows the pool to the pack's item count, adding each new view as a child of the
			// grid.
			for (int i = mLeftCache.Count; i < leftCount; i++)
			{
                GameObject obj = NGUITools.AddChild(m_gridLeft.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/viprecharge/VipGoodsItem", 0, string.Empty, true) as GameObject);
				VipGoodsItem item = obj.GetComponent<VipGoodsItem>();
				mLeftCache.Add(item);

			}
			// Hides every pooled view before the configured items are shown again.
			for (int i = 0; i < mLeftCache.Count; i++)
			{
				CommonTools.SetRenderActive(mLeftCache[i].transform, false);
			}

			// counter advances only for items that have a description, so skipped items leave no
			// gap in the layout, while the pooled view is still chosen by index i.
			int counter = 0;
			for (int i = 0; i < leftCount; i++)
			{
				int item_id = leftLibao.itemid[i];
				Configs.ItemDesc itemdesc = Configs.CsvLoader.GetRecordItemDesc(item_id);
                
				if (itemdesc != null)
				{
					VipGoodsItem item = mLeftCache[i];
					// Two columns 120 units apart: the fifth shown item (counter 4) lands at x 0,
					// y -240.
					int x = counter % 2;
					int y = counter / 2;
					CommonTools.SetRenderActive(item.transform, true);
					item.transform.localPosition = new Vector3(120 * x, -120 * y);

					item.m_SpriteQuality.spriteName = itemdesc.itemQuality.ToString();
					ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemdesc.itemIcon);
					item.m_LabelNumber.text = leftLibao.itemcnt[i].ToString();
					item.m_LabelName.text = itemdesc.itemName;
					item.mItemId = item_id;
					ItemDataInfo itemDataInfo = new ItemDataInfo();
					itemDataInfo.ItemConfig = itemdesc;

					// Both the round and square frames get the quality colour, but only the square
					// frame is shown.
					item.m_textureYuan.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDataInfo.ItemQuality];
					item.m_textureFang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDataInfo.ItemQuality];
					RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref item.m_SpriteQuality, itemDataInfo);
					item.m_textureYuan.gameObject.SetActive(false);
					item.m_textureFang.gameObject.SetActive(true);
					counter += 1;
				}
			}
		}

		if (rightLibao != null)
		{

			int rightCount = 0;
            rightCount = rightLibao.itemid.Length;

			// Same pooling and layout as the left side, except the position is set before the view
			// is enabled.
			for (int i = mRightCache.Count; i < rightCount; i++)
			{
                GameObject obj = NGUITools.AddChild(m_gridRight.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/viprecharge/VipGoodsItem", 0, string.Empty, true) as GameObject);
                VipGoodsItem item = obj.GetComponent<VipGoodsItem>();
                mRightCache.Add(item);
			}
			for (int i = 0; i < mRightCache.Count; i++)
			{
				CommonTools.SetRenderActive(mRightCache[i].transform, false);
			}

			int counter = 0;
			for (int i = 0; i < rightCount; i++)
			{
                int item_id = rightLibao.itemid[i];
				Configs.ItemDesc itemdesc = Configs.CsvLoader.GetRecordItemDesc(item_id);
				if (itemdesc != null)
				{
					VipGoodsItem item = mRightCache[i];
					int x = counter % 2;
					int y = counter / 2;
					item.transform.localPosition = new Vector3(120 * x, -120 * y);
					CommonTools.SetRenderActive(item.transform, true);

					item.m_SpriteQuality.spriteName = itemdesc.itemQuality.ToString();
					ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemdesc.itemIcon);
					item.m_LabelNumber.text = rightLibao.itemcnt[i].ToString();
					item.m_LabelName.text = itemdesc.itemName;
					item.mItemId = item_id;
					ItemDataInfo itemDataInfo = new ItemDataInfo();
					itemDataInfo.ItemConfig = itemdesc;

					item.m_textureYuan.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDataInfo.ItemQuality];
					item.m_textureFang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDataInfo.ItemQuality];
					RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref item.m_SpriteQuality, itemDataInfo);
					item.m_textureYuan.gameObject.SetActive(false);
					item.m_textureFang.gameObject.SetActive(true);
					counter += 1;
				}
			}
		}
	}
	public void OnBuyLeft()
	{
		// Outside the activity window the purchase is refused with a tip.
		if (!OperationalActivityMgr.Instance.ISAcitiveCardOpen())
		{
			Tips.SetTipsText("不在活动时间内", "OnBuyLeft");
			return ;
		}	

		// Opens the recharge prompt instead when the player lacks enough yuanbao.
		if (m_leftYuanbao > MainRole.Instance.yuanbao)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}


		// Logs the spend with a remaining balance computed locally, before any server reply.
		DataAnalyser.instance.Coin_Use("升星礼包", DataEvent.DE_YUANBAO, m_leftYuanbao, MainRole.Instance.yuanbao - m_leftYuanbao);
		// Requests pack 1, then asks for fresh info; the reply event redraws through
		// onRetDianJiangTaiInfo.
		NetLogicGame.Instance.SendReqBuyDianJiangGift(1);

		NetLogicGame.Instance.SendReqDianJiangTaiInfo();
	}
	/// <summary>
	/// Mirrors OnBuyLeft for the right pack, sending id 2 and using the right price.
	/// </summary>
	public void OnBuyRight()
	{
		if (!OperationalActivityMgr.Instance.ISAcitiveCardOpen())
		{
			Tips.SetTipsText("不在活动时间内", "OnBuyRight");
			return ;
		}	

		if (m_rightYuanbao > MainRole.Instance.yuanbao)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}


		DataAnalyser.instance.Coin_Use("升星礼包", DataEvent.DE_YUANBAO, m_rightYuanbao, MainRole.Instance.yuanbao - m_rightYuanbao);
		NetLogicGame.Instance.SendReqBuyDianJiangGift(2);

		NetLogicGame.Instance.SendReqDianJiangTaiInfo();
	}
	#endregion

    private void OnWindowShowFinish(GameObject obj)
    {

        ShowInfo();

       
    }

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Starts at 0.1 scale; the coroutine overshoots to 1.1, dips to 0.9 and settles at 1.0,
        // each step taking 0.1 seconds, then runs the callback.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }
    private IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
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

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }
    /// <summary>
    /// Shrinks to 0.1 scale over 0.1 seconds, then runs the callback; OnClose passes OnHideFinish,
    /// which deactivates the panel and so triggers OnDisable.
    /// </summary>
    private IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    public delegate void VoidDelegate(GameObject go);
    private void OnHideFinish(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj)
    {
        // Looks up ScaleContainer by name on each close, the same child that OnEnable scales in.
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
