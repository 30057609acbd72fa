/*
 * A picker row for one JingNang record. It shows the circle icon, quality frame, colour-prefixed
 * name and the description of the record's skill. PanelJinNangChangeTeam reads tableRecord and
 * switches m_inTeam.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class TeamJinNangBar : MonoBehaviour
{

    public UISprite m_curSelIcon;
    public UISprite m_curFrame;
    public UISprite m_inTeam;
    public UILabel m_curSelName;
    public UILabel m_desc;

    public JingNang tableRecord;
    // Use this for initialization
    void Start()
    {

    }

    //item既然能设进来必然是玩家拥有的，所以没有判断item是否为null
    public void setJinNangData(JingNang record)
    {
        m_curFrame.spriteName = record.quality.ToString();
        string ss = AttrViewUtil.strColorStarLevel[record.quality - 1];
        m_curSelName.text = ss + record.name;
        tableRecord = record;
        m_curSelIcon.spriteName = record.circleIcon;

        // The record's skillId must resolve in the SkillDesc table, since desc is read without a
        // check.
        SkillDesc skillRecord = CsvLoader.GetRecordSkillDesc(record.skillId);
        m_desc.text = skillRecord.desc;
    }
}
