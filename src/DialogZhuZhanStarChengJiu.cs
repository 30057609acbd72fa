/*
 * Drives a dialog that lists every row of the SkillStarAchieve table as a star-achievement item
 * and lets the player activate the next tier once they own enough stars. Enabling the panel
 * subscribes to the activation result event and runs delayResetData. That method works out the
 * current and next tiers with computeActivePoint, fills the labels, and rebuilds the item grid
 * through reloadCardList and loadCard. Clicking an item goes through onItemClick and OnSelSkill,
 * which show that tier's bonus gain over the previous row and decide whether the activate button
 * appears. A successful server reply advances lastActiveIndex, refreshes attributes and fight
 * power, and schedules another delayResetData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class DialogZhuZhanStarChengJiu : PanelBase
{
    public enum PannelNames
    {
        ATTR,
        SKILL,
    }


    /// <summary>
    /// Assigned from the scene; this class never reads it.
    /// </summary>
    public CardRoleDrag m_CardRoleDrag;

    public UILabel m_starCount;
    public UILabel m_descAdd;
    public UILabel m_selStarCount;
    public GameObject m_btnActive;
    public UILabel  m_cannotActiveInfo;

    /// <summary>
    /// Written by showPanel after the dialog is shown; nothing in this class reads it back.
    /// </summary>
    private static PannelNames s_nextPanel;
    private UICenterOnChild m_centerOnChild;


    /// <summary>
    /// The last tier at or below the player's active star, or null when nothing is activated yet;
    /// computeActivePoint sets it.
    /// </summary>
    private Configs.SkillStarAchieve curSkillStarAchieve;
    /// <summary>
    /// The first tier above the active star, or null once every tier is activated; it is the target
    /// of OnBtnActive.
    /// </summary>
    private Configs.SkillStarAchieve nextSkillStarAchieve;

    private GameObject mRoleModel;


    private Animation mAnimator;
    private float ANIM_TIME = 0.2f;

    public GameObject m_cardListParent;
    public UIGrid m_grid;
    public static string skillItemPrefabPath = "UI/Prefabs/SkillZhuZhan/ZhuZhanStarItem";
    public UIScrollView m_scroll;
    public List<UISprite> m_skillIconList = new List<UISprite>(); 
    public UIWidget m_touchContent;
    /// <summary>
    /// Scale applied both to the measuring prefab and to every spawned item, so the cell size
    /// matches what is shown.
    /// </summary>
    private float CARD_SCALE = 0.75f;
    private int spaceBetweenWidth = 5;
    /// <summary>
    /// Used only in the grid width calculation in loadCard.
    /// </summary>
    private readonly int colMax = 20;
    private int mCanZhaomucardNameIndex;
    private Transform curSelTransform;
    /// <summary>
    /// Table index of nextSkillStarAchieve, found while loadCard builds the list. Items after it
    /// get no clickable collider. The activation handler increments it so the following tier is
    /// selected.
    /// </summary>
    private int lastActiveIndex;


    /// <summary>
    /// Seeds the card manager with test data when it holds no cards, so CurSelAttr lookups in
    /// loadCard have something to find.
    /// </summary>
    private void Awake()
    {
        if (RENNOTIA.CardMgr.Instance.CardList.Count == 0)
        {
            RENNOTIA.CardMgr.Instance.initTestData();
        }
    }


    // Use this for initialization
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Shows the dialog through the main panel manager and then records which page was requested.
    /// </summary>
    public static void showPanel(PannelNames panel)
    {
        MainPanelMgr.Instance.ShowDialog("DialogZhuZhanStarChengJiu", true, 0);
        s_nextPanel = panel;
    }

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());
    }

    /// <summary>
    /// Lets every child play its leave animation, then hides after ANIM_TIME + 0.1 = 0.3 seconds so
    /// the animation is not cut off.
    /// </summary>
    IEnumerator AnimationLeave()
    {
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);        
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);
        Hide(true);
    }

    /// <summary>
    /// Static check of whether the next tier can be unlocked. It takes the first table row in table
    /// order whose star exceeds CurActiveStar and compares the owned star count against it. For
    /// example, with rows 5, 10, 15 and CurActiveStar 10, the target is 15, so 16 owned stars
    /// returns true and 14 returns false. It returns false when no row exceeds the active star,
    /// which includes an empty table.
    /// </summary>
    public static bool IsCanUp()
    {
        Configs.SkillStarAchieve staridItem = null;
        CsvTable talbe = CsvMgr.Instance.getTable("SkillStarAchieve");
        int curActiveStar = ZhuZhanMgr.Instance.localZhuZhanData.CurActiveStar;

        for (int i = 0; i < talbe.mList.Count; i++)
        {
            Configs.SkillStarAchieve record = (Configs.SkillStarAchieve)talbe.mList[i];

            if (record.star > curActiveStar)
            {
                staridItem = record;
                break;
            }
        }


        if (staridItem != null)
        {
            if (ZhuZhanMgr.Instance.localZhuZhanData.getStarCount() >= staridItem.star)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing once all tiers are active. Otherwise it shows a tip with the missing star count
    /// or sends the activation request for the next tier's id, narrowed to a byte. The result comes
    /// back through On_GE_SKILL_JOIN_ATK_ACTIEVE.
    /// </summary>
    public void OnBtnActive()
    {
        if (nextSkillStarAchieve != null)
        {
            // Shortfall example: a next tier needing 15 stars with 12 owned puts 3 into the tip.
            if (ZhuZhanMgr.Instance.localZhuZhanData.getStarCount() < nextSkillStarAchieve.star)
            {
                RENNOTIA.Tips.SetTipsText(string.Format("还差{0}颗 , 请升星秘技!", nextSkillStarAchieve.star - ZhuZhanMgr.Instance.localZhuZhanData.getStarCount()), "OnBtnActive");
                return;
            }
            NetLogicGame.Instance.sendReqSkillJAAchieve((byte)nextSkillStarAchieve.id);
        }
        
    }

    /// <summary>
    /// Shows the cumulative bonuses of the current tier. makeStr returns an empty string for a null
    /// tier, so an empty or whitespace-only result means nothing is activated and a fixed message
    /// is shown instead.
    /// </summary>
    public void OnBtnXingJiChengJiu()
    {
        string str = makeStr(curSkillStarAchieve);
        if (str.Trim().Length < 1)
        {
            RENNOTIA.Tips.SetTipsText("还没有激活星级成就!", "OnBtnActive");
        }
        else
        {
            RENNOTIA.Tips.SetTipsText(str, "OnBtnActive");
        }
    }

    void Start()
    {
        Init();
        // Reads the centering component from the grid here; loadCard depends on it, so the grid
        // must carry one.
        m_centerOnChild = m_grid.GetComponent<UICenterOnChild>();        
    }

    public void OnScrollGoToNextPage(int index)
    {

    }

    public void OnScrollGoToPrePage(int index)
    {

    }


    /// <summary>
    /// Registers for the activation result before the data refresh starts, and OnDisable removes
    /// the same handler so a hidden dialog does not react. The zero-delay coroutine still yields
    /// once before it runs.
    /// </summary>
    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_SKILL_JOIN_ATK_ACTIEVE, On_GE_SKILL_JOIN_ATK_ACTIEVE);

        StartCoroutine(delayResetData(0f));
    }

    void OnDisable()
    {
        // Clearing the selected card makes the next loadCard fall back to the card manager's
        // current card.
        CurSelAttr = null;
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_SKILL_JOIN_ATK_ACTIEVE, On_GE_SKILL_JOIN_ATK_ACTIEVE);
    }

    /// <summary>
    /// Callers must null both tier fields first; delayResetData does this, because this method only
    /// assigns and never clears. Scanning in table order, the first row whose star exceeds
    /// CurActiveStar becomes the next tier and the row before it becomes the current tier. With
    /// rows 5, 10, 15 and active star 10, current is the row for 10 and next is the row for 15. If
    /// the very first row already exceeds, current stays null.
    /// </summary>
    private void computeActivePoint()
    {       
        CsvTable table = CsvMgr.Instance.getTable("SkillStarAchieve");
        int curActiveStar = ZhuZhanMgr.Instance.localZhuZhanData.CurActiveStar;

        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.SkillStarAchieve record = (Configs.SkillStarAchieve)table.mList[i];

            if (record.star > curActiveStar)
            {
                if (i > 0)
                {
                    this.curSkillStarAchieve = (Configs.SkillStarAchieve)table.mList[i - 1];
                }

                this.nextSkillStarAchieve = record;
                break;
            }
        }
    }

    /// <summary>
    /// Full refresh, run on enable with no delay and 1.5 seconds after a successful activation. The
    /// labels are updated from freshly computed tiers before the grid is rebuilt, because loadCard
    /// uses nextSkillStarAchieve to find lastActiveIndex.
    /// </summary>
    IEnumerator delayResetData(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        m_starCount.text = ZhuZhanMgr.Instance.localZhuZhanData.getStarCount().ToString();

        curSkillStarAchieve = null;
        nextSkillStarAchieve = null;

        computeActivePoint();

        // Shows only what the current tier adds over its predecessor, not the cumulative total;
        // OnBtnXingJiChengJiu shows the total.
        if (curSkillStarAchieve != null)
        {            
            Configs.SkillStarAchieve pre = getPreRecord(curSkillStarAchieve);
            m_descAdd.text = makeSubStr(pre, curSkillStarAchieve);
        }
        else
        {
            m_descAdd.text = string.Empty;
        }

        // With every tier activated there is nothing to request, so the button is hidden and a
        // completion message is shown.
        if (nextSkillStarAchieve == null)
        {
            m_btnActive.SetActive(false);
            m_cannotActiveInfo.text = "已全部激活星级成就";
        }

        reloadCardList();     
    }

    public void RefreshData(RENNOTIA.PlayerAttr attr)
    {
        reloadCardList();
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
    }

    /// <summary>
    /// Rebuilds the grid with one pooled item per table row. One extra instance is spawned only to
    /// measure the cell size and is returned to the pool at the end. The cardList argument is not
    /// read.
    /// </summary>
    public void loadCard(List<RENNOTIA.BaseAttr> cardList)
    {        
        UIPanel panel = m_scroll.GetComponent<UIPanel>();
        GameObject prefab = CoreEntry.gUIPoolMgr.Instantiate(skillItemPrefabPath);


        float gridContentHeight = panel.height;
        if (CurSelAttr == null)
        {
            CurSelAttr = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
        }
       
        int doubleNum = 0;
        m_grid.RemoveAllChild();
        m_grid.Reposition();

        GameObject cardPrefab = prefab;
        // Cell size is the collider size plus the spacing, scaled. A 160 by 154 collider gives
        // (160 + 5) × 0.75 = 123.75 wide and (154 + 5) × 0.75 = 119.25 high.
        cardPrefab.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
        Vector2 cellSize = cardPrefab.GetComponent<BoxCollider>().size;
        cellSize.x = (cellSize.x + spaceBetweenWidth) * CARD_SCALE;
        cellSize.y = (cellSize.y + spaceBetweenWidth) * CARD_SCALE;
        float gridWidth = cellSize.x * this.colMax / 2 - cellSize.x / 2 - 2;

        m_grid.cellHeight = cellSize.y;
        m_grid.cellWidth = cellSize.x;

        List<GameObject> cards = new List<GameObject>();
        curSelTransform = null;

        CsvTable table = CsvMgr.Instance.getTable("SkillStarAchieve");
        // Items from the previous build go back to the pool and both lists are cleared before
        // rebuilding, otherwise items would pile up on each reload.
        foreach (ZhuZhanStarItem item in m_ZhuZhanStarItemList)
        {
            CoreEntry.gUIPoolMgr.Destroy(item.gameObject);
        }
        m_ZhuZhanStarItemList.Clear();
        m_ZhuZhanStarItems.Clear();
       
        
        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.SkillStarAchieve record = (Configs.SkillStarAchieve)table.mList[i];

            // Compared by reference, so the match works only because nextSkillStarAchieve came
            // from this same table list. When it is null, no row matches and the previous
            // lastActiveIndex is kept.
            if (record == nextSkillStarAchieve)
            {
                lastActiveIndex = i;
            }

            GameObject newCard = CoreEntry.gUIPoolMgr.Instantiate(skillItemPrefabPath);
            newCard.name = string.Format("skillItem{0}", i);
            // The item is parented while inactive and activated afterwards, so its enable logic
            // runs under the grid.
            newCard.SetActive(false);
            NGUITools.SetChild(m_grid.gameObject, newCard);
            newCard.SetActive(true);
            ZhuZhanStarItem zzStarItem = newCard.GetComponent<ZhuZhanStarItem>();
            m_ZhuZhanStarItems.Add(zzStarItem);
            zzStarItem.GetComponent<UICenterOnClick>().index = i;
            zzStarItem.record = record;
            zzStarItem.init(record.star);
            // Rows after the next tier lose their collider, so only activated tiers and the one
            // next in line respond to clicks.
            if (i > lastActiveIndex)
            {
                newCard.gameObject.collider.enabled = false;
            }
            else
            {
                newCard.gameObject.collider.enabled = true;
            }
            newCard.transform.localScale = new Vector3(CARD_SCALE, CARD_SCALE, CARD_SCALE);
            m_ZhuZhanStarItemList.Add(zzStarItem);
            UIEventListener.Get(newCard).onClick = onItemClick;
            m_grid.AddChild(newCard.transform);
        }

        // Centers the page on the next tier and selects it. When lastActiveIndex is 0 or out of
        // range, it selects the first item, provided the list is not empty.
        m_centerOnChild.gotoPage(lastActiveIndex);
        if (lastActiveIndex > 0 && lastActiveIndex < m_ZhuZhanStarItemList.Count)
        {
            onItemClick(m_ZhuZhanStarItemList[lastActiveIndex].gameObject);
        }
        else if (m_ZhuZhanStarItemList.Count > 0)
        {
            onItemClick(m_ZhuZhanStarItemList[0].gameObject);
        }
        m_grid.Reposition();

        //加载完成

        CoreEntry.gUIPoolMgr.Destroy(prefab);
        // Positioning is delayed slightly so it runs after the grid has settled.
        Invoke("TweenPositionFinish", 0.001f);
    }

    public void OnDateChange()
    {
        refreshHints();      
    }

    private Vector3 m_lastGridPos = Vector3.zero;

    /// <summary>
    /// Scrolls so the selected item's center sits at the middle of the view. An item at local y
    /// −300 with height 154 gives t = −(−300 + 77) = 223, and a view 400 high then gives y = 223 −
    /// 200 = 23. The tiny Scroll call after moving the transform lets the scroll view react to the
    /// new position.
    /// </summary>
    void TweenPositionFinish()
    {
        if (curSelTransform != null)
        {
            float t = -(curSelTransform.localPosition.y + this.itemSize.y / 2f);
            this.m_lastGridPos.y = t - m_scroll.GetComponent<UIPanel>().GetViewSize().y / 2f;
            m_scroll.transform.localPosition = this.m_lastGridPos;
            m_scroll.Scroll(0.01f);
        }
    }

    public void ItemOnClick(RENNOTIA.BaseAttr cardAttr)
    {
    }

    public RENNOTIA.BaseAttr CurSelAttr
    {
        get { return m_curSelAttr; }
        set
        {
            m_curSelAttr = value;
        }
    }   


    /// <summary>
    /// Returns the row directly before curRecord in table order. It returns null when curRecord is
    /// the first row, is not in the list (reference comparison), or is null.
    /// </summary>
    private Configs.SkillStarAchieve getPreRecord(Configs.SkillStarAchieve curRecord)
    {
        CsvTable table = CsvMgr.Instance.loadFile("SkillStarAchieve");


        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.SkillStarAchieve record = (Configs.SkillStarAchieve)table.mList[i];

            if (record == curRecord)
            {
                if (i > 0)
                {
                    return (Configs.SkillStarAchieve)table.mList[i - 1];
                }
            }
        }

        return null;
    }

    private Configs.SkillStarAchieve curSelSkill;

    /// <summary>
    /// 设置选中的技能
    /// </summary>
    /// <param name="record"></param>
    private void OnSelSkill(Configs.SkillStarAchieve record)    
    {
        curSelSkill = record;

        if (curSelSkill != null)
        {
            Configs.SkillStarAchieve pre = getPreRecord(record);   
            m_descAdd.text = makeSubStr(pre, record);

            m_selStarCount.text = curSelSkill.star.ToString();
        }

        //闪烁光
        foreach (ZhuZhanStarItem item in m_ZhuZhanStarItemList)
        {
            if (item.record == record)
            {
                item.m_light.gameObject.SetActive(true);
            }
            else
            {
                item.m_light.gameObject.SetActive(false);
            }
        }
    }


    private int lastFightPower;
    /// <summary>
    /// Handles the server reply to the activation request. Fight power is captured before the
    /// result check and before ZhuZhanMgr processes the event, so the tip compares the old value
    /// against the recomputed one. A non-zero result leaves everything unchanged.
    /// </summary>
    private void On_GE_SKILL_JOIN_ATK_ACTIEVE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter para)
    {
        RENNOTIA.MsgData_sRetSkillJAAchieve data = para.msgParameter as RENNOTIA.MsgData_sRetSkillJAAchieve;

        lastFightPower = CardMgr.Instance.getFightPower();

        if (data.result != 0)
        {
            return;
        }
        if (m_curSelItem != null)
        {
            m_curSelItem.playEffect_active();
        }

        // Moves the selection to the following tier straight away, ahead of the delayed full
        // rebuild. The range check skips the selection when the last tier was just activated.
        this.lastActiveIndex++;

        if (lastActiveIndex > 0 && lastActiveIndex < m_ZhuZhanStarItemList.Count)
        {
            onItemClick(m_ZhuZhanStarItemList[this.lastActiveIndex].gameObject);
        }

        foreach (ZhuZhanStarItem item in m_ZhuZhanStarItemList)
        {
            item.refresh();
        }

        // The manager is updated only after the item refresh above, so the refresh runs before the
        // manager handles the event. The full panel reset waits 1.5 seconds.
        ZhuZhanMgr.Instance.On_GE_SKILL_JOIN_ATK_ACTIEVE(ge, para);   
        CardMgr.Instance.OnRefreshAllAttr();     
        int fightPower = CardMgr.Instance.getFightPower();
        Tips.SetTipsPowerChangeValue(this.lastFightPower, fightPower);

        StartCoroutine(delayResetData(1.5f));
        Invoke("delayShowFightPower", 1f);
        CoreEntry.gAudioMgr.PlayUISound(100057);
    }


    private void delayShowFightPower()
    {       
    }


    private GameObject lastClickObj;
    private ZhuZhanStarItem m_curSelItem;

    /// <summary>
    /// Selects a tier. Its star is compared against the player's active star: tiers at or below it
    /// are shown as already activated with the button hidden, and higher tiers show the button.
    /// </summary>
    private void onItemClick(GameObject go)
    {
        lastClickObj = go;
        ZhuZhanStarItem item = go.GetComponent<ZhuZhanStarItem>();
        m_curSelItem = item;
        
        if (ZhuZhanMgr.Instance.localZhuZhanData.CurActiveStar >= item.record.star)
        {
            m_btnActive.SetActive(false);
            m_cannotActiveInfo.text = "已激活";
        }
        else
        {
            m_btnActive.SetActive(true);
            m_cannotActiveInfo.text = string.Empty;
        }
        OnSelSkill(item.record);
    }


    private void refreshHints()
    {
    }


    /// <summary>
    /// Saves the current scroll position into m_lastGridPos before the rebuild; TweenPositionFinish
    /// overwrites only its y component.
    /// </summary>
    public void reloadCardList()
    {
        m_lastGridPos = new Vector3(m_scroll.transform.localPosition.x, m_scroll.transform.localPosition.y, m_scroll.transform.localPosition.z);
        loadCard(null);
    }

 

    /// <summary>
    /// Builds the text for a tier's full bonuses, appending one entry per field whose value is
    /// positive. Percent fields are fractions multiplied by 100 and formatted with "#.#", so 0.1234
    /// prints as 12.3. Returns an empty string for a null record or when no field is positive.
    /// </summary>
    private string makeStr(Configs.SkillStarAchieve record)
    {
        string str = string.Empty;
        if (record == null)
        {
            return str;
        }

       

        if (record.maxHP > 0)
        {
            str += string.Format("生命+{0}   ", record.maxHP);
        }
        if (record.maxHpPercent > 0f)
        {
            str += string.Format("生命百分比+{0:#.#}%  ", record.maxHpPercent * 100f);
        }

        if (record.pAtk > 0)
        {
            str += string.Format("物攻+{0}   ", record.pAtk);
        }
        if (record.pAtkPercent > 0f)
        {
            str += string.Format("物攻百分比+{0:#.#}%  ", record.pAtkPercent * 100f);
        }

        if (record.pDef > 0)
        {
            str += string.Format("物防+{0}   ", record.pDef);
        }
        if (record.pDefPercent > 0f)
        {
            str += string.Format("物防百分比+{0:#.#}%  ", record.pDefPercent * 100f);
        }

        if (record.mAtk > 0)
        {
            str += string.Format("法攻+{0}   ", record.mAtk);
        }
        if (record.mDef > 0)
        {
            str += string.Format("法防+{0}  ", record.mDef * 100);
        }
        if (record.mDefPercent > 0f)
        {
            str += string.Format("法防百分比+{0:#.#}%  ", record.mDefPercent * 100f);
        }

        if (record.speed > 0)
        {
            str += string.Format("移动速度值+{0}   ", record.speed);
        }
        if (record.speedPercent > 0f)
        {
            str += string.Format("移动速度百分比+{0:#.#}%  ", record.speedPercent * 100f);
        }

        if (record.cRIRate > 0)
        {
            str += string.Format("暴击+{0}   ", record.cRIRate);
        }
        if (record.freeCRIRate > 0)
        {
            str += string.Format("抗暴+{0}   ", record.freeCRIRate);
        }
        if (record.cRIDmgRate > 0)
        {
            str += string.Format("暴伤加成+{0}   ", record.cRIDmgRate);
        }

        if (record.dmgRatePercent > 0f)
        {
            str += string.Format("伤害加成+{0:#.#}%  ", record.dmgRatePercent * 100f);
        }

        if (record.dmgResistRatePercent > 0f)
        {
            str += string.Format("伤害减免+{0:#.#}%  ", record.dmgResistRatePercent * 100f);
        }

        if (record.atkSpeed > 0)
        {
            str += string.Format("攻击速度值+{0}   ", record.atkSpeed);
        }
        if (record.atkSpeedPercent > 0f)
        {
            str += string.Format("攻击速度百分比+{0:#.#}%  ", record.atkSpeedPercent * 100f);
        }

        if (record.suckPercent > 0f)
        {
            str += string.Format("吸血+{0:#.#}%  ", record.suckPercent * 100f);
        }

        if (record.pBouncePercent > 0f)
        {
            str += string.Format("物攻反弹+{0:#.#}%  ", record.pBouncePercent * 100f);
        }

        if (record.mBouncePercent > 0f)
        {
            str += string.Format("法攻反弹+{0:#.#}%  ", record.mBouncePercent * 100f);
        }

        if (record.heal > 0)
        {
            str += string.Format("治疗效果+{0}   ", record.heal);
        }

        if (record.hit > 0)
        {
            str += string.Format("命中+{0}   ", record.hit);
        }

        if (record.evade > 0)
        {
            str += string.Format("闪避+{0}   ", record.evade);
        }

        if (record.evadeRecover > 0)
        {
            str += string.Format("闪避回血+{0}   ", record.evadeRecover);
        }

        if (record.ignore > 0)
        {
            str += string.Format("忽视+{0}   ", record.ignore);
        }       

        return str;
    }

    /// <summary>
    /// Builds the same kind of text from the per-field difference nextRecord minus preRecord,
    /// listing only fields that increased. With pAtk 100 before and 150 after, it shows +50. A null
    /// preRecord is replaced by a freshly constructed record, so the differences are taken against
    /// its default values. nextRecord must not be null.
    /// </summary>
    private string makeSubStr(Configs.SkillStarAchieve preRecord, Configs.SkillStarAchieve nextRecord)
    {
        string str = string.Empty;
        Configs.SkillStarAchieve subRecord = new Configs.SkillStarAchieve();

        if (preRecord == null)
        {
            preRecord = new Configs.SkillStarAchieve();
        }
        subRecord.maxHP = nextRecord.maxHP - preRecord.maxHP;

        if (subRecord.maxHP > 0)
        {
            str += string.Format("生命+{0}   ", subRecord.maxHP);
        }

        subRecord.maxHpPercent = nextRecord.maxHpPercent - preRecord.maxHpPercent;
        if (subRecord.maxHpPercent > 0f)
        {
            str += string.Format("生命百分比+{0:#.#}%  ", subRecord.maxHpPercent * 100f);
        }

        subRecord.pAtk = nextRecord.pAtk - preRecord.pAtk;
        if (subRecord.pAtk > 0)
        {
            str += string.Format("物攻+{0}   ", subRecord.pAtk);
        }
        subRecord.pAtkPercent = nextRecord.pAtkPercent - preRecord.pAtkPercent;
        if (subRecord.pAtkPercent > 0f)
        {
            str += string.Format("物攻百分比+{0:#.#}%  ", subRecord.pAtkPercent * 100f);
        }

        subRecord.pDef = nextRecord.pDef - preRecord.pDef;
        if (subRecord.pDef > 0)
        {
            str += string.Format("物防+{0}   ", subRecord.pDef);
        }
        subRecord.pDefPercent = nextRecord.pDefPercent - preRecord.pDefPercent;
        if (subRecord.pDefPercent > 0f)
        {
            str += string.Format("物防百分比+{0:#.#}%  ", subRecord.pDefPercent * 100f);
        }

        subRecord.mAtk = nextRecord.mAtk - preRecord.mAtk;
        if (subRecord.mAtk > 0)
        {
            str += string.Format("法攻+{0}   ", subRecord.mAtk);
        }
        subRecord.mDef = nextRecord.mDef - preRecord.mDef;
        if (subRecord.mDef > 0)
        {
            str += string.Format("法防+{0}  ", subRecord.mDef * 100);
        }
        subRecord.mDefPercent = nextRecord.mDefPercent - preRecord.mDefPercent;
        if (subRecord.mDefPercent > 0f)
        {
            str += string.Format("法防百分比+{0:#.#}%  ", subRecord.mDefPercent * 100f);
        }

        subRecord.speed = nextRecord.speed - preRecord.speed;
        if (subRecord.speed > 0)
        {
            str += string.Format("移动速度值+{0}   ", subRecord.speed);
        }       
        subRecord.speedPercent = nextRecord.speedPercent - preRecord.speedPercent;
        if (subRecord.speedPercent > 0f)
        {
            str += string.Format("移动速度百分比+{0:#.#}%  ", subRecord.speedPercent * 100f);
        }

        subRecord.cRIRate = nextRecord.cRIRate - preRecord.cRIRate;
        if (subRecord.cRIRate > 0f)
        {
            str += string.Format("暴击+{0}   ", subRecord.cRIRate);
        }       
        subRecord.freeCRIRate = nextRecord.freeCRIRate - preRecord.freeCRIRate;
        if (subRecord.freeCRIRate > 0f)
        {
            str += string.Format("抗暴+{0}   ", subRecord.freeCRIRate);
        }       
        subRecord.cRIDmgRate = nextRecord.cRIDmgRate - preRecord.cRIDmgRate;
        if (subRecord.cRIDmgRate > 0f)
        {
            str += string.Format("暴伤加成+{0}   ", subRecord.cRIDmgRate);
        }

        subRecord.dmgRatePercent = nextRecord.dmgRatePercent - preRecord.dmgRatePercent;
        if (subRecord.dmgRatePercent > 0f)
        {
            str += string.Format("伤害加成+{0:#.#}%  ", subRecord.dmgRatePercent * 100f);
        }

        subRecord.dmgResistRatePercent = nextRecord.dmgResistRatePercent - preRecord.dmgResistRatePercent;
        if (subRecord.dmgResistRatePercent > 0f)
        {
            str += string.Format("伤害减免+{0:#.#}%  ", subRecord.dmgResistRatePercent * 100f);
        }

        subRecord.atkSpeed = nextRecord.atkSpeed - preRecord.atkSpeed;
        if (subRecord.atkSpeed > 0)
        {
            str += string.Format("攻击速度值+{0}   ", subRecord.atkSpeed);
        }
        subRecord.atkSpeedPercent = nextRecord.atkSpeedPercent - preRecord.atkSpeedPercent;
        if (subRecord.atkSpeedPercent > 0f)
        {
            str += string.Format("攻击速度百分比+{0:#.#}%  ", subRecord.atkSpeedPercent * 100f);
        }

        subRecord.suckPercent = nextRecord.suckPercent - preRecord.suckPercent;
        if (subRecord.suckPercent > 0f)
        {
            str += string.Format("吸血+{0:#.#}%  ", subRecord.suckPercent * 100f);
        }

        subRecord.pBouncePercent = nextRecord.pBouncePercent - preRecord.pBouncePercent;
        if (subRecord.pBouncePercent > 0f)
        {
            str += string.Format("物攻反弹+{0:#.#}%  ", subRecord.pBouncePercent * 100f);
        }

        subRecord.mBouncePercent = nextRecord.mBouncePercent - preRecord.mBouncePercent;
        if (subRecord.mBouncePercent > 0f)
        {
            str += string.Format("法攻反弹+{0:#.#}%  ", subRecord.mBouncePercent * 100f);
        }

        subRecord.heal = nextRecord.heal - preRecord.heal;
        if (subRecord.heal > 0)
        {
            str += string.Format("治疗效果+{0}   ", subRecord.heal);
        }

        subRecord.hit = nextRecord.hit - preRecord.hit;
        if (subRecord.hit > 0)
        {
            str += string.Format("命中+{0}   ", subRecord.hit);
        }

        subRecord.evade = nextRecord.evade - preRecord.evade;
        if (subRecord.evade > 0)
        {
            str += string.Format("闪避+{0}   ", subRecord.evade);
        }

        subRecord.evadeRecover = nextRecord.evadeRecover - preRecord.evadeRecover;
        if (subRecord.evadeRecover > 0)
        {
            str += string.Format("闪避回血+{0}   ", subRecord.evadeRecover);
        }

        subRecord.ignore = nextRecord.ignore - preRecord.ignore;
        if (subRecord.ignore > 0)
        {
            str += string.Format("忽视+{0}   ", subRecord.ignore);
        }

        return str;
    }

    private readonly Vector3 unuseCardItemPos = new Vector3(10000, 10000, 0);
    /// <summary>
    /// Item height used by TweenPositionFinish to find an item's vertical center.
    /// </summary>
    private readonly Vector2 itemSize = new Vector2(160, 154);

    private List<ZhuZhanStarItem> m_ZhuZhanStarItemListUnuse = new List<ZhuZhanStarItem>();
    /// <summary>
    /// The spawned items in table order. Selection by index, the lights and the pool cleanup all go
    /// through this list.
    /// </summary>
    private List<ZhuZhanStarItem> m_ZhuZhanStarItemList = new List<ZhuZhanStarItem>();
    private List<ZhuZhanStarItem> m_ZhuZhanStarItems = new List<ZhuZhanStarItem>();
    private RENNOTIA.BaseAttr m_curSelAttr;
}
