/*
 * Lists the cards the player owns that still have fragments in the bag, lets the player tick some
 * of them, previews how many generic points converting their fragments would give, and sends the
 * conversion to the server. ShowInfo rebuilds the rows from the Card table through InitCardData
 * and sortCardList, and it runs again on enable and after each bag, point-exchange or
 * conversion-result event. OnItemBtn toggles a row and updates the min–max preview. OnchargeBtn
 * either sends the selection or asks for confirmation, which then runs charge. A conversion reply
 * shows an effect under a mask until HideEffectPanelMast removes it a second later and reports the
 * count held in chipcount.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;
using System;
public class LianHuaCardChipConvert : MonoBehaviour 
{
	public UILabel m_resultOutput;
	public UILabel m_CardChipNumber;
	public UIScrollView m_Scrollview;
	public UIGrid m_Grid;
	
	 public GameObject m_EffectParent;
	 public GameObject m_EffectMastPanel;
	
	/// <summary>
	/// Count from the last conversion reply, kept so the delayed HideEffectPanelMast can report it.
	/// </summary>
	private int chipcount;
	
  /// <summary>
  /// Live row components, parallel to mCardList; ShowInfo destroys and rebuilds them, which also
  /// clears every selection.
  /// </summary>
  private List<cardChipConvertItem> mCacheItem=new List<cardChipConvertItem>();
	private List<BaseAttr> mCardList=new List<BaseAttr>();
	

	void Awake()
	{
		
	}

	
	void OnEnable()
	{
		// The mask may still be up from a reply whose delayed hide never ran, so it is reset on
		// each enable.
		m_EffectMastPanel.SetActive(false);
		// These listeners are added here and removed in OnDisable, so the panel only reacts to
		// events while it is visible.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGEHUN,OnEventCardChangHun);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_POINTSEXCHANGE_RESULT,onPointExchange);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_BAG_REFSH,onBagFresh);
		ShowInfo();
	}
	
	void OnDisable()
	{
		m_EffectMastPanel.SetActive(false);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGEHUN,OnEventCardChangHun);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_POINTSEXCHANGE_RESULT,onPointExchange);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_BAG_REFSH,onBagFresh);
		
	}
	
	public void OnEventCardChangHun(GameEvent ge,EventParameter parma)
	{
		// Ends the waiting state that charge or OnchargeBtn started with
		// GE_UI_PANEL_CONNECT_START.
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS,null);
  	
		MsgData_sRetChangeHun message = parma.msgParameter as MsgData_sRetChangeHun;
		GameObject EffObj =(GameObject) Instantiate(CoreEntry.gResLoader.LoadResource("Effect/ui/lianhua/uf_lianhua02"));
		EffObj.transform.parent = m_EffectParent.transform;
		EffObj.transform.localPosition = Vector3.zero;
		EffObj.transform.localScale=Vector3.one;
		// HideEffectPanelMast looks the effect up by this exact child name.
		EffObj.name="effect";
		EffObj.SetActive(true);
		m_EffectMastPanel.SetActive(true);
		chipcount=message.item.count;
		// The mask blocks input for this one second; the tip is shown only after the effect is
		// removed.
		Invoke("HideEffectPanelMast",1.0f);
		
		ShowInfo();
	}
	
	void HideEffectPanelMast()
	{
		Transform effobj=m_EffectParent.transform.FindChild("effect");
		if(effobj!=null)
		{
			effobj.gameObject.SetActive(false);
			NGUITools.Destroy(effobj.gameObject);
		
		}
		
		m_EffectMastPanel.SetActive(false);
		Tips.SetTipsText(string.Format("获得{0}个通用将魂",chipcount),"OnEventCardChangHun");
	}
	
		
	public void onPointExchange(GameEvent ge,EventParameter parma)
	{
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS,null);
		ShowInfo();
	}
	
	public void onBagFresh(GameEvent ge,EventParameter parma)
	{
		ShowInfo();
	}
	
	
	public void ShowInfo()
	{
		
		m_resultOutput.text="点击选择左侧需转化将魂";
	
		int point = ChoukaWnd.data.points;
		m_CardChipNumber.text="x"+point.ToString();
		
		// DestroyImmediate takes the old rows out of the grid before the reposition below, which a
		// deferred Destroy would leave in place until the end of the frame.
		for(int i=0; i<mCacheItem.Count;i++)
		{
			NGUITools.DestroyImmediate(mCacheItem[i].gameObject);
		}
		mCacheItem.Clear();


		InitCardData();

		for(int i=0;i <mCardList.Count;i++)
		{
			// Builds one row per sorted card, so row i's CardAttr is mCardList[i].
			GameObject cardObj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/cardChipConvertItem")as GameObject);
					cardObj.name = string.Format("cardChipConvertItem{0}", i);
					cardChipConvertItem item = cardObj.GetComponent<cardChipConvertItem>();
					item.gameObject.SetActive(true);
					item.CardAttr=mCardList[i];
					item.mSel.gameObject.SetActive(false);
					mCacheItem.Add(item);
					item.mItemOnClick=OnItemBtn;
		}

		
				
		m_Grid.repositionNow = true;
		m_Scrollview.ResetPosition();
	}
	
	private void OnItemBtn(cardChipConvertItem controlItem)
	{
				// The selection state is simply whether the mSel marker is active, and both the
				// preview and the send loops read it from there.
				controlItem.mSel.gameObject.SetActive(!controlItem.mSel.gameObject.activeSelf);
				
				List<MsgData_cChangeHunItemInfo> itemList=new List<MsgData_cChangeHunItemInfo>();
				int num=0;
				for(int i=0;i<mCacheItem.Count;i++)
				{
				    int fragmentId=mCacheItem[i].CardAttr.CardRecord.fragmentId;
				    
					if(mCacheItem[i].mSel.gameObject.activeSelf)
					{
						MsgData_cChangeHunItemInfo tempItem = new MsgData_cChangeHunItemInfo();
						// Here itemid carries the card quality rather than an item id, because it
						// only serves as the key for grouping counts by quality below.
						tempItem.itemid = (uint)mCacheItem[i].CardAttr.CardRecord.quality;
						tempItem.count = (ushort)BagMgr.Instance.GetItemCountByItemID(fragmentId);
						itemList.Add(tempItem);
						num++;
					}
				}
				Configs.GlobalConfigure globalconfig = CsvMgr.GetGlobalConfig();
				int minExchangeCount = 0;
				int maxExchangeCount = 0;
				Dictionary<int,int> qualityDic = new Dictionary<int, int>();
				for (int i = 0;i < itemList.Count; i++)
				{
					int Counttemp = 0;
					int quality = (int)itemList[i].itemid;
					// Sums fragment counts per quality; for a quality seen for the first time
					// Counttemp is 0, so the entry ends up equal to that row's count.
					if(!qualityDic.TryGetValue(quality,out Counttemp))
					{
						qualityDic[quality] = itemList[i].count;
					}
					qualityDic[quality] = Counttemp + itemList[i].count;
					
				}


				foreach(KeyValuePair<int,int> a in qualityDic)
				{
					// CardTrans is indexed by quality minus one and read as parts per ten
					// thousand; for example, 25 fragments at a rate of 3000 give 7.5, which adds 7
					// to the minimum and 8 to the maximum.
					float i = (float)a.Value*(float)globalconfig.CardTrans[a.Key-1]/10000.0f;
					minExchangeCount+=(int)i;
					maxExchangeCount+=(int)i+1;
				}
				// Each quality adds at least 1 to the maximum, so zero here means nothing is
				// selected.
				if(maxExchangeCount==0)
				{
					m_resultOutput.text="点击选择左侧需转化将魂";
				}
				else
				{
					m_resultOutput.text=string.Format("随机获得{0}～{1}个通用将魂",minExchangeCount,maxExchangeCount);
				}
				
	}
	
	/// <summary>
	/// Sends every selected row's full fragment count with no further checks; it is the confirm
	/// callback for OnchargeBtn's dialogs.
	/// </summary>
	public void charge()
	{
		    List<MsgData_cChangeHunItemInfo> itemList=new List<MsgData_cChangeHunItemInfo>();;
				int num =0;
				for(int i=0;i<mCacheItem.Count;i++)
				{
				    int fragmentId=mCacheItem[i].CardAttr.CardRecord.fragmentId;
				    
					if(mCacheItem[i].mSel.gameObject.activeSelf)
					{
						MsgData_cChangeHunItemInfo tempItem = new MsgData_cChangeHunItemInfo();
						tempItem.itemid = (uint)fragmentId;
						tempItem.count = (ushort)BagMgr.Instance.GetItemCountByItemID(fragmentId);
						itemList.Add(tempItem);
						num++;
					}
				}
	
				if(itemList.Count>0)
				{
					NetLogicGame.Instance.sendChangeHun(itemList.ToArray(),(byte)itemList.Count);
					CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START,null);
				}
	}
	
	public void OnchargeBtn()
	{
		List<MsgData_cChangeHunItemInfo> itemList=new List<MsgData_cChangeHunItemInfo>();;
				int num=0;
				for(int i=0;i<mCacheItem.Count;i++)
				{
				    int fragmentId=mCacheItem[i].CardAttr.CardRecord.fragmentId;
				    
					if(mCacheItem[i].mSel.gameObject.activeSelf)
					{
						// The checks run in row order, and the first selected row with quality
						// above 3, or one already in the team, stops the loop and defers the send
						// to the confirm dialog.
						if(mCacheItem[i].CardAttr.CardRecord.quality>3)
						{
							TipsDialog.SetTipsText(Localization.Get("LH_ChipDesc"),charge,null);
							return;
						}
						if(mCacheItem[i].mTeam.gameObject.activeSelf)
						{
							TipsDialog.SetTipsText("包含已上阵武将\n\n确认转化？",charge,null);
							return;
						}
						MsgData_cChangeHunItemInfo tempItem = new MsgData_cChangeHunItemInfo();
						tempItem.itemid = (uint)fragmentId;
						tempItem.count = (ushort)BagMgr.Instance.GetItemCountByItemID(fragmentId);
						itemList.Add(tempItem);
						num++;
					}
				}
		
				if(itemList.Count>0)
				{
					NetLogicGame.Instance.sendChangeHun(itemList.ToArray(),(byte)itemList.Count);
					CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START,null);
				
				}
				else
				{
					Tips.SetTipsText("主公还没有选择任何将魂","OnchargeBtn");
				}
	}
	
	
	public void OnShowcardChipBtn()
	{
		MainPanelMgr.Instance.ShowDialog("ChoukaExchangePanel",true);
		
	}

	/// <summary>
	/// Keeps only displayed cards that the player owns and has at least one fragment of, stores
	/// that fragment count on the attribute, and then sorts them.
	/// </summary>
	void InitCardData()
	{
		mCardList.Clear();
		List<BaseAttr> cardListtemp=new List<BaseAttr>();
 
				CsvTable table = CsvMgr.Instance.getTable("Card");
				for (int i = 0; i < table.mList.Count; i++)
				{
					Configs.Card record = (Configs.Card)table.mList[i];
					if (record.display == 0)
						continue;

					PlayerAttr attr = new PlayerAttr(record.id);
					int fragmentCount=RENNOTIA.BagMgr.Instance.GetItemCountByItemID(record.fragmentId);
					attr.FragmentCount=fragmentCount;
					if(fragmentCount>0&&CardMgr.Instance.getCard(attr.ResID)!=null)
					{
						cardListtemp.Add(attr);
					}


				}

		cardListtemp=sortCardList(cardListtemp);
		for(int i=0;i<cardListtemp.Count;i++)
		{
		  mCardList.Add(cardListtemp[i]);
		}



	}
	/// <summary>
	/// Bubble sort over a copy: compare swaps neighbours so the list ends ordered by QualityInt
	/// descending and by ResID ascending within the same quality.
	/// </summary>
	public List<BaseAttr>sortCardList(List<BaseAttr> cardList)
	{
		BaseAttr [] cardarray=cardList.ToArray();
		for(int i=0;i<cardarray.Length;i++)
		{
			for(int j=0;j<cardarray.Length-1-i;j++)
			{
		    
				BaseAttr Left = cardarray[j];
				BaseAttr Right=cardarray[j+1];
				
				compare(ref cardarray[j],ref cardarray[j+1]);

				  
			}

		}
		List<BaseAttr> sortcardlist=new List<BaseAttr>();
		sortcardlist.AddRange(cardarray);

		return sortcardlist;
	}



	/// <summary>
	/// Swaps when the right card has a higher quality, or the same quality with a smaller ResID;
	/// equal cards stay in place.
	/// </summary>
	private int compare(ref BaseAttr left,ref BaseAttr right)
	{

			if(right.QualityInt>left.QualityInt)
			{
				
				swap(ref left,ref right);
				return 1;
			}
			else if(right.QualityInt== left.QualityInt)
			{
				if(right.ResID < left.ResID)
				{
					swap(ref left,ref right);
				}
				return 0;
			}
			else
			{
				return -1;
			}



	}


	private void swap(ref BaseAttr left,ref BaseAttr right)
	{
		BaseAttr temp=left;
		left=right;
		right=temp;

	}
	



}
