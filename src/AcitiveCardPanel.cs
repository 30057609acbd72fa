/*
 * Runs a two-sided card-draw activity panel. On Awake it builds a 3D scene under UIRoot3D and
 * collects the progress-reward rows that belong to this activity. While the panel is shown, it
 * listens for network replies and runs two repeating timers. Every reply that changes state ends
 * in ShowInfo, which redraws the token count, both sides' cost and texture, the progress slider
 * and the reward slots, then places the two role models the first time. Clicking a side checks the
 * activity window, the token balance and a 1.5 second cooldown, then sends a draw request followed
 * by an info request. OnTimer counts down each side's free-draw seconds, which are held on
 * OperationalActivityMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class AcitiveCardPanel : PanelBase
{
    /// <summary>
    /// Set true when a left draw is sent and cleared by ResetLeftBtnCd 1.5 seconds later through
    /// Invoke, so clicks inside that window send nothing.
    /// </summary>
    public bool mLeftBtnCd;
    public bool mRightBtnCd;

    public UILabel mAcitiveTime;    
    public SpriteSwith mLeftSwitch;
    public SpriteSwith mRightSwitch;

    /// <summary>
    /// Reward slots filled by position from mCfgCardItem in ShowInfo, so it needs at least as many
    /// entries as there are rows.
    /// </summary>
    public AwardCardItem[] mCardItem;
    public UILabel mLeftDianjianLabel;
    public UILabel mRightDianjianLabel;
    public UILabel mLeftFreeTime;
    public UILabel mRightFreeTime;
    public UISlider mSlidrProcess;
    /// <summary>
    /// Stays -1 until LoadCfg reads the activity id; ShowInfo does nothing while it is -1.
    /// </summary>
    public int mAcitiveId = -1;
    /// <summary>
    /// Progress rows whose activityid matches mAcitiveId, kept in config order; ShowInfo takes the
    /// last row's process as the slider maximum, and the cost getters use rows only when exactly
    /// four are present.
    /// </summary>
    public List<MsgData_stPointSetScourseCfg> mCfgCardItem = new List<MsgData_stPointSetScourseCfg>();
    /// <summary>
    /// Left card config from GetCardId(1): qua picks the cost column and texture, number is sent
    /// with the draw request, and wujiangid names the card and its model.
    /// </summary>
    public MsgData_stPointSetCfg mLeftPointSets;
    public MsgData_stPointSetCfg mRightPointSets;
    public UISprite mLeftDianjianlinSprite;
    public UISprite mRightDianjianlinSprite;
    public GameObject mShenmiLibao;
    public UITexture mLeftTexture;
    public UITexture mRightTexture;
    /// <summary>
    /// Indexed by qua - 1 in ShowInfo, so qua 1 uses the first name LoadCfg adds.
    /// </summary>
    public List<string> mStrTexture = new List<string>();
    public UILabel mdianjinglinNumber;
    public UISprite mDianjianlinSprite;
    public UILabel mleftcardName;
    public UILabel mrightcardName;


    /// <summary>
    /// Root of the 3D scene made in load3D; it is parented to UIRoot3D rather than to this panel,
    /// so OnDestroy removes it explicitly.
    /// </summary>
    GameObject mPanel3D;
    /// <summary>
    /// Non-null once loadRoleModel has passed its guard, which makes every later call return at
    /// once.
    /// </summary>
    GameObject mRoleParent1;
    GameObject mRoleParent2;
    CommonTopBar m_CommonTopBar;
    void OnDestroy()
    {
        if (mPanel3D != null)
        {
            NGUITools.Destroy(mPanel3D);
        }
        
        base.OnDestroy();
    }

    /// <summary>
    /// Pairs Show with Hide so listeners and timers are added and removed once per visible period,
    /// even when Show or Hide is called repeatedly.
    /// </summary>
    bool IsShow;

    /// <summary>
    /// load3D has to run before any ShowInfo, because loadRoleModel looks up children of mPanel3D;
    /// LoadCfg also hooks up the reward slot clicks.
    /// </summary>
    void Awake()
    {
        load3D();
        LoadCfg();
    }

    /// <summary>
    /// Token cost of one left draw. It picks the first row whose process is at least the current
    /// box score, or the last row when the score passes them all, then reads purple, orange or red
    /// for qua 1, 2 or 3. Example: score 50 with processes 20, 60, 100, 150 picks row 1. Any other
    /// row count, a null left config or a qua outside 1..3 leaves the cost at 1.
    /// </summary>
    public int mLeftDianjianCnt
    {
        get
        {
            int cnt = 1;

            int scor = OperationalActivityMgr.Instance.GetAcitiveBoxScor();
            if (mCfgCardItem.Count == 4 )
            {
                int t = -1;
                for (int i = 0; i < mCfgCardItem.Count; i++)
                {
                    if (scor <= mCfgCardItem[i].process)
                    {
                        t = i;
                        break;
                    }
                }
                if (t == -1)
                {
                    t = mCfgCardItem.Count - 1;
                }

                if (mLeftPointSets != null)
                {
                    switch (mLeftPointSets.qua)
                    {
                        case 1:
                            {
                                cnt = (int)mCfgCardItem[t].purple;
                            }
                            break;
                        case 2:
                            {
                                cnt = (int)mCfgCardItem[t].orange;
                            }
                            break;
                        case 3:
                            {
                                cnt = (int)mCfgCardItem[t].red;
                            }
                            break;
                    }
                }
            }

            return cnt;
        }
    }
    /// <summary>
    /// Same row lookup as mLeftDianjianCnt, with the column chosen by the right card's qua.
    /// </summary>
    public int mRightDianjianCnt
    {
        get
        {
            int cnt = 1;

            int scor = OperationalActivityMgr.Instance.GetAcitiveBoxScor();
            if (mCfgCardItem.Count == 4)
            {
                int t = -1;
                for (int i = 0; i < mCfgCardItem.Count; i++)
                {
                    if (scor <= mCfgCardItem[i].process)
                    {
                        t = i;
                        break;
                    }
                }
                if (t == -1)
                {
                    t = mCfgCardItem.Count - 1;
                }

                if (mRightPointSets !=  null)
                {
                    switch(mRightPointSets.qua)
                    {
                        case 1:
                            {
                                cnt = (int)mCfgCardItem[t].purple;
                            }
                            break;
                        case 2:
                            {
                                cnt = (int)mCfgCardItem[t].orange;
                            }
                            break;
                        case 3:
                            {
                                cnt = (int)mCfgCardItem[t].red;
                            }
                            break;
                    }                  
                }
                
            }

            return cnt;
        }
    }    
    /// <summary>
    /// Loads the prefab, activates it, adds a copy under the UIRoot3D object and multiplies its
    /// local scale by 300.
    /// </summary>
    public void load3D()
    {
        GameObject obj = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AcitiveBox/UI3D") as GameObject;
        NGUITools.SetActive(obj, true);

        GameObject panel = GameObject.Find("UIRoot3D");
        mPanel3D = NGUITools.AddChild(panel, obj);
        mPanel3D.transform.localScale *= 300f;

        mPanel3D.SetActive(true);
    }

    /// <summary>
    /// Places each card's creature model, using the path with "_JQ" appended, under roleParent1 and
    /// roleParent2 at the origin with unit scale. mRoleParent1 is set before either model loads, so
    /// later calls return at the top even when a load returned null.
    /// </summary>
    public void loadRoleModel(int cardid1, int cardid2)
    {
        if (mRoleParent1 != null)
        {
            return;
        }


        mRoleParent1 = mPanel3D.transform.FindChild("roleParent1").gameObject;
        mRoleParent2 = mPanel3D.transform.FindChild("roleParent2").gameObject;

        // Both card ids, and their creatureIDs, need records here, because the results are read
        // without checks.
        Card rm1 = CsvLoader.GetRecordCard(cardid1);
        Card rm2 = CsvLoader.GetRecordCard(cardid2);


        CreatureDisplayDesc crt1 = CsvLoader.GetRecordCreatureDisplayDesc(rm1.creatureID);
        CreatureDisplayDesc crt2 = CsvLoader.GetRecordCreatureDisplayDesc(rm2.creatureID);

        string modelpath1 = crt1.modelPath + "_JQ";
        string modelpath2 = crt2.modelPath + "_JQ";
        GameObject obj1 = CoreEntry.gResLoader.Load(modelpath1) as GameObject;
        if (obj1 == null)
        {
            return;
        }

        GameObject obj2 = CoreEntry.gResLoader.Load(modelpath2) as GameObject;
        if (obj2 == null)
        {
            return;
        }

        GameObject go1 = (GameObject)Object.Instantiate(obj1);
        go1.transform.parent = mRoleParent1.transform;
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localScale = new Vector3(1f, 1f, 1f);


        GameObject go2 = (GameObject)Object.Instantiate(obj2);
        go2.transform.parent = mRoleParent2.transform;
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localScale = new Vector3(1f, 1f, 1f);
    }

	/// <summary>
	/// Must run before ShowInfo. It adds the three quality texture names, routes every reward slot
	/// click to OnAwardBoxItem, reads the activity id and both side configs, and sets the token
	/// icon. It then keeps only the course rows for this activity, leaving the list empty when the
	/// manager has no point-set config or no course list.
	/// </summary>
	public void LoadCfg()
    {
        mStrTexture.Add("YYHD_DJT_Panel_03");
        mStrTexture.Add("YYHD_DJT_Panel_02");
        mStrTexture.Add("YYHD_DJT_Panel_01");

        for (int i = 0; i < mCardItem.Length; i++)
        {
            UIEventListener.Get(mCardItem[i].gameObject).onClick = OnAwardBoxItem;
        }

        // Cleared before refilling so the list holds only rows for the id read next.
        mCfgCardItem.Clear();
        mAcitiveId = OperationalActivityMgr.Instance.GetAcitiveCardId();

        mLeftPointSets = OperationalActivityMgr.Instance.GetCardId(1);
        mRightPointSets = OperationalActivityMgr.Instance.GetCardId(2);


        ItemDataInfo itminfo = BagMgr.GetItemFromItemDescConfig(CsvMgr.GetGlobalConfig().PointSetsitem);
        if (itminfo != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref mLeftDianjianlinSprite, itminfo.ItemIcon);
            ItemCommonFunc.SetIconBySplitName(ref mRightDianjianlinSprite, itminfo.ItemIcon);
        }

        MsgData_sPointSetCfg info = OperationalActivityMgr.Instance.m_PointSetCfg;
        if (info == null)
        {
            return;
        }

        if (info.pointscourse == null)
        {
            return;
        }

        for (int i = 0; i < info.pointscourse.Count; i++)
        {
            MsgData_stPointSetScourseCfg body = info.pointscourse[i];
            if (body.activityid == mAcitiveId)
            {
                mCfgCardItem.Add(body);
            }
        }     
    }

    /// <summary>
    /// Ignores a nonzero result. On success it logs item ids 2 and 1 as yuanbao and gold gains
    /// against current balances, shows every gained item in a tip, and refreshes so the token count
    /// updates.
    /// </summary>
    public void onEventUseItem(GameEvent ge, EventParameter paramter)
    {
        if (CommonTools.IsEventMsgNull(paramter))
        {
            return;
        }
        MsgData_sUseItemResult data = paramter.msgParameter as MsgData_sUseItemResult;
        if(data.result != 0)
        {
          
            return;
        }

        for (int i = 0; i < data.items.Count; ++i)
        {
            if (data.items[i].itemid ==2)
            {
                DataAnalyser.instance.Coin_Get("使用物品", DataEvent.DE_YUANBAO, data.items[i].itemcnt, 0f, MainRole.Instance.yuanbao);
            }
            else if (data.items[i].itemid ==1)
            {
                DataAnalyser.instance.Coin_Get("使用物品", DataEvent.DE_GOLD, data.items[i].itemcnt, 0f, MainRole.Instance.money);

            }
        }

        GetItemTips.SetTipsItem(data.items, "获得物品", null);


        ShowInfo();
    }


    /// <summary>
    /// Refreshes after a successful store purchase, such as one started from the dialog OnBuyClick
    /// opens.
    /// </summary>
    public void OnBuyItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendBuyStoreItem data = paramter.msgParameter as MsgData_sSendBuyStoreItem;
        if(data.result!=0)
        {
            return;
        }
        Tips.SetTipsText("购买成功!", "OnBuyItem");

        ShowInfo();
    }
   
    /// <summary>
    /// ShowInfo reads OperationalActivityMgr and BagMgr instead of this message, so any table-info
    /// reply simply triggers a full redraw.
    /// </summary>
    private void onRetDianJiangTaiInfo(GameEvent ge, EventParameter parameter)
    {

        MsgData_sDianJiangTaiInfo info = parameter.msgParameter as MsgData_sDianJiangTaiInfo;

        ShowInfo();

    }

    private void onRetDianJiangResult(GameEvent ge, EventParameter parameter)
    {
        MsgData_sDianJiangRet info = parameter.msgParameter as MsgData_sDianJiangRet;

        if(info.result !=0)
        {
            return;
        }


        ShowInfo();
    }

    /// <summary>
    /// Wraps the single rewarded item and count in a one-entry list for the tip, and logs gold or
    /// yuanbao gains. It does not redraw; the info request OnAwardBoxItem sends with the claim
    /// brings the reply that calls ShowInfo.
    /// </summary>
    private void onRetDianJiangProgressReward(GameEvent ge, EventParameter parameter)
    {
        MsgData_sGetProgressRewardRet info = parameter.msgParameter as MsgData_sGetProgressRewardRet;
        if (info.result != 0)
        {
            return;
        }

        List<MsgData_sAwardItem> listdesc = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem item2 = new MsgData_sAwardItem();
        item2.itemid = (int)info.itemid;
        item2.itemcnt = (int)info.count;
        listdesc.Add(item2);
        GetItemTips.SetTipsItem(listdesc, "获得物品", null);


        if (item2.itemid == 2)
        {
            DataAnalyser.instance.Coin_Get("点将进度奖励", DataEvent.DE_YUANBAO, item2.itemcnt, 0f, MainRole.Instance.yuanbao);
        }
        else if (item2.itemid == 1)
        {
            DataAnalyser.instance.Coin_Get("点将进度奖励", DataEvent.DE_GOLD, item2.itemcnt, 0f, MainRole.Instance.money);

        }
    }

    private void onRetBuyDianJiangGift(GameEvent ge, EventParameter parameter)
    {

    }

    /// <summary>
    /// Reward slot click. If the slot's mProcess threshold is not reached, it opens the item detail
    /// dialog for the slot's item. If the threshold is reached but the reward is unclaimed, it
    /// sends a claim for mIndex and then an info request so the slots redraw. A claimed slot does
    /// nothing.
    /// </summary>
    public void OnAwardBoxItem(GameObject obj)
    {
        AwardCardItem item = obj.GetComponent<AwardCardItem>();
        if (item == null)
        {
            return;
        }

        bool isfinish = OperationalActivityMgr.Instance.GetAcitiveBoxAwardStatus(item.mProcess);

        bool isget = OperationalActivityMgr.Instance.ISAcitiveBoxAward(item.mIndex);
      

        AwardBoxItem.EN_STATUS status = AwardBoxItem.EN_STATUS.EN_NO_FINISH;
        if(!isfinish)
        {
           ItemDetailDynamicTips dlg = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true);
           if (dlg != null)
           {
               dlg.SetDetail(item.itemid);
           }
               
        }
        if (isfinish&&!isget)
        {
            // mIndex holds the row's kedu and is cast to byte, so it must lie in 0..255.
            NetLogicGame.Instance.SendReqDianJiangProgressReward((byte)item.mIndex);
            NetLogicGame.Instance.SendReqDianJiangTaiInfo();
           
        }
       
    }

    /// <summary>
    /// Redraws the panel from manager and bag state. It needs mAcitiveId set and both side configs
    /// present, and both wujiangid values must have card records. It updates the token count and
    /// icon, the activity time, textures for qua 1..3, both costs, card names and quality icons,
    /// the slider and each slot, then ends by placing the models.
    /// </summary>
    public void ShowInfo()
    {
        if (mAcitiveId == -1)
        {
            return;
        }
        if (mLeftPointSets == null || mRightPointSets == null)
        {
            return;
        }


        mdianjinglinNumber.text =  BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().PointSetsitem).ToString();
           

        ItemDataInfo itminfo = BagMgr.GetItemFromItemDescConfig(CsvMgr.GetGlobalConfig().PointSetsitem);
        if (itminfo != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref mDianjianlinSprite, itminfo.ItemIcon);
        }

        mAcitiveTime.text = OperationalActivityMgr.Instance.GetAcitiveCardTimeDesc();

        Texture2D tex;
        // A qua outside 1..3 keeps whatever texture the widget already had.
        if (mLeftPointSets.qua >= 1 && mLeftPointSets.qua <= 3)
        {
            tex = CoreEntry.gResLoader.Load("UI/Atlas/OperationalActivity/ActivieBox/" + mStrTexture[(int)mLeftPointSets.qua - 1], typeof(Texture2D), 0f, string.Empty) as Texture2D;
            if (tex != null)
            {
                mLeftTexture.mainTexture = tex;
            }
        }
        Texture2D tex2;
        if (mRightPointSets.qua >= 1 && mRightPointSets.qua <= 3)
        {
            tex2 = CoreEntry.gResLoader.Load("UI/Atlas/OperationalActivity/ActivieBox/" + mStrTexture[(int)mRightPointSets.qua - 1], typeof(Texture2D), 0f, string.Empty) as Texture2D;
            if (tex2 != null)
            {
                mRightTexture.mainTexture = tex2;
            }
        }
        



        mLeftDianjianLabel.text = "x" + mLeftDianjianCnt.ToString();
        mRightDianjianLabel.text = "x" + mRightDianjianCnt.ToString();


        // Shows the mystery gift entry when the player already owns either side's card.
        mShenmiLibao.SetActive(CardMgr.Instance.getCard((int)mLeftPointSets.wujiangid) != null || CardMgr.Instance.getCard((int)mRightPointSets.wujiangid) != null);

        Card rm = CsvLoader.GetRecordCard((int)mLeftPointSets.wujiangid);
        Card rm2 = CsvLoader.GetRecordCard((int)mRightPointSets.wujiangid);

        mleftcardName.text = rm.name;
        mrightcardName.text = rm2.name ;

        ItemCommonFunc.SetIconBySplitName(ref mLeftSwitch.mTargetSprite, rm.qualityIcon);
        mLeftSwitch.mTargetSprite.MakePixelPerfect();
        ItemCommonFunc.SetIconBySplitName(ref mRightSwitch.mTargetSprite, rm2.qualityIcon);
        mRightSwitch.mTargetSprite.MakePixelPerfect();


        int scorcnt = OperationalActivityMgr.Instance.GetAcitiveBoxScor();
        // With no rows there is no slider maximum, so only the models are placed.
        if (mCfgCardItem.Count == 0)
        {
            loadRoleModel((int)mLeftPointSets.wujiangid, (int)mRightPointSets.wujiangid);
            return;
        }
        // The last row's process is the maximum, so rows are expected in ascending order. Example:
        // score 75 with a maximum of 150 sets the slider to 0.5.
        float maxprocess = (float) mCfgCardItem[mCfgCardItem.Count-1].process* 1.0f;
        mSlidrProcess.setValue(scorcnt / maxprocess);

        int sliderheight = mSlidrProcess.foregroundWidget.height;
        for (int i=0;i<mCfgCardItem.Count;i++)
        {
            MsgData_stPointSetScourseCfg body = mCfgCardItem[i];
            if(body == null)
            {
                continue;
            }
            ItemDataInfo itm2 = BagMgr.GetItemFromItemDescConfig( (int)body.itemid);
            int cnt = (int) body.count;
            int pro = (int) body.process;
            mCardItem[i].mProgressLabel.text = pro.ToString();
            ItemCommonFunc.SetIconBySplitName(ref mCardItem[i].mSpriteIcon, itm2.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mCardItem[i].mSpriteQuality, itm2, string.Empty);

            Vector3 vpos = mCardItem[i].transform.localPosition;
            // Places the slot at a height proportional to its threshold along the slider
            // foreground, plus 30, and keeps x. Example: height 400, process 60, maximum 150 gives
            // y = 160 + 30 = 190.
            Vector3 vdpos = new Vector3(vpos.x,(sliderheight * body.process/ maxprocess) * 1.0f + 30.0f,0.0f);
            mCardItem[i].transform.localPosition = vdpos;

            mCardItem[i].mIndex = (int)body.kedu;
            mCardItem[i].itemid = (int) body.itemid;
            mCardItem[i].mProcess = pro;
            mCardItem[i].mChipNumberLabel.text = body.count.ToString();
            mCardItem[i].mSpriteChip.gameObject.SetActive(itm2.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);


            

            // A threshold not yet reached means not finished; reached but not claimed means
            // finished and waiting; a claimed kedu means received.
            bool b = OperationalActivityMgr.Instance.GetAcitiveBoxAwardStatus((int)body.process);

            bool b2 = OperationalActivityMgr.Instance.ISAcitiveBoxAward((int)body.kedu);

            AwardCardItem.EN_STATUS status = AwardCardItem.EN_STATUS.EN_NO_FINISH;
            if (!b)
            {
                status = AwardCardItem.EN_STATUS.EN_NO_FINISH;
            }
            else if (b&&!b2)
            {
                status = AwardCardItem.EN_STATUS.EN_FINISH_NOAWARD;
            }
            else if(b2)
            {
                status = AwardCardItem.EN_STATUS.EN_GET_AWARD;
            }


            mCardItem[i].SetStatus(status);

        }
        loadRoleModel((int)mLeftPointSets.wujiangid, (int)mRightPointSets.wujiangid);
       
    }

    public void OnShenMilibao()
    {
        MainPanelMgr.Instance.ShowDialog("AcitiveCardAwardPanel");
    }

    /// <summary>
    /// Called by name through Invoke from OnLeftDianjiang, so renaming it breaks the cooldown
    /// reset.
    /// </summary>
    public void ResetLeftBtnCd()
    {
        mLeftBtnCd = false;
    }
    public void ResetRightBtnCd()
    {
        mRightBtnCd = false;
    }

    /// <summary>
    /// Outside the activity window it shows a tip and stops. If the cost exceeds the tokens held
    /// while the left free timer is still running, it opens the purchase dialog instead. When
    /// FirstTime is zero the request goes out whatever the token count. Otherwise, unless cooling
    /// down, it starts the 1.5 second cooldown and sends the draw for the left number plus an info
    /// request.
    /// </summary>
    public void OnLeftDianjiang()
    {

        if (!OperationalActivityMgr.Instance.ISAcitiveCardOpen())
        {
            Tips.SetTipsText("不在活动时间内", "OnLeftDianjiang");
            return;
        }

        int itemid = CsvMgr.GetGlobalConfig().PointSetsitem;
        int itemnum = BagMgr.Instance.GetItemCountByItemID(itemid);
       if (mLeftDianjianCnt > itemnum && OperationalActivityMgr.Instance.mAcitiveCardData !=null &&
           OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime > 0)
       {
           OnBuyClick(null);
           return;
       }

        if (mLeftBtnCd)
        {
            return;
        }

        mLeftBtnCd = true;
        Invoke("ResetLeftBtnCd",1.5f);

       NetLogicGame.Instance.SendReqDianJiangReq((byte)mLeftPointSets.number);

      
       NetLogicGame.Instance.SendReqDianJiangTaiInfo();
     
    }

    /// <summary>
    /// Mirrors OnLeftDianjiang using the right config, SecondTime and the right cooldown.
    /// </summary>
    public void OnRightDianjiang()
    {
        if (!OperationalActivityMgr.Instance.ISAcitiveCardOpen())
        {
            Tips.SetTipsText("不在活动时间内", "OnLeftDianjiang");
            return;
        }
        int itemid = CsvMgr.GetGlobalConfig().PointSetsitem;
        int itemnum = BagMgr.Instance.GetItemCountByItemID(itemid);
       if (mRightDianjianCnt > itemnum && OperationalActivityMgr.Instance.mAcitiveCardData !=null &&
           OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime > 0)
       {
          
           OnBuyClick(null);
           return;
       }

        if (mRightBtnCd)
        {
            return;
        }

        mRightBtnCd = true;
        Invoke("ResetRightBtnCd", 1.5f);

       NetLogicGame.Instance.SendReqDianJiangReq((byte)mRightPointSets.number);


       NetLogicGame.Instance.SendReqDianJiangTaiInfo();
        
    }

   /// <summary>
   /// Runs every second while shown. It first resets both labels to the free text and clamps
   /// negative counters to 0. Each positive counter is formatted as HH:mm:ss through
   /// GetDateTimeBySeconds and then decremented in the shared manager data, and OnLeftDianjiang and
   /// OnRightDianjiang read that data.
   /// </summary>
   public void OnTimer()
    {
        mLeftFreeTime.text = "当前免费";
        mRightFreeTime.text = "当前免费";
        if (OperationalActivityMgr.Instance.mAcitiveCardData == null)
        {
            return;
        }

        if(OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime <=0)
        {
            OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime = 0;

        }
        if(OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime<=0)
        {
            OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime = 0;
        }
        if (OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime > 0)
        {
            System.DateTime cd = RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime);

            string str = cd.ToString("HH:mm:ss");

            mLeftFreeTime.text = str + "后免费";

            OperationalActivityMgr.Instance.mAcitiveCardData.FirstTime--;
           
        }
        if (OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime > 0)
        {
            System.DateTime cd2 = RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime);

            string str2 = cd2.ToString("HH:mm:ss");

            mRightFreeTime.text = str2 + "后免费";

            OperationalActivityMgr.Instance.mAcitiveCardData.SecondTime--;
           
        }
    }

   /// <summary>
   /// Called every 30 seconds, starting 1 second after the panel is shown.
   /// </summary>
   public void refshTime()
   {
       mAcitiveTime.text = OperationalActivityMgr.Instance.GetAcitiveCardTimeDesc();
   }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Always shows, whatever enable is; IsShow keeps OnEnableShow to one call per visible period.
    /// </summary>
    public override void Show(bool enable)
    {
        base.Show(true);
        SetRendereActive(true);

        if (!IsShow)
        {
            IsShow = true;
            OnEnableShow();
        }
    }

    /// <summary>
    /// Always hides, whatever disable is, and tears down only if Show had set IsShow.
    /// </summary>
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

    /// <summary>
    /// Cancels the repeating invokes and removes the six listeners by the same names and handlers
    /// OnEnableShow used; any mismatch would leave timers or handlers running while hidden.
    /// </summary>
    void OnDisableShow()
    {
        CancelInvoke("OnTimer");
        CancelInvoke("refshTime");

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DIANJIANGTAIINFO, onRetDianJiangTaiInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DIANJIANGRET, onRetDianJiangResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GETPROGRESSREWARDRET, onRetDianJiangProgressReward);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BUYDIANJIANGGIFTRET, onRetBuyDianJiangGift);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);

        if (mPanel3D != null)
        {
            mPanel3D.SetActive(false);
        }
    }
    
    /// <summary>
    /// Clears both cooldowns, requests fresh table info, starts the timers and listeners, opens the
    /// top bar that OnReturnPrePanel later hides, shows the 3D scene, draws once from cached state,
    /// then requests the store list.
    /// </summary>
    void OnEnableShow()
    {
        ResetLeftBtnCd();
        ResetRightBtnCd();

        NetLogicGame.Instance.SendReqDianJiangTaiInfo();

        InvokeRepeating("OnTimer", 0, 1);
        InvokeRepeating("refshTime", 1, 30);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DIANJIANGTAIINFO, onRetDianJiangTaiInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DIANJIANGRET, onRetDianJiangResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GETPROGRESSREWARDRET, onRetDianJiangProgressReward);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYDIANJIANGGIFTRET, onRetBuyDianJiangGift);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);
   
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;

        if (mPanel3D != null)
        {
            mPanel3D.SetActive(true);
        }

        ShowInfo();

        NetLogicGame.Instance.sendReqStoreList();
    }

    /// <summary>
    /// Stops with a tip when the bag is full, and returns when m_9store is null. A positive
    /// maxtimeperday limits the remaining purchases: max 5 with 5 bought shows the limit tip, while
    /// max 5 with 2 bought caps the dialog at 3. Zero or less allows up to 999. The dialog's
    /// callback is OnBuyCallback.
    /// </summary>
    void OnBuyClick(GameObject obj)
    {
        if (ItemCommonFunc.IsFullBag())
        {
            ItemCommonFunc.FullBagTips();
            return;
        }
        if (OperationalActivityMgr.Instance.m_9store == null)
        {
            return;
        }

        int maxnum = 0;
        int havebuy = 0;
        maxnum = OperationalActivityMgr.Instance.m_9store.maxtimeperday;
        havebuy = (int)OperationalActivityMgr.Instance.m_9BuyTimes;

        if (maxnum > 0)
        {
            if (maxnum - havebuy < 1)
            {
                Tips.SetTipsText("购买点将令次数不足!", "OnBuyClick");
                return;
            }
        }
       

        int itmid = OperationalActivityMgr.Instance.m_9store.itemid;
        ItemDesc itmd = CsvLoader.GetRecordItemDesc(itmid);

        CommonPurchaseTips dlg = MainPanelMgr.Instance.ShowDialog("CommonPurchaseTips") as CommonPurchaseTips;
        ItemCommonFunc.SetIconBySplitName(ref dlg.m_SpriteIcon, itmd.itemIcon);
        ItemCommonFunc.setQuartyByItemDesc(ref dlg.m_SpriteQuality, itmd, string.Empty);
        dlg.m_LabelName.text = itmd.itemName;
        dlg.m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(itmid).ToString();
        dlg.m_LabelDetail.text = itmd.description;
        ItemCommonFunc.SetMoneyType(ref dlg.m_SpriteMoneyType, MoneyType.MT_GOLD);

        dlg.m_GoodsPrice = OperationalActivityMgr.Instance.m_9store.price;
        if(maxnum > 0)
        {
            dlg.m_MaxBuyNum = maxnum - havebuy;
        }
        else
        {
            dlg.m_MaxBuyNum = 999;
        }
        
        dlg.m_GoodsId = OperationalActivityMgr.Instance.m_9store.id;
        dlg.UpdateNumAndMoney();
        dlg.m_BuyCallback = OnBuyCallback;
    }

    /// <summary>
    /// Opens the recharge prompt when yuanbao is below price. Otherwise it logs the spend with the
    /// balance expected afterwards and sends the buy; OnBuyItem handles the reply.
    /// </summary>
    private void OnBuyCallback(int storeId, int num, int price)
    {
        if (MainRole.Instance.yuanbao < price)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }
        
        DataAnalyser.instance.Coin_Use("购买点将令", DataEvent.DE_YUANBAO, price, MainRole.Instance.yuanbao - price);
        NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);
    }

    public void OnReturnBtn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

    /// <summary>
    /// Hides the top bar opened in OnEnableShow before going back; with no previous panel,
    /// OnReturnBtn shows the main UI panel.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.Hide(true);

        OnReturnBtn();
    }

    public override string getPanelName()
    {
        return "点将台";
    }
}
