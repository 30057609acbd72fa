/*
 * Shows a dungeon info popup. SetDesc fills the name, recommended power, element icon and the
 * reward, enemy-head and task grids from the map tables, while OnEnable rebuilds the team grid
 * from team 1 and plays the show tween. The adjust button tweens the popup out, hides it and opens
 * the team adjust dialog, whose OK and return buttons reopen this popup for the map id kept in
 * static g_MapId.
 */
using UnityEngine;

public class CopySpaceInfo : PanelBase
{
    public GameObject m_SmallBG;
    public UILabel m_LabelPower;
    public UIGrid m_GridTask;
    public UISprite[] m_SpriteNatures;
    public UIGrid m_GridTeam;
    public UIButton m_ButtonAjust;
    public UIButton m_ButtonPK;
    public UILabel m_LabelMapName;
    public UIGrid m_GridEnemy;
    public UIGrid m_GridAward;
    public UILabel m_LabelLeftTimes;

    /// <summary>
    /// Shared by every instance; SetDesc stores it so OnAjustPanelClose can refill the popup after
    /// the team is adjusted.
    /// </summary>
    public static int g_MapId;
    void Awake()
    {
        // Bound in Awake, so m_ButtonAjust must already be assigned in the Inspector.
        UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAjustClick;
    }

    void Start()
    {
    }

    void OnAjustClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG,OnHideAndGoAjust);
    }

    void OnHideAndGoAjust(GameObject obj)
    {
        // This popup is deactivated before the adjust dialog opens. Assigning onClick replaces any
        // handler previously set on the dialog's OK and return buttons.
        gameObject.SetActive(false);
        CommonTeamAjustUI panel = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI") as CommonTeamAjustUI;
        UIEventListener.Get(panel.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
        UIEventListener.Get(panel.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
    }

    void OnAjustPanelClose(GameObject obj)
    {
        // Both adjust-dialog buttons lead here, so either choice reopens the info for the same
        // map.
        CopySpaceInfo panel = MainPanelMgr.Instance.ShowDialog("CopySpaceInfo") as CopySpaceInfo;
        panel.SetDesc(g_MapId);
    }


    public void SetDesc(int mapId)
    {
        // The id is stored before the table lookups, so it changes even when a lookup below fails.
        g_MapId = mapId;
        Configs.MapDesc mMapDesc = Configs.CsvLoader.GetRecordMapDesc(mapId);
        Configs.MapDescNum mMapDescNum = Configs.CsvLoader.GetRecordMapDescNum(mapId);

        // A missing row in either table logs an error, shows a tip and returns, leaving the grids
        // and labels from the previous map in place.
        if(mMapDesc == null)
        {
            Debug.LogError("MapDesc表里不存在id为" + mapId + "的行");
            RENNOTIA.Tips.SetTipsText("MapDesc表里不存在id为" + mapId + "的行", "SetDesc");
            return;
        }
        if(mMapDescNum == null)
        {
            Debug.LogError("mapDescNum表里不存在id为" + mapId + "的行");
            RENNOTIA.Tips.SetTipsText("mapDescNum表里不存在id为" + mapId + "的行", "SetDesc");
            return;
        }

        m_LabelMapName.text = mMapDesc.name;

        m_GridAward.DestroyAll();

        // Items missing from ItemDesc are skipped, and count labels are hidden, so only the item
        // kinds are shown.
        for (int i=0;i< mMapDescNum.item.Length;i++)
        {
            Configs.ItemDesc mItemDesc = Configs.CsvLoader.GetRecordItemDesc(mMapDescNum.item[i]);
            if(mItemDesc == null)
                continue;
            GameObject awardPrefab = NGUITools.AddChild(m_GridAward.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CopySpaceInfo/AwardItem", typeof(GameObject), 0.0f, string.Empty) as GameObject) as GameObject;
            SpaceInfoAwardItem itemAward = awardPrefab.GetComponent<SpaceInfoAwardItem>();
            itemAward.m_LabelNumber.gameObject.SetActive(false);
            itemAward.ItemID = mItemDesc.itemID;
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref itemAward.m_SpriteIcon, mItemDesc.itemIcon);
            itemAward.m_SpriteQuality.spriteName = mItemDesc.itemQuality.ToString();
        }
        m_GridAward.Reposition();

        m_GridEnemy.DestroyAll();

        // npcId values are used as CreatureDisplayDesc ids for the head icons. Every enemy frame
        // uses quality sprite 1 and hides its hint.
        for (int i = 0; i < mMapDesc.npcId.Length; i++)
        {
            int headId = mMapDesc.npcId[i];
            Configs.CreatureDisplayDesc mCreatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(headId);
            if (mCreatureDisplayDesc == null)
                continue;
            GameObject heroPrefab = NGUITools.AddChild(m_GridEnemy.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CopySpaceInfo/HeroItem", typeof(GameObject), 0.0f, string.Empty) as GameObject) as GameObject;
            SpaceInfoHeroItem itemHero = heroPrefab.GetComponent<SpaceInfoHeroItem>();
            itemHero.m_SpriteQuality.spriteName = "1";
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref itemHero.m_SpriteIcon, mCreatureDisplayDesc.headIcon);
            itemHero.m_SpriteHint.gameObject.SetActive(false);
        }
        m_GridEnemy.Reposition();

        m_LabelPower.text = mMapDescNum.recommendationScore.ToString();
        // Only the first nature sprite is set, named by appending the map's elementSystem value to
        // element.
        m_SpriteNatures[0].spriteName = "element" + mMapDesc.elementSystem;

        m_GridTask.DestroyAll();

        string[] descs = RENNOTIA.TaskMgr.GetTaskDescsByMapid(mapId);

        for (int i=0;i<descs.Length;i++)
        {
            GameObject TaskItemPrefab = NGUITools.AddChild(m_GridTask.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CopySpaceInfo/TaskItem", typeof(GameObject), 0.0f, string.Empty) as GameObject) as GameObject;
            SpaceInfoTaskItem itemTask = TaskItemPrefab.GetComponent<SpaceInfoTaskItem>();
            itemTask.m_LabelDesc.text = descs[i];
        }
        m_GridTask.Reposition();
    }

    void UpdateTeamInfo()
    {
        m_GridTeam.DestroyAll();
        // Null entries in team 1 are skipped; each member's frame shows its star level as the
        // quality sprite.
        foreach (RENNOTIA.BaseAttr att in RENNOTIA.CardMgr.Instance.TeamDict[1])
        {
            if(att==null)
                continue;
            GameObject heroPrefab = NGUITools.AddChild(m_GridTeam.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CopySpaceInfo/HeroItem", typeof(GameObject), 0.0f, string.Empty) as GameObject) as GameObject;
            SpaceInfoHeroItem itemHero = heroPrefab.GetComponent<SpaceInfoHeroItem>();
            itemHero.m_SpriteQuality.spriteName = att.StarLevelView.ToString();
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref itemHero.m_SpriteIcon, att.CreatureDisplayDesc.headIcon);
            itemHero.m_SpriteHint.gameObject.SetActive(false);//无视差图
        }
        m_GridTeam.Reposition();
    }

    void OnEnable()
    {
        UpdateTeamInfo();
        // The show tween plays on every enable, after the team grid has been rebuilt.
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {
        
    }

    void OnDisable()
    {
    }

    public void OnReturnClick()
    {
        // The popup is deactivated only after the hide tween on m_SmallBG finishes.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}
