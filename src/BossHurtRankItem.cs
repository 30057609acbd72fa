/*
 * One row of the boss damage ranking. Init binds a ranking entry and shows its name and damage;
 * the icon click handler returns early until an entry is bound.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
public class BossHurtRankItem : BaseDragChild
{
    /// <summary>
    /// 玩家名字
    /// </summary>
    public UILabel m_nameLabel;


    /// <summary>
    /// 玩家伤害
    /// </summary>
    public UILabel m_hurtLabel;


    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite m_icon;

    MsgData_sRankingPageInfo m_cfg;

	public int m_Id;

    void Awake()
    {
        UIEventListener.Get(m_icon.gameObject).onClick = OnIconClick;
    }
           

    void OnIconClick(GameObject obj)
    {
        if (m_cfg == null)
        {
            return;
        }

        Configs.Guild gu = CsvLoader.GetRecordGuild(1);
        if (gu == null)
        {
            return;
        }

    }

    public override void Init(object data)
    {
        m_cfg = (MsgData_sRankingPageInfo)data;
        m_nameLabel.text = m_cfg.name;
        // Point is truncated to an int for display, so 1234.9 shows as 1234.
        m_hurtLabel.text = string.Format("伤害量:  {0}", (int)m_cfg.Point);
        gameObject.SetActive(true);
    }
}
