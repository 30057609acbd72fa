/*
 * Lets the player choose a master card (the current card) and a second card, shows a ingot cost
 * from their star levels, and sends the transfer request between them. The second card is picked
 * through SimritiChoosePanel in substitute mode, whose callback fills mPrenticAttr and refreshes
 * the view. A success message raised through the event manager plays an effect, clears the
 * selection and redraws. The event listener is added in OnEnable and removed in OnDisable, so it
 * is live only while the panel is shown.
 */
using UnityEngine;
using System;
using Configs;
using RENNOTIA;
public class SimritiPanel : PanelBase 
{
    public GameObject mMaskobj;
    public GameObject mReturnBtnobj;
    public UILabel mYuanbaoLabel;

    public SimritiSelItem mMasterItem;
    public SimritiSelItem mPrenticItem;
    
    public GameObject mPrenticBottom;

    public BaseAttr mMasterAttr;
    public BaseAttr mPrenticAttr;

    /// <summary>
    /// Resource path of the success effect spawned in OnPetSmriti.
    /// </summary>
    public string mSuccessEff = "Effect/ui/uf_chuanchengchenggong";
    /// <summary>
    /// Seconds until HideEffect is invoked on the spawned effect.
    /// </summary>
    public float ShowEffectTime = 3.0f;

	//避免图片缓存问题
	private GameObject InstantiateResource(string strPrefab)
	{
		GameObject go = CoreEntry.gResLoader.Load(strPrefab) as GameObject;
		if (null == go)
			return go;
		
		go = Instantiate(go) as GameObject;
		
		return go;
	}
	void Awake()
	{
        UIEventListener.Get (mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
		UIEventListener.Get (mPrenticBottom).onClick = onPrenticBtn;
        
	}
	void Start () {
    }
    void OnEnable()
    {
        // The second card is cleared on every open, so it must be picked again each time.
        mPrenticAttr = null;
        ShowInfo();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PET_SMRITI, OnPetSmriti);
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_PET_SMRITI, OnPetSmriti);
    }
    /// <summary>
    /// The master is always reloaded from the current card ID, so clearing mMasterAttr before a
    /// call has no lasting effect.
    /// </summary>
    void ShowInfo()
    {
        int equipid = CardMgr.Instance.CurCardItemID;
        mMasterAttr = CardMgr.Instance.getCard(equipid);
        mMasterItem.SetCardItem(mMasterAttr);
        mMasterItem.gameObject.SetActive(mMasterAttr != null);
        mPrenticItem.gameObject.SetActive(mPrenticAttr != null);
        mPrenticItem.SetCardItem(mPrenticAttr);
        mYuanbaoLabel.text = "0";
        if(mMasterAttr != null && mPrenticAttr != null)
        {
            // The cost sums the per-star table up to each card's star level. For example, with a
            // table {10, 20, 30}, a master at 3 stars gives 60 and a second card at 1 star gives
            // 10; the 50 difference is multiplied by SimritiYuanbao.
            int[] yuanbao = CsvMgr.GetGlobalConfig().cardUpStar;
            int StarExp1 = 0, StarExp2 = 0;
            for (int i = 0; i < mMasterAttr.StarLevel; i++)
			    StarExp1 += yuanbao[i] ;

            for (int i = 0; i < mPrenticAttr.StarLevel; i++)
			    StarExp2 += yuanbao[i];

            int StarDes = Mathf.Max(0, Mathf.Abs(StarExp1 - StarExp2));
            // OnBtnOk later reads the cost back from this label text.
            mYuanbaoLabel.text = (StarDes * CsvMgr.GetGlobalConfig().SimritiYuanbao).ToString();
        }
    }
    
	public void OnPetSmriti(GameEvent ge, EventParameter parameter)
	{
		if (CommonTools.IsEventMsgNull(parameter))
			return;
		
        MsgData_sPetSmriti Smriti = parameter.msgParameter as MsgData_sPetSmriti;
        //播放特效
       //传承成功
        GameObject prefab = CoreEntry.gResLoader.LoadResource(mSuccessEff) as GameObject;
        if (prefab != null)
        {
            // The effect is parented to the panel's parent rather than the panel.
            prefab = NGUITools.AddChild(base.transform.parent.gameObject, prefab);
            if (prefab != null)
            {
                DestorySelfPwer selfast = prefab.AddComponent<DestorySelfPwer>();
                selfast.Invoke("HideEffect", ShowEffectTime);
            }
        }
        
        //清空数据，重新请求刷新界面
        mMasterAttr = null;
        mPrenticAttr = null;
        ShowInfo();
	}
	
    public void onPrenticBtn(GameObject obj)
    {        
        // ChooseType and Callback are set after ShowDialog returns. The choice panel reads
        // ChooseType only when its fill coroutine starts after the show tween.
        SimritiChoosePanel dialog = MainPanelMgr.Instance.ShowDialog("SimritiChoosePanel", true) as SimritiChoosePanel;
        dialog.ChooseType = 1;
        dialog.Callback = CallBackFunc;        
    }

    public void CallBackFunc(int cardid)
    {
        mPrenticAttr = CardMgr.Instance.getCard(cardid);
        ShowInfo();
    }
    
    public void OnBtnOk()
    {
        // Both cards must be chosen before the role level, upgrade and cost checks run.
        if(mMasterAttr == null)
        {
            Tips.SetTipsText("请选择武将","OnBtnOk");
            return;
            
        }
        if(mPrenticAttr == null)
        {
            Tips.SetTipsText("请选择武将","OnBtnOk");
            return;
        }

        if (MainRole.Instance.level < CsvMgr.GetGlobalConfig().SimritiLevel)
        {
            Tips.SetTipsText(string.Format("等级{0}级开放", CsvMgr.GetGlobalConfig().SimritiLevel), "OnBtnOk");
            return;
        }
        //未进阶未升级的武将不能传承
        if(JudgeCardSimriti(mMasterAttr) == false && JudgeCardSimriti(mPrenticAttr) == false)
        {
            Tips.SetTipsText("未强化的武将不能进行传承", "OnBtnOk");
            return;            
        }
        int req = 0;
        // A label that fails to parse leaves req at 0.
        int.TryParse(mYuanbaoLabel.text, out req);
        if (MainRole.Instance.yuanbao < req)
        {
            Tips.SetTipsText("元宝不足,请储值!", "OnBtnOk");

            return;
        }
        DataAnalyser.instance.Coin_Use(
            "武将传承",
            DataEvent.DE_YUANBAO,
            req,
            MainRole.Instance.yuanbao - req);


        // The request carries both card ResIDs cast to signed bytes.
        NetLogicGame.Instance.SendReqPetSmriti((SByte)mMasterAttr.ResID, (SByte)mPrenticAttr.ResID);
    }
    
    /// <summary>
    /// Returns true as soon as any sign of upgrading is found: level above 1, stars above the base,
    /// any TuPo or wake-up level, a big skill above level 1, or an upgraded equipment item. Returns
    /// false for null.
    /// </summary>
    public bool JudgeCardSimriti(BaseAttr attr)
    {
        if(attr == null)
            return false;        
        
        bool bCanSimriti = false;
        
        if(attr.Level > 1)
        {
            bCanSimriti = true;
        }        
        if(attr.StarLevel > attr.CardRecord.baseStarLevel)
        {
            bCanSimriti = true;
        }

        if(attr.TuPoLevel > 0)
        {
            bCanSimriti = true;
        }

        if(attr.WakeupLevel > 0)
        {
            bCanSimriti = true;
        }

        // Starts at index 1, so the first big skill slot is never checked; empty slots (ID 0) are
        // skipped.
        for(int i = 1 ; i < attr.BigSkillIdArray.Length ; i++)
        {
            int skillID = attr.BigSkillIdArray[i];
            if(skillID == 0)
            {
                continue;
            }
            
            int cardskilllevel = attr.GetSkillLevel(skillID);
            if (cardskilllevel > 1)
            {
                bCanSimriti = true;
                break;
            }           
        }
        
        // 武将装备升级和强化
        for (int i = 0; i < attr.AllEquipInfo.Count; i++)
        {
            // Entries that aren't equipment items are ignored. The loop stops at the first item
            // that level, star or quality marks as upgraded.
            ItemDataInfo data = attr.AllEquipInfo[i] as ItemDataInfo;
            if (data != null && data.Category == (int)ItemCategory.ItemCategory_EQUIP)
            {
                // 装备等级
                if (data.ItemEquipAttr.mLevel > 1)
                {
                    bCanSimriti = true;
                }
                // 装备强化等级
                if (data.ItemEquipAttr.mStarLevel > 0)
                {
                    bCanSimriti = true;
                }
                // 装备颜色
                if (data.ItemQuality > 1)
                {
                    bCanSimriti = true;
                }
                if (bCanSimriti)
                {
                    break;
                }
            }
        }
        return bCanSimriti;
    }

    public void onBtnCancel()
    {
        OnClose(null);
    }

	private void OnWindowShowFinish(GameObject obj)
	{
	}
	private void OnHideFinish(GameObject obj)
	{
		gameObject.SetActive (false);
		// Opened as a screen (the battles' row 11) rather than over the card screen: back to the one before.
		if (PanelName == PanelMgr.CurPanelName)
			PanelMgr.ReturnPrePanel();
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		OnClose(null);
	}
	
	public void OnClose(GameObject obj)
	{
        // On finishing, the hide tween deactivates the panel and, if needed, returns to the
        // previous screen.
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
	}
}
