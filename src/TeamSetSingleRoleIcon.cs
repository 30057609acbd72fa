/*
 * TeamSetSingleRoleIconData carries one card's team state, and TeamSetSingleRoleIcon draws it.
 * Init fills quality, head icon, level, the excluded marker and the slot. UpdateData refreshes
 * only the selection marker and slot label. Clicks pass the data to its callback unless the card
 * is excluded.
 */
using UnityEngine;
public class TeamSetSingleRoleIconData
{
    /// <summary>
    /// -1 means not selected. Values from 0 up are the team slot, shown as SelectIndex + 1, so slot
    /// 0 shows 1.
    /// </summary>
    public int SelectIndex = -1;
    /// <summary>
    /// Excluded cards show a marker and ignore clicks.
    /// </summary>
    public bool IsWithout = false;
    public RENNOTIA.BaseAttr mBaseAttrData;
    public OnClickDelegate ClickCallBack;

    public delegate void OnClickDelegate(TeamSetSingleRoleIconData callbackData);
}

public class TeamSetSingleRoleIcon : BaseDragChild
{
    public TeamSetSingleRoleIconData mTeamSetSingleRoleIconData;
    public GameObject SelectStatusSprite;
    public UISprite HeadIconSprite;
    public UISprite QualitySprite;
    public UILabel ActiveTeamPosLabel;
    public UILabel LevelLabel;
    public GameObject WithoutItemIcon;
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }
    public override void Init(object data)
    {
        TeamSetSingleRoleIconData mIconData = data as TeamSetSingleRoleIconData;
        mTeamSetSingleRoleIconData = mIconData;
        WithoutItemIcon.gameObject.SetActive(mIconData.IsWithout);
        QualitySprite.spriteName = mIconData.mBaseAttrData.StarLevelView.ToString();
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref HeadIconSprite, mIconData.mBaseAttrData.CreatureDisplayDesc.headIcon);
        CommonTools.SetText(LevelLabel, mIconData.mBaseAttrData.Level.ToString());
        SelectStatusSprite.SetActive(mIconData.SelectIndex >= 0);
        // An unselected entry writes 0 here, while its selection sprite is hidden.
        CommonTools.SetText(ActiveTeamPosLabel, mIconData.SelectIndex + 1);
    }
    /// <summary>
    /// The stored data is not replaced here, so clicks keep reporting the object passed to Init.
    /// </summary>
    public override void UpdateData(object data)
    {
        TeamSetSingleRoleIconData mIconData = data as TeamSetSingleRoleIconData;
        SelectStatusSprite.SetActive(mIconData.SelectIndex >= 0);
        CommonTools.SetText(ActiveTeamPosLabel, mIconData.SelectIndex + 1);
    }

    void OnClickItem(GameObject go)
    {
        // The data is null until Init runs, so earlier clicks are ignored.
        if (mTeamSetSingleRoleIconData == null || mTeamSetSingleRoleIconData.IsWithout)
            return;
        if (mTeamSetSingleRoleIconData.ClickCallBack != null)
        {
            mTeamSetSingleRoleIconData.ClickCallBack(mTeamSetSingleRoleIconData);
        }
    }
}
