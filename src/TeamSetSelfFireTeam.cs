/*
 * Draws the chosen team. ShowPanel and UpdatePanel both clear the pooled icons and place one icon
 * per selected entry under the root at its SelectIndex. They also sum each selected card's
 * PowerCount into the force label.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamSetSelfFireTeam : BaseSubPanel<TeamSetPanel> {

    public UILabel mForceLabel;
    public GameObject[] IconRootGroup;

    TempListItemPool<TeamSetSingleRoleIcon> mRoleIconGroup = new TempListItemPool<TeamSetSingleRoleIcon>();
    GameObject IconPrefab
    {
        get
        {
            // The prefab is loaded through LoadResouce on every access of this property.
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/TeamSetUI/TeamSetSingleRoleItem");
        }
    }

    public override void ShowPanel(params object[] param)
    {
        UpdateSelectIcon(param);
    }

    public override void UpdatePanel(params object[] param)
    {
        UpdateSelectIcon(param);
    }

    void UpdateSelectIcon(object[] param)
    {
        // Cleared first so that icons of entries deselected since the last draw disappear.
        mRoleIconGroup.CleanUpActiveItem();
        List<TeamSetSingleRoleIconData> mIconShowGroup = param[0] as List<TeamSetSingleRoleIconData>;
        int force = 0;
        CommonTools.ApplyAllItem(mIconShowGroup, C =>
        {
            if (C.SelectIndex >= 0)
            {
                // SelectIndex indexes IconRootGroup directly, so it must stay below that array's
                // length.
                TeamSetSingleRoleIcon mIcon = mRoleIconGroup.GetActiveItem(IconRootGroup[C.SelectIndex], IconPrefab);
                mIcon.Init(C);
                force += C.mBaseAttrData.PowerCount;
            }
        });
        CommonTools.SetText(mForceLabel, force);
    }
}
