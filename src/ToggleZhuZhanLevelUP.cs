/*
 * Drives the star-upgrade view for one selected skill. OnRefreshSkill reads the owned level and
 * star from ZhuZhanMgr's local data, looks up star rows with findAtkStar, and fills the seven star
 * slots, the cost labels and the item icon. The upgrade button checks money and bag items, then
 * either opens the source window or sends a star-up request. The local star is only raised when
 * the reply arrives as GE_SKILL_JOIN_ATK_STAR_UP; the handler then refreshes attributes, the
 * parent panel and this view. OnRefreshSkill must run first, because only it sets m_curSkill,
 * which the button and event handlers read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENNOTIA;
using Configs;
public class ToggleZhuZhanLevelUP : CUPanelBase {
    public UILabel m_castStar;
    public UILabel m_labelBtnCast;
    public UILabel m_upPrompt;

    public GameObject m_uplevelParent;
    public GameObject m_maxlevelParent;
    /// <summary>
    /// OnRefreshSkill indexes this array 0 to 6, and the star-up handler indexes it by star - 1, so
    /// it needs at least seven elements.
    /// </summary>
    public ZhuZhanStar[] m_starArray;

    public UILabel m_itemName;
    public UISprite m_itemIcon;


    /// <summary>
    /// Maps non-zero star-up result codes to the text added after the failure prefix; a code not in
    /// the map shows the prefix alone.
    /// </summary>
    private Dictionary<int, string> starUpErrorMap;

    /// <summary>
    /// Row for the skill's current level and star; set by OnRefreshSkill and null when the skill is
    /// not owned.
    /// </summary>
    private SkillJoinAtkStar m_SkillJoinAtkStar;
    /// <summary>
    /// Row for the next star at the same level; null when the skill is not owned or no further row
    /// exists, in which case OnBtnAddItem falls back to the current row.
    /// </summary>
    private SkillJoinAtkStar m_SkillJoinAtkStarNext;
    private SkillDesc m_curSkill;

    public ToggleZhuZhanLevelUP()
    {
        Dictionary<int, string> errorMap = new Dictionary<int, string>();
        errorMap[1] = "失败";
        errorMap[2] = "材料不足";
        errorMap[3] = "无须升级";

        this.starUpErrorMap = errorMap;
    }


    public void OnBtnStar()
    {
        LogMgr.UnityLog.Invoke("-------------------------  OnBtnStar ");
    }

    /// <summary>
    /// Static check that skill list items also use for their tint. It returns true only when the
    /// main role meets the configured level, the skill is owned, a row exists for the next star at
    /// the current level, and both its money and item count are covered.
    /// </summary>
    public static bool IsCanUp(SkillDesc skill)
    {
        if (MainRole.Instance.level < UIConfig.LVL_ZhuZhan_SkillLvlUp)
        {
            return false;
        }
        MsgData_stSkillJoinAtkInfo skillOwn = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(skill.ID);

        if (skillOwn == null)
        {
            return false;
        }
        // The next star is looked up within the current level; a missing row means no further star
        // at this level, so the result is false.
        SkillJoinAtkStar starUpRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skill.ID, skillOwn.level, skillOwn.star + 1);
        if (starUpRecord != null)
        {
            if (starUpRecord.money > MainRole.Instance.money)
            {
                return false;
            }
            else
            {
                int count = BagMgr.Instance.GetItemCountByItemID(starUpRecord.itemid);


                if (starUpRecord.itemnum > count)
                {
                    return false;
                }
            }
            if (skill == null)
            {
                return false;
            }

        }
        else
        {
            return false;
        }
        return true;


    }

    /// <summary>
    /// Checks the cost of the next star and sends a request. The local star count is not changed
    /// here but in on_GE_SKILL_JOIN_ATK_STAR_UP once the server replies.
    /// </summary>
    public void OnBtnUpStar()
    {
        LogMgr.UnityLog.Invoke("-------------------------  OnBtnUpStar ");

        MsgData_stSkillJoinAtkInfo skillOwn = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(m_curSkill.ID);
        if (skillOwn == null)
        {
            return;
        }

        SkillJoinAtkStar starUpRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(m_curSkill.ID, skillOwn.level, skillOwn.star + 1);

        SkillJoinAtkStar showtips = starUpRecord;

        if (starUpRecord != null)
        {
            if (starUpRecord.money > MainRole.Instance.money)
            {
                // Not enough money: opens the source window with the fixed argument 1 and returns
                // before the item display is touched.
                sourceWindow.ShowSourceItem(1);
                return;
            }
            else
            {
                int count = BagMgr.Instance.GetItemCountByItemID(starUpRecord.itemid);

                if (starUpRecord.itemnum > count)
                {
                    // Not enough items: opens the source window for the required item, then still
                    // falls through to refresh the item name and icon below.
                    sourceWindow.ShowSourceItem(starUpRecord.itemid);
                }
                else if (m_curSkill != null)
                {
                    // Records the spend before the request is sent, passing the balance as money
                    // minus cost; for example 5000 held and 1200 cost gives 3800.
                    DataAnalyser.instance.Coin_Use("合击技能升星",
                            DataEvent.DE_GOLD,
                            starUpRecord.money,
                            MainRole.Instance.money - starUpRecord.money);

                    NetLogicGame.Instance.sendReqSkillJAStarUp(m_curSkill.ID);
                }
            }

        }
        else
        {
            showtips = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(m_curSkill.ID, skillOwn.level, skillOwn.star + 1);
        }
        // Shows the next star's cost item, with its quality colour prefixed to the name.
        ItemDesc rdItem = CsvLoader.GetRecordItemDesc(showtips.itemid);

        string strcolor = ItemCommonFunc.GetItemColorString(rdItem.category, rdItem.itemQuality);
        ItemCommonFunc.SetIconBySplitName(ref m_itemIcon, rdItem.itemIcon);
        m_itemName.text = strcolor + rdItem.itemName;
        return;
    }

    /// <summary>
    /// Asks the server to make the selected skill the one in use; nothing local changes here.
    /// </summary>
    public void OnBtnUse()
    {
        LogMgr.UnityLog.Invoke("-------------------------  OnBtnUse ");
        if (m_curSkill != null)
        {
            NetLogicGame.Instance.sendSetSkillJA(m_curSkill.ID);
        }
    }

    /// <summary>
    /// Opens the source of the next star's cost item, or of the current row's item when there is no
    /// next star.
    /// </summary>
    public void OnBtnAddItem()
    {
        LogMgr.UnityLog.Invoke("-------------------------  OnBtnAddItem ");
        if (m_SkillJoinAtkStarNext != null)
        {
            sourceWindow.ShowSourceItem(m_SkillJoinAtkStarNext.itemid);
        }
        else if (m_SkillJoinAtkStar != null)
        {
            sourceWindow.ShowSourceItem(m_SkillJoinAtkStar.itemid);
        }
    }

    void Start()
    {


    }
    /// <summary>
    /// The listener is added on enable and removed on disable as a pair, so only an active panel
    /// reacts to star-up replies.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_SKILL_JOIN_ATK_STAR_UP, on_GE_SKILL_JOIN_ATK_STAR_UP);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_SKILL_JOIN_ATK_STAR_UP, on_GE_SKILL_JOIN_ATK_STAR_UP);
    }

    /// <summary>
    /// Handles the server reply to sendReqSkillJAStarUp and copies a success into the local skill
    /// record before redrawing.
    /// </summary>
    void on_GE_SKILL_JOIN_ATK_STAR_UP(GameEvent ge, EventParameter para)
    {
        MsgData_sRetSkillJAStarUp data = para.msgParameter as MsgData_sRetSkillJAStarUp;

        // Read before any local change, so the tip can show the fight power difference this
        // upgrade causes.
        int oldFightPower = CardMgr.Instance.getFightPower();

        // Any non-zero result is a failure and leaves local data unchanged; for example result 2
        // shows the prefix plus the map's text for 2.
        if (data.result != 0)
        {
            //升星失败 
            string strError = string.Empty;
            if (starUpErrorMap.ContainsKey(data.result))
            {
                strError = starUpErrorMap[data.result];
            }
            Tips.SetTipsText("升星失败!  " + strError, string.Empty);
            return;
        }
        // The parent panel is found further up the hierarchy; the effect and refresh calls below
        // rely on this view sitting under one.
        PanelZhuZhanSkillUp panel = NGUITools.FindInParents<PanelZhuZhanSkillUp>(gameObject);
        MsgData_stSkillJoinAtkInfo skillOwn = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(data.skillid);
        // The local star is raised by one to match the server; for example star 3 becomes 4 and
        // the effect plays on m_starArray[3].
        skillOwn.star++;

        m_starArray[skillOwn.star - 1].playLightEffect();

        // Seven stars fill a level. If a row for level + 1, star 0 exists, the skill moves there,
        // so level 2 star 7 becomes level 3 star 0; otherwise it stays at star 7. The panel's
        // level-up effect and hint refresh run in both cases.
        if (skillOwn.star >= 7)
        {
            int starNext = 0;
            int levelNext = skillOwn.level + 1;
            SkillJoinAtkStar starUpRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skillOwn.skillid,levelNext, starNext);

            if (starUpRecord != null)
            {
                skillOwn.level ++;
                skillOwn.star = 0;
            }
            panel.PlayerLvlUpEffect();
            panel.refreshHints();
        }

        // Attributes are recomputed from local data that already holds the new star, so the new
        // fight power includes the upgrade.
        CardMgr.Instance.OnRefreshAllAttr();
        int newFightPower = CardMgr.Instance.getFightPower();
        Tips.SetTipsPowerChangeValue(oldFightPower, newFightPower);
        panel.refreshScroll();
        OnRefreshSkill(m_curSkill);
    }
    /// <summary>
    /// Stores the selected skill and rebuilds the view from local data; each call rewrites both
    /// star-row fields.
    /// </summary>
    public override void OnRefreshSkill(SkillDesc skill)
    {
        m_curSkill = skill;
        MsgData_stSkillJoinAtkInfo oldSkill = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(skill.ID);

        // Skill not owned: every star is dark with no text, costs are blank, and both the upgrade
        // and max-level groups are hidden.
        if (oldSkill == null)
        {
            foreach (ZhuZhanStar item in m_starArray)
            {
                item.init(false, string.Empty);
            }
            m_SkillJoinAtkStar = null;
            m_SkillJoinAtkStarNext = null;
            m_castStar.text = string.Empty;
            m_labelBtnCast.text = string.Empty;
            m_upPrompt.text = string.Empty;
            m_uplevelParent.SetActive(false);
            m_maxlevelParent.SetActive(false);
            return;

        }

        SkillJoinAtkStar nowRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skill.ID, oldSkill.level, oldSkill.star);
        SkillJoinAtkStar starUpRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skill.ID, oldSkill.level, oldSkill.star + 1);

        SkillJoinAtkStar ItemShow = starUpRecord;
        m_SkillJoinAtkStar = nowRecord;
        m_SkillJoinAtkStarNext = starUpRecord;

        //搞清楚当前星级（包括点亮和未点亮）
        SkillJoinAtkActive rd = CsvLoader.GetRecordSkillJoinAtkActive(skill.ID);

        // Draws stars 1 to 7 of the current level. Stars up to the owned star are lit, and each
        // shows the bonus text of its own row, or nothing when no row exists; for example star 4
        // lights slots 0 to 3.
        for (int i = 1; i <= 7; i++)
        {
            SkillJoinAtkStar starRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skill.ID, oldSkill.level, i);

            if (i <= oldSkill.star)
            {
                m_starArray[i - 1].init(true, makeStr(starRecord));
            }
            else
            {
                m_starArray[i - 1].init(false, makeStr(starRecord));
            }
        }

        if (starUpRecord != null)
        {
            //觉得材料足够
            int count = BagMgr.Instance.GetItemCountByItemID(starUpRecord.itemid);
            // The item count is red when short and green when enough; for example 3 held of 5
            // needed shows a red 3/5.
            string strHave = "[ff0000]";
            if (count >= starUpRecord.itemnum)
            {
                strHave = "[00ff00]";
            }

            m_castStar.text = string.Concat(strHave, count, "/", starUpRecord.itemnum.ToString());

            //珍贵必须足够
            strHave = string.Empty;
            if (MainRole.Instance.money < starUpRecord.money)
            {
                strHave = "[ff0000]";
            }
            m_labelBtnCast.text = strHave + starUpRecord.money.ToString();

            //还差几颗星 
            m_upPrompt.text = string.Format("还差{0}星 可升级技能", 7 - oldSkill.star);

            m_uplevelParent.SetActive(true);
            m_maxlevelParent.SetActive(false);
        }
        else
        {
            // No next star: the max-level group replaces the upgrade group, and the displayed item
            // comes from the current row instead.
            m_castStar.text = string.Empty;
            m_upPrompt.text = string.Empty;

            m_uplevelParent.SetActive(false);
            m_maxlevelParent.SetActive(true);

            ItemShow = nowRecord;

        }

        ItemDesc rdItem = CsvLoader.GetRecordItemDesc(ItemShow.itemid);

        string strcolor = ItemCommonFunc.GetItemColorString(rdItem.category, rdItem.itemQuality);
        ItemCommonFunc.SetIconBySplitName(ref m_itemIcon, rdItem.itemIcon);
        m_itemName.text = strcolor + rdItem.itemName;

        return;
    }

    /// <summary>
    /// Builds the multi-line bonus text for one star row. Only positive fields are added, and null
    /// gives an empty string.
    /// </summary>
    string makeStr(SkillJoinAtkStar record)
    {
        string str = string.Empty;
        if (record == null)
        {
            return str;
        }

        // The flat HP line has no leading newline while every other line starts with one, so the
        // text begins with a newline when this field is zero.
        if (record.maxHP > 0)
        {
            str += "生命+" + record.maxHP;
        }
        if (record.maxHpPercent > 0)
        {
            // Rates are stored as fractions and shown as percent with at most one decimal; for
            // example 0.125 shows 12.5 and 0.1 shows 10.
            str += string.Format("\n生命+{0:0.#}%  ", record.maxHpPercent * 100);
        }

        if (record.pAtk > 0)
        {
            str += "\n攻击+" + record.pAtk;
        }
        if (record.pAtkPercent > 0)
        {
            str += string.Format("\n物攻+{0:0.#}%  ", record.pAtkPercent * 100);
        }
        if (record.pDef > 0)
        {
            str += "\n物防+" + record.pDef;
        }
        if (record.pDefPercent > 0)
        {
            str += string.Format("\n物防+{0:0.#}%  ", record.pDefPercent * 100);
        }
        if (record.mDef > 0)
        {
            str += "\n法防+" + record.mDef;
        }
        if (record.mDefPercent > 0)
        {
            str += string.Format("\n法防+{0:0.#}%  ", record.mDefPercent * 100);
        }
        if (record.speed > 0)
        {
            str += "\n移动速度值+" + record.speed;
        }
        if (record.speedPercent > 0)
        {
            str += string.Format("\n移动速度+{0:0.#}%  ", record.speedPercent * 100);
        }
        if (record.cRIRate > 0)
        {
            str += string.Format("\n暴击+{0:0.#}%  ", record.cRIRate * 100);
        }
        if (record.freeCRIRate > 0)
        {
            str += string.Format("\n抗暴+{0:0.#}%  ", record.freeCRIRate * 100);
        }
        if (record.cRIDmgRate > 0)
        {
            str += string.Format("\n暴伤加成+{0:0.#}%  ", record.cRIDmgRate * 100);
        }
        if (record.dmgRatePercent > 0)
        {
            str += string.Format("\n伤害加成+{0:0.#}%  ", record.dmgRatePercent * 100);
        }
        if (record.dmgResistRatePercent > 0)
        {
            str += string.Format("\n伤害减免+{0:0.#}%  ", record.dmgResistRatePercent * 100);
        }
        if (record.atkSpeed > 0)
        {
            str += "\n攻击速度值+" + record.atkSpeed;
        }
        if (record.atkSpeedPercent > 0)
        {
            str += string.Format("\n攻击速度+{0:0.#}%  ", record.atkSpeedPercent * 100);
        }
        if (record.suckPercent > 0)
        {
            str += string.Format("\n吸血+{0:0.#}%  ", record.suckPercent * 100);
        }
        if (record.pBouncePercent > 0)
        {
            str += string.Format("\n物攻反弹+{0:0.#}%  ", record.pBouncePercent * 100);
        }
        if (record.mBouncePercent > 0)
        {
            str += string.Format("\n法攻反弹+{0:0.#}%  ", record.mBouncePercent * 100);
        }
        if (record.heal > 0)
        {
            str += "\n治疗效果+" + record.heal;
        }
        if (record.hit > 0)
        {
            str += string.Format("\n命中+{0:0.#}%  ", record.hit * 100);
        }
        if (record.evade > 0)
        {
            str += string.Format("\n闪避+{0:0.#}%  ", record.evade * 100);
        }
        if (record.evadeRecover > 0)
        {
            str += "\n闪避回血+" + record.evadeRecover;
        }
        if (record.ignore > 0)
        {
            str += string.Format("\n忽视+{0:0.#}%  ", record.ignore * 100);
        }

        return str;
    }

}
