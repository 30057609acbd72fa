/*
 * Drives the beauty-skill panel. Awake builds one icon per distinct skill from the HaremSkill
 * table, plus two maps from harem id to row ids. OnEnable subscribes to the upgrade-result and
 * girl-state events, then RefreshData redraws the counts, attributes and icon states and ends by
 * selecting an item through OnSkillClick, which fills the detail area from the current skillindex
 * row, the Harem row and the skill upgrade rows. Button clicks send upgrade or activate requests
 * through NetLogicGame, and the results come back as events handled by OnSkillUpgrade and
 * onGetGirlState. CheckHint is static, so it can decide the hint arrow without a panel instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using RENNOTIA;
using Configs;

public class GirlSkillUI : PanelBase
{
    private GameObject m_BigBG;							// 大背景
    private UIButton m_ButtonReturn;					// 返回按钮
    private UISprite m_SpriteIcon;						// 主技能icon
    private UILabel m_LabelName;						// 主技能名称
    private UILabel m_LabelLevel;						// 主技能等级
    private UILabel m_LabelDamage;						// 主技能伤害
    private UILabel m_LabelDamageNext;					// 主技能下一级伤害
    private UILabel m_LabelDesc;						// 主技能描述
    /// <summary>
    /// Filled in Awake with exactly MAX_GIRL_SKILL_RANK sprites, so segment i stands for rank i+1;
    /// OnSkillClick shows the first rank-many of them.
    /// </summary>
    private List<UISprite> m_SegmentList = new List<UISprite>();		// 主技能6个提示条
    private UIButton m_ButtonActive;					// 激活按钮
    private UILabel m_LabelButtonText;                  // 按钮文字
    private UILabel m_LabelRank;						// 美人等级
    private GameObject m_ActiveSkillEffect;				// 激活主技能特效
    /// <summary>
    /// Indexed by rank-1 in OnSkillUpgrade, so it must hold one entry per rank, as built in Awake.
    /// </summary>
    private List<GameObject> m_BoomEffectList = new List<GameObject>();	// 技能条爆炸特效
    private List<GameObject> m_RankEffectList = new List<GameObject>();					// 技能条光效
    private UILabel m_LabelNumber;						// 升级道具数量
    private UIButton m_ButtonAdd;						// 加号按钮
    private UISprite m_SpriteMaterialIcon;				// 升级道具图标
    private UIButton m_ButtonUpgrade;					// 升级按键
    private UIGrid m_GridBaseAttr;						// 属性列表
    private UIGrid m_GridSkill;							// 美人技列表
    private UITexture m_TextureGirl;					// 美人贴图
    private GameObject m_SkillLevelUpEffect;			// 升级美人技升级的特效
    private GameObject m_IconEffect;                    // 美人技刷新的特效
    private GameObject m_ButtonFoster;					// “培养”按钮
    private GameObject m_LevelUpLabelEffect;			// 升级美人技增加战斗力数字的特效
    private UISprite m_SpriteSkillHint;                 // 技能界面提示上方箭头
    private List<GirlSkillItem> m_SkillList = new List<GirlSkillItem>();	// 美人技图标列表
    /// <summary>
    /// Index into m_SkillList, not a harem id. Many handlers read the selected item's name through
    /// it, so it must stay within the list's range.
    /// </summary>
    private int m_CurrentSelectIndex = 0;				// 当前选择的技能
    private bool m_FirstShow = true;					// 解决刚开始显示的时候release会出错的问题
    /// <summary>
    /// Built by a forward pass over the HaremSkill rows, so each harem id ends up with the id of
    /// its last row in table order. OnSkillClick and OnSkillUpgrade compare skillindex against
    /// these values.
    /// </summary>
    private Dictionary<int, int> m_GirlRankDict = new Dictionary<int, int>();			// key= harem表id value= harem等级
    /// <summary>
    /// Built by a backward pass, so each harem id ends up with the id of its first row in table
    /// order. Example: rows 10 to 19 for harem 3 give 19 in m_GirlRankDict and 10 here.
    /// </summary>
    private Dictionary<int, int> m_GirlRankDictReverse = new Dictionary<int, int>();	// key= harem表id， value= harem技能要求等级
    /// <summary>
    /// Compared with the table's skilllevel column; a row at this level counts as full for the
    /// next-level label.
    /// </summary>
    private int MAX_GIRL_SKILL_LEVEL = 10;		// 最大美人技等级
    private int MAX_GIRL_SKILL_RANK = 6;		// 最大美人技阶级
    /// <summary>
    /// Reflection reads the HaremSkill row fields with these names in RefreshData. The entry at
    /// each index pairs with the label prefix at the same index of m_AttrStr, so both arrays must
    /// keep the same order and length.
    /// </summary>
    private string[] m_AttrContext = new string[]{ "phy_atk", "hp", "phy_def", "mgc_def", "mgc_atk", "cRIRate", "freeCRIRate", "hit", "evade"};
    private string[] m_AttrStr = new string[]{ "物攻 +", "生命 +", "物防 +", "法防 +", "法攻 +", "暴击 +", "免暴 +", "命中 +", "闪避 +" };

    void Awake()
    {
        // Every widget is looked up by its object name in the prefab, so renaming an object in the
        // prefab breaks these lookups.
        m_BigBG = FindComponentDeepSearch<UITexture>("黑背景").gameObject;
        m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelName	= FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelLevel = FindComponentDeepSearch<UILabel>("LabelLevel");
        m_LabelDamage = FindComponentDeepSearch<UILabel>("LabelDamage");
        m_LabelDamageNext = FindComponentDeepSearch<UILabel>("LabelDamageNext");
        m_LabelDesc	= FindComponentDeepSearch<UILabel>("LabelDesc");
        m_ButtonActive = FindComponentDeepSearch<UIButton>("ButtonActive");
        m_LabelButtonText = FindComponentDeepSearch<UILabel>("LabelButtonText");
        m_LabelNumber = FindComponentDeepSearch<UILabel>("LabelNumber");
        m_ButtonAdd = FindComponentDeepSearch<UIButton>("ButtonAdd");
        m_SpriteMaterialIcon = FindComponentDeepSearch<UISprite>("SpriteMaterialIcon");
        m_ButtonUpgrade	= FindComponentDeepSearch<UIButton>("ButtonUpgrade");
        m_GridBaseAttr = FindComponentDeepSearch<UIGrid>("GridBaseAttr");
        m_GridSkill	= FindComponentDeepSearch<UIGrid>("GridSkill");
        m_LabelRank	= FindComponentDeepSearch<UILabel>("LabelRank");
        m_TextureGirl = FindComponentDeepSearch<UITexture>("TextureGirl");
        m_ActiveSkillEffect = FindComponentDeepSearch<Transform>("ActiveSkillEffect").gameObject;
        m_SkillLevelUpEffect = FindComponentDeepSearch<Transform>("SkillLevelUpEffect").gameObject;
        m_ButtonFoster = FindComponentDeepSearch<Transform>("ButtonFoster").gameObject;
        m_LevelUpLabelEffect = FindComponentDeepSearch<Transform>("LevelUpLabelEffect").gameObject;
        m_SpriteSkillHint = FindComponentDeepSearch<UISprite>("SpriteSkillHint");
        m_SegmentList.Clear();
        // Builds one segment sprite, burst effect and glow effect per rank, named with suffixes 0
        // to 5.
        for (int i = 0; i < MAX_GIRL_SKILL_RANK; ++i)
        {
            m_SegmentList.Add(FindComponentDeepSearch<UISprite>("SpriteSegment" + i));
            m_BoomEffectList.Add(FindComponentDeepSearch<Transform>("BoomEffect" + i).gameObject);
            m_RankEffectList.Add(FindComponentDeepSearch<Transform>("RankEffect" + i).gameObject);
        }
        m_SkillList.Clear();
        m_GirlRankDictReverse.Clear();
        CsvTable csv = CsvMgr.Instance.loadFile("HaremSkill");
        m_GridSkill.DestroyAll();
        int skillId = 0;
        // The rows are expected to be grouped by skill. A new icon is created only when a row's
        // skillid differs from the previous row's, so one icon stands for a run of rows sharing a
        // skill.
        for (int i = 0; i < csv.Count; ++i)
        {
            Configs.HaremSkill data = csv.mList[i] as Configs.HaremSkill;
            if (skillId != data.skillid)
            {
                skillId = data.skillid;
                Configs.SkillDesc skillData = Configs.CsvLoader.GetRecordSkillDesc(skillId);
                // A skill with no SkillDesc row gets no icon, but its rows still feed both rank
                // maps below.
                if (skillData == null) continue;
                GameObject item = AddObjToGrid("UI/Prefabs/Girl/GirlSkillItem", m_GridSkill);
                item.GetComponent<UISprite>().spriteName = skillData.icon;
                m_SkillList.Add(item.GetComponent<GirlSkillItem>());
                // The item's name carries the harem id. RefreshData, OnSkillClick and the activate
                // and state handlers all parse it back with int.Parse or uint.Parse, so it must
                // stay numeric.
                item.name = data.haremID.ToString();
                UIEventListener.Get(item).onClick = OnSkillClick;
            }

            // Later rows overwrite earlier ones, which leaves the last row id per harem.
            if (m_GirlRankDict.ContainsKey(data.haremID))
            {
                m_GirlRankDict[data.haremID] = data.id;
            }
            else
            {
                m_GirlRankDict.Add(data.haremID, data.id);
            }
        }

        // Walking backwards and overwriting leaves the first row id per harem.
        for (int i = csv.Count - 1; i > -1; --i)
        {
            Configs.HaremSkill data = csv.mList[i] as Configs.HaremSkill;
            if (m_GirlRankDictReverse.ContainsKey(data.haremID))
            {
                m_GirlRankDictReverse[data.haremID] = data.id;
            }
            else
            {
                m_GirlRankDictReverse.Add(data.haremID, data.id);
            }
        }
        m_GridSkill.Reposition();
        // The upgrade material is the item whose id is the global config's Heram. Its id is stored
        // as the icon's name so OnMaterialIconClick can parse it.
        ItemCommonFunc.SetIconBySplitName(ref m_SpriteMaterialIcon, Configs.CsvLoader.GetRecordItemDesc(CsvMgr.GetGlobalConfig().Heram).itemIcon);
        m_SpriteMaterialIcon.gameObject.name = CsvMgr.GetGlobalConfig().Heram.ToString();
    }

    void OnDisable()
    {
        // Mirrors the subscriptions made in OnEnable, so a hidden panel does not react to upgrade
        // or state events.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_SKILL_UPGRADE_RESULT, OnSkillUpgrade);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_STATE, onGetGirlState);
        GirlUI.RandomSoundToggle = true;
        // Sent with a null parameter so listeners elsewhere can recheck the hint after the panel
        // closes.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_SKILL_HINT, null);
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_SKILL_UPGRADE_RESULT, OnSkillUpgrade);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_STATE, onGetGirlState);
        m_ActiveSkillEffect.SetActive(false);
        m_SkillLevelUpEffect.SetActive(false);
        m_LevelUpLabelEffect.SetActive(false);
        // Turned off while this panel is shown and turned back on in OnDisable.
        GirlUI.RandomSoundToggle = false;
        StartTweenAlphaShow(m_BigBG, null);
        for (int i = 0; i < m_BoomEffectList.Count; ++i)
            m_BoomEffectList[i].SetActive(false);
        for (int i = 0; i < m_SkillList.Count; ++i)
            m_SkillList[i].m_ClickEffect.SetActive(false);
        m_FirstShow = true;
        // Redraws everything and selects an item before the hint arrow is evaluated.
        RefreshData();
        UpdateSkillHint();
    }

    private void RefreshData()
    {
        Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        // The girl's skillindex is used directly as the HaremSkill row id. Without that row the
        // panel is not redrawn at all.
        Configs.HaremSkill data = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex);
        if (data == null)
        {
            Debug.LogError("HaremSkill表不存在id为" + GirlMgr.Instance.GirlInfo.skillindex + "的项");
            return;
        }
        // Shows owned material over the cost of the current row, for example 3/5.
        m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(globalConfig.Heram) + "/" + data.cost;
        m_LabelRank.text = GirlMgr.Instance.GirlInfo.skillindex.ToString();
        for (int i = 0; i < m_SkillList.Count; ++i)
        {
            Configs.Harem haremData = Configs.CsvLoader.GetRecordHarem(int.Parse(m_SkillList[i].gameObject.name));
            // An icon counts as unlocked once skillindex reaches one below its harem's first row
            // id. Example: a first row of 10 unlocks the icon at skillindex 9. The selection
            // follows the last unlocked icon in list order.
            if (GirlMgr.Instance.GirlInfo.skillindex >= m_GirlRankDictReverse[haremData.femeID] - 1)
            {
                //already unlock
                m_SkillList[i].m_SpriteIcon.color = new Color(1, 1, 1);
                m_CurrentSelectIndex = i;
            }
            else
            {
                // The darkened colour is also the lock marker: OnSkillClick hides the upgrade and
                // activate buttons when the icon's red channel is below 1.
                m_SkillList[i].m_SpriteIcon.color = new Color(0.3f, 0.3f, 0.3f);
            }
            // Marks the skill whose harem id matches the girl's currently enabled harem in
            // GirlState.
            if (uint.Parse(m_SkillList[i].gameObject.name) == GirlMgr.Instance.GirlState.haremid)
            {
                m_SkillList[i].m_Actived.SetActive(true);
                m_SkillList[i].m_ClickEffect.SetActive(true);
            }
            else
            {
                m_SkillList[i].m_Actived.SetActive(false);
            }
        }
        m_GridBaseAttr.DestroyAll();
        for (int i = 0; i < m_AttrContext.Length; ++i)
        {
            // Each field of the row is read by name through reflection and parsed as a float. Only
            // positive values produce a label line, so an attribute of 0 is left out.
            float propertyValue = float.Parse(data.GetType().GetField(m_AttrContext[i]).GetValue(data).ToString());
            if (propertyValue > 0)
            {
                GameObject item = AddObjToGrid("UI/Prefabs/Girl/PropertyLabelItem", m_GridBaseAttr);
                item.GetComponent<UILabel>().text = m_AttrStr[i] + propertyValue;
            }
        }
        m_GridBaseAttr.Reposition();
        // If the selected icon's girl is not owned, the selection steps back one item before the
        // click is simulated.
        int beautyid = int.Parse(m_SkillList[m_CurrentSelectIndex].gameObject.name);
        if (!GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)beautyid))
        {
            --m_CurrentSelectIndex;
        }
        OnSkillClick(m_SkillList[m_CurrentSelectIndex].gameObject);
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        // NGUI's EventDelegate binds by method name, so renaming OnUpgradeClick or
        // OnActiveSkillClick silently breaks these buttons. parameters[0] passes the button object
        // to the handler.
        EventDelegate ed = new EventDelegate(this, "OnUpgradeClick");
        ed.parameters[0] = new EventDelegate.Parameter();
        ed.parameters[0].obj = m_ButtonUpgrade.gameObject;
        EventDelegate.Add(m_ButtonUpgrade.onClick, ed);
        EventDelegate ed2 = new EventDelegate(this, "OnActiveSkillClick");
        ed2.parameters[0] = new EventDelegate.Parameter();
        ed2.parameters[0].obj = m_ButtonActive.gameObject;
        EventDelegate.Add(m_ButtonActive.onClick, ed2);
        UIEventListener.Get(m_SpriteMaterialIcon.gameObject).onClick = OnMaterialIconClick;
        UIEventListener.Get(m_ButtonFoster).onClick = OnFosterClick;
        UIEventListener.Get(m_ButtonAdd.gameObject).onClick = OnAddClick;
    }

    void OnAddClick(GameObject obj)
    {
        Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        // Opens the item-source window for the upgrade material.
        sourceWindow.ShowSourceItem(globalConfig.Heram);
    }

    void OnFosterClick(GameObject obj)
    {
        GameObject.FindObjectOfType<GirlUI>().PlaySoundAndEffect();
        // The panel is hidden only after the background fade finishes, through OnHideFinish.
        StartTweenAlphaHide(m_BigBG, OnHideFinish);
    }

	void OnMaterialIconClick(GameObject obj)
    {
        ItemDetailDynamicTips show = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true, 0);
        // The icon's name was set to the material item id in Awake.
        show.SetDetail(int.Parse(obj.name));
    }

    void OnActiveSkillClick(GameObject obj)
    {
        // The requirement is the first HaremSkill row id for the selected harem. The request is
        // sent only when skillindex has reached it.
        int skillRankData = m_GirlRankDictReverse[int.Parse(m_SkillList[m_CurrentSelectIndex].gameObject.name)];
        if (skillRankData > GirlMgr.Instance.GirlInfo.skillindex)
        {
            Tips.SetTipsText("技能尚未升级", "OnActiveSkillClick");
            return;
        }
        NetLogicGame.Instance.sendLockOnGirl(int.Parse(m_SkillList[m_CurrentSelectIndex].gameObject.name));
    }

    void onGetGirlState(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBeautyStates info = paramter.msgParameter as MsgData_sBeautyStates;
        // The button text compares the selected item against the harem id in the event message.
        if (uint.Parse(m_SkillList[m_CurrentSelectIndex].gameObject.name) == info.haremid)
        {
            m_LabelButtonText.text = "已启用";
        }
        else
        {
            m_LabelButtonText.text = "启用技能";
        }
        for (int i = 0; i < m_SkillList.Count; ++i)
        {
            m_SkillList[i].m_ClickEffect.SetActive(false);
            // The markers use GirlMgr's stored state rather than the message, and they clear every
            // other item's click effect.
            if (uint.Parse(m_SkillList[i].gameObject.name) == GirlMgr.Instance.GirlState.haremid)
            {
                m_SkillList[i].m_Actived.SetActive(true);
                m_SkillList[i].m_ClickEffect.SetActive(true);
            }
            else
            {
                m_SkillList[i].m_Actived.SetActive(false);
            }
        }
        CoreEntry.gAudioMgr.PlayUISound(100064);
    }

    void OnUpgradeClick(GameObject obj)
    {
        // The table's row count minus one is taken as the highest skillindex, so no request is
        // sent at or past it.
        if (GirlMgr.Instance.GirlInfo.skillindex >= CsvMgr.Instance.getTable("HaremSkill").Count - 1)
        {
            Tips.SetTipsText("美人技已满级", "OnUpgradeClick");
            return;
        }
        Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        Configs.HaremSkill data = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex);
        // Without enough material, the source window opens instead of the request being sent. The
        // result arrives later as GE_GIRL_SKILL_UPGRADE_RESULT and is handled by OnSkillUpgrade.
        if (BagMgr.Instance.GetItemCountByItemID(globalConfig.Heram) < data.cost)
        {
            sourceWindow.ShowSourceItem(globalConfig.Heram);
            return;
        }

        NetLogicGame.Instance.sendGirlSkillUpgrade();
    }

    void OnSkillUpgrade(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetBeautySkillUp info = paramter.msgParameter as MsgData_sRetBeautySkillUp;
        // Checks whether the new skillindex equals the last row id of any harem.
        if (m_GirlRankDict.ContainsValue(info.skillindex))
        {
            // Turning an effect off and on again restarts it even while it is still showing.
            m_ActiveSkillEffect.SetActive(false);
            m_ActiveSkillEffect.SetActive(true);
        }
        UpdateSkillHint();
        Configs.HaremSkill data = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex);
        if (data == null)
        {
            Debug.LogError("HaremSkill表不存在id为" + GirlMgr.Instance.GirlInfo.skillindex + "的项");
            return;
        }
        // Rank must be between 1 and the effect count here, because it is used as an index with
        // rank-1.
        if (data.rank > 0)
        {
            m_BoomEffectList[data.rank - 1].SetActive(false);
            m_BoomEffectList[data.rank - 1].SetActive(true);
            // The row one index earlier is the state before this upgrade. Same skill and higher
            // level plays the level-up effect and delays the power popup by 1 second; any other
            // change uses a different sound and a 0.5-second delay.
            Configs.HaremSkill oldData = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex - 1);
            if (data.skillid == oldData.skillid && data.skilllevel > oldData.skilllevel)
            {
                m_SkillLevelUpEffect.SetActive(false);
                m_SkillLevelUpEffect.SetActive(true);
                // Invoke resolves the method by name, so these strings must match the method names
                // below.
                Invoke("ShowLevelUpLabelEffect", 0.5f);
                CoreEntry.gAudioMgr.PlayUISound(100050);
                Invoke("ShowPowerChange", 1);
            }
            else
            {
                CoreEntry.gAudioMgr.PlayUISound(100052);
                Invoke("ShowPowerChange", 0.5f);
            }
        }
        // Redrawn last so the labels reflect the new skillindex.
        RefreshData();
    }

    void ShowLevelUpLabelEffect()
    {
        m_LevelUpLabelEffect.SetActive(false);
        m_LevelUpLabelEffect.SetActive(true);
    }

    //步骤1：计算最新等级战斗力
    //步骤2：计算老等级战斗力
    //步骤3：战斗力界面播放差值特效
    //步骤4：播放若干零秒后属性特效飞出
    void ShowPowerChange()
    {
        GirlAttr newAttr = new GirlAttr();
        int newPower = GirlMgr.Instance.CalculateGirlPower(GirlMgr.Instance.GirlInfo, out newAttr);
        MsgData_sRetBeautyInfo_HideMemory oldInfo = new MsgData_sRetBeautyInfo_HideMemory();
        // Builds the pre-upgrade state by copying beautyid and level and lowering skillindex by
        // one. Any other field of GirlInfo keeps the new object's defaults in this power
        // calculation.
        oldInfo.beautyid = GirlMgr.Instance.GirlInfo.beautyid;
        oldInfo.level = GirlMgr.Instance.GirlInfo.level;
        oldInfo.skillindex = (short)(GirlMgr.Instance.GirlInfo.skillindex - 1);
        GirlAttr oldAttr = new GirlAttr();
        int oldPower = GirlMgr.Instance.CalculateGirlPower(oldInfo, out oldAttr);
        Tips.SetTipsPowerChangeValue(oldPower, newPower);
        // With unchanged power, the attribute popup appears at once instead of after 1 second.
        if (oldPower == newPower)
        {
            //显示的战斗力都一样时
            StartCoroutine(ShowAttrChange(oldAttr, newAttr, 0));
        }
        else
        {
            StartCoroutine(ShowAttrChange(oldAttr, newAttr, 1.0f));
        }
    }

    /// <summary>
    /// Collects a line for each attribute that increased, using NGUI [RRGGBB] colour codes. It then
    /// prefixes the same text with each team member's card name: slot 0 fills the main label, slot
    /// 1 the left label and slot 2 the right one, while null slots and any slot past 2 are skipped.
    /// </summary>
    IEnumerator ShowAttrChange(GirlAttr oldAttr, GirlAttr newAttr, float delay = 1.0f)
    {
        yield return new WaitForSeconds(delay);
        NoBGTips tips = (NoBGTips)MainPanelMgr.Instance.ShowDialog("NoBGTips", true, 0);
        string temp = string.Empty;
        if (newAttr.mMaxHP > oldAttr.mMaxHP) temp += "[FFCE26]生命 [3FFF2F]+" + (newAttr.mMaxHP - oldAttr.mMaxHP) + "\n";
        if (newAttr.mPAtk > oldAttr.mPAtk) temp += "[FFCE26]物攻 [3FFF2F]+" + (newAttr.mPAtk - oldAttr.mPAtk) + "\n";
        if (newAttr.mPDef > oldAttr.mPDef) temp += "[FFCE26]物防 [3FFF2F]+" + (newAttr.mPDef - oldAttr.mPDef) + "\n";
        if (newAttr.mMAtk > oldAttr.mMAtk) temp += "[FFCE26]魔攻 [3FFF2F]+" + (newAttr.mMAtk - oldAttr.mMAtk) + "\n";
        if (newAttr.mMDef > oldAttr.mMDef) temp += "[FFCE26]魔防 [3FFF2F]+" + (newAttr.mMDef - oldAttr.mMDef) + "\n";
        if (newAttr.mCRIRate > oldAttr.mCRIRate) temp += "[FFCE26]暴击 [3FFF2F]+" + (newAttr.mCRIRate - oldAttr.mCRIRate) + "\n";
        if (newAttr.mFreeCRIRate > oldAttr.mFreeCRIRate) temp += "[FFCE26]抗暴 [3FFF2F]+" + (newAttr.mFreeCRIRate - oldAttr.mFreeCRIRate) + "\n";
        if (newAttr.m_hit > oldAttr.m_hit) temp += "[FFCE26]命中 [3FFF2F]+" + (newAttr.m_hit - oldAttr.m_hit) + "\n";
        if (newAttr.m_evade > oldAttr.m_evade) temp += "[FFCE26]闪避 [3FFF2F]+" + (newAttr.m_evade - oldAttr.m_evade) + "\n";

        // Only the main label is cleared. The side labels keep the text they were given when the
        // dialog was shown.
        tips.m_Label.text = string.Empty;
        BaseAttr[] curTeam = CardMgr.Instance.GetDefaultTeam();
        for (int i = 0; curTeam != null && i < curTeam.Length; ++i)
        {
            if (curTeam[i] == null) continue;
            string temp1 = "[3FFF2F]" + curTeam[i].CardRecord.name + "\n" + temp;
            if (i == 0)
            {
                tips.m_Label.text = temp1;
            }
            else if (i == 1)
            {
                tips.m_leftLabel.text = temp1;
            }
            else if (i == 2)
            {
                tips.m_rightLabel.text = temp1;
            }
        }
    }

    void OnSkillClick(GameObject obj)
    {
        // The clicked object's name is the harem id, set in Awake.
        int index = int.Parse(obj.name);
        // Selection is refused for girls the player does not own, and the panel then stays
        // unchanged.
        if (!GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)index))
        {
            Tips.SetTipsText("美人未开启", "OnSkillClick");
            return;
        }
        for (int i = 0; i < m_SkillList.Count; ++i)
        {
            if (m_SkillList[i].gameObject == obj)
            {
                m_SkillList[i].m_Selected.SetActive(true);
            }
            else
            {
                m_SkillList[i].m_Selected.SetActive(false);
            }
        }
        GirlSkillItem girl = obj.GetComponent<GirlSkillItem>();
        Configs.Harem data = Configs.CsvLoader.GetRecordHarem(index);
        m_TextureGirl.mainTexture = CoreEntry.gResLoader.Load(data.model, typeof(Texture)) as Texture;
        Configs.SkillDesc skillData = Configs.CsvLoader.GetRecordSkillDesc(data.haremSkill);
        if (skillData == null)
        {
            return;
        }
        // The current skillindex row decides which of the three level branches below applies.
        Configs.HaremSkill haremSkillData = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex);
        if (haremSkillData == null)
        {
            Debug.LogError("HaremSkill表不存在id为" + GirlMgr.Instance.GirlInfo.skillindex + "的项");
            return;
        }
        if (uint.Parse(obj.name) == GirlMgr.Instance.GirlState.haremid)
        {
            m_LabelButtonText.text = "已启用";
        }
        else
        {
            m_LabelButtonText.text = "启用技能";
        }
        for (int i = 0; i < m_SkillList.Count; ++i)
        {
            if (m_SkillList[i].gameObject.name == obj.name)
            {
                m_CurrentSelectIndex = i;
                // Relies on RefreshData having darkened locked icons. A locked skill shows neither
                // the upgrade nor the activate button.
                if (m_SkillList[i].m_SpriteIcon.color.r < 1)
                {
                    m_ButtonUpgrade.gameObject.SetActive(false);
                    m_ButtonActive.gameObject.SetActive(false);
                }
                else
                {
                    m_ButtonUpgrade.gameObject.SetActive(true);
                    m_ButtonActive.gameObject.SetActive(true);
                }
                break;
            }
        }
        for (int i = 0; i < m_RankEffectList.Count; ++i)
        {
            m_RankEffectList[i].SetActive(false);
        }
        int skillLevel = 0;
        // Branch one covers the current row belonging to this harem. The label shows skilllevel-1
        // and rank-many segments are lit, except at rank 6 below level 10, where all are hidden.
        // Example: rank 3, level 5 shows label 4, segments 0 to 2 and effect 2.
        if (haremSkillData.haremID == index)
        {
            m_LabelLevel.text = (haremSkillData.skilllevel - 1).ToString();
            for (int i = 0; i < m_SegmentList.Count; ++i)
            {
                if (haremSkillData.rank == MAX_GIRL_SKILL_RANK && haremSkillData.skilllevel < MAX_GIRL_SKILL_LEVEL)
                {
                    m_SegmentList[i].gameObject.SetActive(false);
                }
                else
                {
                    m_SegmentList[i].gameObject.SetActive(i < haremSkillData.rank);
                }
            }
            if (haremSkillData.rank > 0)
            {
                m_RankEffectList[haremSkillData.rank - 1].SetActive(true);
            }
            if (haremSkillData.rank == MAX_GIRL_SKILL_RANK && haremSkillData.skilllevel < MAX_GIRL_SKILL_LEVEL)
            {
                m_RankEffectList[haremSkillData.rank - 1].SetActive(false);
            }
            m_ButtonUpgrade.GetComponent<BoxCollider>().enabled = true;
            m_ButtonUpgrade.SetState(UIButtonColor.State.Normal, true);
            skillLevel = haremSkillData.skilllevel;    // 取表里面的skilllevel已经是+1之后的了
        }
        else if (GirlMgr.Instance.GirlInfo.skillindex > m_GirlRankDictReverse[index])
        {
            m_LabelLevel.text = (MAX_GIRL_SKILL_LEVEL - 1).ToString();
            for (int i = 0; i < m_SegmentList.Count; ++i)
            {
                m_SegmentList[i].gameObject.SetActive(true);
            }
            m_ButtonUpgrade.GetComponent<BoxCollider>().enabled = false;
            m_ButtonUpgrade.SetState(UIButtonColor.State.Disabled, true);
            m_RankEffectList[MAX_GIRL_SKILL_RANK - 1].SetActive(true);
            skillLevel = MAX_GIRL_SKILL_LEVEL;  // 取满级属性
        }
        else if (GirlMgr.Instance.GirlInfo.skillindex < m_GirlRankDict[index])
        {
            m_LabelLevel.text = "0";
            for (int i = 0; i < m_SegmentList.Count; ++i)
            {
                m_SegmentList[i].gameObject.SetActive(false);
            }
            skillLevel = 0;     // 取0级属性
        }
        m_LabelName.text = skillData.name;
        m_SpriteIcon.spriteName = skillData.icon;
        for (int i = 0; i < m_SegmentList.Count; ++i)
        {
            m_SegmentList[i].spriteName = data.RankIcon;
        }

        // Only one icon effect instance is kept. The previous one is destroyed before a new one is
        // parented under the main icon.
        if (m_IconEffect != null)
        {
            GameObject.Destroy(m_IconEffect);
        }
        GameObject go = (GameObject)CoreEntry.gResLoader.Load(data.IconEffect, 0f, string.Empty, true);
        if (go == null)
        {
            Debug.LogError("特效路径" + data.IconEffect + "有问题");
        }
        else
        {
            m_IconEffect = NGUITools.AddChild(m_SpriteIcon.gameObject, go);
        }

        Configs.SkillUpgrade upData = GirlMgr.Instance.TryGetSkillUpgrade(data.haremSkill, skillLevel);
        // When no upgrade row exists for skillLevel (for example level 0), both the description
        // and the damage fall back to level 1.
        if (upData == null)
        {
            m_LabelDesc.text = GetSkillDescString(data.haremSkill, 1);
            upData = GirlMgr.Instance.TryGetSkillUpgrade(data.haremSkill, 1);
        }
        else
        {
            m_LabelDesc.text = GetSkillDescString(data.haremSkill, skillLevel);
        }
        m_LabelDamage.text = "额外伤害: " + upData.addDamage;
        // The next-level label reads full either when no row exists for skillLevel+1 or when
        // skillLevel is already 10 or more, even if such a row exists.
        upData = GirlMgr.Instance.TryGetSkillUpgrade(data.haremSkill, skillLevel + 1);
        if (upData != null)
        {
            if (skillLevel >= MAX_GIRL_SKILL_LEVEL)
            {
                m_LabelDamageNext.text = "下级效果: 已满";
            }
            else
            {
                m_LabelDamageNext.text = "下级效果: " + upData.addDamage;
            }
        }
        else
        {
            m_LabelDamageNext.text = "下级效果: 已满";
        }
    }

    public void UpdateSkillHint()
    {
        m_SpriteSkillHint.gameObject.SetActive(CheckHint());
    }

    /// <summary>
    /// Static, so it can be called without a panel instance. It returns false when no girl is
    /// owned. Otherwise it checks the current skillindex row and the last owned girl in beautyid,
    /// with material ownership required in both cases.
    /// </summary>
    public static bool CheckHint()
    {
        if (GirlMgr.Instance.GirlInfo.beautyid.Count < 1)
        {
            return false;
        }
        Configs.Harem harem = null;
        CsvTable csv = CsvMgr.Instance.loadFile("HaremSkill");
        Dictionary<int, int> localGirlRankDict = new Dictionary<int, int>();
        // Same backward pass as in Awake, giving each harem id its first row id.
        for (int i = csv.Count - 1; i > -1; --i)
        {
            Configs.HaremSkill data = csv.mList[i] as Configs.HaremSkill;
            harem = Configs.CsvLoader.GetRecordHarem(data.haremID);
            if (localGirlRankDict.ContainsKey(data.haremID))
            {
                localGirlRankDict[data.haremID] = data.id;
            }
            else
            {
                localGirlRankDict.Add(data.haremID, data.id);
            }
        }
        Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        harem = Configs.CsvLoader.GetRecordHarem((int)GirlMgr.Instance.GirlInfo.beautyid[GirlMgr.Instance.GirlInfo.beautyid.Count - 1]);
        Configs.HaremSkill data2 = Configs.CsvLoader.GetRecordHaremSkill(GirlMgr.Instance.GirlInfo.skillindex);
        // The hard-coded 10 and 6 equal MAX_GIRL_SKILL_LEVEL and MAX_GIRL_SKILL_RANK, which are
        // instance fields and so cannot be used in a static method.
        if (data2.skilllevel < 10 && data2.rank < 6 && BagMgr.Instance.GetItemCountByItemID(globalConfig.Heram) >= data2.cost)
        {
            return true;
        }
        // The second case holds when skillindex is still below the first row id of the last owned
        // girl's harem.
        if (GirlMgr.Instance.GirlInfo.skillindex < localGirlRankDict[harem.femeID] && BagMgr.Instance.GetItemCountByItemID(globalConfig.Heram) >= data2.cost)
        {
            return true;
        }
        return false;
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlSkillUI", true);
        PanelMgr.ShowPanel("GirlSelectUI", true);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlSkillUI", true);
    }

    public void UpdateState()
    {

    }

    /// <summary>
    /// Placeholders written as #word# in the skill text are replaced through
    /// SkillAttrFilter.ConvertToAttr, using the upgrade row for the given level. It returns an
    /// empty string when either the text row or the upgrade row is missing.
    /// </summary>
    string GetSkillDescString(int skillId, int level)
    {
        Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(skillId);
        if (skillDesc == null)
        {
            return string.Empty;
        }
        Configs.SkillUpgrade skillUpgrade = GirlMgr.Instance.TryGetSkillUpgrade(skillId, level);
        if (skillUpgrade == null)
        {
            return string.Empty;
        }
        string desc = skillDesc.desc;
        Regex reg = new Regex("#(\\w+)#");
        CIDSkill.SkillAttrFilter filter = new CIDSkill.SkillAttrFilter();
        filter.curSkillLevel = level;
        filter.skill = skillDesc;
        filter.curSkillUpgrade = skillUpgrade;
        MatchEvaluator replaceFilter = new MatchEvaluator(filter.ConvertToAttr);
        string tempDesc = reg.Replace(desc, replaceFilter);
        return tempDesc;
    }

    /// <summary>
    /// Loads the prefab at the path and adds an instance as a child of the grid. Callers call
    /// Reposition on the grid after adding items.
    /// </summary>
    GameObject AddObjToGrid(string path, UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, (GameObject)CoreEntry.gResLoader.Load(path, 0f, string.Empty, true));
    }
}
