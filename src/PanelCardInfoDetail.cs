/*
 * Detail panel for the card whose id is in CardMgr.Instance.CurCardItemID, whether held or not.
 * Init loads a 3D prefab under the UI 3D root. Show activates it, starts the RefreshData coroutine
 * and subscribes to GE_UI_CARD_INFO, and Hide deactivates it and unsubscribes. RefreshData waits
 * until end of frame, reads the card record and builds a temporary PlayerAttr for cards not held.
 * It then fills labels and sprites, rebuilds the role model, selects the tab requested through
 * s_nextPanel and passes the attribute to every sub panel. Buttons move to other cards or send
 * recruit and star-up requests.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

public class PanelCardInfoDetail : PanelBase
{
    /// <summary>
    /// Values other than None index m_toggles directly, so each must be a valid index into that
    /// array.
    /// </summary>
    public enum PannelNames
    {
        None = -1,
        INFO = 0,
        QING_YUAN = 1,
        SKILL = 2,
        TIAN_FU =3,
    }
    string prefabPath3D = "UI/Prefabs/CardInfo/PanelCardInfoUpgrade3D";
    private int mCardID;

    Animation mAnimator;

    public SpriteSwith RoleTypeSperite;
    public SpriteSwith AttributeTypeSprite;
    public GameObject m_CardUpStarPanel;
    public GameObject m_skillDescPanel;

    public SkillBtnCtrl[] m_skillBtnArray = new SkillBtnCtrl[3];

    public Card5Element m_5ElementPanel;
    public CardCountryBuff m_CardCountryBuff;
    public CardDetailInfo m_CardDetailInfo;
    public CardInfoStarLvlUp m_starLevelUp;
    public GameObject modelParent;
    public CardRoleDrag cardRoleDrag;

    public UISliderEx upstarProgress;
    public UIStart starLevelProgress;

    public UILabel m_ZiZhi;
    public UILabel m_LabelZiZhiDetail;

    public GameObject m_btnUpStarEffect;
    private GameObject mRoleModel;

	void Awake()
	{
        mCountry = transform.FindChild("Container - Top/Container/Sprite_country").GetComponent<UISprite>();

        // The resource-path button is wired in code to OnGetResBtnClick.
        UIEventListener.Get(transform.FindChild("Container_center/btnResPath").gameObject).onClick = OnGetResBtnClick;
	}

    private void OnDestroy()
    {
        // When load3D gets no parent, the 3D panel lives under the shared 3D UI root rather than
        // under this panel, so it is destroyed explicitly here.
        if (mPanel3D != null)
        {
            Destroy(mPanel3D);
            mPanel3D = null;
        }
    }

    string mModelPath;
    GameObject mPanel3D;
    public override void Init()
    {
        base.Init();

        load3D(prefabPath3D);
    }

    private void OnEnable()
    {
        // Defaults to the INFO tab when nobody asked for one; showPanel can still overwrite this
        // in the same frame.
        if (s_nextPanel == PannelNames.None)
        {
            s_nextPanel = PannelNames.INFO;
        }
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
        RefreshData();
    }

    public void onEventCardInfo(GameEvent ge, EventParameter paramter)
    {
        StartCoroutine(RefreshData());
    }

    /// <summary>
    /// The loaded asset itself is activated before cloning, so the copy starts active. The copy
    /// goes under where, or under the panel manager's 3D root when where is null. modelParent is
    /// then re-pointed at the copy's child, replacing any value set in the Inspector.
    /// </summary>
    public void load3D(string prefabPath, GameObject where = null)
    {
        GameObject obj = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        NGUITools.SetActive(obj, true);
        GameObject root;
        if (where == null)
        {
            root = mPanelMgr.UIRoot3d;
            mPanel3D = NGUITools.AddChild(root, obj);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, obj);
        }
        // Multiplies whatever scale the prefab already has by 300.
        mPanel3D.transform.localScale *= 300;
        modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;

        Transform texTransform = mPanel3D.transform.FindChild("Texture");
        if (texTransform != null)
        {
            UITexture texture = texTransform.gameObject.GetComponent<UITexture>();
            // An optional Texture child is drawn at 60% opacity.
            texture.color = new Color(1f, 1f, 1f, 0.6f);
        }
    }

    public override void Show(bool enable)
    {
        base.Show(enable);
        // mPanel3D is created in Init, so Init must have run before Show.
        mPanel3D.SetActive(true);
        StartCoroutine(RefreshData());
        // Paired with RemoveListener in Hide; every card-info event re-runs RefreshData for the
        // current id.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_INFO, onEventCardInfo);
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
        mPanel3D.SetActive(false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_INFO, onEventCardInfo);
    }

    private bool m_isInCardList;
    public bool InCardList
    {
        get
        {
            return m_isInCardList;
        }
        set
        {
            m_isInCardList = value;
        }
    }

    private Configs.Card mCard;
    public PlayerAttr CardAttr
    {
        get
        {
            return m_cardAttr;
        }
        set
        {
            m_cardAttr = value;
        }
    }

    private PlayerAttr m_cardAttr;
    protected UISprite mCountry;
    public UILabel mJinjieLabel;
    
    System.Collections.IEnumerator RefreshData()
    {
        // The end-of-frame wait lets a caller such as showPanel set s_nextPanel after ShowPanel
        // returns in the same frame.
        yield return new WaitForEndOfFrame();

        mCardID = CardMgr.Instance.CurCardItemID;
        mCard = Configs.CsvLoader.GetRecordCard(mCardID);
        m_cardAttr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);

        // Camps 1 to 4 choose a sprite; any other value leaves the previous sprite in place.
        switch (mCard.cardCamp)
        {
            case 1:
                mCountry.spriteName = "WJ_wgg_icon";
                break;
            case 2:
                mCountry.spriteName = "WJ_sg_icon";
                break;
            case 3:
                mCountry.spriteName = "WJ_wg_icon";
                break;
            case 4:
                mCountry.spriteName = "WJ_qx_icon";
                break;

        }

        m_isInCardList = true;
        // For a card not held, a PlayerAttr is built from the id, CardMgr.Instance.qinYanCardList
        // is passed to SetQingYuanHeroes and the attributes are recomputed; InCardList then reads
        // false.
        if (m_cardAttr == null)
        {
            m_isInCardList = false;
            m_cardAttr = new PlayerAttr(mCardID);
            m_cardAttr.SetQingYuanHeroes(CardMgr.Instance.qinYanCardList);
            m_cardAttr.refreshAttrs();
        }

        starLevelProgress.CurValue = m_cardAttr.StarLevel;

        // CardBase.attr is shown multiplied by 100 in both labels, e.g. 0.05 becomes 5.
        m_ZiZhi.text = string.Format("资质{0}", m_cardAttr.CardBase.attr*100);
        m_LabelZiZhiDetail.text = "武将每升一级增加" + m_cardAttr.CardBase.attr*100 + "%的基础属性";

        AttributeTypeSprite.SetSpriteByIndex(m_cardAttr.CardRecord.cardJob);


        ItemCommonFunc.SetIconBySplitName(ref RoleTypeSperite.mTargetSprite, m_cardAttr.CardRecord.qualityIcon);
        RoleTypeSperite.mTargetSprite.MakePixelPerfect();

        #region Model
        if (mCard == null)
        {
            mCard = Configs.CsvLoader.GetRecordCard(1);
        }
        // The previous model is destroyed first, so only one role model sits under modelParent.
        if (mRoleModel != null)
        {
            Destroy(mRoleModel);
            mRoleModel = null;
        }
        Configs.CreatureDisplayDesc mDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);
        // The detail model path is the display model path plus the _XQ suffix; a missing asset is
        // only logged, and the panel is left without a model.
        string mModelPath = mDisplayDesc.modelPath + "_XQ";
        GameObject rolePrefab = CoreEntry.gResLoader.Load(mModelPath, 0f, string.Empty, false) as GameObject;
        if (rolePrefab == null)
        {
            LogMgr.UnityError(string.Format("{0}没有找到模型:{1},  ", CardAttr.CardRecord.name, mModelPath));
        }
        else
        {
            mRoleModel = GameObject.Instantiate(rolePrefab) as GameObject;
            mRoleModel.transform.parent = modelParent.transform;
            mRoleModel.transform.localPosition = Vector3.zero;
            mRoleModel.transform.localRotation = Quaternion.EulerAngles(Vector3.zero);

            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            // The drag helper receives the same attribute and the same standby clip name.
            mAnimator.PlayQueued("standby");
            cardRoleDrag.setCardAttr(m_cardAttr);
            cardRoleDrag.setModel(mRoleModel, "standby");
        }

        #endregion

        this.GetComponent<CardInfoMgr>().OnEnable();
        GuidDataMgr.SendMsgToGuideMgr("PanelCardInfo");
        // A requested tab is applied once and then cleared, so later refreshes from next, previous
        // or events keep the tab the user is on.
        if (s_nextPanel != PannelNames.None)
        {
            m_toggles[(int)s_nextPanel].value = true;
            s_nextPanel = PannelNames.None;
        }
        // Every sub panel receives the same attribute, whether held or temporary.
        for (int i = 0; i < m_panels.Length; ++i)
        {
            m_panels[i].OnRefreshData(m_cardAttr);
        }
    }

    public static void showPanel(PannelNames panel)
    {
        MainPanelMgr.Instance.ShowPanel("PanelCardInfoDetail", true, null);
        s_nextPanel = panel;
    }
    public void OnReturnButton()
	{
        // Falls back to the main UI when there is no previous panel to return to.
        if (!PanelMgr.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true, null);
        }
    }
	void ReturnButtonClick(GameObject button)
	{
	}

    private void OnNetCardAdd(GameEvent ge, EventParameter parameter)
    {
        // Expects the event parameter to carry an MsgData_sPetAdd whose petid goes to
        // ChoukaAwardWnd.
        MsgData_sPetAdd petAdd = parameter.msgParameter as MsgData_sPetAdd;

        ChoukaAwardWnd.LotteryCardChip(petAdd.petid);
    }

    /// <summary>
    /// The card id stored by onBtnUpStar for the recruit confirmation callback.
    /// </summary>
    int nCardID=0;
    private void requirCallCard()
    {
        // The cast to byte keeps only the low 8 bits, so an id of 300 would be sent as 44.
        RENNOTIA.NetLogicGame.Instance.sendPetGet((byte)nCardID);
    }
    /// <summary>
    /// mJinjieLabel's text decides the action: when it reads 招募 the button recruits, otherwise it
    /// raises the star level. The card comes from the parent PanelCardInfo.
    /// </summary>
    public void onBtnUpStar()
    {
        PanelCardInfo pcardInfo = NGUITools.FindInParents<PanelCardInfo>(gameObject);
        RENNOTIA.PlayerAttr cardAttr = pcardInfo.CardAttr;
        GlobalConfigure global = CsvLoader.GetRecordGlobalConfigure(1);

        int curItemCount = 0;

        if (mJinjieLabel.text.Equals("招募"))
        {
            curItemCount = BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);
            int totalCount = 0;
            // totalCount ends as the last entry visited, cardUpStar[StarLevel - 1], or 0 when
            // StarLevel is 0.
            for (int i = 0; i < m_cardAttr.StarLevel; ++i)
            {
                totalCount = global.cardUpStar[i];
            }
            // Recruiting needs strictly more fragments than totalCount and a ServerID of 0;
            // otherwise ChoukaPanel opens.
            if (curItemCount>totalCount&& cardAttr.ServerID==0)
            {
                nCardID = cardAttr.ResID;
                string sTip = string.Format("你确定要招募武将({0})吗?", cardAttr.CardRecord.name);
                
                RENNOTIA.TipsDialog.SetTipsText(sTip, "确定", "取消", requirCallCard, null);
            }
            else
            {
                MainPanelMgr.Instance.ShowPanel("ChoukaPanel");
            }

        }
        else
        {
            int cardResID =CardMgr.Instance.CurCardItemID;
            curItemCount = BagMgr.Instance.GetItemCountByItemID(cardAttr.CardRecord.fragmentId);
            // Star levels from 1 to MAX_STAR_LEVEL - 1 can still rise, and the next star costs
            // cardUpStar[StarLevel] fragments, e.g. StarLevel 2 needs cardUpStar[2]. Level 0 or
            // the maximum shows the top-quality tip and sends nothing.
            if (cardAttr.StarLevel > 0 && cardAttr.StarLevel < CardMgr.MAX_STAR_LEVEL)  // 满级就不弹
            {
                // With too few fragments, the source window for the fragment item opens and no
                // request is sent.
                if (curItemCount < global.cardUpStar[cardAttr.StarLevel])
                {
                    sourceWindow.ShowSourceItem(cardAttr.CardRecord.fragmentId);
                    return;
                }
            }
            else
            {
                RENNOTIA.Tips.SetTipsText("当前已达到最高品质!");
                return;
            }

            // The request uses the card's server id, cast to byte.
            RENNOTIA.NetLogicGame.Instance.sendPetUpStar((byte)cardAttr.ServerID);
        }

        
    }


    public void OnBtnYuanfen()
    {
        Tips.SetTipsText(Localization.Get("COM_NotOpenVersion"));
    }

    public void OnGetResBtnClick(GameObject go)
    {
        int cardResID = CardMgr.Instance.CurCardItemID;
        Configs.Card cardRecord = Configs.CsvLoader.GetRecordCard(cardResID);
        sourceWindow.ShowSourceItem(cardRecord.fragmentId);
    }
    public void onBtnNextCard()
    {
  
        LogMgr.Log("onBtnNextCard");
        List<int> cardIdList = CardMgr.Instance.CurSortCardIDList;
        // IndexOf returns -1 when the current id is not in the sorted list, so Next jumps to the
        // first entry. At the last entry Next does nothing.
        int curIndex = cardIdList.IndexOf(CardMgr.Instance.CurCardItemID);
        if (curIndex + 1 < cardIdList.Count)
        {
            CardMgr.Instance.CurCardItemID = cardIdList[curIndex + 1];
            StartCoroutine(RefreshData());
        }
    }

    public void onBtnPreCard()
    {
        LogMgr.Log("onBtnPreCard");
        List<int> cardIdList = CardMgr.Instance.CurSortCardIDList;
        int curIndex = cardIdList.IndexOf(CardMgr.Instance.CurCardItemID);
        // With an index of -1 or 0 the test fails, so Previous does nothing.
        if (curIndex - 1 >= 0)
        {
            CardMgr.Instance.CurCardItemID = cardIdList[curIndex - 1];

            StartCoroutine(RefreshData());
        }
    }
    public UIToggle[] m_toggles;
    public CIDToggleBase[] m_panels;
    /// <summary>
    /// Static, so a tab request made before the panel exists survives until the next RefreshData
    /// consumes it.
    /// </summary>
    private static PannelNames s_nextPanel = PannelNames.None;
}
