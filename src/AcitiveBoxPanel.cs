/*
 * Drives the god-card box activity panel: it shows the draw prices, the current score on a
 * five-step progress bar, the five milestone boxes with their claim state, and a top-ten integral
 * ranking. Show and Hide gate OnEnableShow and OnDisableShow through IsShow, which register and
 * remove the server event listeners and timed refreshes. Clicks send draw or prize requests.
 * Successful replies trigger a fresh box-info request, and the info event redraws everything
 * through ShowInfo, so ShowInfo must tolerate being called with cached data before the server has
 * answered.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

using RENNOTIA;


	public class AcitiveBoxPanel :PanelBase {

		public UISlider             mBoxSlider;
		
		/// <summary>
		/// Milestone boxes; Awake gives each a 1-based mIndex, which matches the config id in
		/// OnAwardBoxItem and the prize number sent in OnTakeClick.
		/// </summary>
		public AwardBoxItem[]       mBoxItems;
		
		/// <summary>
		/// Click handlers route here to OnOpenBtn, which dispatches on each button's m_tagID (1 to
		/// 5) rather than on its position in this array.
		/// </summary>
		public UIButton[]           mOpenBtn;
		/// <summary>
		/// Price labels for the 1, 10 and 50 draws, filled in that order by ShowInfo.
		/// </summary>
		public UILabel[]            mCoumsLabel;
		/// <summary>
		/// One label per milestone threshold; ShowInfo indexes entries 0 to 4, so it needs at least
		/// five.
		/// </summary>
		public UILabel[]            mScoreLabel;
		public ButtonCardInfo[]     mButtonCardInfo;

		public UILabel              mRankIndexLabel;
		public UILabel              mRankNameLabel;
		public UILabel              mRankIntegralLabel;

		public UILabel              mMyRank;
		public UILabel              mAcitiveTime;

		public AwardmetrailItem     mRankAwardItem;
		public AwardmetrailItem     mBoxAwardItem;

		public UILabel              mCurBoxValue;
		public UILabel              mCurAwardCard;
        /// <summary>
        /// Box last clicked in OnAwardBoxItem; OnTakeClick reads it later, so the tips callback
        /// relies on a box click having happened first.
        /// </summary>
        private AwardBoxItem        itemtakeclick;

        /// <summary>
        /// Price of a single draw: the activity config value when one has been received, otherwise
        /// the global config value. consume10 and consume50 follow the same rule.
        /// </summary>
        public int consume1
        {
            get
            {
                if (OperationalActivityMgr.Instance.m_GodCardBoxCfg == null)
                {
                    return CsvMgr.GetGlobalConfig().GodCardBox1; 
                }
                return (int)OperationalActivityMgr.Instance.m_GodCardBoxCfg.GodCardBox1;
            }
        }
        public int consume10
        {
            get
            {
                if (OperationalActivityMgr.Instance.m_GodCardBoxCfg == null)
                {
                    return CsvMgr.GetGlobalConfig().GodCardBox10; 
                }
                return (int)OperationalActivityMgr.Instance.m_GodCardBoxCfg.GodCardBox10;
            }
        }
        public int consume50
        {
            get
            {
                if (OperationalActivityMgr.Instance.m_GodCardBoxCfg == null)
                {
                    return CsvMgr.GetGlobalConfig().GodCardBox50; 
                }
                return (int)OperationalActivityMgr.Instance.m_GodCardBoxCfg.GodCardBox50;
            }
        }
		void Awake()
		{
			for (int i = 0;i < mBoxItems.Length;i++)
			{
			    mBoxItems[i].mIndex = i+1;
				UIEventListener.Get(mBoxItems[i].gameObject).onClick = OnAwardBoxItem;
			}
		}


		public void ShowInfo()
		{
			mCoumsLabel[0].text = consume1.ToString();
			mCoumsLabel[1].text = consume10.ToString();
			mCoumsLabel[2].text = consume50.ToString();

			mAcitiveTime.text =  OperationalActivityMgr.Instance.GetAcitiveTimeDesc();
				
			// Default text for the not-ranked case; replaced only when the self rank is above
			// zero.
			mMyRank.text = "未上榜";
			if (OperationalActivityMgr.Instance.GetAcitiveBoxSelfRank() > 0 )
			{
				mMyRank.text = "我的排名:    " + OperationalActivityMgr.Instance.GetAcitiveBoxSelfRank().ToString();
			}

			mCurBoxValue.text = "当前积分:  " + OperationalActivityMgr.Instance.GetCurScore().ToString();

			RENNOTIA.MsgData_stGodCardBoxRankCfg data = OperationalActivityMgr.Instance.GetFirstGodCardBoxRank();
			if (data != null)
			{
				// Shows only the first award of the first rank config as a preview.
				mRankAwardItem.SetItem(data.awarditem[0].itemid,data.awarditem[0].itemcnt);	
			}

			RENNOTIA.MsgData_stGodCardBoxCfg boxdata = OperationalActivityMgr.Instance.GetFirstGodCardBox();
			if (boxdata != null && boxdata.awarditem.Count > 0)
			{
				RENNOTIA.ItemDataInfo reosurce = RENNOTIA.BagMgr.GetItemFromItemDescConfig(boxdata.awarditem[0].itemid);
				mBoxAwardItem.SetItem(boxdata.awarditem[0].itemid,boxdata.awarditem[0].itemcnt);		
				if (reosurce != null)
				{
					mCurAwardCard.text = "点击宝箱可预览奖励"+",终极大宝箱可获"+reosurce.ItemName;
				}

				mBoxAwardItem.mNumber.text = "拥有:  "+RENNOTIA.BagMgr.Instance.GetItemCountByItemID(boxdata.awarditem[0].itemid); 
			}

			// The progress bar and box states are drawn only when exactly five thresholds arrive,
			// one per box and each worth a fifth of the slider.
			List<int> IntegralItems = OperationalActivityMgr.Instance.GetFirstGodCardBoxIntegral();
			if (IntegralItems.Count == 5)
			{
				float CurItem = OperationalActivityMgr.Instance.GetCurScore();

				{
					float Curvalue = 1;
                    // Finds x, the first threshold at or above the score, or the last one once the
                    // score reaches it. In every case x ends up a valid index.
                    int x = -1;
                    if (IntegralItems[IntegralItems.Count - 1] <= CurItem)
                    {
                        x = IntegralItems.Count - 1;
                    }
					for (int i = 0;i < IntegralItems.Count;i++)
					{
						mScoreLabel[i].text = IntegralItems[i].ToString();
                        if (CurItem <= IntegralItems[i] && x == -1)
                        {
                            x = i;
                        }						
					}
					// The score sits exactly on threshold x, so the bar shows whole segments; with
					// x = 2 that is 0.6.
					if (IntegralItems[x] == CurItem)
					{
						Curvalue = 0.200f*(x+1);	
					}
					else
					{
						int y = 0;
						if (x>0)
						{
							y = x-1;
						}
						if (x == 0)
						{
							// Below the first threshold the bar fills the first fifth
							// proportionally. With thresholds 10,20,30,40,50 and score 5 it gets
							// 5/10*0.2 = 0.1.
							Curvalue = CurItem/IntegralItems[x]*0.2f;
						}
						else
						{
							// Interpolates inside segment y..x, plus y+1 full fifths. With score
							// 25, x = 2 and y = 1, so (25-20)/(30-20)*0.2 + 0.4 = 0.5. CurItem is
							// a float, so the division is not truncated.
							Curvalue = ((CurItem - IntegralItems[y])/(IntegralItems[x] - IntegralItems[y]))*0.2f + 0.2f*(y+1);
						}
					}

					mBoxSlider.setValue(Curvalue);
				}

				for (int i = 0; i < IntegralItems.Count; i++)
				{
					mScoreLabel[i].text = IntegralItems[i].ToString();
					
					bool finish   = OperationalActivityMgr.Instance.GetAwardStatus(i+1); 
					bool Isaward =  OperationalActivityMgr.Instance.ISAward(i+1);
					
					// Three states: threshold not reached, reached but not claimed, and claimed.
					// GetAwardStatus gates the first case; ISAward decides between the other two.
					AwardBoxItem.EN_STATUS enstatus = AwardBoxItem.EN_STATUS.EN_NO_FINISH;
					
					if (!finish)
					{
						enstatus = AwardBoxItem.EN_STATUS.EN_NO_FINISH;
					}
					else if ( finish && !Isaward)
					{
						enstatus  = AwardBoxItem.EN_STATUS.EN_FINISH_NOAWARD;
					}
					else if (Isaward)
					{
						enstatus = AwardBoxItem.EN_STATUS.EN_GET_AWARD;
					}
					
					mBoxItems[i].SetStatus(enstatus);
				}

			}
			// The rank list is redrawn last from whatever ranking data is cached.
			RefshRankInfo();
		}


		/// <summary>
		/// Runs once, 30 seconds after the panel opens; OnEnableShow schedules it with Invoke, not
		/// InvokeRepeating.
		/// </summary>
		public void GeIntegralRank()
		{
			RankData.Instance.GetNewRankeData(RankType.GodCardIntegralRank);
            RefshRankInfo();
		}


		/// <summary>
		/// Fills the name and score columns from cached rank data. It uses the current ranking
		/// while the activity is open and the old one once it has closed. If nothing is cached,
		/// both labels stay empty.
		/// </summary>
		public void RefshRankInfo()
		{
			mRankNameLabel.text = string.Empty;
			mRankIntegralLabel.text = string.Empty;
			RankType rankype = RankType.GodCardIntegralRank;

			if (!OperationalActivityMgr.Instance.ISAcitiveBoxOpen())
			{
				rankype = RankType.GodCardIntegralRankOld;
			}

			mRankData data;
			if (!RankData.Instance.mRankDataDic.TryGetValue(rankype,out data))
			{
				return;
			}

			
			
			System.Text.StringBuilder name = new System.Text.StringBuilder();
			System.Text.StringBuilder Integral = new System.Text.StringBuilder();
			
			
			for (int i = 0; i < data.RankDataGroup.Count; i++)
			{	
				// Caps the list at ten entries.
				if (i > 9)
				{
					break;
				}

				MsgData_sRankingPageInfo rankdata = data.RankDataGroup[i];
				
				name.Append(rankdata.name);
	
				Integral.Append("积分:");
				Integral.Append(rankdata.Point.ToString());

                // Newlines go between entries so that each name line lines up with its score line.
                if (i != data.RankDataGroup.Count - 1)
                {
                    name.Append("\n");
                    Integral.Append("\n");
                }
             }

			mRankNameLabel.text = name.ToString();
            mRankIntegralLabel.text = Integral.ToString();



		
		}



		/// <summary>
		/// Collects the non-zero awards of the config whose activity id and box id match the
		/// clicked box, and shows them in a tips popup with OnTakeClick as its button handler. With
		/// no config the popup is not shown.
		/// </summary>
		public void OnAwardBoxItem(GameObject obj)
		{

			AwardBoxItem box = obj.GetComponent<AwardBoxItem>();
			itemtakeclick = box;
			string msg = "获得奖励";
			List<MsgData_sAwardItem> awarditems = new List<MsgData_sAwardItem>();

			int curID = OperationalActivityMgr.Instance.GetAcitiveBoxId();
			MsgData_sGodCardBoxCfg info = OperationalActivityMgr.Instance.m_GodCardBoxCfg;
			if (info == null)
			{
				return;
			}

			if (info.GodBox == null)
			{
				return;
			}

			for(int i = 0; i < info.GodBox.Count;i++)
			{
				MsgData_stGodCardBoxCfg item = info.GodBox[i];

				if (item.activityid != curID)
				{
					continue;
				}
				if (item.id != box.mIndex)
				{
					continue;
				}


				for(int j = 0; j < item.awarditem.Count; j++)
				{
					MsgData_sAwardItem awaredd = new MsgData_sAwardItem();

					awaredd.itemid	= item.awarditem[j].itemid;
					awaredd.itemcnt	= item.awarditem[j].itemcnt;	
					if (awaredd.itemid == 0)
					{
						continue;
					}
					awarditems.Add(awaredd);
				}
				// Only the first matching config is used.
				break;
			}
			GetItemTipsEx tipsEx = GetItemTipsEx.SetTipsItem(awarditems,msg,OnTakeClick);

		}


		private void OnTakeClick(GameObject obj)
		{ 
			// Sends the claim only when the milestone is reached and not yet claimed; otherwise
			// the popup acted just as a preview.
			if (OperationalActivityMgr.Instance.GetAwardStatus(itemtakeclick.mIndex) && !OperationalActivityMgr.Instance.ISAward(itemtakeclick.mIndex))
			{
				NetLogicGame.Instance.SendGetGodCardPrize((byte)itemtakeclick.mIndex);
			}
		}

		/// <summary>
		/// Tags 1 to 3 are draws of 1, 10 and 50. Each checks the yuanbao balance before checking
		/// that the activity is open, logs the spend with the expected remaining balance, then
		/// sends the request. Tags 4 and 5 open the browse and rank dialogs.
		/// </summary>
		public void OnOpenBtn(GameObject obj)
		{

			UIButton btn = obj.GetComponent<UIButton>();
			if ( btn.m_tagID == 1)
			{
				// A short balance opens the recharge dialog instead of sending a request.
				if (consume1>RENNOTIA.MainRole.Instance.yuanbao)
				{
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
					return;
				}

				if ( !OperationalActivityMgr.Instance.ISAcitiveBoxOpen())
				{
					Tips.SetTipsText("活动已过期!","1");
					return;
				}
                DataAnalyser.instance.Coin_Use("神将宝箱1连抽", DataEvent.DE_YUANBAO, consume1, RENNOTIA.MainRole.Instance.yuanbao - consume1);

				NetLogicGame.Instance.SendGetGodCardBoxOpen(1);	

			}
			else if (btn.m_tagID == 2)
			{

				if ( consume10 > RENNOTIA.MainRole.Instance.yuanbao)
				{
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
					return;
				}

				if ( !OperationalActivityMgr.Instance.ISAcitiveBoxOpen())
				{
					Tips.SetTipsText("活动已过期!","1");
					return;
				}
                DataAnalyser.instance.Coin_Use("神将宝箱10连抽", DataEvent.DE_YUANBAO, consume10, RENNOTIA.MainRole.Instance.yuanbao - consume10);

				NetLogicGame.Instance.SendGetGodCardBoxOpen(10);	

			}
			else if (btn.m_tagID == 3)
			{

				if (consume50 > RENNOTIA.MainRole.Instance.yuanbao)
				{
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
					return;
				}
				
				if ( !OperationalActivityMgr.Instance.ISAcitiveBoxOpen())
				{
					Tips.SetTipsText("活动已过期!","1");
					return;
				}
                DataAnalyser.instance.Coin_Use("神将宝箱50连抽", DataEvent.DE_YUANBAO, consume50, RENNOTIA.MainRole.Instance.yuanbao - consume50);

				NetLogicGame.Instance.SendGetGodCardBoxOpen(50);	

			}
			else if (btn.m_tagID == 4)
			{
				MainPanelMgr.Instance.ShowDialog("AcitiveBoxBrowerPanel",true,0); 
			}
			else if (btn.m_tagID == 5)
			{
				MainPanelMgr.Instance.ShowDialog("AcitiveBoxRankPanel",true,0); 
			}
			
		}

		/// <summary>
		/// Called every 30 seconds by InvokeRepeating while the panel is shown.
		/// </summary>
		public void refshTime()
		{
			mAcitiveTime.text =  OperationalActivityMgr.Instance.GetAcitiveTimeDesc();
		}

		/// <summary>
		/// Records whether the listeners and timers are active, so repeated Show or Hide calls do
		/// not register or remove them twice.
		/// </summary>
		private bool IsShow = false;

        public override void Init()
        {
            base.Init();
        }


        public override void Show(bool enable)
        {
            // The enable argument is ignored; the base panel is always shown with true. Hide
            // likewise always passes false.
            base.Show(true);
            SetRendereActive(true);

            if (IsShow)
            {
                return;
            }

			IsShow = true;
			OnEnableShow();
        }

        public override void Hide(bool disable)
        {
            base.Hide(false);
            SetRendereActive(false);

			if (!IsShow)
			{
				return;
			}

			IsShow = false;
			OnDisableShow();
        }

		private void onRetGodCardBoxInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
		{
			if (CommonTools.IsEventMsgNull(parameter))
			{
				return;
			}

			ShowInfo();
		}

		private void onRetGodCardBoxOpen(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
		{
			if (CommonTools.IsEventMsgNull(parameter))
			{
				return;
			}
			
			// A non-zero result is treated as a failed draw, and nothing is refreshed.
			MsgData_sRetGodCardBoxOpen msg = parameter.msgParameter as MsgData_sRetGodCardBoxOpen;
			if (msg.result != 0)
			{
				return;
			}
			RankData.Instance.GetNewRankeData(RankType.GodCardIntegralRank);
			// Asks for new box info; the info event handler then redraws the panel through
			// ShowInfo.
			NetLogicGame.Instance.SendGetGodCardBoxInfo();
		}

		private void onRetGetGodCardPrize(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
		{
			if (CommonTools.IsEventMsgNull(parameter))
			{
				return;
			}
			
			MsgData_sRetGodCardPrize msg = parameter.msgParameter as MsgData_sRetGodCardPrize;
			if (msg.result != 0)
			{
				return;
			}

			NetLogicGame.Instance.SendGetGodCardBoxInfo();
		}

		public void onEventUseItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
		{
			if ( CommonTools.IsEventMsgNull(paramter))
			{
				return;
			}
			
			MsgData_sUseItemResult msg = paramter.msgParameter as MsgData_sUseItemResult;
			if ( msg.result !=0)
			{
				return;
			}
			
			// Any successful item use while this panel is listening opens the batch result dialog
			// with the items received.
			BatchUseItemPanel panel = MainPanelMgr.Instance.ShowDialog("BatchUseItemPanel",true,0) as BatchUseItemPanel;
			panel.ShowGetItems(msg.items);
		}

		private void On_GE_RANK_NEW_RANK_DATA(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
        {
			RefshRankInfo();
        }

		private CommonTopBar m_CommonTopBar;
		private void OnDisableShow()
		{
			RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_RANK_NEW_RANK_DATA, On_GE_RANK_NEW_RANK_DATA);
			RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
			RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GODCARDBOXINFO, onRetGodCardBoxInfo);
			RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDBOXOPEN, onRetGodCardBoxOpen);
			RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDPRIZE, onRetGetGodCardPrize);

			// Stops the delayed rank request and the repeating time refresh started in
			// OnEnableShow.
			CancelInvoke("GeIntegralRank");
			CancelInvoke("refshTime");
        }

		private void OnEnableShow()
		{
			m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true,0);
			
			RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_RANK_NEW_RANK_DATA, On_GE_RANK_NEW_RANK_DATA);
			RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);

			RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GODCARDBOXINFO, onRetGodCardBoxInfo);
			RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDBOXOPEN, onRetGodCardBoxOpen);
			RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDPRIZE, onRetGetGodCardPrize);


			RENNOTIA.NetLogicGame.Instance.SendGetGodCardBoxInfo();
			// The time label is first refreshed after 1 second, then every 30 seconds.
			InvokeRepeating("refshTime",1.0f,30.0f);

            // While the activity runs, the current ranking is requested now and again after 30
            // seconds. After it ends, the old ranking is requested only if none is cached.
            if (OperationalActivityMgr.Instance.ISAcitiveBoxOpen())
            {
                RankData.Instance.GetNewRankeData(RankType.GodCardIntegralRank);                
                Invoke("GeIntegralRank", 30.0f);
            }
            else
            {
                mRankData data;
                if (!RankData.Instance.mRankDataDic.TryGetValue(RankType.GodCardIntegralRankOld, out data))
                {
                    RankData.Instance.GetNewRankeData(RankType.GodCardIntegralRankOld);
                }
            }

			// Draws right away from cached data; the server replies redraw the panel once they
			// arrive.
			ShowInfo();
        }

        public override void OnReturnPrePanel(bool hasEffect)
        {
            // Hides the top bar opened in OnEnableShow, then falls back to the main UI if there is
            // no previous panel.
            m_CommonTopBar.Hide(true);
            if (!MainPanelMgr.Instance.ReturnPrePanel(true))
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);
            }
        }

        public override string getPanelName()
        {
            return "神将宝箱";
        }
    }
