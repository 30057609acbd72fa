/*
 * Shows one skill entry in a list. init stores the skill and its activation row. refresh then
 * derives the level label, upgrade tint, disabled cover, quality frame and in-use marker from
 * ZhuZhanMgr's local data and IsCanUp. The two effect methods load and place their effect once,
 * then replay it on each call, and OnDisable hides any effects already created.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ZhuZhanSkillItem : MonoBehaviour {

    public SkillDesc skill;
    public UISprite m_frame;
    public UISprite m_icon;
    public UISprite m_light;
    public UILabel m_level;
    public GameObject m_tint;
    public GameObject m_equip;
    public GameObject m_disable;



    public SkillJoinAtkActive m_record;

    private GameObject m_lightEffectObj;
    private GameObject m_activeEffectObj;

    private string lightEffectPath = "Effect/ui/baoshi/uf_zhuangbeibaoshi";
    private string activeEffectPath = "Effect/ui/hetijimingcheng/uf_zhuangbeijiesuo";
	void Start () {
	
	}

    public void init(SkillDesc skill, SkillJoinAtkActive record)
    {
       this.skill = skill;
       m_record = record;
       refresh();
    }

    public void refresh()
    {
        MsgData_stSkillJoinAtkInfo skillOwnRecord = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(this.skill.ID);

        if (skillOwnRecord != null)
        {
            // Owned: the tint shows when ToggleZhuZhanLevelUP.IsCanUp allows the next star.
            m_tint.SetActive(ToggleZhuZhanLevelUP.IsCanUp(skill));
            m_level.text = "Lv." + skillOwnRecord.level;

            
            SkillJoinAtkStar starUpRecord = ZhuZhanMgr.Instance.localZhuZhanData.findAtkStar(skill.ID, skillOwnRecord.level, skillOwnRecord.star + 1);


            if (starUpRecord != null)
            {
                int count = BagMgr.Instance.GetItemCountByItemID(starUpRecord.itemid);
            }
            m_disable.SetActive(false);
        }
        else
        {
            
            // Not owned: the tint shows once the main role level reaches the activation row's
            // Points value.
            SkillJoinAtkActive rd = CsvLoader.GetRecordSkillJoinAtkActive(skill.ID);
            if (MainRole.Instance.level >= rd.Points)
            {
                m_tint.SetActive(true);
            }
            else
            {
                m_tint.SetActive(false);
            }
            m_level.text = "[ff0000]未激活";
            m_disable.SetActive(true);
        }
        m_icon.spriteName = skill.icon;
        // The frame sprite name is built from the row's quality; for example Qua 3 gives cir3.
        m_frame.spriteName = "cir" + m_record.Qua;
        m_icon.MakePixelPerfect();
        // The in-use marker follows curskillid, which SetCurUsedSkill or the server list sets.
        if (skill.ID == ZhuZhanMgr.Instance.localZhuZhanData.curskillid)
        {
            m_equip.SetActive(true);
        }
        else
        {
            m_equip.SetActive(false);    
        }
        m_icon.gameObject.SetActive(false);
        m_icon.gameObject.SetActive(true);
    }

    public void playEffect_Equip()
    {
        // Created on first use: parented under the icon at zero offset and unit scale to take its
        // position, then moved to the icon's parent, which keeps that world position.
        if (m_lightEffectObj == null)
        {
            Object objResource = RENNOTIA.CoreEntry.gResLoader.Load(lightEffectPath, 0, string.Empty, true);
            m_lightEffectObj = Object.Instantiate(objResource) as GameObject;
            m_lightEffectObj.transform.parent = m_icon.transform as Transform;
            m_lightEffectObj.transform.localPosition = Vector3.zero;
            m_lightEffectObj.transform.localScale = Vector3.one;

            m_lightEffectObj.transform.parent = m_icon.transform.parent as Transform;
        }
        // Deactivating and then activating restarts the effect on every call.
        m_lightEffectObj.SetActive(false);
        m_lightEffectObj.SetActive(true);
    }
    public void playEffect_active()
    {
        if (m_activeEffectObj == null)
        {
            Object objResource = RENNOTIA.CoreEntry.gResLoader.Load(activeEffectPath, 0, string.Empty, true);
            m_activeEffectObj = Object.Instantiate(objResource) as GameObject;
            m_activeEffectObj.transform.parent = m_icon.transform as Transform;
            m_activeEffectObj.transform.localPosition = Vector3.zero;
            m_activeEffectObj.transform.localScale = Vector3.one;

            m_activeEffectObj.transform.parent = m_icon.transform.parent as Transform;
        }
        m_activeEffectObj.SetActive(false);
        m_activeEffectObj.SetActive(true);
    }

    void OnDisable()
    {
        if (m_lightEffectObj != null)
        {
            m_lightEffectObj.SetActive(false);
        }
        if (m_activeEffectObj != null)
        {
            m_activeEffectObj.SetActive(false);
        } 
    } 
    void OnEnable()
    {
    } 
}
