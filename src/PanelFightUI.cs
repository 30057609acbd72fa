using UnityEngine;
using RENNOTIA;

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

    void RefreshState(GameEvent ge, EventParameter parameter)
    {
    }
}
