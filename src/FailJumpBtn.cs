/*
 * Turns its widget into a level-gated shortcut: the enum value picks both a panel name and a
 * required level from two parallel arrays. When enabled below that level the widget turns gray,
 * and a click only shows a tip. Otherwise a click opens the chosen panel, exits the instance and
 * fight, resumes the game and hides the UI.
 */
using UnityEngine;
using RENNOTIA;

public class FailJumpBtn : MonoBehaviour
{
    public enum JUMPTYPE
    {
        EQUIP = 0,
        BAOWU = 1,
        WUJIANG = 2
    }

    public JUMPTYPE m_BtnType = JUMPTYPE.EQUIP;
    public UIWidget m_RootWidget;

    /// <summary>
    /// Both arrays are indexed by (int)m_BtnType, so their order must follow the enum values 0, 1,
    /// 2.
    /// </summary>
    string[] m_JumpPanelName = { "EquipMainPanel", "BSBagPanel", "PanelCardUpgrade"};
    int[] m_JumpPanelLevel = { UIConfig.LVL_Equip_Uprade, UIConfig.LVL_BingShu, UIConfig.LVL_CARD_LevelUp};

	void Awake () 
	{
        m_RootWidget = transform.GetComponent<UIWidget>();
        UIEventListener.Get( this.gameObject).onClick = OnJumpBtn;
	}

    void OnEnable()
    {
        if(MainRole.Instance.level < m_JumpPanelLevel[(int)m_BtnType])
        {
            m_RootWidget.color = Color.gray;
        }
        else
        {
            m_RootWidget.color = Color.white;
        }
    }

    void OnJumpBtn(GameObject obj)
    {
        if (MainRole.Instance.level < m_JumpPanelLevel[(int)m_BtnType])
        {
            Tips.SetTipsText("功能未开启");
            return;
        }
        CardMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
        MainPanelMgr.gotoPanel(m_JumpPanelName[(int)m_BtnType]);
        CoreEntry.gTimeMgr.TimeScale = 1.0f;
        NetLogicGame.Instance.sendExitFuben();
        CoreEntry.leaveFight();
        CoreEntry.gGameMgr.resumeGame();
        FrameManager.FM.HideUIByName("IndianaPanel/DuoBaoResult");
        FrameManager.FM.HideUIByName("ArenaPanel/ChallengeResult");
        FrameManager.FM.HideAllUI();
    }

}
