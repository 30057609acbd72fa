/*
 * Shows one hero's awakening screen: a 3D model of the card's creature, the name, stars and
 * aptitude, four stat bonuses for the current awakening level, and a grid of talent slots. Awake
 * builds the 3D stage and creates one slot for each hole level found in the Awakenlevel table.
 * InitData must then receive the PlayerAttr, because every button, slot and event handler reads
 * m_Attr. While enabled, the panel listens for awakening, talent and refresh events; each handler
 * refreshes the data and redraws through UpdateInfo. Its buttons and slots open the upgrade,
 * refresh and talent dialogs. Disabling removes the listeners, hides the stage and destroys the
 * loaded models.
 */
using RENNOTIA;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class HeroWakeupUI : PanelBase
{
    private UIButton m_ButtonReturn;
    private UIButton m_ButtonRefresh;
    private UIButton m_ButtonWakeup;
    private UILabel m_LabelWakeupLevel;
    private UIStart m_Stars;
    private UILabel m_LabelZiZhi;
    private UILabel m_LabelName;
    private UISprite m_SpriteCountry;

    private UILabel m_LabelHp;
    private UILabel m_LabelPDef;
    private UILabel m_LabelAtk;
    private UILabel m_LabelMDef;
    private UILabel m_LabelCrit;
    private UILabel m_LabelCritDef;
    private UILabel m_LabelHit;
    private UILabel m_LabelDodge;
    private UILabel m_LabelDmgAdd;
    private UILabel m_LabelDmgReduce;

    private UIGrid m_GridGenius;

    /// <summary>
    /// Indexed by CardRecord.cardCamp: camp 0 maps to the empty entry, and camps 1 to 4 map to a
    /// flag sprite.
    /// </summary>
    private string[] m_CountrySpriteName = new string[]
    {
        string.Empty,
        "WJ_wgg_icon",
        "WJ_sg_icon",
        "WJ_wg_icon",
        "WJ_qx_icon"
    };

    /// <summary>
    /// Each sprite reference is an atlas path, a bar, then a sprite name, and is passed to
    /// ItemCommonFunc.SetIconBySplitName; the skill prefix gets the skill's icon name appended.
    /// </summary>
    private string SP_NAME_LOCK = "UI/Atlas/common/common|WJXQ_suo_icon";
    private string SP_NAME_ADD = "UI/Atlas/common/common|WJBS_wpk";
    private string SP_NAME_SKILL_HEAD = "UI/Atlas/SkillIcon/SkillIcon|";

    private GameObject mPanel3D;
    /// <summary>
    /// Loaded model instances, addressed by RoleTempIndex, which cycles through slots 0, 1 and 2.
    /// </summary>
    private List<GameObject> mRoleModelPtr = new List<GameObject>();

    private PlayerAttr m_Attr;
    private GameObject mRoleParent;
    private int RoleTempIndex; 
    /// <summary>
    /// The creatureID of the model now shown. loadRoleModel skips reloading when the id matches,
    /// and OnDisable resets it to 0 so the next InitData loads the model again.
    /// </summary>
    private int mLastLoadedId;
    private List<WakeupGeniusItem> m_GeniusScriptList = new List<WakeupGeniusItem>();

    private CommonTopBar m_CommonTopBar;

    // 武将出现天赋孔的等级表
    private List<int> m_HoleActiveLevelList = new List<int>();

    /// <summary>
    /// Slot titles by slot index, with NGUI color prefixes; index 3 is the exclusive talent that
    /// needs card quality 4 or above.
    /// </summary>
    private string[] m_GeniusString = new string[]
    {
        "[1D6EFB]初级天赋",
        "[A812F8]中级天赋",
        "[EEA51B]高级天赋",
        "[F21E1B]专属天赋" 
    };

    /// <summary>
    /// Same colors as m_GeniusString, put in front of a learned skill's name so each slot keeps its
    /// tier color.
    /// </summary>
    private string[] m_ColorString = new string[]
    {
        "[1D6EFB]",
        "[A812F8]",
        "[EEA51B]",
        "[F21E1B]"
    };

    private void Awake()
    {
        m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_ButtonRefresh= FindComponentDeepSearch<UIButton>("ButtonRefresh"); 
        m_ButtonWakeup= FindComponentDeepSearch<UIButton>("ButtonWakeup"); 
        m_LabelWakeupLevel= FindComponentDeepSearch<UILabel>("LabelWakeupLevel"); 
        m_Stars = FindComponentDeepSearch<UIStart>("StarProgress");
        m_LabelZiZhi = FindComponentDeepSearch<UILabel>("LabelZiZhi"); 
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName"); 
        m_SpriteCountry = FindComponentDeepSearch<UISprite>("SpriteCountry"); 

        m_LabelHp = FindComponentDeepSearch<UILabel>("LabelHp");
        m_LabelPDef = FindComponentDeepSearch<UILabel>("LabelPDef");
        m_LabelAtk = FindComponentDeepSearch<UILabel>("LabelAtk");
        m_LabelMDef = FindComponentDeepSearch<UILabel>("LabelMDef");
        m_LabelCrit = FindComponentDeepSearch<UILabel>("LabelCrit");
        m_LabelCritDef = FindComponentDeepSearch<UILabel>("LabelCritDef");
        m_LabelHit = FindComponentDeepSearch<UILabel>("LabelHit");
        m_LabelDodge = FindComponentDeepSearch<UILabel>("LabelDodge");
        m_LabelDmgAdd = FindComponentDeepSearch<UILabel>("LabelDmgAdd");
        m_LabelDmgReduce = FindComponentDeepSearch<UILabel>("LabelDmgReduce");

        m_GridGenius = FindComponentDeepSearch<UIGrid>("GridGenius");

        // load3D must run first, because roleParent1, where models are placed, lives inside the
        // stage it creates.
        load3D();
        mRoleParent = mPanel3D.transform.FindChild("roleParent1").gameObject;

        m_HoleActiveLevelList.Clear();

        // A hole opens at the first row whose holeNumber exceeds the holes counted so far, and
        // that row's id is the level that opens it. Example: rows (id 1, holes 0), (2, 1), (3, 1),
        // (4, 2) give [2, 4]. Only one hole is added per row, even if holeNumber rises by two.
        CsvTable levelTable = CsvMgr.Instance.loadFile("Awakenlevel");
        int index = 0;
        for (int i = 0; i < levelTable.Count; i++)
        {
            Configs.Awakenlevel level = levelTable.mList[i] as Configs.Awakenlevel;
            if (level.holeNumber > index)
            {
                m_HoleActiveLevelList.Add(level.id);
                index++;
            }
        }

         
        m_GridGenius.DestroyAll();
        m_GeniusScriptList.Clear(); 
        for (int i = 0; i < m_HoleActiveLevelList.Count; i++)
        {
            // One slot per hole. The object's name is its index, which OnGeniusClick parses back
            // to find the hole.
            GameObject go = NGUITools.AddChild(m_GridGenius.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/HeroWakeup/WakeupGeniusItem", typeof(GameObject)));
            go.name = i.ToString();
            m_GeniusScriptList.Add(go.GetComponent<WakeupGeniusItem>());
            UIEventListener.Get(go).onClick = OnGeniusClick;
        }
        m_GridGenius.Reposition();

    }

    /// <summary>
    /// Instantiates the UI3D prefab under the scene object named UIRoot3D and scales it up 300
    /// times; the result is the stage the model is shown on.
    /// </summary>
    public void load3D()
    {
        UnityEngine.Object go = CoreEntry.gResLoader.Load("UI/Prefabs/CardUpgrade/UI3D", true) as GameObject;
        NGUITools.SetActive(go as GameObject, true);
        GameObject uiRoot3d = GameObject.Find("UIRoot3D");
        this.mPanel3D = NGUITools.AddChild(uiRoot3d, (go as GameObject)); 
        this.mPanel3D.transform.localScale *= 300f;
    }

    private void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonWakeup.gameObject).onClick = OnWakeupClick;
        UIEventListener.Get(m_ButtonRefresh.gameObject).onClick = OnRefreshClick;
    }

    private void OnReturnClick(GameObject obj)
    {
        // Returns straight away, without the top bar leave animation that OnReturnPrePanel plays.
        DelayReturn();
    }

    private void OnRefreshClick(GameObject obj)
    {
        // Refreshing needs at least awakening level 1; below that, only a tip is shown.
        if (m_Attr.WakeupLevel < 1)
        {
            Tips.SetTipsText("觉醒等级至少达到1级", "OnRefreshClick");
            return;
        }
        HeroWakeupRefreshUI dialog = MainPanelMgr.Instance.ShowDialog("HeroWakeupRefreshUI") as HeroWakeupRefreshUI;
        dialog.InitData(m_Attr);
    }

    private void OnWakeupClick(GameObject obj)
    {
        // The level cap is the number of rows in the Awakenlevel table. For example, with 30 rows,
        // level 30 cannot be upgraded further.
        if (m_Attr.WakeupLevel >= CsvMgr.Instance.loadFile("Awakenlevel").Count)
        {
            Tips.SetTipsText("武将觉醒等级已满", "OnWakeupClick");
            return;
        }
        HeroUpgradeWakeupUI dialog = MainPanelMgr.Instance.ShowDialog("HeroUpgradeWakeupUI") as HeroUpgradeWakeupUI;
        dialog.InitData(m_Attr);
    }

    void OnDisable()
    {
        // Mirrors the three listeners added in OnEnable.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_WAKEUP_LEVEL, OnCardWakeupLevel);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_HANDLE_WAKEUP_STONE, OnHandleWakeupStone);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, OnSaveRefreshWakeup);

        if (mPanel3D != null)
        {
            mPanel3D.SetActive(false);
        }
        // Destroys the models but keeps the list entries. Resetting RoleTempIndex and
        // mLastLoadedId makes the next loadRoleModel fill slot 0 and reload even the same
        // creature.
        for (int i = 0; i < mRoleModelPtr.Count; ++i)
        {
            UnityEngine.Object.Destroy(mRoleModelPtr[i]);
        }
        RoleTempIndex = 0;
        mLastLoadedId = 0;
    }

    public void InitData(PlayerAttr attr)
    {
        m_Attr = attr; 
        // The model loads before UpdateInfo, and both read the attr passed in here.
        loadRoleModel(mRoleParent, attr);
        UpdateInfo();
    }

    void OnSaveRefreshWakeup(GameEvent ge, EventParameter parameter)
    {
        MsgData_sAptRandSave refreshSave = parameter.msgParameter as MsgData_sAptRandSave;
        // Recomputes the attributes after the saved refresh, then redraws; the message itself is
        // not read.
        m_Attr.refreshAttrs();
        UpdateInfo();
    }

    /// <summary>
    /// Redraws every label from m_Attr. With showEffect, a slot's effect object is switched off and
    /// on whenever its description text changes, so only slots changed by the last action flash.
    /// Comparing the text before assigning it is what detects the change.
    /// </summary>
    private void UpdateInfo(bool showEffect = false)
    {
        // 名字相关显示
        m_LabelName.text = m_Attr.CardRecord.name;
        m_SpriteCountry.spriteName = m_CountrySpriteName[m_Attr.CardRecord.cardCamp];

        m_Stars.CurValue = m_Attr.StarLevel;
        // CardBase.attr is shown times 100; for example, an attr of 0.5 shows as 资质50.
        m_LabelZiZhi.text = string.Format("资质{0}", m_Attr.CardBase.attr * 100f);
        string colorStarLevel = AttrViewUtil.strColorStarLevel[m_Attr.QualityTextIndex];

        // Overwrites the plain name set above with the quality color and the breakthrough level;
        // for example, TuPoLevel 3 adds " +3".
        m_LabelName.text = colorStarLevel + m_Attr.CardRecord.name + " +" + m_Attr.TuPoLevel;


        // 等级相关显示
        m_LabelWakeupLevel.text = m_Attr.WakeupLevel.ToString();

        if (m_Attr.WakeupLevel > 0)
        {
            Configs.Awakenlevel attr = Configs.CsvLoader.GetRecordAwakenlevel(m_Attr.WakeupLevel);
            if (attr != null)
            {
                // Each stat is the level's base value scaled by a percent from
                // WakeupPropPercentList and then truncated. Slots 0, 4, 2 and 8 feed HP, physical
                // defense, attack and magic defense. Example: base 500 at 85 percent shows 425.
                m_LabelHp.text = ((int)(attr.baseMaxHP * m_Attr.WakeupPropPercentList[0] / 100.0f)).ToString();
                m_LabelPDef.text = ((int)(attr.basePDef * m_Attr.WakeupPropPercentList[4] / 100.0f)).ToString();
                m_LabelAtk.text = ((int)(attr.basePAtk * m_Attr.WakeupPropPercentList[2] / 100.0f)).ToString();
                m_LabelMDef.text = ((int)(attr.baseMDef * m_Attr.WakeupPropPercentList[8] / 100.0f)).ToString();


                // Per slot: slot 3 stays locked for cards below quality 4. Slots below the level's
                // holeNumber show their learned skill or an add icon. The remaining slots show the
                // level that opens them.
                for (int i = 0; i < m_HoleActiveLevelList.Count; i++)
                {
                    m_GeniusScriptList[i].m_LabelName.text = m_GeniusString[i];
                    // 专属天赋锁定
                    if (i == 3 && m_Attr.CardRecord.quality < 4)
                    {
                        ItemCommonFunc.SetIconBySplitName(ref m_GeniusScriptList[i].m_SpriteIcon, SP_NAME_LOCK);
                        m_GeniusScriptList[i].m_LabelDesc.text = "[F21E1B]橙色以上武将可学习专属天赋";
                    }
                    // 天赋格子已点亮
                    else if (i < attr.holeNumber)
                    {
                        // 有天赋
                        if (m_Attr.WakeupBuffList[i] > 0)
                        {
                            Configs.SkillDesc skillAttr = Configs.CsvLoader.GetRecordSkillDesc(m_Attr.WakeupBuffList[i]);
                            if (skillAttr != null)
                            {
                                ItemCommonFunc.SetIconBySplitName(ref m_GeniusScriptList[i].m_SpriteIcon, SP_NAME_SKILL_HEAD + skillAttr.icon);
                                m_GeniusScriptList[i].m_LabelName.text = m_ColorString[i] + skillAttr.name;
                                if (m_GeniusScriptList[i].m_LabelDesc.text != ("[B1CAFF]" + skillAttr.desc))
                                {
                                    if (showEffect )
                                    {
                                        // Switching the effect off before on re-enables it even
                                        // when it is already active.
                                        m_GeniusScriptList[i].m_Effect.SetActive(false);
                                        m_GeniusScriptList[i].m_Effect.SetActive(true);
                                    }
                                }
                                m_GeniusScriptList[i].m_LabelDesc.text = "[B1CAFF]" + skillAttr.desc;
                            }
                        }
                        // 没天赋
                        else
                        {
                            ItemCommonFunc.SetIconBySplitName(ref m_GeniusScriptList[i].m_SpriteIcon, SP_NAME_ADD);
                            if (m_GeniusScriptList[i].m_LabelDesc.text != ("[B1CAFF]点击学习"))
                            {
                                if (showEffect )
                                {
                                    m_GeniusScriptList[i].m_Effect.SetActive(false);
                                    m_GeniusScriptList[i].m_Effect.SetActive(true);
                                }
                            } 
                            m_GeniusScriptList[i].m_LabelDesc.text = "[B1CAFF]点击学习";
                        }
                    }
                    else
                    {
                        ItemCommonFunc.SetIconBySplitName(ref m_GeniusScriptList[i].m_SpriteIcon, SP_NAME_LOCK);
                        if (m_GeniusScriptList[i].m_LabelDesc.text != "[B1CAFF]觉醒度达到[F21E1B]" + m_HoleActiveLevelList[i] + "[B1CAFF]级时开启")
                        {
                            if (showEffect )
                            {
                                m_GeniusScriptList[i].m_Effect.SetActive(false);
                                m_GeniusScriptList[i].m_Effect.SetActive(true);
                            }
                        } 
                        m_GeniusScriptList[i].m_LabelDesc.text = "[B1CAFF]觉醒度达到[F21E1B]" + m_HoleActiveLevelList[i] + "[B1CAFF]级时开启";
                    }
                }
            }
        }
        else
        {
            // At level 0 no Awakenlevel record is read: the stats show 0, and the slot texts carry
            // no color codes.
            m_LabelHp.text = "0";
            m_LabelPDef.text = "0";
            m_LabelAtk.text = "0";
            m_LabelMDef.text = "0";

            for (int i = 0; i < m_HoleActiveLevelList.Count; i++)
            {
                m_GeniusScriptList[i].m_LabelName.text = m_GeniusString[i];
                // 专属天赋锁定
                if (i == 3 && m_Attr.CardRecord.quality < 4)
                {
                    m_GeniusScriptList[i].m_LabelDesc.text = "橙色以上武将可学习专属天赋";
                }
                else
                {
                    ItemCommonFunc.SetIconBySplitName(ref m_GeniusScriptList[i].m_SpriteIcon, SP_NAME_LOCK);

                    m_GeniusScriptList[i].m_LabelDesc.text = "觉醒度达到" + m_HoleActiveLevelList[i] + "级时开启";
                }
            }
        }
    }

    private void OnGeniusClick(GameObject obj)
    {
        // The slot's name holds its index, set in Awake.
        int index = int.Parse(obj.name);
        int holeActiveLevel = m_HoleActiveLevelList[index];

        // Locked slots ignore clicks, following the same rules UpdateInfo displays.
        if (m_Attr.WakeupLevel < holeActiveLevel)
        {
            return;
        }

        if (index == 3 && m_Attr.CardRecord.quality < 4)
        {
            return;
        }

        // An empty slot opens the talent picker; a filled slot opens the dialog for its existing
        // talent.
        if (m_Attr.WakeupBuffList[index] == 0)
        {
            HeroWakeupGeniusSelectUI dialog = MainPanelMgr.Instance.ShowDialog("HeroWakeupGeniusSelectUI") as HeroWakeupGeniusSelectUI;
            dialog.InitData(m_Attr, index);
        }
        else
        {
            HeroWakeupGeniusHandleUI dialog = MainPanelMgr.Instance.ShowDialog("HeroWakeupGeniusHandleUI") as HeroWakeupGeniusHandleUI;
            dialog.InitData(m_Attr, index);
        }
    }

    private void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_WAKEUP_LEVEL, OnCardWakeupLevel);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_HANDLE_WAKEUP_STONE, OnHandleWakeupStone);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, OnSaveRefreshWakeup);

        // Unity runs Awake before OnEnable, so mPanel3D exists here. Effects start hidden each
        // time the panel is shown, and UpdateInfo(true) replays them.
        mPanel3D.SetActive(true);
        for (int i = 0; i < m_GeniusScriptList.Count; i++)
        {
            m_GeniusScriptList[i].m_Effect.SetActive(false);
        }
    }

    private void OnCardWakeupLevel(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetJueXing wakeupInfo = parameter.msgParameter as MsgData_sPetJueXing;
        MainPanelMgr.Instance.HideDialog("HeroUpgradeWakeupUI");
        HeroWakeupTipsUI dialog = MainPanelMgr.Instance.ShowDialog("HeroWakeupTipsUI") as HeroWakeupTipsUI;
        // refreshAttrs runs before the tips dialog reads m_Attr, so the dialog shows the new
        // level's values.
        m_Attr.refreshAttrs();
        dialog.InitData(m_Attr);

        UpdateInfo(false);
    }

    private void OnHandleWakeupStone(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetDoJuexing msg = parameter.msgParameter as MsgData_sPetDoJuexing;

        MainPanelMgr.Instance.HideDialog("HeroWakeupGeniusSelectUI"); 
        MainPanelMgr.Instance.HideDialog("HeroWakeupGeniusHandleUI");
        // Passing true makes the slots whose text changed flash.
        UpdateInfo(true);
    }

    /// <summary>
    /// 载入武将模型
    /// <param name="parentObj">要显示的载体</param>
    /// </summary>
    public void loadRoleModel(GameObject parentObj, BaseAttr cardData)
    {
        Configs.Card mCard = cardData.CardRecord;

        if (mCard == null)
        {
            LogMgr.UnityError("mCard == null");
            return;
        }

        // If the creature is the one already loaded, the current model is kept.
        if (mCard.creatureID == mLastLoadedId)
        {
            return;
        }

        Configs.CreatureDisplayDesc mCreatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);
        string path = mCreatureDisplayDesc.modelPath + "_JQ";

        GameObject mObj = CoreEntry.gResLoader.Load(path, true) as GameObject;

        // A missing prefab leaves the current model and mLastLoadedId untouched, so the next call
        // tries again.
        if (mObj == null)
        {
            return;
        }

        Quaternion rot = mObj.transform.rotation;

        GameObject itemModel = UnityEngine.Object.Instantiate(mObj) as GameObject;
        itemModel.transform.parent = parentObj.transform;
        itemModel.transform.localPosition = Vector3.zero;
        itemModel.transform.localScale = new Vector3(1, 1, 1);

        Quaternion itemRot = itemModel.transform.rotation;

        // Uses the prefab's world rotation as the local rotation under parentObj, then scales by
        // the display record's sacle.
        itemModel.transform.localRotation = rot;

        itemModel.transform.localScale = Vector3.one * cardData.CreatureDisplayDesc.sacle;

        parentObj.SetActive(true);

        // Every earlier model is destroyed before the new one is stored, so only the new instance
        // stays alive.
        if (mRoleModelPtr.Count > 0)
        {
            for (int i = 0; i < mRoleModelPtr.Count; ++i)
            {
                // Destroy Previous One
                UnityEngine.Object.Destroy(mRoleModelPtr[i]);
            }
        }

        // RoleTempIndex picks the slot: the model is appended while the list is shorter and
        // replaces the entry otherwise; the index then advances 0, 1, 2, 0.
        if (mRoleModelPtr.Count <= RoleTempIndex)
        {
            mRoleModelPtr.Add(itemModel);
        }
        else
        {
            mRoleModelPtr[RoleTempIndex] = itemModel;
        }
        RoleTempIndex++;
        if (RoleTempIndex > 2)
        {
            RoleTempIndex = 0;
        }
        mLastLoadedId = mCard.creatureID;
    }

    public override string getPanelName()
    {
        return "武将觉醒";
    }
    private void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        // Plays the top bar's leave animation, then returns after PanelMainUI.ANIM_TIME. Invoke
        // calls DelayReturn by name, so renaming that method would break this.
        m_CommonTopBar.playLeaveAnimation();
        base.Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        // If there is no previous panel to return to, this falls back to the card info panel.
        if (!MainPanelMgr.Instance.ReturnPrePanel())
            PanelMgr.ShowPanel("PanelCardInfo", true, null);
    }
}
