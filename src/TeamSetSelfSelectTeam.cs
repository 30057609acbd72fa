/*
 * Shows the candidate cards through a DragParent. ShowPanel initialises it with the icon prefab
 * and the filtered entry list. UpdatePanel only pushes new data into the existing layout.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeamSetSelfSelectTeam : BaseSubPanel<TeamSetPanel>
{
    public DragParent mDragParent;

    GameObject mDragChildPrefab
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/TeamSetUI/TeamSetSingleRoleItem");
        }
    }
    TempListItemPool<TeamSetSingleRoleIcon> TempRoleIconGroup = new TempListItemPool<TeamSetSingleRoleIcon>();
    List<TeamSetSingleRoleIcon> mActiveTeamSetSingleRoleIconGroup = new List<TeamSetSingleRoleIcon>();

    public override void ShowPanel(params object[] param)
    {
        List<TeamSetSingleRoleIconData> mTeamSetData = param[0] as List<TeamSetSingleRoleIconData>;
        mDragParent.Init<TeamSetSingleRoleIconData>(mDragChildPrefab, 100, mTeamSetData, 127, 127, 6);
    }

    public override void UpdatePanel(params object[] param)
    {
        List<TeamSetSingleRoleIconData> mTeamSetData = param[0] as List<TeamSetSingleRoleIconData>;
        // Used after icon clicks, when only SelectIndex values of the same entries change.
        mDragParent.UpdateShowData(mTeamSetData);
    }
}
