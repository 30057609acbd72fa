/*
 * Displays one of the player's own heroes in a league team slot, read from CardMgr by card id,
 * with an optional order number and selection arrow. Optional widgets are skipped when unassigned.
 */
using UnityEngine;
using RENNOTIA;
using System;

public class LeagueTeamItem : MonoBehaviour
{
	public UISprite m_SpriteQuality;

	public UILabel m_LabelName;
	public UILabel m_LabelLevel;
	public UILabel m_JuexingLabel;
	public UISprite m_SpriteIcon;

	public UIStart m_StarProgress;

	public Transform m_SelectArrow;

    public UILabel m_TeamSeq;

	//ui参战力
	public UILabel m_FightPower;

	public int ID;
	public int Index;
	
	/// <summary>
	/// 显示英雄信息
	/// </summary>
	/// <param name="id">斗技需求的英雄的ID</param>
	/// <param name="pref">英雄的框资源</param>
	public void InitData(int id, int index , string pref = "level_{0}")
	{
		// Id 0 hides the slot and keeps the previous ID and Index.
		if (id == 0)
		{
            CommonTools.SetRenderActive(transform, false);
			return;
		}
        CommonTools.SetRenderActive(transform, true);

		ID = id;
		Index = index;

		PlayerAttr one = CardMgr.Instance.getCard (ID);
		// If CardMgr has no such card, the slot stays visible with its old contents, though ID and
		// Index are already updated.
		if (one != null) {

			m_SpriteQuality.spriteName = string.Format (pref, one.StarLevelView);

			if (m_LabelName != null) {
				m_LabelName.text = one.CreatureDesc.RoleName;
			}

			m_LabelLevel.text = one.Level.ToString ();

			if (m_JuexingLabel != null) {
                // The awakening label shows only from star level 8.
                CommonTools.SetRenderActive(m_JuexingLabel.transform, one.StarLevel >= 8);
				m_JuexingLabel.text = one.WakeupLevel.ToString ();
			}

			m_SpriteIcon.spriteName = one.StarLevelView;
			ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, one.CreatureDisplayDesc.headIcon);

			if (m_StarProgress != null) {
				m_StarProgress.CurValue = one.StarLevel;
			}
			

		    if (m_SelectArrow != null) 
			{
		    	CommonTools.SetRenderActive(m_SelectArrow, false);
		    }

			if(m_FightPower != null)
			{
				m_FightPower.text = one.GetPower().ToString();
			}
		}

        if (m_TeamSeq != null)
        {
            // InitData always clears the order number; ShowTeam sets it again.
            m_TeamSeq.text = string.Empty;
        }
	}

	/// <summary>
	/// 组队界面显示序号
	/// </summary>
	/// <param name="bShow"></param>
    public void ShowTeam(bool bShow = true)
    {
        if (!bShow && m_TeamSeq != null)
        {
            m_TeamSeq.text = string.Empty;
        }
        else if (bShow && m_TeamSeq != null)
        {
            // The displayed order is 1-based: Index 0 shows "1".
            m_TeamSeq.text = (Index + 1).ToString();
        }
    }

	/// <summary>
	/// 显示选择tip
	/// </summary>
	/// <param name="isSelected"></param>
    public void SelectItem(bool isSelected)
    {
        if (m_SelectArrow != null) 
		{
            CommonTools.SetRenderActive(m_SelectArrow, isSelected);
        }
    }
}
