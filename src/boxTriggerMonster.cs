/*
 * One-shot tutorial trigger that fires when the main player enters. It destroys itself and shows
 * the fight UI. Then it enables SkillUI, hides skill containers 2 to 5, and shows container 1 with
 * a GuidPanel guide on it. Each object is found through GuidMgr, and any that is missing is
 * skipped.
 */
using RENNOTIA;
using System;
using UnityEngine;
using LitJson;

public class boxTriggerMonster : MonoBehaviour
{
    
    // Use this for initialization
    void Awake()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (CoreEntry.gTeamMgr == null)
            return;
        if (CoreEntry.gTeamMgr.MainPlayer == null)
            return;

        //break trigger
        if (other.gameObject == CoreEntry.gTeamMgr.MainPlayer)
        {
            // Destroy takes effect at the end of the frame, so the rest of this handler still
            // runs.
            Destroy(gameObject);
			
			// 切换到战斗界面
			
			FrameManager.FM.ShowUIByName("PanelFightUI/PanelFightUI");
			
			GameObject p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "SkillUI");
			if (p1 != null) {
				p1.SetActive(true);
			}
			p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_05");
			if (p1 != null) {
				p1.SetActive(false);
			}
			p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_02");
			if (p1 != null) {
				p1.SetActive(false);
			}
			p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_03");
			if (p1 != null) {
				p1.SetActive(false);
			}
			p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_04");
			if (p1 != null) {
				p1.SetActive(false);
			}
			
			p1 = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container_Skill_01");
			
			if (p1 != null) {
				p1.SetActive(true);
                // Only skill container 1 gets a guide, and only when it was found.
                GuidPanel.Guid(p1);
			}
        }
    }

}
