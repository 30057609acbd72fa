using UnityEngine;
using RENNOTIA;
using Configs;

public class PanelFightUI : NGUI_Base
{
    public GameObject m_PauseBar;              // 战斗相关：暂停条
    public GameObject m_PlayerBloodFrame;      // 伙伴头像
    public GameObject m_SkillUI;               // 技能Icon

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// The listener is registered before the event fires, so this panel's own RefreshState receives
    /// the current map id right away.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_JingJIChang_Hide, RefreshState);
        if (CoreEntry.gGameMgr.CurMapDesc != null)
        {
            // Fires only when a map description is loaded.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_JingJIChang_Hide, new EventParameter(CoreEntry.gGameMgr.CurMapDesc.iD));
        }
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_JingJIChang_Hide, RefreshState);
    }

    /// <summary>
    /// The parts that the map's fight shows, as the panel is kept from one fight to the next: the arena's and the
    /// league's maps (ChallengeStart, LeagueStart) the sides' blood bars and not the hero's skills, pause bar, auto
    /// button and goals; every other map the reverse.
    /// </summary>
    void RefreshState(GameEvent ge, EventParameter parameter)
    {
        MapDesc map = CsvLoader.GetRecordMapDesc(parameter.intParameter);
        bool pvp = map.functionSystem == (int)MapDesc.FunctionSystemEnum.ARENA
            || map.functionSystem == (int)MapDesc.FunctionSystemEnum.LG || map.functionSystem == (int)MapDesc.FunctionSystemEnum.LR;
        string[] parts = { "PvpPlayerBloodMgr", "SkillUI", "PauseBar", "Container AutoBtn", "Container map mission" };
        for (int i = 0; i < parts.Length; i++)
        {
            Transform part = GuidMgr.FindTransformInChild(transform, parts[i]);
            if (part != null) part.gameObject.SetActive(pvp == (i == 0));
        }
    }
}
