/*
 * Panel for trading yuanbao for corps battle provisions. It shows the configured provision amount,
 * merit reward, price and exchanges left, and the button sends one exchange request. Enabling the
 * panel, the base-info event and a successful exchange result all refresh the display through
 * UpdateShowInfo. OnEnable and OnDisable register and remove the two listeners in pairs.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class CorpsBattleFoodExchangeUI : PanelBase {

		public GameObject mMask;

		public ChipItem mFoodItem;
		public ChipItem mJunGongItem;
		public UILabel mLabelCount;
		public UILabel mLabelYuanbao;
		public UISprite mSpriteGongxian;


		void Awake()
		{
			// The contribution icon comes from the item configured as ForageAwarditem.
			ItemDataInfo itemData = BagMgr.GetItemFromItemDescConfig(CsvMgr.GetGlobalConfig().ForageAwarditem);
			ItemCommonFunc.SetIconBySplitName(ref mSpriteGongxian, itemData.ItemIcon);

			// Clicking the mask closes the panel; Awake runs once, so the handler is added only
			// once.
			UIEventListener.Get(mMask).onClick += OnBackgroundBtn;
		}

		// Use this for initialization
		void Start () {
			
		}

		void OnEnable()
		{
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, OnGuildWarBaseInfo);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_FOOD_EXCHANGE_RESULT, OnExchangeFoodResult);

			UpdateShowInfo();
		}

		void OnDisable()
		{
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, OnGuildWarBaseInfo);
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_FOOD_EXCHANGE_RESULT, OnExchangeFoodResult);
		}

		void OnGuildWarBaseInfo(GameEvent ge, EventParameter paramter)
		{
			UpdateShowInfo();
		}

		void OnExchangeFoodResult(GameEvent ge, EventParameter paramter)
		{
			MsgData_sGuildFoodExchangeReuslt recv = paramter.msgParameter as MsgData_sGuildFoodExchangeReuslt;
			// On success, asks for fresh base info and refreshes at once; the display updates
			// again when the base-info event arrives with the new count. Failures are ignored.
			if (recv.result == 0)
			{
				NetLogicGame.Instance.sendGuildWarBaseInfo();

				UpdateShowInfo();
			}
		}

		public void UpdateShowInfo()
		{
			mFoodItem.mName.text 		= CsvMgr.GetGlobalConfig().ForageNum.ToString();	//粮草数量
			mJunGongItem.mName.text 	= CsvMgr.GetGlobalConfig().ForageAwardcnt.ToString(); //军功
			mLabelYuanbao.text 			= CsvMgr.GetGlobalConfig().ForageMoney.ToString();  //元宝

			int tempNum = 0;
			if (CorpsBattleMgr.Instance.BaseInfo != null)
			{
				tempNum = (int)CorpsBattleMgr.Instance.BaseInfo.exchargenum;  //已经兑换次数
			}

			int limitNum = CsvMgr.GetGlobalConfig().Foragetoplimit;  //上限
			// Exchanges left = limit - used, floored at zero; for example, a limit of 5 with 7
			// used shows 0. With no base info yet, used counts as 0.
			int tempLeftNum = limitNum - tempNum;
			tempLeftNum = Mathf.Max(0, tempLeftNum);

			mLabelCount.text = tempLeftNum.ToString(); //剩余兑换次数
		}

		void OnBackgroundBtn(GameObject obj)
		{
			OnReturnBtn();
		}

		public void OnReturnBtn()
		{
			MainPanelMgr.Instance.HideDialog("CorpsBattleFoodExchangeUI", true);
		}

		//兑换粮草
		public void OnExChangeButton()
		{
			//判断元宝是否足够
			int costYuanbao = CsvMgr.GetGlobalConfig().ForageMoney;
			int foodNum = CsvMgr.GetGlobalConfig().ForageNum;
			// Both checks use local data before anything is sent; the server's reply decides the
			// actual outcome.
			if(MainRole.Instance.yuanbao < costYuanbao)
			{
				Tips.SetTipsText("元宝不足", "OnExchangeFoodClick");
				return ;
			}

			//判断上限
			int tempNum = 0;
			if (CorpsBattleMgr.Instance.BaseInfo != null)
			{
				tempNum = (int)CorpsBattleMgr.Instance.BaseInfo.exchargenum;  //已经兑换次数
			}
				
			int limitNum = CsvMgr.GetGlobalConfig().Foragetoplimit;  //上限
			int tempLeftNum = limitNum - tempNum;
			tempLeftNum = Mathf.Max(0, tempLeftNum);
			if(tempLeftNum <= 0)
			{
				Tips.SetTipsText("兑换次数不足!", "OnExchangeFoodClick");
				return ;
			}

			//请求条件满足兑换
			DataAnalyser.instance.Coin_Use("军团兑换粮草", DataEvent.DE_YUANBAO, costYuanbao, MainRole.Instance.yuanbao - costYuanbao);
			NetLogicGame.Instance.sendGuildFoodExchange(1);
		}
	}
}
