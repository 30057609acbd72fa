/*
 * Milestone node for one star-count threshold. refresh marks it active when the activated star
 * count reaches the threshold, picks the matching frame sprite, and hides the connector line for
 * the last milestone. playEffect_active creates its effect once and replays it on each call.
 */
using UnityEngine;

using RENNOTIA;
using Configs;

public class ZhuZhanStarItem : MonoBehaviour {

    public SkillStarAchieve record;
    public UISprite m_frame;
    public UISprite m_icon;
    public UISprite m_light;
    public UILabel m_level;
    public GameObject m_line;
    bool m_isActive = false;
    int m_stars;
    private GameObject m_lightEffectObj;
    private string lightEffectPath = "Effect/ui/baoshi/uf_zhuangbeibaoshi";
	void Start () {
	
	}



    public bool IsActive
    {
        set
        {
            m_isActive = value;
        }
        get
        {
            return m_isActive;
        }
    }
    public void init(int stars)
    {
        m_stars = stars;
        refresh();

    }
    public void refresh()
    {
        m_level.text = m_stars.ToString();
        // Active when CurActiveStar is at least this node's threshold; for example 25 active stars
        // activate the nodes for 10 and 20.
        if (ZhuZhanMgr.Instance.localZhuZhanData.CurActiveStar >= m_stars)
        {
            m_frame.spriteName = "WJHJ_Icon_02";
            IsActive = true;
        }
        else
        {
            m_frame.spriteName = "WJHJ_Icon_01";
            IsActive = false;
        }
        CsvTable tblSkillStarAchieve = CsvMgr.Instance.getTable( "SkillStarAchieve");
        // The last table row's threshold marks the final node, which has no connector line after
        // it.
        SkillStarAchieve tempRecord = (SkillStarAchieve)tblSkillStarAchieve.mList[tblSkillStarAchieve.mList.Count - 1];
        if (m_stars >= tempRecord.star)
        {
            m_line.SetActive(false);
        }
        else
        {
            m_line.SetActive(true);
        }
    }

    public void playEffect_active()
    {
        if (m_lightEffectObj == null)
        {
            Object objResource = RENNOTIA.CoreEntry.gResLoader.Load(lightEffectPath, 0, string.Empty, true);
            m_lightEffectObj = Object.Instantiate(objResource) as GameObject;
            m_lightEffectObj.transform.parent = m_frame.transform as Transform;
            m_lightEffectObj.transform.localPosition = Vector3.zero;
            m_lightEffectObj.transform.localScale = Vector3.one;

            // After taking the frame's position, the effect moves three levels up the hierarchy
            // and keeps its world position.
            m_lightEffectObj.transform.parent = transform.parent.parent.parent as Transform;
        }
        m_lightEffectObj.SetActive(false);
        m_lightEffectObj.SetActive(true);
    }
    void OnDisable()
    {
    }
}
