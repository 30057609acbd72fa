/*
 * Shows the purchasable bundle for the selected seven-day entry and sends the purchase request.
 * ShowInfo, run on enable, rebuilds the reward icons from either a SevenDayEx or a SevenDay
 * record, depending on IsSevenDayEx. It then sets the prices, buy button, effect and status label
 * from the purchase state and from whether the day has been reached. OnLinQi makes the same branch
 * choice and runs VIP, balance, day and already-bought checks. It then logs the spend and sends
 * the matching buy request.
 */
using UnityEngine;
using RENNOTIA;

public class SubPanelRicharge : MonoBehaviour 
{	
	/// <summary>
	/// Holds the reward icons; it is emptied and refilled on each ShowInfo.
	/// </summary>
	public UIGrid	mGrid;
	
	public UILabel	mLabelOldPrice;
	public UILabel	mLabelNewPrice;
	public UILabel	mLabelBuyStatus;
	public UISprite	mBtnBuy;
	public GameObject	mBuyStatus;
	public GameObject  mBtnBuyEff;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnEnable()
	{
		ShowInfo ();
	}

	public void ShowInfo()
	{
		// Nothing is rebuilt while the panel is inactive, because OnEnable calls this on
		// activation.
		if( false == this.gameObject.activeSelf )
		{
			return;
		}

		// Old icons are destroyed before new ones are added, so repeated calls do not stack icons.
		mGrid.DestroyAll ();

		bool bSevenDayEx = SevenDaysAwardMgr.Instance.IsSevenDayEx();
		if(bSevenDayEx)
		{
			// In Ex mode the record id comes from GetCurrSevenDayEx(CurrDay + 1), while the bought
			// and day checks below pass CurrDay.
			Configs.SevenDayEx sevenDay = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay+ 1));
			if( sevenDay == null )
			{
				return;
			}
			
			for( int i = 0; i < sevenDay.buyitem.Length; i++ )
			{
				// Zero entries in buyitem are skipped. buycnt is read at the same index, so it
				// must be at least as long as buyitem.
				if( sevenDay.buyitem[i] == 0 )
				{
					continue;
				}
				
				GameObject go = NGUITools.AddChild( mGrid.gameObject, CoreEntry.gResLoader.Load( "UI/Prefabs/SevenDaysWelfare/metrailItem" ) as GameObject );
				AwardmetrailItem item = go.GetComponent <AwardmetrailItem>();

				// Icons are scaled to 70%, and their name labels get a fixed size.
				go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				
				item.SetItem( sevenDay.buyitem[i], sevenDay.buycnt[i] );
				item.mName.width = 210;
				item.mName.height = 44;
			}
			
			mGrid.Reposition ();
			
			mLabelOldPrice.text = sevenDay.buyprice_fate.ToString();
			mLabelNewPrice.text = sevenDay.buyprice.ToString();
			
			// The buy button and the bought marker are never shown together.
			mBtnBuy.gameObject.SetActive( false == SevenDaysAwardMgr.Instance.GetBuyEx(SevenDaysAwardPanel.CurrDay));
			mBuyStatus.gameObject.SetActive( false == mBtnBuy.gameObject.activeSelf );

			// The effect shows only when the bundle is unbought and its day is not after today.
			mBtnBuyEff.SetActive(!SevenDaysAwardMgr.Instance.GetBuyEx(SevenDaysAwardPanel.CurrDay) 
			                     && !(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay) > SevenDaysAwardMgr.Instance.mSevernDayList.today));
			
			if( false == SevenDaysAwardMgr.Instance.GetBuyEx(SevenDaysAwardPanel.CurrDay) )
			{
				mLabelBuyStatus.text = string.Format("VIP{0}可购", sevenDay.buyviplimit);
			}
			else
			{
				mLabelBuyStatus.text = "已购买";
			}

			// Enabled and white are reset first so a previous locked state does not carry over. A
			// future day then disables the sprite, turns the label green and replaces the VIP
			// text.
			mBtnBuy.enabled = true;

			mLabelBuyStatus.color =  Color.white;

			if( SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay) > SevenDaysAwardMgr.Instance.mSevernDayList.today )
			{
				mBtnBuy.enabled = false;
				mLabelBuyStatus.color = Color.green;
				mLabelBuyStatus.text = string.Format("时间未到");
			}
		}
		else
		{
			Configs.SevenDay sevenDay = Configs.CsvLoader.GetRecordSevenDay(SevenDaysAwardPanel.CurrDay + 1);
			if( sevenDay == null )
			{
				return;
			}
			
			for( int i = 0; i < sevenDay.buyitem.Length; i++ )
			{
				if( sevenDay.buyitem[i] == 0 )
				{
					continue;
				}
				
				GameObject go = NGUITools.AddChild( mGrid.gameObject, CoreEntry.gResLoader.Load( "UI/Prefabs/SevenDaysWelfare/metrailItem" ) as GameObject );
				AwardmetrailItem item = go.GetComponent <AwardmetrailItem>();

				go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				
				item.SetItem( sevenDay.buyitem[i], sevenDay.buycnt[i] );
				item.mName.width = 210;
				item.mName.height = 44;
			}
			
			mGrid.Reposition ();
			
			mLabelOldPrice.text = sevenDay.buyprice_fate.ToString();
			mLabelNewPrice.text = sevenDay.buyprice.ToString();
			
			// In this branch the button sprite also reflects the purchase state.
			mBtnBuy.gameObject.SetActive( false == SevenDaysAwardMgr.Instance.GetBuy(SevenDaysAwardPanel.CurrDay) );
			mBuyStatus.gameObject.SetActive( false == mBtnBuy.gameObject.activeSelf );
			mBtnBuyEff.SetActive(!SevenDaysAwardMgr.Instance.GetBuy(SevenDaysAwardPanel.CurrDay) 
			                     && !(SevenDaysAwardPanel.CurrDay> SevenDaysAwardMgr.Instance.mSevernDayList.today));
			
			if( false == SevenDaysAwardMgr.Instance.GetBuy(SevenDaysAwardPanel.CurrDay) )
			{
				mLabelBuyStatus.text = string.Format("VIP{0}可购", sevenDay.buyviplimit);
				mBtnBuy.spriteName = "Ofter_Button_01B";
			}
			else
			{
				mLabelBuyStatus.text = "已购买";
				mBtnBuy.spriteName = "Ofter_Button_01";
			}

			mBtnBuy.enabled = true;
			mLabelBuyStatus.color =  Color.white;
			// A day after today disables the button sprite and shows which day unlocks the
			// purchase.
			if( SevenDaysAwardPanel.CurrDay > SevenDaysAwardMgr.Instance.mSevernDayList.today )
			{
				mBtnBuy.enabled = false;
				mLabelBuyStatus.color = Color.green;
				mLabelBuyStatus.text = string.Format("第{0}天登录可购买", SevenDaysAwardMgr.Instance.GetCh(SevenDaysAwardPanel.CurrDay) );
			}
		}
	}
	
	public void OnLinQi()
	{
		// Checks run in order: VIP level, yuanbao balance, day, then not already bought. A player
		// below the VIP level sees the VIP tip even when the balance is also short.
		bool bSevendayEx = SevenDaysAwardMgr.Instance.IsSevenDayEx();
		if(bSevendayEx)
		{
			Configs.SevenDayEx sevenDay = Configs.CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay + 1) );
			if( sevenDay == null )
			{
				return;
			}
			
			if( sevenDay.buyviplimit > MainRole.Instance.viplevel )
			{
				Tips.SetTipsText(string.Format("VIP{0}可购买", sevenDay.buyviplimit), "OnLinQi" );
				return;
			}
			
			// Not enough yuanbao opens the top-up dialog instead of sending a request.
			if( sevenDay.buyprice > MainRole.Instance.yuanbao )
			{
				//元宝不足
				TipsBuyMgr.Inistance.preGoChongzhiDialog();
				return;
			}
			
			// A future day returns without a tip; ShowInfo already shows the locked label.
			if( SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay) > SevenDaysAwardMgr.Instance.mSevernDayList.today )
			{
				return;
			}
			
			if( false == SevenDaysAwardMgr.Instance.GetBuyEx(SevenDaysAwardPanel.CurrDay))
			{
				// The spend is logged with the expected remaining balance before the request is
				// sent; for example, 500 yuanbao and a price of 120 log 380.
				DataAnalyser.instance.Coin_Use("七天福利购买",DataEvent.DE_YUANBAO, sevenDay.buyprice, MainRole.Instance.yuanbao-sevenDay.buyprice);
				NetLogicGame.Instance.sendReqTakeSevenDayBuyEx(SevenDaysAwardPanel.CurrDay + 1);
				//开启连接过渡动画
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);	
			}
		}
		else
		{
			Configs.SevenDay sevenDay = Configs.CsvLoader.GetRecordSevenDay(SevenDaysAwardPanel.CurrDay + 1);
			if( sevenDay == null )
			{
				return;
			}
			
			if( sevenDay.buyviplimit > MainRole.Instance.viplevel )
			{
				Tips.SetTipsText(string.Format("VIP{0}可购买", sevenDay.buyviplimit), "OnLinQi" );
				return;
			}
			
			if( sevenDay.buyprice > MainRole.Instance.yuanbao )
			{
				//元宝不足
				TipsBuyMgr.Inistance.preGoChongzhiDialog();
				return;
			}
			
			if( SevenDaysAwardPanel.CurrDay > SevenDaysAwardMgr.Instance.mSevernDayList.today )
			{
				return;
			}
			
			if( false == SevenDaysAwardMgr.Instance.GetBuy(SevenDaysAwardPanel.CurrDay))
			{
				DataAnalyser.instance.Coin_Use("七天福利购买",DataEvent.DE_YUANBAO, sevenDay.buyprice, MainRole.Instance.yuanbao-sevenDay.buyprice);
				// The plain request uses CurrDay + 1, the same day number used for the config
				// lookup.
				NetLogicGame.Instance.sendReqTakeSevenDayBuy(SevenDaysAwardPanel.CurrDay + 1);
				//开启连接过渡动画
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);	
			}
		}	
	}
}
