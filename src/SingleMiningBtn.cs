/*
 * Draws one seat button on a mining area page. Init stores the button's position and its parent
 * panel. OnUpdateData binds the server seat data, or picks a random robot when the seat has no
 * data, and sets the icon, the status icon, the name colour and an optional glow effect, then
 * scales the button in. A click checks the level requirement and passes the button to the panel
 * three parents up. While enabled, the button listens for the effect-visibility event sent by the
 * detail popup.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

public class SingleMiningBtn : DoublePageDragTool
{
    public UISprite StatusIcon;
    public UISprite SpriteIcon;
    public UILabel RoleNameLabel;
    public UILabel ArmyLabel;
    public string[] mIconNameGroup;
    /// <summary>
    /// The time of the last data bind; the detail popup's countdown measures elapsed time from it.
    /// </summary>
    public float StartLimitTime;
    public AnimationCurve mScaleAnimationCurve;
    public int PosIndex { get; private set; }
    public RENNOTIA.MsgData_sMineralInfo mData { get; set; }
    public kuangdong mKuangDongConfigData { get; set; }
    public robot mRobotData { get; set; }
    public BaseMiningAreaPanel mParent { get; set; }

    private GameObject EffectPrefab
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("Effect/ui/uf_guang02");
        }
    }
    /// <summary>
    /// The default colour for owner names.
    /// </summary>
    private Color WiteColor = new Color(0.682352948f, 0.800000012f, 1, 1);

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnBtnClick;
    }
    public void Init(int posIndex, BaseMiningAreaPanel parent)
    {
        PosIndex = posIndex;
        mParent = parent;
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, SetEffectActive);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, SetEffectActive);
    }

    public void OnBtnClick(GameObject go)
    {
        int roleLv = RENNOTIA.MainRole.Instance.level;
        // A seat whose TypeLevel is above the player's level can't be opened.
        if (mKuangDongConfigData.TypeLevel > roleLv)
        {
            Tips.SetTipsText(string.Format("该矿区需要达到{0}级开放占领", mKuangDongConfigData.TypeLevel), string.Empty);
            return;
        }
        mParent.mParent.mParent.OnSingleMiningBtnClick(this);
    }
    private void SetEffectActive(GameEvent ge, EventParameter ep)
    {
        // Only the value 1 shows the effect; any other value hides it.
        bool activeSelf = ep.intParameter == 1;
        if (EffectInstance != null)
        {
            EffectInstance.SetActive(activeSelf);
        }
    }

    GameObject EffectInstance = null;
    public void OnUpdateData(RENNOTIA.MsgData_sMineralInfo data, kuangdong kuangdongData)
    {
        // A null config hides the button and keeps the earlier data.
        gameObject.SetActive(kuangdongData != null);
        if (kuangdongData == null) { return; }
        mData = data;
        StartLimitTime = Time.realtimeSinceStartup;
        mRobotData = null;

        mKuangDongConfigData = kuangdongData;

        // The old effect is destroyed first, so rebinding never stacks effects.
        if (EffectInstance != null)
        {
            Destroy(EffectInstance);
        }
        int kdlvl = mKuangDongConfigData.Qualiy;
        // Qualities 7, 6, 4 and 3 get the glow; render queue 5000 makes its particles draw after
        // materials with lower queues.
        if ((kdlvl == 7) || (kdlvl == 6) || (kdlvl == 4) || (kdlvl == 3))
        {
            EffectInstance = NGUITools.AddChild(gameObject, EffectPrefab);
            EffectInstance.transform.GetComponent<ParticleSystem>().renderer.material.renderQueue = 5000;
            EffectInstance.transform.GetChild(0).GetComponent<ParticleSystem>().renderer.material.renderQueue = 5000;
        }
        // Qualiy is 1-based, so quality 1 uses the first icon name.
        SpriteIcon.spriteName = mIconNameGroup[kuangdongData.Qualiy - 1];
        SpriteIcon.MakePixelPerfect();
        SetStatusIcon();
        if (data != null)
        {
            CommonTools.SetText(RoleNameLabel, data.actorname);
            bool isSame = IsSameArmy((int)data.guildid);
            // The name is green for the same guild; the player's own seat is overridden to white
            // below.
            RoleNameLabel.color = isSame ? Color.green : WiteColor;
            CommonTools.SetText(ArmyLabel, data.guildid.ToString());
        }
        else
        {
            // A robot is picked again on each bind, so its name can change whenever the data
            // refreshes.
            mRobotData = CsvLoader.GetRecordrobot(GetRobotID(kuangdongData));
            CommonTools.SetText(RoleNameLabel, mRobotData.name);
            RoleNameLabel.color = WiteColor;
            CommonTools.SetText(ArmyLabel, string.Empty);
        }
        if (data != null && data.actorid == RENNOTIA.MainRole.Instance.actorid)
        {
            RoleNameLabel.color = Color.white;
        }
        StartCoroutine(TweenScaleShowItemForTime());
    }
    IEnumerator TweenScaleShowItemForTime()
    {
        // Starts at zero scale, then waits a random delay of up to 0.5 s, which staggers how the
        // buttons pop in.
        transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(Random.Range(0f, 0.5f));
        TweenScale tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        tween.animationCurve = mScaleAnimationCurve;
    }
    private void SetStatusIcon()
    {
        string iconName = "JJ_KQZB_Icon_07";

        if (mData != null)
        {
            if (RENNOTIA.MainRole.Instance.actorid == mData.actorid)
            {
                iconName = "JJ_KQZB_Icon_06";
            }
            // The protection icon takes priority over the own-seat icon.
            if (mData.state == 1)
            {
                iconName = "JJ_KQZB_Icon_08";
            }
        }

        StatusIcon.spriteName = iconName;
        StatusIcon.MakePixelPerfect();
    }
    bool IsSameArmy(int guildID)
    {
        bool IsSame = false;
        // A guildless seat never matches; otherwise it matches either the role's guild id or the
        // cached guild info's id.
        if (guildID != 0)
        {
            if (MainRole.Instance.guildid != 0 || GuildDataMgr.Instance.GuildInfo != null)
            {
                IsSame = (MainRole.Instance.guildid == guildID || (GuildDataMgr.Instance.GuildInfo != null && GuildDataMgr.Instance.GuildInfo.guildid == guildID));
            }
        }
        return IsSame;

    }

    private int GetRobotID(kuangdong kuangDongData)
    {
        var robotGroup = kuangDongData.robotID.Split('#');
        // robotID holds "min#max", and the int overload of Random.Range excludes max, so "100#105"
        // yields 100 to 104.
        return Random.Range(int.Parse(robotGroup[0]), int.Parse(robotGroup[1]));
    }
}
