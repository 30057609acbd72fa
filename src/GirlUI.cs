/*
 * Drives the harem panel. Awake resolves the widgets and loads the "Harem" table into an ordered
 * id list plus two texture caches keyed by id. OnEnable subscribes to game events, selects the
 * entry matching GirlSelectUI.g_SelectId and refreshes the view; Start then wires the click
 * handlers. One index into m_IdList is the shared state: the switch buttons, new-girl events and
 * RefreshData read or move it, and RefreshData writes the chosen id back to g_SelectId. Gift
 * clicks validate the level cap, ownership and materials before sending an upgrade request, whose
 * result event plays effects, chains delayed power and attribute tips, and refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using UnityEngine;

/// <summary>
/// 美人主面板
/// </summary>
public class GirlUI : PanelBase
{
    /// <summary>
    /// 打开美人激活时候的随机音效开关
    /// </summary>
    public static bool RandomSoundToggle = false;

    /// <summary>
    /// Indexed directly by the Harem record's quality in RefreshData, so only quality values 0 to 2
    /// map to a path.
    /// </summary>
    private string[] m_QualityPath = {
		  "UI/Atlas/Girl/MR_Panel_18",
		  "UI/Atlas/Girl/MR_Panel_19",
		  "UI/Atlas/Girl/MR_Panel_20"};

    // 当前选中的美女的Id
    private int m_CurrentGirlIdIndex = 0;

    // 界面控件
    private UITexture m_TextureGirl;
    private UITexture m_TextureName;
    private UITexture m_TextureQuality;
    private UIButton m_ButtonLeft;
    private UIButton m_ButtonRight;
    private GameObject m_ButtonSkill;
    private GameObject m_ButtonTakeLove;
    private UILabel m_LabelName;
    private UIGrid m_GridBaseAttr;
    private UIButton m_ButtonReturn;
    private UILabel m_LabelCurrentLevelNum;
    private UILabel m_LabelNextLevelNum;
    private UILabel m_LabelExp;
    private UISliderEx m_ProgressBarExp;
    private UILabel m_LabelCurrentLevel;
    private UILabel m_LabelNextLevel;
    private UIGrid m_GridCurrentAttr;
    private UIGrid m_GridNextAttr;
    private UILabel m_LabelTaskName;
    private UILabel m_LabelTaskDesc;
    /// <summary>
    /// Besides being clickable, this object's name carries the displayed task id: UpdateTask
    /// overwrites it (with "0" when no task is left) and OnTaskClick parses it back.
    /// </summary>
    private GameObject m_TaskBoard;
    private UILabel m_LabelPreview;
    private GameObject m_ButtonContainer;
    private GameObject m_SpriteTakeLoveHint;
    /// <summary>
    /// Restarted by toggling it off and on in ShowLevelUpEffect, so the animation replays even if
    /// it is still active.
    /// </summary>
    private GameObject m_LevelUpEffect;
    private UILabel m_LabelNextGirl;
    private UISprite m_SpriteSkillHint;
    private UILabel m_LabelPower;
    /// <summary>
    /// Replayed on every upgrade result; m_ActiveGirlEffect being active in the hierarchy
    /// suppresses the delayed level-up effect.
    /// </summary>
    private GameObject m_SeniorFuckEffect;
    private GameObject m_ActiveGirlEffect;

    // 下级属性的标签字符
    private string[] m_AttrContext = { "phy_atk", "hp", "phy_def", "mgc_def", "mgc_atk" };
    // 属性文字
    private string[] m_AttrStr = { "物攻 +", "生命 +", "物防 +", "法防 +", "法攻 +" };

    // 纹理缓存
    private Dictionary<int, Texture> m_TextureGirlCache = new Dictionary<int, Texture>();
    /// <summary>
    /// Filled only in Awake and indexed with [] in RefreshData, so every id in m_IdList must have
    /// an entry in both caches.
    /// </summary>
    private Dictionary<int, Texture> m_TextureNameCache = new Dictionary<int, Texture>();

    // Id list
    private List<int> m_IdList = new List<int>();
    /// <summary>
    /// Holds ButtonGift0 to ButtonGift4 in suffix order: slots 0 to 2 are material gifts, slot 3 is
    /// the switchable gift, and slot 4 takes the recovery path in OnGiftClick.
    /// </summary>
    List<GirlFlowerButton> m_ListGiftButton = new List<GirlFlowerButton>();

    /// <summary>
    /// Set to the clicked gift index (0 to 4) in OnGiftClick before the material checks, so it
    /// changes even when the request is refused.
    /// </summary>
    public int m_ChongXinType;

    public static int TargetIndex = -1;

    // Unity API
    void Awake()
    {
        // Every widget is located by child name; the Transform lookups keep only the GameObject
        // because those controls are used for activation and click binding.
        m_TextureGirl = FindComponentDeepSearch<UITexture>("TextureGirl");
        m_TextureName = FindComponentDeepSearch<UITexture>("TextureName");
        m_TextureQuality = FindComponentDeepSearch<UITexture>("TextureQuality");

        m_ButtonLeft = FindComponentDeepSearch<UIButton>("ButtonLeft");
        m_ButtonRight = FindComponentDeepSearch<UIButton>("ButtonRight");

        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");

        m_GridBaseAttr = FindComponentDeepSearch<UIGrid>("GridBaseAttr");

        m_ButtonSkill = FindComponentDeepSearch<Transform>("ButtonSkill").gameObject;

        m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");

        m_ButtonTakeLove = FindComponentDeepSearch<Transform>("ButtonTakeLove").gameObject;

        m_LabelCurrentLevelNum = FindComponentDeepSearch<UILabel>("LabelCurrentLevelNum");
        m_LabelNextLevelNum = FindComponentDeepSearch<UILabel>("LabelNextLevelNum");
        m_LabelExp = FindComponentDeepSearch<UILabel>("LabelExp");
        m_ProgressBarExp = FindComponentDeepSearch<UISliderEx>("ProgressBarExp");
        m_LabelCurrentLevel = FindComponentDeepSearch<UILabel>("LabelCurrentLevel");
        m_LabelNextLevel = FindComponentDeepSearch<UILabel>("LabelNextLevel");

        m_GridCurrentAttr = FindComponentDeepSearch<UIGrid>("GridCurrentAttr");
        m_GridNextAttr = FindComponentDeepSearch<UIGrid>("GridNextAttr");

        m_LabelTaskName = FindComponentDeepSearch<UILabel>("LabelTaskName");
        m_LabelTaskDesc = FindComponentDeepSearch<UILabel>("LabelTaskDesc");
        m_TaskBoard = FindComponentDeepSearch<UISprite>("任务背景").gameObject;

        m_SeniorFuckEffect = FindComponentDeepSearch<Transform>("SeniorFuckEffect").gameObject;
        m_ActiveGirlEffect = FindComponentDeepSearch<Transform>("ActiveGirlEffect").gameObject;

        m_ButtonContainer = FindComponentDeepSearch<Transform>("ButtonContainer").gameObject;
        m_LabelPreview = FindComponentDeepSearch<UILabel>("LabelPreview");

        m_SpriteTakeLoveHint = FindComponentDeepSearch<UISprite>("SpriteTakeLoveHint").gameObject;

        m_LevelUpEffect = FindComponentDeepSearch<Transform>("LevelUpEffect").gameObject;

        m_LabelNextGirl = FindComponentDeepSearch<UILabel>("LabelNextGirl");
        m_SpriteSkillHint = FindComponentDeepSearch<UISprite>("SpriteSkillHint");

        m_LabelPower = FindComponentDeepSearch<UILabel>("LabelPower");

        // Building the list in suffix order keeps list index i matching the name "ButtonGift" + i,
        // which RefreshData and Start rely on.
        m_ListGiftButton.Clear();
        for (int i = 0; i < 5; i++)
        {
            m_ListGiftButton.Add(FindComponentDeepSearch<GirlFlowerButton>(string.Concat("ButtonGift", i)));
        }

        m_TextureGirlCache.Clear();
        m_TextureNameCache.Clear();
        m_IdList.Clear();

        m_CurrentGirlIdIndex = 0;
        // m_IdList keeps table order, which fixes the left/right switching order and the "next
        // girl" lookup in RefreshData (owned count used as a position in this list).
        CsvTable table = CsvMgr.Instance.loadFile("Harem");
        for (int i = 0; i < table.Count; i++)
        {
            Harem r = table.mList[i] as Harem;
            m_IdList.Add(r.femeID);
            // Dictionary.Add throws on a repeated femeID, so each table row must have a distinct
            // id.
            m_TextureGirlCache.Add(r.femeID, CoreEntry.gResLoader.Load(r.model, typeof(Texture)) as Texture);
            m_TextureNameCache.Add(r.femeID, CoreEntry.gResLoader.Load(r.pic, typeof(Texture)) as Texture);
        }
    }

    /// <summary>
    /// Removes exactly the seven listeners added in OnEnable, so handlers only run while the panel
    /// is active; both lists must be edited together.
    /// </summary>
    void OnDisable()
    {
        // 注销消息
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_INFO, OnGetGirlInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_GIRL_AWARD, onGetGirlTaskAward);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_Receive, onReceiveTask);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_UPDATE, onTaskUpdate);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_UPGRADE, onGirlUpgrade);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_GET_NEW, OnGetNewGirl);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GIRL_SKILL_HINT, UpdateSkillHint);
    }

    void OnEnable()
    {
        // 注册消息
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_INFO, OnGetGirlInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_GIRL_AWARD, onGetGirlTaskAward);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_Receive, onReceiveTask);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_UPDATE, onTaskUpdate);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_UPGRADE, onGirlUpgrade);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_GET_NEW, OnGetNewGirl);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GIRL_SKILL_HINT, UpdateSkillHint);

        // 隐藏特效
        m_SeniorFuckEffect.SetActive(false);
        m_ActiveGirlEffect.SetActive(false);
        m_LevelUpEffect.SetActive(false);

        // 刷新默认美女的数据
        m_CurrentGirlIdIndex = 0;
        for (int i = 0; i < m_IdList.Count; i++)
        {
            // Note: 用静态变量，以免在通用对话的时候还允许切换美人
            if (m_IdList[i] == GirlSelectUI.g_SelectId)
            {
                m_CurrentGirlIdIndex = i;
                break;
            }
        }
        // Refresh runs before the sound so PlayGirlSound reads the index chosen just above.
        RefreshData();
        UpdateTask();
        // Called directly with a null parameter; this works because UpdateSkillHint ignores both
        // arguments.
        UpdateSkillHint(GameEvent.GE_MSG_GIRL_SKILL_HINT, null);

        // 播放美人声音
        PlayGirlSound();

        m_SpriteTakeLoveHint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the skill red dot from GirlSkillUI.CheckHint; the event arguments are not
    /// read.
    /// </summary>
    void UpdateSkillHint(GameEvent ge, EventParameter paramter)
    {
        m_SpriteSkillHint.gameObject.SetActive(GirlSkillUI.CheckHint());
    }

    /// <summary>
    /// Also run by name through Invoke in OnGetNewGirl, so renaming it silently breaks that delayed
    /// call. A missing record makes it return without sound; otherwise the first haremSound entry
    /// is played.
    /// </summary>
    void PlayGirlSound()
    {
        Harem data = CsvLoader.GetRecordHarem(m_IdList[m_CurrentGirlIdIndex]);
        if (data == null)
        {
            return;
        }
        CoreEntry.gAudioMgr.PlayUISound(data.haremSound[0]);
    }

    /// <summary>
    /// Runs after the first OnEnable, so the first refresh happens before any click handler is
    /// bound.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_ButtonLeft.gameObject).onClick = OnSwitchClick;
        UIEventListener.Get(m_ButtonRight.gameObject).onClick = OnSwitchClick;

        UIEventListener.Get(m_ButtonSkill).onClick = OnSkillClick;
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;

        UIEventListener.Get(m_TaskBoard).onClick = OnTaskClick;
        UIEventListener.Get(m_ButtonTakeLove).onClick = OnTakeLoveClick;
        UIEventListener.Get(m_LabelPreview.gameObject).onClick = OnPreviewClick;
        for (int i = 0; i < m_ListGiftButton.Count; i++)
        {
            UIEventListener.Get(m_ListGiftButton[i].gameObject).onClick = OnGiftClick;
        }
        for (int i = 0; i < 3; i++)
        {
            // Only the three material buttons get a favour reward label; buttons 3 and 4 keep
            // theirs, with button 3's set in RefreshData.
            m_ListGiftButton[i].m_LabelAward.text = "好感 +" + CsvMgr.GetGlobalConfig().HaremMaterialPrize[i];
        }

        // With HaremSwitch 1, gift button 3 and the outing button are shown and the container sits
        // at the origin; any other value hides both and moves the container 58 units right.
        if (CsvMgr.GetGlobalConfig().HaremSwitch == 1)
        {
            m_ButtonContainer.transform.localPosition = new Vector3(0, 0, 0);
            m_ListGiftButton[3].gameObject.SetActive(true);
            m_ButtonTakeLove.gameObject.SetActive(true);
        }
        else
        {
            m_ButtonContainer.transform.localPosition = new Vector3(58, 0, 0);
            m_ListGiftButton[3].gameObject.SetActive(false);
            m_ButtonTakeLove.gameObject.SetActive(false);
        }
    }

    void OnPreviewClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("GirlLevelPreviewUI");
    }

    /// <summary>
    /// Gated by the LVL_HaremLove level from unlock config record 1; below it only a tip is shown.
    /// </summary>
    void OnTakeLoveClick(GameObject obj)
    {
        if (MainRole.Instance.level < CsvLoader.GetRecordUnlockUIConfig(1).LVL_HaremLove)
        {
            Tips.SetTipsText(string.Concat(CsvLoader.GetRecordUnlockUIConfig(1).LVL_HaremLove, "级开启美人出游"));
            return;
        }
        PanelMgr.ShowPanel("GirlJourneyUI");
    }

    /// <summary>
    /// If GirlMgr holds a pending new-girl message, the activation dialog is shown for that id,
    /// closing it shows the power change, and the message is cleared so the dialog appears once.
    /// The selection then moves to the id in the event payload; an id not in the list leaves the
    /// index unchanged.
    /// </summary>
    void OnGetNewGirl(GameEvent ge, EventParameter paramter)
    {
        MsgData_sAddNewBeauty newGirlMsg = paramter.msgParameter as MsgData_sAddNewBeauty;

        if (GirlMgr.Instance.NewGirlMsg != null)
        {
            // 弹出美人激活界面
            GetGirl ga = MainPanelMgr.Instance.ShowDialog("GetGirl") as GetGirl;
            ga.Show(GirlMgr.Instance.NewGirlMsg.id);
            ga.m_CloseCallback = ShowPowerChangeByNewGirl;

            GirlMgr.Instance.ClearNewGirlMsg();
        }

        for (int i = 0; i < m_IdList.Count; i++)
        {
            if (m_IdList[i] == newGirlMsg.id)
            {
                m_CurrentGirlIdIndex = i;
                break;
            }
        }
        RefreshData();

        // 激活女孩后播放音效
        CoreEntry.gAudioMgr.PlayUISound(100050);
        // The girl's voice is delayed 0.5 s so it follows the activation sound instead of
        // overlapping it.
        Invoke("PlayGirlSound", 0.5f);
    }

    void OnGiftClick(GameObject obj)
    {
        // 检查当前等级上限
        Configs.HaremExp currentExp = CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level + 1);
        if (currentExp == null)
        {
            Tips.SetTipsText("美人好感等级已满");
            return;
        }

        // 检查是否开启该美人
        if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)m_IdList[m_CurrentGirlIdIndex]) == false)
        {
            Tips.SetTipsText("尚未获得该美人");
            return;
        }

        //HaremMaterial //材料ID {置前   小零食   小点心   小礼物}
        //HaremMaterialNum //材料数量
        //HaremMaterialPrize //单组材料对应的经验奖励

        int index = int.Parse(obj.name.Substring(10));
        m_ChongXinType = index;

        // 检查是否拥有足够的材料
        GlobalConfigure config = CsvMgr.GetGlobalConfig();
        if (index < 4)
        {
            // 普通礼物
            int itemID = config.HaremMaterial[index];
            // When the configured material is item 2, the balance checked is MainRole.yuanbao, and
            // the amount checked and logged is HaremMaterialNum[3] whatever the index. A daily
            // count of at least 1 in flowersnum is also required.
            if (itemID == 2)
            {
                // 元宝
                // 检查当前元宝
                if (MainRole.Instance.yuanbao < config.HaremMaterialNum[3])
                {
                    Tips.SetTipsText("元宝不足");
                    return;
                }

                // 检查宠幸次数
                if (GirlMgr.Instance.GirlState.flowersnum < 1)
                {
                    Tips.SetTipsText("今日宠幸次数不足");
                    return;
                }

                // 用以统计宠幸元宝的消耗
                DataAnalyser.instance.Coin_Use("美人宠幸", DataEvent.DE_YUANBAO, config.HaremMaterialNum[3], MainRole.Instance.yuanbao - config.HaremMaterialNum[3]);
            }
            else
            {
                // A material shortfall opens the item source window for that item instead of a
                // tip.
                if (BagMgr.Instance.GetItemCountByItemID(itemID) < config.HaremMaterialNum[index])
                {
                    sourceWindow.ShowSourceItem(itemID);
                    return;
                }
            }
            // Request type 0 carries the material id and girl id; the outcome arrives as
            // GE_GIRL_UPGRADE and is handled in onGirlUpgrade.
            NetLogicGame.Instance.sendGirlUpgrade(0, itemID, m_IdList[m_CurrentGirlIdIndex]);
        }
        else
        {
            // 资源找回
            // 检查是否拥有材料中的一种
            bool flag = false;
            // Recovery only needs any one non-yuanbao material to meet its own required count;
            // request type 1 then sends item 0, leaving the choice of material to the server.
            for (int i = 0; i < config.HaremMaterial.Length; i++)
            {
                int itemID = config.HaremMaterial[i];
                if (itemID == 2) continue;
                if (BagMgr.Instance.GetItemCountByItemID(itemID) >= config.HaremMaterialNum[i])
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                NetLogicGame.Instance.sendGirlUpgrade(1 /*资源找回*/, 0, m_IdList[m_CurrentGirlIdIndex]);
            }
            else
            {
                Tips.SetTipsText("材料不足");
                return;
            }
        }
    }

    void OnGetGirlInfo(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetBeautyInfo data = paramter.msgParameter as MsgData_sRetBeautyInfo;
    }

    /// <summary>
    /// Gated by LVL_HaremSkill from unlock config record 1 before the skill dialog opens.
    /// </summary>
    void OnSkillClick(GameObject obj)
    {
        if (MainRole.Instance.level < CsvLoader.GetRecordUnlockUIConfig(1).LVL_HaremSkill)
        {
            Tips.SetTipsText(string.Concat(CsvLoader.GetRecordUnlockUIConfig(1).LVL_HaremSkill, "级开启美人技"));
            return;
        }
        GirlSkillUI ui = MainPanelMgr.Instance.ShowDialog("GirlSkillUI") as GirlSkillUI;
    }

    /// <summary>
    /// Switching wraps around: with five ids, left from index 0 goes to 4 and right from 4 goes to
    /// 0. The chosen id is then shown and voiced.
    /// </summary>
    void OnSwitchClick(GameObject obj)
    {
        if (obj.name.Equals("ButtonLeft"))
        {
            m_CurrentGirlIdIndex--;
            if (m_CurrentGirlIdIndex < 0)
            {
                m_CurrentGirlIdIndex = m_IdList.Count - 1;
            }
        }
        else
        {
            m_CurrentGirlIdIndex++;
            if (m_CurrentGirlIdIndex > m_IdList.Count - 1)
            {
                m_CurrentGirlIdIndex = 0;
            }
        }

        RefreshData();

        PlayGirlSound();
    }

    /// <summary>
    /// A general sound always plays, followed by one of two sounds chosen by whether the spent item
    /// was id 2.
    /// </summary>
    void onGirlUpgrade(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBeautyUpgradeResult data = paramter.msgParameter as MsgData_sBeautyUpgradeResult;

        // 好感度升级音效
        CoreEntry.gAudioMgr.PlayUISound(300022);

        if (data.itemid == 2)       // 元宝
        {
            CoreEntry.gAudioMgr.PlayUISound(100045);
        }
        else
        {
            CoreEntry.gAudioMgr.PlayUISound(100074);
        }

        // 播放升级的特效
        m_SeniorFuckEffect.SetActive(false);
        m_SeniorFuckEffect.SetActive(true);

        // 检查等级
        Configs.HaremExp currentExp = CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level);
        if (currentExp.describe != m_LabelCurrentLevelNum.text && !m_ActiveGirlEffect.activeInHierarchy)
        {
            Invoke("ShowLevelUpEffect", 0.5f);
        }

        RefreshData();
    }

    /// <summary>
    /// Second step of the upgrade chain: result, 0.5 s, this effect, 1 s, power tip, then another 1
    /// s inside ShowAttrChange before the attribute tip.
    /// </summary>
    void ShowLevelUpEffect()
    {
        m_LevelUpEffect.SetActive(false);
        m_LevelUpEffect.SetActive(true);
        Invoke("ShowPowerChange", 1);
    }

    /// <summary>
    /// The previous power is rebuilt by copying the current info with level minus one, so the tip
    /// reflects a gain of exactly one level; for example level 7 is compared with level 6.
    /// </summary>
    void ShowPowerChange()
    {
        GirlAttr curAttr = new GirlAttr();
        int curPower = GirlMgr.Instance.CalculateGirlPower(GirlMgr.Instance.GirlInfo, out curAttr);
        MsgData_sRetBeautyInfo_HideMemory data = new MsgData_sRetBeautyInfo_HideMemory();
        data.beautyid = GirlMgr.Instance.GirlInfo.beautyid;
        data.level = (ushort)(GirlMgr.Instance.GirlInfo.level - 1);
        data.skillindex = GirlMgr.Instance.GirlInfo.skillindex;
        GirlAttr oldAttr = new GirlAttr();
        int oldPower = GirlMgr.Instance.CalculateGirlPower(data, out oldAttr);
        Tips.SetTipsPowerChangeValue(oldPower, curPower);
        StartCoroutine(ShowAttrChange(oldAttr, curAttr));
    }

    /// <summary>
    /// The "before" state drops the last owned id and lowers the level by one, treating the newest
    /// girl as the last entry of beautyid.
    /// </summary>
    void ShowPowerChangeByNewGirl()
    {
        GirlAttr curAttr = new GirlAttr();
        int curPower = GirlMgr.Instance.CalculateGirlPower(GirlMgr.Instance.GirlInfo, out curAttr);
        MsgData_sRetBeautyInfo_HideMemory data = new MsgData_sRetBeautyInfo_HideMemory();
        // Copies every owned id except the last; with one owned girl the old state has none.
        for (int i = 0; i < GirlMgr.Instance.GirlInfo.beautyid.Count - 1; i++)
        {
            data.beautyid.Add(GirlMgr.Instance.GirlInfo.beautyid[i]);
        }
        data.level = (ushort)(GirlMgr.Instance.GirlInfo.level - 1);
        data.skillindex = GirlMgr.Instance.GirlInfo.skillindex;
        GirlAttr oldAttr = new GirlAttr();
        int oldPower = GirlMgr.Instance.CalculateGirlPower(data, out oldAttr);
        Tips.SetTipsPowerChangeValue(oldPower, curPower);
        StartCoroutine(ShowAttrChange(oldAttr, curAttr));
    }

    /// <summary>
    /// After one second, lists only attributes that increased, in the order HP, physical attack,
    /// physical defence, magic attack, magic defence, using NGUI [RRGGBB] colour tags.
    /// </summary>
    IEnumerator ShowAttrChange(GirlAttr oldAttr, GirlAttr newAttr)
    {
        yield return new WaitForSeconds(1);

        NoBGTips tips = MainPanelMgr.Instance.ShowDialog("NoBGTips") as NoBGTips;
        string temp = string.Empty;
        if (newAttr.mMaxHP > oldAttr.mMaxHP)
        {
            temp += "[FFCE26]生命 [3FFF2F]+" + (newAttr.mMaxHP - oldAttr.mMaxHP) + "\n";
        }
        if (newAttr.mPAtk > oldAttr.mPAtk)
        {
            temp += "[FFCE26]物攻 [3FFF2F]+" + (newAttr.mPAtk - oldAttr.mPAtk) + "\n";
        }
        if (newAttr.mPDef > oldAttr.mPDef)
        {
            temp += "[FFCE26]物防 [3FFF2F]+" + (newAttr.mPDef - oldAttr.mPDef) + "\n";
        }
        if (newAttr.mMAtk > oldAttr.mMAtk)
        {
            temp += "[FFCE26]魔攻 [3FFF2F]+" + (newAttr.mMAtk - oldAttr.mMAtk) + "\n";
        }
        if (newAttr.mMDef > oldAttr.mMDef)
        {
            temp += "[FFCE26]魔防 [3FFF2F]+" + (newAttr.mMDef - oldAttr.mMDef) + "\n";
        }

        // Cleared first so the centre label stays empty when team slot 0 is null.
        tips.m_Label.text = string.Empty;

        // Each non-null default-team slot gets its card name above the same gain text: slot 0 in
        // the centre, 1 on the left, 2 on the right; later slots are ignored.
        BaseAttr[] curTeam = CardMgr.Instance.GetDefaultTeam();
        for (int i = 0; curTeam != null && i < curTeam.Length; i++)
        {
            if (curTeam[i] == null)
                continue;
            string temp1 = "[3FFF2F]" + curTeam[i].CardRecord.name + "\n" + temp;
            if (i == 0)
                tips.m_Label.text = temp1;
            else if (i == 1)
                tips.m_leftLabel.text = temp1;
            else if (i == 2)
                tips.m_rightLabel.text = temp1;
        }
    }

    void RefreshData()
    {
        // 刷新礼物个数
        for (int i = 0; i < 3; i++)
        {
            // Shows bag counts of the first three configured materials on their buttons.
            m_ListGiftButton[i].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().HaremMaterial[i]).ToString();
        }

        // Button 3 shows the remaining daily count in its reward label and the cost
        // HaremMaterialNum[3] in its number label.
        m_ListGiftButton[3].m_LabelAward.text = "剩余次数:" + GirlMgr.Instance.GirlState.flowersnum;
        m_ListGiftButton[3].m_LabelNumber.text = CsvMgr.GetGlobalConfig().HaremMaterialNum[3].ToString();

        // 基础数据
        int girlId = m_IdList[m_CurrentGirlIdIndex];
        // Written back so reopening the panel returns to the same girl.
        GirlSelectUI.g_SelectId = girlId;
        Configs.Harem record = Configs.CsvLoader.GetRecordHarem(girlId);

        m_TextureGirl.mainTexture = m_TextureGirlCache[girlId];
        m_TextureName.mainTexture = m_TextureNameCache[girlId];
        m_TextureQuality.mainTexture = CoreEntry.gResLoader.Load(m_QualityPath[record.quality], typeof(Texture)) as Texture;

        m_LabelName.text = record.name;

        Configs.HaremExp exp = new HaremExp();
        // An owned girl is drawn in full colour and marked open; otherwise the portrait is tinted
        // black and the name shows the level describe from the HaremExp row at the girl's
        // haremlevel.
        if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)girlId))
        {
            m_LabelName.text += "(已开启)";
            m_TextureGirl.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        }
        else
        {
            exp = CsvLoader.GetRecordHaremExp(record.haremlevel);
            m_LabelName.text += string.Format("({0}开启)", exp.describe);
            m_TextureGirl.color = new Color(0 / 255f, 0 / 255f, 0 / 255f);
        }

        // 等级相关
        exp = Configs.CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level);
        if (exp == null)
        {
            return;
        }

        // Clearing before adding keeps repeated refreshes from stacking rows.
        m_GridCurrentAttr.DestroyAll();
        for (int i = 0; i < m_AttrContext.Length; i++)
        {
            // Reads the field named by m_AttrContext[i] through reflection and parses its text as
            // a float; only positive values get a row, prefixed by m_AttrStr at the same index, so
            // both arrays must stay aligned. For example phy_atk = 120 gives "物攻 +120".
            float num = float.Parse(exp.GetType().GetField(m_AttrContext[i]).GetValue(exp).ToString());
            if (num > 0)
            {
                GameObject attr = AddObjToGrid("UI/Prefabs/Girl/PropertyLabelItem", m_GridCurrentAttr);
                attr.GetComponent<UILabel>().text = string.Concat(m_AttrStr[i], num);
            }
        }
        m_GridCurrentAttr.Reposition();

        m_LabelCurrentLevelNum.text = exp.describe;
        m_LabelCurrentLevel.text = m_LabelCurrentLevelNum.text;
        // Shows current over required experience, for example "35/100", with the bar using the
        // same two numbers.
        m_LabelExp.text = string.Concat(GirlMgr.Instance.GirlInfo.exp, "/", exp.exp);
        m_ProgressBarExp.MaxValue = exp.exp;
        m_ProgressBarExp.CurValue = (int)GirlMgr.Instance.GirlInfo.exp;

        // The next-level row drives the next-level column; when it is missing, the current
        // describe is reused, the bar is filled and both labels read as maxed.
        exp = Configs.CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level + 1);
        m_LabelNextLevelNum.text = exp != null ? exp.describe : m_LabelCurrentLevelNum.text;
        m_LabelNextLevel.text = m_LabelNextLevelNum.text;
        m_GridNextAttr.DestroyAll();
        if (exp == null)
        {
            m_LabelExp.text = "等级已满";
            m_ProgressBarExp.CurValue = m_ProgressBarExp.MaxValue;
            m_LabelNextLevel.text = "等级已满";
        }
        else
        {
            for (int i = 0; i < m_AttrContext.Length; i++)
            {
                float num = float.Parse(exp.GetType().GetField(m_AttrContext[i]).GetValue(exp).ToString());
                if (num > 0)
                {
                    GameObject attr = AddObjToGrid("UI/Prefabs/Girl/PropertyLabelItem", m_GridNextAttr);
                    attr.GetComponent<UILabel>().text = string.Concat(m_AttrStr[i], num);
                }
            }
            m_GridNextAttr.Reposition();
        }
        // 下个美女开启条件
        if (GirlMgr.Instance.GirlInfo.beautyid.Count < m_IdList.Count)
        {
            // The next girl is the table entry at the position equal to the owned count: with two
            // owned, m_IdList[2]. If either lookup fails, the label keeps its old text.
            Configs.Harem girl = Configs.CsvLoader.GetRecordHarem(m_IdList[GirlMgr.Instance.GirlInfo.beautyid.Count]);
            if (girl != null)
            {
                exp = Configs.CsvLoader.GetRecordHaremExp(girl.haremlevel);
                if (exp != null)
                {
                    m_LabelNextGirl.text = exp.describe + "开启" + girl.name;
                }
            }
        }
        else
        {
            m_LabelNextGirl.text = "已开启所有美人";
        }

        // 像美女基础属性
        m_GridBaseAttr.DestroyAll();
        // Base attributes come from the selected girl's Harem record itself, read the same
        // reflective way.
        for (int i = 0; i < m_AttrContext.Length; i++)
        {
            float num = float.Parse(record.GetType().GetField(m_AttrContext[i]).GetValue(record).ToString());
            if (num > 0)
            {
                GameObject attr = AddObjToGrid("UI/Prefabs/Girl/PropertyLabelItem", m_GridBaseAttr);
                attr.GetComponent<UILabel>().text = string.Concat(m_AttrStr[i], num);
            }
        }
        m_GridBaseAttr.Reposition();

        GirlAttr curAttr = new GirlAttr();
        // Power is computed from the whole GirlInfo, so it does not change when switching between
        // girls.
        int curPower = GirlMgr.Instance.CalculateGirlPower(GirlMgr.Instance.GirlInfo, out curAttr);
        m_LabelPower.text = curPower.ToString();
    }

    /// <summary>
    /// Rewards are rebuilt from the DailyTask config for the message id, not from message contents:
    /// experience, gold, yuanbao and an item are each added only when positive, with the fixed item
    /// ids shown below.
    /// </summary>
    void onGetGirlTaskAward(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGetEveryDayActivityAward msg = paramter.msgParameter as MsgData_sGetEveryDayActivityAward;

        // 获得任务的配置表
        Configs.DailyTask dt = CsvLoader.GetRecordDailyTask(msg.id);

        // 设置Tips奖励的内容
        List<MsgData_sAwardItem> lMsgData_sAwardItem = new List<MsgData_sAwardItem>();
        if (dt.exp > 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = 3;
            item.itemcnt = dt.exp;
            lMsgData_sAwardItem.Add(item);
        }
        if (dt.gold > 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = 1;
            item.itemcnt = dt.gold;
            lMsgData_sAwardItem.Add(item);

            // 用以统计（美人任务产出金币）
            DataAnalyser.instance.Coin_Get("美人任务奖励", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
        }
        if (dt.yuanbao > 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = 2;
            item.itemcnt = dt.yuanbao;
            lMsgData_sAwardItem.Add(item);

            DataAnalyser.instance.Coin_Get("美人任务奖励", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
        }
        if (dt.itemid > 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = dt.itemid;
            item.itemcnt = dt.itemcnt;
            lMsgData_sAwardItem.Add(item);
        }

        // 显示Tips
        GetItemTips.SetTipsItem(lMsgData_sAwardItem, "获得奖励");

        // Refreshes only the three material counts, not the full view, before redrawing the task
        // board.
        UpdateMaterialNum();

        // 刷新任务
        UpdateTask();
    }

    void onTaskUpdate(GameEvent ge, EventParameter parameter)
    {
        UpdateTask();
    }

    /// <summary>
    /// Only result 0 triggers a redraw; other results leave the board as it was.
    /// </summary>
    void onReceiveTask(GameEvent ge, EventParameter paramter)
    {
        MsgData_sReceiveTaskResult data = paramter.msgParameter as MsgData_sReceiveTaskResult;
        if (data.result == 0)
        {
            UpdateTask();
        }
    }

    /// <summary>
    /// 更新任务
    /// </summary>
    void UpdateTask()
    {
        // Considers only DailyTask rows of display type 2 whose level requirement the player
        // meets. Tasks both flagged and awarded are counted as finished; all others become
        // candidates.
        List<Configs.DailyTask> tasks = new List<Configs.DailyTask>();
        int finishCount = 0;
        CsvTable table = CsvMgr.Instance.loadFile("DailyTask");
        for (int i = 0; i < table.Count; i++)
        {
            Configs.DailyTask r = table.mList[i] as Configs.DailyTask;
            if (r.displaytype == 2 //显示类型1公会2武将
                && MainRole.Instance.level >= r.level
                )
            {
                if (DailyTaskMgr.Instance.GetFlag((byte)r.id) && DailyTaskMgr.Instance.GetAward((byte)r.id))
                {
                    finishCount++;
                    continue;
                }
                else
                {
                    tasks.Add(r);
                }
            }
        }

        // More than two finished tasks, or no candidates, marks the day complete and stores "0" as
        // the board name so clicks do nothing.
        if (finishCount > 2 || tasks.Count < 1)
        {
            m_LabelTaskName.text = "[00CD12]美人任务";
            m_LabelTaskDesc.text = "今日任务已完成";
            m_TaskBoard.name = "0";
            return;
        }

        // Each pass overwrites the description and board id, and the loop stops at the first
        // already-received task, labelled by its flag. If none was received, the last pass asks
        // the server to receive one random candidate; Random.Range with int bounds excludes the
        // maximum, so any of 0 to Count-1 can be picked. The reply then redraws through
        // onReceiveTask.
        for (int i = 0; i < tasks.Count; i++)
        {
            Configs.DailyTask record = tasks[i];
            m_LabelTaskDesc.text = record.desc;
            m_TaskBoard.name = record.id.ToString();

            bool flag = DailyTaskMgr.Instance.GetReceive((byte)record.id);
            if (flag)
            {
                if (DailyTaskMgr.Instance.GetFlag((byte)record.id))
                {
                    m_LabelTaskName.text = "[00CD12]" + record.name + "[FFE569](已完成)";
                    break;
                }
                else
                {
                    m_LabelTaskName.text = "[00CD12]" + record.name + "[FFE569](可接取)";
                    break;
                }
            }

            // 唯一的随机接取一个任务
            if (i == tasks.Count - 1)
            {
                NetLogicGame.Instance.sendReceiveTask((byte)tasks[UnityEngine.Random.Range(0, tasks.Count)].id);
                break;
            }
        }
    }

    /// <summary>
    /// The board name holds the task id written by UpdateTask; "0" means nothing to open.
    /// </summary>
    void OnTaskClick(GameObject obj)
    {
        int taskId = int.Parse(obj.name);
        if (taskId == 0)
        {
            return;
        }
        GirlTaskUI ui = MainPanelMgr.Instance.ShowDialog("GirlTaskUI") as GirlTaskUI;
        ui.InitData(taskId);
    }

    /// <summary>
    /// Same material count refresh as the start of RefreshData, exposed publicly for callers that
    /// only need the counts.
    /// </summary>
    public void UpdateMaterialNum()
    {
        for (int i = 0; i < 3; i++)
        {
            m_ListGiftButton[i].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().HaremMaterial[i]).ToString();
        }
    }

    public void UpdateSkill()
    {

    }

    public void ShowAddExp(MsgData_sComfortHarem data)
    {

    }

    public void PlaySoundAndEffect()
    {

    }

    /// <summary>
    /// Loads the prefab at path and instantiates it as a child of the grid through
    /// NGUITools.AddChild, returning the new instance; callers then reposition the grid.
    /// </summary>
    GameObject AddObjToGrid(string path, UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, CoreEntry.gResLoader.Load(path, 0f, string.Empty, true) as GameObject);
    }

    /// <summary>
    /// Returns to the selection panel, which reads g_SelectId kept current by RefreshData.
    /// </summary>
    void OnReturnClick(GameObject obj)
    {
        PanelMgr.ShowPanel("GirlSelectUI");
    }
}
