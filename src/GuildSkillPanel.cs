/*
 * Builds and drives a guild skill upgrade screen. Awake fills a static map from config field names
 * to colour-tagged label prefixes and creates one grid entry per skill. OnEnable copies the
 * player's skill levels from GuildDataMgr onto those entries, and clicking an entry fills a detail
 * pane with the current and next-level attributes and the cost. The upgrade button sends a request
 * for the selected skill id. The reply arrives as a GE_MSG_GUILD_SKILL_UPGRADE event, and
 * OnUpgrade uses it to refresh the pane, the grid entry and every card's attributes. The listener
 * is added in OnEnable and removed in OnDisable, so replies are only handled while the panel is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class GuildSkillPanel : PanelBase
{
    public UILabel m_LabelMoney = null;
    public UISprite m_SpriteIcon = null;
    public UILabel m_LabelName = null;
    public UIGrid m_Grid       = null;
    public UILabel m_LabelLevel     = null;
    public UILabel m_LabelNextLevel = null;
    public UILabel m_LabelOpenLevel = null;
    public UILabel m_LabelAttr      = null;
    public UILabel m_LabelAttrNextLevel = null;
    public UILabel m_LabelCost = null;
    public GameObject m_ButtonUpgrade = null;
    public GameObject m_ButtonReturn  = null;
    public GameObject m_ContainerAttr = null;

    /// <summary>
    /// Grid entries keyed by skill id, filled in Awake. OnEnable and OnUpgrade look entries up by
    /// the id the server reports and skip any id that is not here.
    /// </summary>
    private Dictionary<int, GSPItem> m_ItemDict = new Dictionary<int, GSPItem>();
    /// <summary>
    /// Skill id of the last clicked entry, which OnUpgradeClick sends. It stays 0 until an entry is
    /// clicked.
    /// </summary>
    private int m_CurrentSelectId = 0;

    /// <summary>
    /// Static lookup from a juntuanskill field name to an NGUI colour-tagged label prefix ending in
    /// '+'. AnalyzeAttrStr reads a field for each key by reflection, so every key must match a
    /// field name exactly, including its casing.
    /// </summary>
    public static Dictionary<string, string> g_AttrMapping;
	void Awake()
	{
        // A fresh dictionary is created on each Awake, so the Add calls below cannot collide with
        // keys from an earlier instance.
        g_AttrMapping = new Dictionary<string, string>();
		
		g_AttrMapping.Add("maxHP", "[7EF02C]生命[7EF02C]+");
		g_AttrMapping.Add("maxHpPercent", "[7EF02C]生命百分比[7EF02C]+");
		g_AttrMapping.Add("pAtk","[7EF02C]物攻[7EF02C]+");
		g_AttrMapping.Add("pAtkPercent","[7EF02C]物攻百分比[7EF02C]+");
		g_AttrMapping.Add("pDef","[7EF02C]物防[7EF02C]+");
		g_AttrMapping.Add("pDefPercent","[7EF02C]物防百分比[7EF02C]+");
		g_AttrMapping.Add("mAtk","[7EF02C]法攻[7EF02C]+");
		g_AttrMapping.Add("maTkPercent","[7EF02C]法攻百分比[7EF02C]+");
		g_AttrMapping.Add("mDef","[7EF02C]法防[7EF02C]+");
		g_AttrMapping.Add("mDefPercent","[7EF02C]法防百分比[7EF02C]+");
		g_AttrMapping.Add("speed","[7EF02C]移动速度 [7EF02C]+");
		g_AttrMapping.Add("speedPercent","[7EF02C]移速百分比[7EF02C]+");
		g_AttrMapping.Add("cRIRate","[7EF02C]暴击[7EF02C]+");
		g_AttrMapping.Add("freeCRIRate","[7EF02C]抗暴[7EF02C]+");
		g_AttrMapping.Add("cRIDmgRate","[7EF02C]暴伤加成[7EF02C]+");
		g_AttrMapping.Add("dmgRatePercent","[7EF02C]伤害加成[7EF02C]+");
		g_AttrMapping.Add("dmgResistRatePercent","[7EF02C]伤害减免[7EF02C]+");
		g_AttrMapping.Add("atkSpeed","[7EF02C]攻击速度值[7EF02C]+");
		g_AttrMapping.Add("atkSpeedPercent","[7EF02C]攻速百分比[7EF02C]+");
		g_AttrMapping.Add("suckPercent","[7EF02C]吸血[7EF02C]+");
		g_AttrMapping.Add("pBouncePercent","[7EF02C]物攻反弹[7EF02C]+");
		g_AttrMapping.Add("mBouncePercent","[7EF02C]法攻反弹[7EF02C]+");
		g_AttrMapping.Add("heal","[7EF02C]治疗效果[7EF02C]+");
		g_AttrMapping.Add("hit","[7EF02C]命中[7EF02C]+");
		g_AttrMapping.Add("evade","[7EF02C]闪避[7EF02C]+");
		g_AttrMapping.Add("evadeRecover","[7EF02C]闪避回血[7EF02C]+");
		g_AttrMapping.Add("ignore","[7EF02C]忽视[7EF02C]+");
		
        m_ItemDict.Clear();
        // The outer key is the skill id and the inner key is the level. Entry 1 of each inner map
        // supplies the icon, name and required guild level, and the number of inner entries is
        // used as the max level.
        Dictionary<int, Dictionary<int, Configs.juntuanskill>> dict = GuildDataMgr.Instance.GetGuildSkillDict();
        List<int> ids = new List<int>(dict.Keys);
        for (int i = 0; i < ids.Count; i++)
        {
            Configs.juntuanskill desc = dict[ids[i]][1];

            int maxLevel = dict[ids[i]].Count;

            // The GameObject name holds the skill id so that OnItemClick can parse it back with
            // int.Parse.
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Guild/GuildSkill/GSPItem",typeof(GameObject)) as GameObject);
            obj.name = ids[i].ToString();
            GSPItem item = obj.GetComponent<GSPItem>();
            m_ItemDict.Add(ids[i], item);
            item.m_SpriteIcon.spriteName = desc.skillIcon;
            item.m_LabelName.text = desc.describe;
            // A skill the guild's level has not yet unlocked shows the required guild level
            // instead of a level counter.
            if (GuildDataMgr.Instance.GuildInfo.level < desc.guildlevel)
            {
                item.m_LabelLevel.text = "军团" + desc.guildlevel + "级开启";
            }
            else
            {
                item.m_LabelLevel.text = "Lv. " + 0 + "/" + maxLevel;
            }
            item.m_LabelDesc.text = string.Empty;
            item.m_MaxLevel = maxLevel;
            // Every entry starts at level 0, and OnEnable raises those the server has reported.
            // Awake runs before the first OnEnable, so the entries already exist by then.
            item.m_Level = 0;
            UIEventListener.Get(obj).onClick = OnItemClick;
        }

        UIEventListener.Get(m_ButtonReturn).onClick = OnReturnClick;
		
		UIEventListener.Get(m_ButtonUpgrade).onClick = OnUpgradeClick;
	}

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, OnUpgrade);        
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, OnUpgrade);
        // The detail pane stays hidden until an entry is clicked.
        m_ContainerAttr.SetActive(false);
        m_LabelMoney.text = GuildDataMgr.Instance.GuildInfo.mygx.ToString();
        for (int i = 0; i < GuildDataMgr.Instance.GuildSkillInfo.Count; i++)
        {
            MsgData_stGuildSkillInfo info = GuildDataMgr.Instance.GuildSkillInfo[i];
            if (m_ItemDict.ContainsKey((int)info.skillid))
            {
                GSPItem item = m_ItemDict[(int)info.skillid];                
                Configs.juntuanskill desc = GuildDataMgr.Instance.GetSkillDesc((int)info.skillid, (int)info.level);
                // When there is no config row for the reported level, the entry is left untouched
                // and keeps its level 0.
                if (desc == null) continue;
                item.m_Level = (int)info.level;
                item.m_LabelName.text = desc.describe;
                item.m_LabelLevel.text = "Lv. " + info.level + "/" + item.m_MaxLevel;
                List<string> attrs = AnalyzeAttrStr(desc);
                string text = string.Empty;
                // Joins the attribute strings. A '%' is appended at most once: the first time the
                // joined text contains 百分比 and has no '%' yet. Values below 1 already end in '%'
                // from AnalyzeAttrStr, so once such a value has been added, no further '%' is
                // appended.
                for (int j = 0; j < attrs.Count; j++)
                {
                    text += attrs[j];
                    if(text.Contains("百分比") && !text.Contains("%"))
                    {
                        text += "%";
                    }
                }
                item.m_LabelDesc.text = text;
            }
        }
    }
	
    void Start()
    {

    }

    /// <summary>
    /// Fills the detail pane for the clicked entry. The current level's attributes go in one
    /// column, and level+1's attributes, cost and required guild level go in the other.
    /// </summary>
    void OnItemClick(GameObject obj)
    {
        // Relies on Awake having set the entry's name to its skill id.
        int id = int.Parse(obj.name);
        m_CurrentSelectId = id;
        GSPItem item = obj.GetComponent<GSPItem>();
        int level = item.m_Level;
        m_ContainerAttr.SetActive(true);
        m_SpriteIcon.spriteName = item.m_SpriteIcon.spriteName;
        m_LabelName.text = item.m_LabelName.text;
        m_LabelLevel.text = "Lv."+level;
        m_LabelAttr.text = string.Empty;
        m_LabelCost.text = "0";

        Configs.juntuanskill desc = GuildDataMgr.Instance.GetSkillDesc(id, level);
        m_ButtonUpgrade.SetActive(true);
        // When there is no row for the current level (as at level 0), the upgrade button is hidden
        // if the guild is below the level that level 1 requires.
        if(desc == null)
        {
            Configs.juntuanskill firstDesc = GuildDataMgr.Instance.GetSkillDesc(id, 1);
            if(GuildDataMgr.Instance.GuildInfo.level < firstDesc.guildlevel)
            {
                m_ButtonUpgrade.SetActive(false);
            }
        }
        List<string> attrs = new List<string>();
        string text = string.Empty;

        if(desc != null)
        {
            attrs = AnalyzeAttrStr(desc);
            for (int j = 0; j < attrs.Count; j++)
            {
                text += attrs[j];
                if (text.Contains("百分比") && !text.Contains("%"))
                {
                    text += "%";
                }
            }
            m_LabelAttr.text = text;
        }
        attrs.Clear();
        text = string.Empty;

        // The next-level column defaults to the current values. These remain when no level+1 row
        // exists, as at max level, and the cost then stays at 0.
        m_LabelNextLevel.text = m_LabelLevel.text;
        m_LabelAttrNextLevel.text = m_LabelAttr.text;
        desc = GuildDataMgr.Instance.GetSkillDesc(id, level+1);
        if (desc != null)
        {
            m_LabelCost.text = desc.cast.ToString();
            attrs = AnalyzeAttrStr(desc);
            m_LabelNextLevel.text = "Lv."+(level+1);
            for (int j = 0; j < attrs.Count; j++)
            {
                text += attrs[j];
                if (text.Contains("百分比") && !text.Contains("%"))
                {
                    text += "%";
                }
            }
            m_LabelAttrNextLevel.text = text;
            // The guild level needed for the next step is shown only while the guild is below it;
            // otherwise the label is cleared.
            if (GuildDataMgr.Instance.GuildInfo.level < desc.guildlevel)
            {
                m_LabelOpenLevel.text = "下一级需要军团等级" + desc.guildlevel;
            }
            else
            {
                m_LabelOpenLevel.text = string.Empty;
            }
        }
    }

    void ShowAttr()
    {
    }

    /// <summary>
    /// Only sends the request; all UI changes wait for the server's reply in OnUpgrade.
    /// </summary>
    void OnUpgradeClick(GameObject obj)
    {
        NetLogicGame.Instance.sendUpgradeGuildSkill(m_CurrentSelectId);   
    }

    /// <summary>
    /// Result 0 refreshes the detail pane, the matching grid entry and each card's attributes.
    /// Results 1 to 4 each show their own tip, and any other code does nothing.
    /// </summary>
    void OnUpgrade(GameEvent ge, EventParameter parameter)
    {
        MsgData_cRetGuildSkillUpgrade msg = parameter.msgParameter as MsgData_cRetGuildSkillUpgrade;
        if(msg.result == 0)
        {
            Tips.SetTipsText("技能等级成功提升", "OnUpgrade");
            // Contribution is read again from GuildDataMgr rather than being reduced by the shown
            // cost.
            m_LabelMoney.text = GuildDataMgr.Instance.GuildInfo.mygx.ToString();
            int level = (int)msg.level;
            m_ContainerAttr.SetActive(true);
            m_LabelLevel.text = "Lv." + level;
            m_LabelAttr.text = string.Empty;
            m_LabelCost.text = "0";

            // Uses the level from the reply, so the pane shows the server's level even if the grid
            // entry stored a different one.
            Configs.juntuanskill desc = GuildDataMgr.Instance.GetSkillDesc((int)msg.skillid, level);
            List<string> attrs = new List<string>();
            string text = string.Empty;

            if (desc != null)
            {
                m_LabelName.text = desc.describe;
                attrs = AnalyzeAttrStr(desc);
                for (int j = 0; j < attrs.Count; j++)
                {
                    text += attrs[j];
                    if (text.Contains("百分比") && !text.Contains("%"))
                    {
                        text += "%";
                    }
                }
                m_LabelAttr.text = text;
                // The grid entry is updated only when a config row exists for the new level.
                if (m_ItemDict.ContainsKey((int)msg.skillid))
                {
                    GSPItem item = m_ItemDict[(int)msg.skillid];
                    item.m_Level = (int)msg.level;
                    item.m_LabelLevel.text = "Lv. " + msg.level + "/" + item.m_MaxLevel;
                    item.m_LabelName.text = desc.describe;
                    item.m_LabelDesc.text = text;
                }
            }
            attrs.Clear();
            text = string.Empty;

            m_LabelNextLevel.text = m_LabelLevel.text;
            m_LabelAttrNextLevel.text = m_LabelAttr.text;
            desc = GuildDataMgr.Instance.GetSkillDesc((int)msg.skillid, level + 1);
            if (desc != null)
            {
                m_LabelCost.text = desc.cast.ToString();
                attrs = AnalyzeAttrStr(desc);
                m_LabelNextLevel.text = "Lv." + (level + 1);
                for (int j = 0; j < attrs.Count; j++)
                {
                    text += attrs[j];
                    if (text.Contains("百分比") && !text.Contains("%"))
                    {
                        text += "%";
                    }    
                }
                m_LabelAttrNextLevel.text = text;
                if (GuildDataMgr.Instance.GuildInfo.level < desc.guildlevel)
                {
                    m_LabelOpenLevel.text = "下一级需要军团等级" + desc.guildlevel;
                }
                else
                {
                    m_LabelOpenLevel.text = string.Empty;
                }
            }

            // Runs after every successful upgrade, whatever the skill: each non-null card is cast
            // to PlayerAttr and refreshAttrs is called on it.
            for(int i = 0; i < CardMgr.Instance.CardList.Count; i++)
            {
                PlayerAttr attr = (PlayerAttr)CardMgr.Instance.CardList[i];
                if(attr != null)
                {
                    attr.refreshAttrs();
                }
                
            }
        }
        else if(msg.result == 1)
        {
            Tips.SetTipsText("升级失败", "OnUpgrade");
        }
        else if(msg.result == 2)
        {
            Tips.SetTipsText("军团等级不足", "OnUpgrade");
        }
        else if (msg.result == 3)
        {
            Tips.SetTipsText("军团贡献不足", "OnUpgrade");
        }
        else if (msg.result == 4)
        {
            Tips.SetTipsText("已达到最高等级", "OnUpgrade");
        }
    }

    void OnReturnClick(GameObject obj)
    {
        // Hides this panel through MainPanelMgr using its dialog name.
        MainPanelMgr.Instance.HideDialog("GuildSkillPanel", true); 
    }

    /// <summary>
    /// Builds one display string for each attribute with a positive value, in the mapping's key
    /// order. Each field is read by reflection and parsed as a float. Values below 1 are shown as
    /// percentages, so 0.5 gives prefix+'50%', while 120 gives prefix+'120' and exactly 1 gives
    /// prefix+'1'. Zero and negative values are skipped. With red set, the colour tag is swapped
    /// for a different colour.
    /// </summary>
    public List<string> AnalyzeAttrStr(Configs.juntuanskill desc, bool red = false)
    {
        List<string> ret = new List<string>();
        List<string> keys = new List<string>(g_AttrMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            float attrvalue = float.Parse(desc.GetType().GetField(keys[i]).GetValue(desc).ToString());
            if (attrvalue > 0)
            {
                string attrwholestring;
                if (red)
                {
                    attrwholestring = g_AttrMapping[keys[i]].Replace("[7EF02C]", "[D11D22]");
                }
                else
                {
                    attrwholestring = g_AttrMapping[keys[i]];
                }
                if (attrvalue < 1)
                {
                    ret.Add(attrwholestring + (attrvalue * 100) + "%");
                }
                else
                {
                    ret.Add(attrwholestring + attrvalue);
                }
            }
        }
        return ret;
    }
}
