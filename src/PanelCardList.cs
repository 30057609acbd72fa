/*
 * Shows the attributes, camp and job icons, star level and 3D model of one selected card, and
 * returns to the previous panel on request. Start runs Init, which instantiates the 3D prefab
 * before selecting the card recorded in CardMgr. The CurSelCard setter drives RefreshData, which
 * needs the modelParent found while loading. While enabled, the panel listens for the card refresh
 * event and redraws only for the selected card. Show and Hide switch the 3D scene together with
 * the panel.
 */
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Configs;
//英雄界面
public class PanelCardList : PanelBase
{
    public UILabel m_cardName;
    public UISliderEx m_cardStarLevel;
    public UILabel m_hp;
    public UILabel m_pAttack;
    public UILabel m_pDefence;
    public UILabel m_mAttack;
    public UILabel m_mDefence;
    public UILabel m_Speed;
    public CardRoleDrag m_CardRoleDrag;
    public UISprite m_country;
    public UISprite m_job;
    public UISprite m_element;
    private CommonTopBar m_CommonTopBar;
    public List<UISprite> m_skillIconList = new List<UISprite>();
    private string prefabPath3D = "UI/Prefabs/CardList/PanelCardList3D";

    void Awake()
    {
        // Fills CardMgr with its test data when its card list is empty.
        if (CardMgr.Instance.CardList.Count == 0)
        {
            CardMgr.Instance.initTestData();
        }
    }

    public override void Init()
    {
        base.Init();
        // load3D must run before CurSelCard is set, because the setter calls RefreshData, which
        // parents the model under the modelParent found while loading.
        load3D(prefabPath3D);
        CurSelCard = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
    }

    public override string getPanelName()
    {
        return "图鉴";
    }

    private GameObject mPanel3D;
    public override void Show(bool enable)
    {
        base.Show(enable);
        // The 3D scene is a separate object under the 3D root, so it is switched along with the
        // panel.
        if (mPanel3D != null)
            mPanel3D.SetActive(true);
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
        if (mPanel3D != null)
            mPanel3D.SetActive(false);
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        // The listener exists only while the panel is enabled; OnDisable removes it again.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
        StartCoroutine(delayResetData());
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
    }

    IEnumerator delayResetData()
    {
        yield return new WaitForEndOfFrame();
        // The CommonTopBar dialog is shown after the current frame ends.
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    private GameObject modelParent;
    public void load3D(string prefabPath, GameObject where = null)
    {
        var objPrefab = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        // Activates the loaded prefab asset itself, so the copy made from it starts active.
        NGUITools.SetActive(objPrefab, true);
        // Without where, the instance goes under the panel manager's 3D root. It is scaled up 300
        // times and must contain a child named modelParent.
        if (where == null)
        {
            var parent = mPanelMgr.UIRoot3d;
            mPanel3D = NGUITools.AddChild(parent, objPrefab);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, objPrefab);
        }
        mPanel3D.transform.localScale *= 300f;
        modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;
    }

    public PlayerAttr m_curSelCard;
    public PlayerAttr CurSelCard
    {
        get { return m_curSelCard; }
        set
        {
            m_curSelCard = value;
            RefreshData(m_curSelCard);
        }
    }

    public void OnCardDataChange(GameEvent ge, EventParameter paramter)
    {
        // Only an event whose intParameter equals the selected card's ResID triggers a redraw.
        if (m_curSelCard != null && paramter.intParameter == m_curSelCard.ResID)
            RefreshData(m_curSelCard);
    }


    public void RefreshData(PlayerAttr attr)
    {
        m_cardStarLevel.CurValue = attr.StarLevel;
        m_cardStarLevel.MaxValue = 8;
        m_cardName.text = attr.CardRecord.name;

        m_hp.text = attr.MaxHP.ToString();
        m_pAttack.text = attr.PAtk.ToString();
        m_pDefence.text = attr.PDef.ToString();
        m_mAttack.text = attr.MAtk.ToString();
        m_mDefence.text = attr.MDef.ToString();
        m_Speed.text = attr.Speed.ToString();


        // Camp and job enum values are cast to int and used as indexes into CardItem's sprite name
        // tables.
        m_country.spriteName = CardItem.campNameMap[(int)(attr.CardRecord.cardCamp)];
        m_job.spriteName = CardItem.jobMap[(int)(attr.CardRecord.cardJob)];

        CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
        // The model path gets the suffix _UI. The previous model is destroyed before the new one
        // is created, so each refresh replaces the model instead of adding another.
        var ss = creatureDisplayDesc.modelPath + "_UI";
        var modelPrefab = CoreEntry.gResLoader.Load(ss) as GameObject;
        if (null != mRoleModel)
        {
            GameObject.Destroy(mRoleModel);
        }
        mRoleModel = (GameObject)GameObject.Instantiate(modelPrefab);
        mRoleModel.transform.parent = modelParent.transform;
        mRoleModel.transform.localPosition = Vector3.zero;
        mRoleModel.transform.localScale = Vector3.one;
        mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // The new model is handed to CardRoleDrag together with the standby clip name.
        m_CardRoleDrag.setModel(mRoleModel, "standby");

    }

    /// <summary>
    /// Waits 3 seconds, then plays the run clip on mAnimator.
    /// </summary>
    IEnumerator LaterPlanceDance()
    {
        yield return new WaitForSeconds(3);
        PlayIdleDance();
    }

    private void PlayIdleDance()
    {
        mAnimator.Play("run");
        StartCoroutine(LoopPlayIdleDance());
    }

    private IEnumerator LoopPlayIdleDance()
    {
        yield return new WaitForSeconds(10);
    }


    public void onCardButtonDown(int cardID)
    {
        LogMgr.UnityLog("英雄卡牌 点击:" + cardID);
    }

    //点击返回按钮
    public void onBtnReturn()
    {
        LogMgr.UnityLog("返回按钮:");
        MainPanelMgr.Instance.ReturnPrePanel();
    }

    /// <summary>
    /// Back navigation ignores hasEffect and goes through onBtnReturn.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        onBtnReturn();
    }

    private Animation mAnimator;
    private GameObject mRoleModel;
}
