/*
 * Shows the detail screen for the card whose id is in CardMgr.CurCardItemID, and renders its 3D
 * model through a separate panel under the 3D UI root. Init must run first, because it creates
 * that 3D panel and Show and Hide switch it on and off. Show plays the slide-in tween, subscribes
 * to card events and starts RefreshData. RefreshData fills m_cardAttr, mCard and m_isInCardList,
 * updates labels, star progress, hint markers and the model, and the button handlers then read
 * those fields. When the player does not own the card, a PlayerAttr is built from config and most
 * upgrade buttons refuse with a tip.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System.Collections.Generic;
using System;
using RENNOTIA;

public class PanelCardInfo : PanelBase
{

    /// <summary>
    /// Duration in seconds of the enter and leave tweens; AnimationLeave also waits this long
    /// before it changes panel.
    /// </summary>
    public const float ANIM_TIME = 0.4f;
    /// <summary>
    /// Config id of the shown card, copied from CardMgr.CurCardItemID at the start of each
    /// RefreshData pass.
    /// </summary>
    int mCardID = 0;
    Animation mAnimator = null;
    public CardInfoLeftPanel m_CardInfoLeftPanel;
    public SpriteSwith RoleTypeSperite;				//职业
    public SpriteSwith AttributeTypeSprite;				//职业
    public GameObject m_CardUpStarPanel;
    public GameObject m_skillDescPanel;
    public Card5Element m_5ElementPanel;
    public CardCountryBuff m_CardCountryBuff;
    public CardDetailInfo m_CardDetailInfo;
    public CardInfoStarLvlUp m_starLevelUp;
    public GameObject modelParent;
    public CardRoleDrag cardRoleDrag;  //卡牌拖动
    public UISliderEx upstarProgress;   //进阶进度
    public UIStart starLevelProgress;   //星级进度

    public UILabel m_ZiZhi;

    public GameObject m_breakHint;
    public GameObject m_upstarHint;
    public GameObject m_skillHint;
    public GameObject m_LevelUpHint;
    public SkillBtnCtrl[] m_skillBtnArray = new SkillBtnCtrl[3];
    string mModelPath = null;
    /// <summary>
    /// Resource path that Init hands to load3D; the loaded prefab must contain a child named
    /// "modelParent".
    /// </summary>
    string prefabPath3D = "UI/Prefabs/CardInfo/PanelCardInfo3D";
    GameObject mPanel3D;
    public GameObject m_btnUpStarEffect;        //升星按钮特效
    GameObject mRoleModel;
    private PlayerAttr m_cardAttr = null;

    /// <summary>
    /// Read by OnEnable to choose the owned or unowned layout; OnDisable sets it back to true, so a
    /// caller wanting the unowned layout has to set it to false before every enable.
    /// </summary>
    public static bool gShowGainHeroes = true;
    public PlayerAttr CardAttr { get { return m_cardAttr; } set { m_cardAttr = value; } }

    private UIButton m_ButtonSwapEquip;
    public UISprite mCountry;
    public GameObject m_Equipments;
    public UILabel mJinjieLabel;
    public UISprite m_simritiBtn;

    public GameObject m_GainHeroes;
    public GameObject m_UngainHeroes;
    public GameObject m_WingBtn;

    /// <summary>
    /// True when CardMgr.getCard found the card among the player's cards; it gates the hint markers
    /// and the upgrade buttons.
    /// </summary>
    private bool m_isInCardList;
    public CardInfoSKillButton m_CardInfoSKillButton;
    private Configs.Card mCard;
    public GameObject m_btnJoinTeam;
    public UIWidget m_animDragParent;
    public UIWidget m_animTopParent;
    public UIWidget m_animParentRight;
    public UIWidget m_animLeft;

    /// <summary>
    /// Finds child widgets by name; the WingBtn lookup dereferences its result directly, so the
    /// prefab must contain a child of that name.
    /// </summary>
    private void Awake()
    {
        m_simritiBtn = FindComponentDeepSearch<UISprite>("simritiBtn");
        if (m_simritiBtn != null)
        {
            UIEventListener.Get(m_simritiBtn.gameObject).onClick = OnSimritiBtn;
        }
        m_ButtonSwapEquip = FindComponentDeepSearch<UIButton>("ButtonSwapEquip");
        m_WingBtn = FindComponentDeepSearch<Transform>("WingBtn").gameObject;
    }

    /// <summary>
    /// When Init loads it, the 3D panel is a child of the 3D UI root rather than of this object, so
    /// it is destroyed here by hand.
    /// </summary>
    void OnDestroy()
    {
        if (mPanel3D != null)
        {
            UnityEngine.Object.Destroy(mPanel3D);
            mPanel3D = null;
        }

    }
    /// <summary>
    /// Loads the 3D panel once; Show and Hide call mPanel3D.SetActive, so they depend on this
    /// running first.
    /// </summary>
    public override void Init()
    {
        base.Init();
        load3D(prefabPath3D);
    }

    void OnEnable()
    {
        // The equipment container may not be present, so it is only toggled when the lookup
        // returns an object.
        GameObject exe = GuidMgr.GetExeObj("PanelCardInfo", "WujiangEquipBingshuContain(Clone)");

        // Owned layout: equipment and the owned group are shown and the unowned group is hidden;
        // the else branch does the reverse.
        if (gShowGainHeroes)
        {
            if (exe != null)
            {
                exe.SetActive(true);
            }
            m_Equipments.SetActive(true);
            m_GainHeroes.SetActive(true);
            m_UngainHeroes.SetActive(false);
        }
        else
        {
            if (exe != null)
            {
                exe.SetActive(false);
            }
            m_Equipments.SetActive(false);
            m_GainHeroes.SetActive(false);
            m_UngainHeroes.SetActive(true);
        }
    }
    void OnDisable()
    {
        // Restores the default so the next opening shows the owned layout unless a caller sets the
        // flag again.
        gShowGainHeroes = true;
        // Only three events are removed here; the swap-equip listener is removed only in Hide.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_INFO, onEventCardInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_UPSTAR_Complete, OnNetCardUpStar);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_ADD, OnNetCardAdd);
    }

    /// <summary>
    /// Hides renderers instead of deactivating the GameObject, calls the close callback if one is
    /// set, and removes the four listeners that Show adds.
    /// </summary>
    public override void Hide(bool disable)
    {
        this.LastShowTime = Time.time;

        if (m_closeCB != null)
            m_closeCB();
        
        isShown = false;
        CommonTools.SetRenderActive(this.transform, false);
        mPanel3D.SetActive(false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_INFO, onEventCardInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_UPSTAR_Complete, OnNetCardUpStar);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_ADD, OnNetCardAdd);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SWAP_EQUIP, OnEquipmentSwap);
        SetRendereActive(false);
    }

    /// <summary>
    /// The panel's renderers come on before the tweens start; the five-element popup is closed on
    /// every opening, and RefreshData waits until the end of the frame before it reads the current
    /// card.
    /// </summary>
    public override void Show(bool enable)
    {
        LastShowTime = Time.time;
        CommonTools.SetRenderActive(this.transform, true);
        StartCoroutine(AnimationEnter());
        mPanel3D.SetActive(true);
        m_5ElementPanel.gameObject.SetActive(false);
        StartCoroutine(RefreshData());
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_INFO, onEventCardInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_UPSTAR_Complete, OnNetCardUpStar);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_ADD, OnNetCardAdd);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SWAP_EQUIP, OnEquipmentSwap);
        base.Show(true);
        SetRendereActive(true);
    }
    /// <summary>
    /// The coroutine is started by its method name, so renaming RefreshData breaks every call of
    /// this form without a compile error.
    /// </summary>
    void OnEquipmentSwap(GameEvent ge, EventParameter parameter)
    {
        StartCoroutine("RefreshData");
    }
    void Start()
    {
        RefreshData();
        string language = PlayerPrefs.GetString("Language", "English");
        RENNOTIA.LogMgr.UnityLog("当前语言 language = " + language);
        // m_ButtonSwapEquip is assigned in Awake, which runs before Start.
        UIEventListener.Get(m_ButtonSwapEquip.gameObject).onClick = OnSwapEquipClick;

        UIEventListener.Get(m_WingBtn).onClick = OnWingBtnClick;
    }

    private void OnWingBtnClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowPanel("WingPanel", true);
    }

    void OnSwapEquipClick(GameObject obj)
    {
        // The dialog returned by ShowDialog is cast with as and then used directly, so the
        // registered "FastSwapEquipmentUI" must be a FastSwapEquipmentUI.
        FastSwapEquipmentUI window = MainPanelMgr.Instance.ShowDialog("FastSwapEquipmentUI", true) as FastSwapEquipmentUI;
        window.InitData(m_cardAttr.ResID);
    }

    public void onEventCardInfo(GameEvent ge, EventParameter paramter)
    {
        StartCoroutine("RefreshData");
    }
    /// <summary>
    /// Clones the prefab under the given parent, or under the 3D UI root when none is given. It
    /// multiplies the clone's scale by 300, so a unit scale of (1,1,1) becomes (300,300,300), finds
    /// modelParent for the model, and makes the optional "Texture" child 60% opaque.
    /// </summary>
    public void load3D(string prefabPath, GameObject where = null)
    {
        var panel = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        // The prefab is activated before cloning so that the clone starts out active.
        NGUITools.SetActive(panel, true);
        if (where == null)
        {
            GameObject go = mPanelMgr.UIRoot3d;
            mPanel3D = NGUITools.AddChild(go, panel);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, panel);
        }
        mPanel3D.transform.localScale *= 300f;

        modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;
        //透明度
        Transform tf = mPanel3D.transform.FindChild("Texture");
        if (tf != null)
        {
            UITexture texutre = tf.gameObject.GetComponent<UITexture>();
            texutre.color = new Color(1, 1, 1, 0.6f);
        }
    }

	
	public bool InCardList
	{
		get { return m_isInCardList;  }
		set { m_isInCardList = value; }	
	}
	
	
	/// <summary>
	/// Waiting for the end of the frame lets a CurCardItemID set earlier in the same frame be read
	/// here. The method then resolves the card record and its attributes, fills the widgets,
	/// rebuilds the model and sets the hint markers, in that order.
	/// </summary>
	IEnumerator RefreshData()
    {
        yield return new WaitForEndOfFrame();
        mCardID = CardMgr.Instance.CurCardItemID;

        mCard = CsvLoader.GetRecordCard(mCardID);
		// A null result means the player does not own this card; a PlayerAttr is then built from
		// the config id alone.
		m_cardAttr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
		m_isInCardList = true;
		
		if(m_cardAttr == null)
		{
			m_isInCardList = false;
			m_cardAttr = new PlayerAttr(mCardID);
			m_cardAttr.refreshAttrs();
		}

        
        // The quality label shows attr scaled by 100 after the literal prefix.
        m_ZiZhi.text = string.Format("资质{0}", m_cardAttr.CardBase.attr * 100);       
        AttributeTypeSprite.SetSpriteByIndex(m_cardAttr.CardRecord.cardJob);
        int roleTypeIndex = m_cardAttr.QualityInt - 3;                       //资质带框
        ItemCommonFunc.SetIconBySplitName(ref RoleTypeSperite.mTargetSprite, m_cardAttr.CardRecord.qualityIcon);               //武将资质方框
        RoleTypeSperite.mTargetSprite.MakePixelPerfect();
       
        // Only camps 1 to 4 set a flag sprite; any other value leaves the sprite from the
        // previously shown card.
        switch (mCard.cardCamp)
        {
            case 1: mCountry.spriteName = "WJ_wgg_icon"; break;  //武将阵营标志在图集的名字
            case 2: mCountry.spriteName = "WJ_sg_icon"; break;
            case 3: mCountry.spriteName = "WJ_wg_icon"; break;
            case 4: mCountry.spriteName = "WJ_qx_icon"; break;
        }

        mJinjieLabel.text = "进阶";
        // For unowned cards the button label becomes "招募", which onBtnUpStar checks, and the
        // attributes are rebuilt with CardMgr's qinYanCardList passed in before refreshAttrs.
        if (!m_isInCardList)
        {
            mJinjieLabel.text = "招募";
            m_cardAttr = new PlayerAttr(mCardID);
            m_cardAttr.SetQingYuanHeroes(CardMgr.Instance.qinYanCardList);
            m_cardAttr.refreshAttrs(); //添加属性刷新
        }
        
        
        //左边Panel
        m_CardInfoLeftPanel.RefreshData(m_cardAttr);

        // The join-team button is hidden on every refresh.
        m_btnJoinTeam.SetActive(false);

        //进阶丹数量
        upstarProgress.CurValue = BagMgr.Instance.GetItemCountByItemID(mCard.fragmentId);

        //计算星级 
        GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);
        
        // Only stars between 1 and MAX_STAR_LEVEL-1 get a progress target. An owned card needs
        // cardUpStar[StarLevel]; when ServerID is 0 the target is the sum of entries
        // 0..StarLevel-1. With cardUpStar {10,20,40} and star 2, that is 40 owned or 30 with
        // ServerID 0, and the button effect lights once the fragment count reaches the target.
        if (m_cardAttr.StarLevel > 0 && m_cardAttr.StarLevel < CardMgr.MAX_STAR_LEVEL)
        {
            upstarProgress.MaxValue = cfg.cardUpStar[m_cardAttr.StarLevel];
            if (m_cardAttr.ServerID == 0)
            {
                upstarProgress.MaxValue = 0;
                for (int i = 0; i < m_cardAttr.StarLevel; ++i)
                {
                    upstarProgress.MaxValue += cfg.cardUpStar[i];
                }
            }

            if (upstarProgress.CurValue < upstarProgress.MaxValue)
            {               
                m_btnUpStarEffect.SetActive(false);
            }
            else 
            {
                m_btnUpStarEffect.SetActive(true);
            }
            
        }
        else
        {
            m_btnUpStarEffect.SetActive(false);
            upstarProgress.MaxValue = 0;
        }
        // The star display gets the raw star level, including 0.
        starLevelProgress.CurValue = m_cardAttr.StarLevel;

        // Falls back to card record 1 when the current id has no record.
        if (mCard == null)
        {
            mCard = CsvLoader.GetRecordCard(1);     //如果没找到武将,就显示第一个武将
        }

        //load the model
        if (mRoleModel != null)
        {
            // The previous card's model is destroyed before the next one is created, so switching
            // cards does not stack models.
            UnityEngine.Object.Destroy(mRoleModel);
            mRoleModel = null;
        }
        
        CreatureDisplayDesc mDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);
        // The detail-view model is loaded from the display path with "_XQ" appended.
        string mModelPath = mDisplayDesc.modelPath + "_XQ";
        GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath) as GameObject;
        // When the model is missing, only an error is logged; no model is shown and the drag
        // component keeps its previous model.
        if (rolePrefab == null)
        {
            LogMgr.UnityError(string.Format("{0}没有找到模型:{1},  ", CardAttr.CardRecord.name, mModelPath));
        }
        else
        {
            //武将模型只是骨骼为单位 所以要实例化	
            mRoleModel = (GameObject)UnityEngine.Object.Instantiate(rolePrefab);

            float scale = mRoleModel.transform.localScale.x;

            mRoleModel.transform.parent = modelParent.transform;
            // The prefab's own scale is replaced by the uniform UISacle value from the display
            // config, and the model is placed at modelParent's origin with no rotation.
            mRoleModel.transform.localScale = new Vector3(mDisplayDesc.UISacle, mDisplayDesc.UISacle, mDisplayDesc.UISacle);
            mRoleModel.transform.localPosition = Vector3.zero;
            mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);

            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            // Queues the "standby" clip; the model must have an Animation component.
            mAnimator.PlayQueued("standby");

            // Lets the drag component rotate the new model and return it to "standby".
            cardRoleDrag.setCardAttr(m_cardAttr);
            cardRoleDrag.setModel(mRoleModel, "standby");
        }

        // Calls the sibling CardInfoMgr's OnEnable directly so that it refreshes for the new card.
        GetComponent<CardInfoMgr>().OnEnable();
        RefreshEquip();


        // Each hint needs both its own upgrade check and the player level for that feature; the
        // level-up hint has no level gate, and all hints are off for unowned cards.
        if (m_isInCardList)
        {
            m_upstarHint.SetActive(CUUpstar.IsCanUp(m_cardAttr) && !(MainRole.Instance.level < UIConfig.LVL_CARD_UpStar));
            m_breakHint.SetActive(CUBreakThrough.IsCanUp(m_cardAttr) && !(MainRole.Instance.level < UIConfig.LVL_CARD_TuPo));
            m_skillHint.SetActive(CUSkill.IsCanUp(m_cardAttr) && !(MainRole.Instance.level < UIConfig.LVL_CARD_SkillUp));
            m_LevelUpHint.SetActive(CUUplevel.IsCanUp(m_cardAttr));
        }
        else
        {
            m_upstarHint.SetActive(false);
            m_breakHint.SetActive(false);
            m_skillHint.SetActive(false);
            m_LevelUpHint.SetActive(false);
        }
    }

    /// <summary>
    /// The slide-out tween runs first, and the panel change happens when AnimationLeave finishes.
    /// </summary>
    public void OnReturnButton()
    {
        StartCoroutine(AnimationLeave());
        
    }

    void RegisterButtonClick(GameObject button)
    {

    }
    void ReturnButtonClick(GameObject button)
    {

    }

    public void EnableControl(bool enabled)
    {
    }






    /// <summary>
    /// 网络收到招募卡牌
    /// </summary>
    void OnNetCardAdd(GameEvent ge, EventParameter parameter)
    {
        // The event parameter must carry a MsgData_sPetAdd; its petid is passed on to the lottery
        // award window.
        MsgData_sPetAdd mgAdd = parameter.msgParameter as MsgData_sPetAdd;
        ChoukaAwardWnd.LotteryCardChip(mgAdd.petid);
    }

    /// <summary>
    /// Set by onBtnUpStar just before the recruit confirmation, and read when the confirm callback
    /// requirCallCard runs.
    /// </summary>
    int nCardID;
    void requirCallCard()
    {
        // The id is sent as a byte, so values above 255 wrap; for example, 300 is sent as 44.
        NetLogicGame.Instance.sendPetGet((byte)nCardID);
    }

    /// <summary>
    /// 武将进阶
    /// </summary>
    public void onBtnUpStar()
    {
        //找到
        PanelCardInfo uiCardInfo = NGUITools.FindInParents<PanelCardInfo>(gameObject);
        // Reads the attributes from the PanelCardInfo found in this object's parents, not from
        // m_cardAttr directly.
        PlayerAttr cardAttr = uiCardInfo.CardAttr;
        GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);

        int curCardNum = 0;
        // Recruit path, used when RefreshData set the "招募" label. The loop assigns rather than
        // adds, so the requirement ends as cardUpStar[StarLevel-1], or 0 at star 0; with
        // {10,20,40} and star 3 that is 40, and strictly more fragments are needed.
        if (mJinjieLabel.text.Equals("招募"))
        {
             curCardNum = BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);
             int needCardNum = 0;
             for (int i = 0; i < m_cardAttr.StarLevel; ++i)
             {
                 needCardNum = cfg.cardUpStar[i];
             }

             // The confirmation dialog only appears when the fragment count passes the requirement
             // and the card has no ServerID; in every other case the draw panel opens instead.
             if (curCardNum > needCardNum && cardAttr.ServerID == 0)
             {
                 nCardID = cardAttr.ResID;
                 string sTipInfo = string.Format("你确定要招募武将({0})吗?", cardAttr.CardRecord.name);
                 TipsDialog.SetTipsText(sTipInfo, "确定", "取消", requirCallCard, null);
             }
             else
             {
                 MainPanelMgr.Instance.ShowPanel("ChoukaPanel", true, null);
             }
             return;

        }

        int cardID = CardMgr.Instance.CurCardItemID;
        curCardNum = BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);




        // Stars outside 1..MAX_STAR_LEVEL-1 show the maximum-quality tip and send nothing; a
        // shortage of fragments opens the item source window for the fragment.
        if (cardAttr.StarLevel > 0 && cardAttr.StarLevel < CardMgr.MAX_STAR_LEVEL)
        {
            if (curCardNum < cfg.cardUpStar[cardAttr.StarLevel])
            {
                sourceWindow.ShowSourceItem(cardAttr.CardRecord.fragmentId);
            }
        }
        else
        {
            //max
            Tips.SetTipsText("当前已达到最高品质!", "onBtnUpStar");
            return;
        }



        // The server id is cast to byte, the same as in requirCallCard.
        NetLogicGame.Instance.sendPetUpStar((byte)cardAttr.ServerID);
              
    }
    public void OnBtnYuanfen()
    {
        Tips.SetTipsText(Localization.Get("COM_NotOpenVersion"), "OnBtnYuanfen");
        return;
    }
    /// <summary>
    /// 网络收到进阶回调
    /// </summary>
    void OnNetCardUpStar(GameEvent ge, EventParameter parameter)
    {
        // The refresh starts before the up-star dialog opens, but its data lands only at the end
        // of the frame.
        StartCoroutine("RefreshData");
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_CardUpStarPanel.gameObject, true);
    }

    public void OnBtnSkill()
    {
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_skillDescPanel.gameObject, true);
    }

    public void OnSkill(GameObject go)
    {
        // The clicked object must carry a SkillBtnCtrl, whose SkillID is copied into the skill
        // panel before the panel is shown.
        m_skillDescPanel.GetComponent<CardSkillPanel>().SkillID = go.GetComponent<SkillBtnCtrl>().SkillID;
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_skillDescPanel.gameObject, true);
    }

    void OnBtn5Element()
    {
        // The popup reads its card from this field, so the field is set before the dialog is
        // shown.
        m_5ElementPanel.cardAttr = m_cardAttr;
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_5ElementPanel.gameObject, true);
    }

    public void onBtnDetailData()
    {
        MainPanelMgr.Instance.ShowPanel("EquipSuitPanel", true);
    }

    public void onBtnStarLevelUp()
    {
        // Passing the negation of the current active state makes the button a toggle: it opens the
        // popup when hidden and closes it when shown.
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_starLevelUp.gameObject, !m_starLevelUp.gameObject.active);
    }

    public void onBtnJob()
    {
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_CardDetailInfo.gameObject, !m_CardDetailInfo.gameObject.active);
    }
    
    public void onBtnCountry(GameObject obj)
    {
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_CardCountryBuff.gameObject, !m_CardCountryBuff.gameObject.active);
    }
    
    public void onBtnElement()
    {
        MainPanelMgr.Instance.mutexDialogMgr.showDialog(m_5ElementPanel.gameObject, !m_5ElementPanel.gameObject.active);
    }

    public void onBtnJoinTeam()
    {
        // If the team panel is already on top of the panel stack, the code returns to it instead
        // of opening a second copy; the selected card is stored in the team panel's static field
        // after navigating.
        if (MainPanelMgr.Instance.PanelNameStack.Peek().Equals("PanelCardTeam"))
        {
            MainPanelMgr.Instance.ReturnPrePanel();
        }
        else
        {
            MainPanelMgr.Instance.ShowPanel("PanelCardTeam", true);
        }

        PanelCardTeam.s_selCardAttr = m_cardAttr;
    }

    public void onBtnViewDetail()
    {
        LogMgr.Log("onBtnViewDetail");
    }

    //0.12 更新 4种弹窗
    public void onBtnAddExp()
    {
        LogMgr.Log("onBtnAddExp");
        // Unlike the other upgrade buttons, adding experience has no player-level gate, only the
        // ownership check.
        if (!m_isInCardList)
        {
            Tips.SetTipsText(" 该武将未招募 !", "onBtnSkillUpGrade");
            return;
        }
        PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.LEVEL);
    }

    public void onBtnBreak()
    {
        // Each gated button checks the player level first and ownership second, so an unowned card
        // at too low a level shows the level tip.
        if (MainRole.Instance.level < UIConfig.LVL_CARD_TuPo)
        {
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_CARD_TuPo), "onBtnSkillUpGrade");
            return;
        }
        if (!m_isInCardList)
        {
            Tips.SetTipsText(" 该武将未招募 !", "onBtnBreak");
            return;
        }
        LogMgr.Log("onBtnBreak");
        PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.BREAK);
    }

    public void onBtnStarUpgrade()
    {
        if (MainRole.Instance.level < UIConfig.LVL_CARD_UpStar)
        {
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_CARD_UpStar), "onBtnSkillUpGrade");
            return;
        }
        if (!m_isInCardList)
        {
            Tips.SetTipsText(" 该武将未招募 !", "onBtnStarUpgrade");
            return;
        }
        LogMgr.Log("onBtnUpStar");
        PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.STAR);
    }

    public void onBtnSkillUpGrade()
    {
        if (MainRole.Instance.level < UIConfig.LVL_CARD_SkillUp)
        {
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_CARD_SkillUp), "onBtnSkillUpGrade");
            return;
        }
        if (!m_isInCardList)
        {
            Tips.SetTipsText(" 该武将未招募 !", "onBtnSkillUpGrade");
            return;
        }
        LogMgr.Log("onBtnSkillUpGrade");
        PanelCardUpgrade.showPanel(PanelCardUpgrade.PannelNames.SKILL);
    }

    public void onBtnJiBan()
    {
        PanelCardInfoDetail.showPanel(PanelCardInfoDetail.PannelNames.QING_YUAN);
    }

    public void onBtnWakeUp()
    {
        if (MainRole.Instance.level < UIConfig.LVL_CARD_WakeUp)
        {
            Tips.SetTipsText(string.Format("等级{0}级开放", UIConfig.LVL_CARD_WakeUp), "onBtnWakeUp");
            return;
        }
        if (!m_isInCardList)
        {
            Tips.SetTipsText(" 该武将未招募 !", "onBtnWakeUp");
            return;
        }
        LogMgr.Log("onBtnWakeUp");
        
        GlobalConfigure GlobalConfig = CsvMgr.GetGlobalConfig();
        // Awakening also needs the card's star level to reach juexingOpenStar from the global
        // config.
        if (CardAttr.StarLevel < GlobalConfig.juexingOpenStar)
        {
            Tips.SetTipsText("武将达到" + GlobalConfig.juexingOpenStar + "星开启觉醒", "onBtnWakeUp");
            return;
        }
        
        // The panel is shown first so that GetPanel returns an instance, which is then given the
        // card's attributes.
        MainPanelMgr.Instance.ShowPanel("HeroWakeupUI", true);
        HeroWakeupUI window = MainPanelMgr.Instance.GetPanel("HeroWakeupUI") as HeroWakeupUI;
        window.InitData(CardAttr);
        
    }
	
	public void onBtnNextCard()
	{
		LogMgr.Log("onBtnNextCard");
		// If the current id is not in the sorted list, IndexOf returns -1 and the next entry is
		// index 0. The step only happens when the player owns the next card.
		List<int> listIndex = CardMgr.Instance.CurSortCardIDList;
		int idx =  listIndex.IndexOf(CardMgr.Instance.CurCardItemID);
		
		if(idx+1 < listIndex.Count)
		{
			if(CardMgr.Instance.getCard(listIndex[idx+1]) != null)
			{
				CardMgr.Instance.CurCardItemID = listIndex[idx+1];
				StartCoroutine(RefreshData());
                // Listeners hear about the change right away, while this panel's own refresh
                // completes at the end of the frame.
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO_CHANGE, null);
			}
		}
		
	}
	
	public void onBtnPreCard()
	{
		LogMgr.Log("onBtnPreCard");
		List<int> listIndex = CardMgr.Instance.CurSortCardIDList;
		int idx = listIndex.IndexOf(CardMgr.Instance.CurCardItemID);
		
		// There is no ownership check here; an index of 0 or -1 leaves the card unchanged.
		if(idx-1 >= 0)
		{
			CardMgr.Instance.CurCardItemID = listIndex[idx-1];
			StartCoroutine(RefreshData());
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO_CHANGE, null);
		}
	}
    /// <summary>
    /// Asks the equipment container, when it is present, to redraw the current card's equipment.
    /// </summary>
    public void RefreshEquip()
    {
        //刷新英雄装备
        GameObject exeObj = GuidMgr.GetExeObj("PanelCardInfo", "WujiangEquipBingshuContain(Clone)");

        if (exeObj != null)
        {
            WujiangEquipBingshuContain equipContain = exeObj.GetComponent<WujiangEquipBingshuContain>();
            equipContain.ReshEquipRoleItem();
        }
    }
    //动画 进入和退出
    private IEnumerator AnimationEnter()
    {
        // The top group starts one height above its rest position and the right group 1.2 widths
        // to the right; a 400-wide right group starts at x 480. After 0.3 seconds both tween to
        // zero over ANIM_TIME.
        m_animTopParent.transform.localPosition = new Vector3(0, m_animTopParent.height, 0);
        m_animParentRight.transform.localPosition = new Vector3(m_animParentRight.width*1.2f, 0, 0);
        
        yield return new WaitForSeconds(0.3f);
        TweenPosition tw = TweenPosition.Begin(m_animTopParent.gameObject, ANIM_TIME, Vector3.zero);
        TweenPosition.Begin(m_animParentRight.gameObject, ANIM_TIME, Vector3.zero);

        
        //******【强制引导事件】*********
        EventDelegate.Add(tw.onFinished, MsgToGuide);
        
    }
    
    void TweenPositionFinish()
    {

        GuidDataMgr.SendMsgToGuideMgr("PanelCardTeam");
        GuidDataMgr.SendMsgToGuideMgr("xxxxxxx");

    }

    //发送进度
    void MsgToGuide()
    {
        // Called when the top tween finishes, to report this panel to the guide manager.
        GuidDataMgr.SendMsgToGuideMgr("PanelCardInfo");
    }

    private IEnumerator AnimationLeave()
    {
        // Reverses the enter tweens and waits for them to finish. The previous panel is restored
        // only when it is PanelCardTeam or PanelCardList and ReturnPrePanel succeeds; every other
        // case opens PanelMainUI.
        TweenPosition tw = TweenPosition.Begin(m_animTopParent.gameObject, ANIM_TIME, new Vector3(0, m_animTopParent.height, 0));
        TweenPosition.Begin(m_animParentRight.gameObject, ANIM_TIME, new Vector3(m_animParentRight.width * 1.2f, 0, 0));
        yield return new WaitForSeconds(ANIM_TIME);


        string preName = MainPanelMgr.Instance.GetPrePanelName();
        if (MainPanelMgr.Instance.GetPrePanelName() == null)
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
        }
        else if (MainPanelMgr.Instance.GetPrePanelName().Equals("PanelCardTeam"))
        {
            if (!PanelMgr.ReturnPrePanel())
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
            }
        }
        else if (MainPanelMgr.Instance.GetPrePanelName().Equals("PanelCardList"))
        {
            if (!PanelMgr.ReturnPrePanel())
            {
                MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
            }
        }
        else
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
        }
        
    }

    public void OnSimritiBtn(GameObject obj)
    {
        // Opens the simriti dialog with 0 as its extra argument.
        MainPanelMgr.Instance.ShowDialog("SimritiPanel", true, 0);
    }

}
