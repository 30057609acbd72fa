/*
 * Configures and drives one main UI entry button from a MainUIConfig record. Init sets the icon,
 * name, tip effect, bounce and resident effect. A click either first walks the player to the
 * configured NPC position through MoveToUIMgr or acts at once, and CallEvent forwards the action
 * by FunIndex to mParent.mParent.mParent. Global hint events switch its marker objects and ask the
 * parent side to refresh. The parent side supplies layout positions and animation time, while an
 * unlock fly animation blocks clicks and layout until it ends.
 */
using UnityEngine;

public class SingleMainUIBtnItem : MonoBehaviour
{
    public GameObject mHitObj;
    public GameObject mNewHitObj;
    public UISprite  mIconSprite;
    public UISprite mNameSprite;
    public GameObject EffectRoot;
    public UITexture mUITexture;
    public UITexture mTipsUITexture;
    public Configs.MainUIConfig mMainUIConfig;
    /// <summary>
    /// While true, clicks and UpdateShowPosition are ignored; TweenFlyToTargetForTime sets it and
    /// clears it.
    /// </summary>
    public bool IsUnlockFlyNow = false; // 新特性按钮解锁特效播放中
    /// <summary>
    /// Layout slot from the config; reading it needs mMainUIConfig to have been set by Init.
    /// </summary>
    public int mIndex {get {return mMainUIConfig.PositionIndex;}}
    public MainUISide mParent {get; set;}
    /// <summary>
    /// Subscribes to both hint events as soon as the button exists, even before Init; the handlers
    /// drop events until a config and a parent are set.
    /// </summary>
    void Awake()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MAINUI_HIT_UPDATE, UpdateHitObjActive);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MAINUI_NEWTIPS_UPDATE, UpdateNewHitObjActive);
        UIEventListener.Get(gameObject).onClick = OnClickSelf;

    }

    /// <summary>
    /// Unsubscribes the handlers added in Awake so events stop reaching a destroyed button.
    /// </summary>
    void OnDestroy()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MAINUI_HIT_UPDATE, UpdateHitObjActive);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MAINUI_NEWTIPS_UPDATE, UpdateNewHitObjActive);
    }

	/// <summary>
	/// The atlas is replaced only when it loads, but the sprite names are set either way. The name
	/// sprite is hidden when Word is empty, and both hint objects start hidden until a hint event
	/// arrives.
	/// </summary>
	public void Init(Configs.MainUIConfig config, MainUISide parent)
	{
        mMainUIConfig = config;
        mParent = parent;

        GameObject atlasObj = Bundle.AssetBundleLoadManager.Instance.Load<GameObject>(config.Iconatlas);

        if (atlasObj != null)
        {
            mIconSprite.atlas = atlasObj.GetComponent<UIAtlas>();
        }

        mIconSprite.spriteName = config.Icon;
        mNameSprite.gameObject.SetActive(!string.IsNullOrEmpty(config.Word));
        mNameSprite.spriteName = config.Word;

        mNameSprite.MakePixelPerfect();
        mIconSprite.MakePixelPerfect();

        mHitObj.gameObject.SetActive(false);
        mNewHitObj.gameObject.SetActive(false);

        // Effect and ResidentEffect count as absent when empty or "0". The effect prefab is loaded
        // only to confirm it exists; what is shown is the render texture set on mTipsUITexture.
        if (!string.IsNullOrEmpty(config.Effect) && config.Effect != "0")
        {
            GameObject go = Bundle.AssetBundleLoadManager.Instance.LoadPrefab(config.Effect) as GameObject;
            if (go == null)
            {
                Debug.LogError(string.Format("特效{0}找不到", config.Effect));
            }
            else
            {
                mTipsUITexture.mainTexture = RenderTextTureGet.LoadTexture("uf_lingqu_RT");
            }


        }

        //是否要跳动动画
        if (config.Move == 1)
        {
            // Removing UIButtonScale leaves the ping-pong tween, between the current scale and 1.1
            // over 0.6 s, as the only thing changing this button's scale.
            UIButtonScale oldScale = GetComponent<UIButtonScale>();
            GameObject.Destroy(oldScale);
            TweenScale ts = TweenScale.Begin(gameObject, 0.6f, Vector3.one * 1.1f);
            ts.style = UITweener.Style.PingPong;
        }


        //是否显隐
        if (!string.IsNullOrEmpty(config.ResidentEffect) && config.ResidentEffect != "0")
        {
            // ResidentEffect only switches the texture object on; the texture itself is always the
            // same render texture.
            mUITexture.gameObject.SetActive(true);
            mUITexture.mainTexture = RenderTextTureGet.LoadTexture("MainIconEff_RT");
        }
        else
        {
            mUITexture.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Clicks are dropped during the unlock fly and before Init.
    /// </summary>
    void OnClickSelf(GameObject go)
    {
        if (IsUnlockFlyNow || mMainUIConfig == null)
            return;

        if (mMainUIConfig.needMoveTo == 1)
        {

            // Adds Random.Range(-10, 10) * 0.2 to x and z, so the target can land up to 2 units
            // off the NPC position on each of those axes; y is used as configured. The action and
            // the guide mask hide happen only if the player stops within 1 unit of that point.
            Vector3 pos = new Vector3(mMainUIConfig.npcPosition[0] + UnityEngine.Random.RandomRange(-10f, 10f) * 0.2f, mMainUIConfig.npcPosition[1], mMainUIConfig.npcPosition[2] + UnityEngine.Random.RandomRange(-10f, 10f) * 0.2f);
            MoveToUIMgr.Instance().MoveTo(pos, () =>
            {
                CallEvent();
                RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_Guide_Mask_Hide, null);
            });
        }
        else
        {
            CallEvent();
        }
        
    }

    /// <summary>
    /// Maps FunIndex to a handler on mParent.mParent.mParent, except recharge, which goes to
    /// TipsBuyMgr; some types share a handler, such as the two MeiRen types and the two WuJiang
    /// types. Any other value only logs an error, so a new button type needs its own case here.
    /// </summary>
    void CallEvent()
    {
        switch ((MainUIButtonFunType)mMainUIConfig.FunIndex)
        {
            case MainUIButtonFunType.type_BaoGuo:
                mParent.mParent.mParent.OnBagBtn();
                break;
            case MainUIButtonFunType.type_BaoShi:
                mParent.mParent.mParent.OnBtnJewel();
                break;
            case MainUIButtonFunType.type_BaoWu:
                mParent.mParent.mParent.OnBtnBingshu();
                break;
            case MainUIButtonFunType.type_BianQiang:
                mParent.mParent.mParent.OnBtnStrong();
                break;
            case MainUIButtonFunType.type_ChuangGuan:
                mParent.mParent.mParent.StartPVE();
                break;
            case MainUIButtonFunType.type_DengluSongLi:
                mParent.mParent.mParent.OnSevenLoginBtn(null);
                break;
            case MainUIButtonFunType.type_HaoYou:
                mParent.mParent.mParent.OnBtnFriend();
                break;
            case MainUIButtonFunType.type_JingCaiHuoDong:
                mParent.mParent.mParent.onBtnHuodong();
                break;
            case MainUIButtonFunType.type_JingJi:
                mParent.mParent.mParent.OnBtnJueDou();
                break;
            case MainUIButtonFunType.type_JunTuan:
                mParent.mParent.mParent.OnBangPai();
                break;
            case MainUIButtonFunType.type_LianHua:
                mParent.mParent.mParent.OnBtnCompound();
                break;
            case MainUIButtonFunType.type_LiaoTian:
                mParent.mParent.mParent.OnBtnChat();
                break;
            case MainUIButtonFunType.type_MeiRen:
            case MainUIButtonFunType.type_MeiRenDuoAi:
                mParent.mParent.mParent.OnBtnJinRang();
                break;
            case MainUIButtonFunType.type_PaiHangBang:
                mParent.mParent.mParent.OnRankPanelBtnClick();
                break;
            case MainUIButtonFunType.type_QiTianFuLi:
                mParent.mParent.mParent.OnBtnSign();
                break;
            case MainUIButtonFunType.type_RenWu:
                mParent.mParent.mParent.OnBtnTask();
                break;
            case MainUIButtonFunType.type_ShangCheng:
                mParent.mParent.mParent.OnRankBtn();
                break;
            case MainUIButtonFunType.type_ShouChong:
                mParent.mParent.mParent.OnBtnFirstPay();
                break;
            case MainUIButtonFunType.type_WuJiang:
                
                mParent.mParent.mParent.OnRoleButton();
                break;
            case MainUIButtonFunType.type_WuJiangTuPo:
                mParent.mParent.mParent.OnRoleButton();
                break;
            case MainUIButtonFunType.type_YouJian:
                mParent.mParent.mParent.OnBtnMail();
                break;
            case MainUIButtonFunType.type_ZhanYi:
                mParent.mParent.mParent.OpenArenaWindow();
                break;
            case MainUIButtonFunType.type_ZhaoMu:
                mParent.mParent.mParent.OnBtnZhaoMu();
                break;
            case MainUIButtonFunType.type_YueKa:
                mParent.mParent.mParent.MonthCard();
                break;
            case MainUIButtonFunType.type_MeiRenYinDao:
                mParent.mParent.mParent.OnDisplayGirl();
                break;
            case MainUIButtonFunType.type_Recahrge:    //充值
                TipsBuyMgr.Inistance.goChongzhi();
                break;
            //特权充值
            case MainUIButtonFunType.type_VipRecharge:
                mParent.mParent.mParent.OnVipRecharge();
                break;
            //月签
            case MainUIButtonFunType.type_MonthSigin:
                mParent.mParent.mParent.OnMonthSingin();
                break;
            
            //充值回馈
            case MainUIButtonFunType.type_RechargeBack:
                mParent.mParent.mParent.OnRechargeBack();
                break;
            //高价值礼包
            case MainUIButtonFunType.type_BaoWuOperating:
                mParent.mParent.mParent.OnBaoWuOperating();
                break;
            //珍惜礼包
            case MainUIButtonFunType.type_Discountstores:
                mParent.mParent.mParent.OnDiscountstores();
                break;
            case MainUIButtonFunType.type_AcitiveBox:
                mParent.mParent.mParent.OnAcitiveBox();
                break;
            case MainUIButtonFunType.type_AcitiveCard:
                mParent.mParent.mParent.OnAcitiveCard();
                break;
            case MainUIButtonFunType.type_League:
                mParent.mParent.mParent.OnLeague();
                break;
            case MainUIButtonFunType.type_FortuneCat:
                mParent.mParent.mParent.OnFortuneCat();
                break;
            case MainUIButtonFunType.type_Wheel:
                mParent.mParent.mParent.OnWheel();
                break;
            default:
                Debug.LogError("未处理按钮类型:" + mMainUIConfig.FunIndex);
                break;
        }
    }

    /// <summary>
    /// Reacts only to events whose intParameter equals this button's FunIndex; an intParameter1 of
    /// 1 shows the hint and any other value hides it, then the parent side recounts its hints.
    /// </summary>
    void UpdateHitObjActive(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        //不满足其中任一条件即退出,隐藏状态推出提高效率
        if (mMainUIConfig == null || mParent == null || gameObject == null || mHitObj == null || parameter == null || mMainUIConfig.FunIndex != parameter.intParameter)
            return;
        
        mHitObj.SetActive(parameter.intParameter1 == 1);
        mParent.UpdateHitStatus();
    }

    /// <summary>
    /// Same filter and show rule as UpdateHitObjActive, applied to the new-feature marker.
    /// </summary>
    void UpdateNewHitObjActive(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        //不满足其中任一条件即退出,隐藏状态退出提高效率
        if (mMainUIConfig == null || mParent == null || gameObject == null || mNewHitObj == null || parameter == null || mMainUIConfig.FunIndex != parameter.intParameter)
            return;

        mNewHitObj.SetActive(parameter.intParameter1 == 1);
        mParent.UpdateHitStatus();
    }

    /// <summary>
    /// Marks the fly as running and hands the unlock panel a completion action; that action clears
    /// the flag, runs finishCallBack, then destroys this button when isExistBtn is true.
    /// </summary>
    public void TweenFlyToTargetForTime(bool isExistBtn,System.Action finishCallBack)
    {
        IsUnlockFlyNow = true;
        System.Action action = () =>
        {
            IsUnlockFlyNow = false;

            if(null != finishCallBack)
            {
                finishCallBack();
            }

            if(isExistBtn)
            {
                Destroy(this.gameObject);
            }
        };
        mParent.mParent.mParent.mMainUINewItemUnLockPanel.BeginFly(isExistBtn,this,action);
    }

    /// <summary>
    /// Moves the button to the slot the parent side computes, either tweened over the parent's
    /// AnimTime with ease-in-out or set directly; nothing happens when it is already there or while
    /// the fly runs.
    /// </summary>
    public void UpdateShowPosition(bool isWithAnim = true)
    {
        if (IsUnlockFlyNow)
            return;

        CheckTransformParent();

        Vector3 target = mParent.GetItemTargetPosition(this);
        if(!transform.localPosition.Equals(target))
        {
            if(isWithAnim)
            {
                TweenPosition tween = TweenPosition.Begin(this.gameObject, mParent.AnimTime, target);
                tween.method = UITweener.Method.EaseInOut;
            }
            else
            {
                transform.localPosition = target;
            }
        }
    }

    /// <summary>
    /// Reparents under the parent side so local positions are measured in its space.
    /// </summary>
    void CheckTransformParent()
    {
        if (transform.parent != mParent.transform)
        {
            transform.parent = mParent.transform;
        }
    }

    /// <summary>
    /// Slides the button toward the edge of its area: 80 units left for the two left areas, 80
    /// right for BottomRight, 80 down for LeftBottom, 80 up for Right and 150 right for UpRight.
    /// Any other area tweens to the parent's origin.
    /// </summary>
    public void TweenHide()
    {
        CheckTransformParent();

        Vector3 target = Vector3.zero;
        switch (mParent.mMainUIAreaType)
        {
            case MainUIAreaType.BottomLeft:
            case MainUIAreaType.UpLeft:
                target = new Vector3(-80,0);
                break;
            case MainUIAreaType.BottomRight:
                target = new Vector3(80, 0);
                break;
            case MainUIAreaType.LeftBottom:
                target = new Vector3(0,-80);
                break;
            case MainUIAreaType.Right:
                target = new Vector3(0,80);
                break;
            case MainUIAreaType.UpRight:
                target = new Vector3(150, 0);
                break;
        }
        TweenPosition tween = TweenPosition.Begin(this.gameObject, mParent.AnimTime, target);
    }
}
