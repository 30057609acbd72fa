/*
 * Round-of-16 tab of the league. Show requests the finals bracket behind a wait state and
 * subscribes to the reply, then draws every bracket entry split into two halves that slide 1200
 * units sideways. The guess button works only in the BEFOREROUND16 step, and fight effects replace
 * arrows while ROUND16 runs; both are judged from LeagueMgr.CurrentStep. Listeners are removed in
 * Hide and again on disable.
 */
using UnityEngine;
using RENNOTIA;

public class Round16SubPanel : OptionItem
{
	public Transform m_PreBtn;
	public Transform m_NextBtn;

	public GameObject m_Half1Obj;
	public GameObject m_Half2Obj;

	public FinalPlayerItem[] m_PlayerInfo ;

	public Transform[] m_FightArrow;
	public GameObject[] m_FightEffect;

	public override void Show()
	{
        Extension.UIExtension.SetActiveEx(this.transform, true);
		ConnectStart();
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO,OnGetFinalInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_GETFINALINFO, OnReqFinalInfo);
        NetLogicGame.Instance.sendReqLeagueFinalInfo();
		// Opening always shows the first half, with the second waiting off to the right.
		m_Half1Obj.transform.localPosition = Vector3.zero;
		m_Half2Obj.transform.localPosition = new Vector3(1200, 0, 0);
        CommonTools.SetRenderActive(m_PreBtn, false);
        CommonTools.SetRenderActive(m_NextBtn, true);

        if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.BEFOREROUND16)
        {
            m_GuessBtn.GetComponent<BoxCollider>().enabled = true;
            m_GuessBtn.GetComponent<UIWidget>().color = Color.white;
        }
        else
        {
            m_GuessBtn.GetComponent<BoxCollider>().enabled = false;
            m_GuessBtn.GetComponent<UIWidget>().color = Color.gray;
        }
	}
	public override void Hide()
	{
        Extension.UIExtension.SetActiveEx(this.transform, false);
        MainPanelMgr.Instance.HideDialog("LeagueGuessPanel", true);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnGetFinalInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_GETFINALINFO, OnReqFinalInfo);
	}

	private void OnGetFinalInfo(GameEvent ge, EventParameter paramter)
	{
		ShowInfo();
		ConnectSuccess();
	}
	/// <summary>
	/// A request notice restarts the wait state.
	/// </summary>
	private void OnReqFinalInfo(GameEvent ge, EventParameter parameter)
	{
		ConnectStart();
	}
	private void ShowInfo()
	{

		// Entries pair into rooms by i / 2 + 1: entries 0 and 1 are room 1, entries 14 and 15 room
		// 8, matching LeagueMgr's first-round rooms. m_PlayerInfo needs an item for each notice.
		for (int i = 0; i < LeagueMgr.Intance.FinalData.Notices.Count; i++)
		{
            m_PlayerInfo[i].InitPlayer( 1, i, 0, i / 2 + 1, null);
		}

		bool bEnter16 = (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ROUND16);
		for (int i = 0; i < m_FightEffect.Length; ++i )
		{
			// m_FightArrow must be at least as long as m_FightEffect.
			CommonTools.SetRenderActive(m_FightArrow[i], !bEnter16);
			m_FightEffect[i].SetActive(bEnter16);
		}
	}

	public void OnClickPreHalf()
	{
		TweenPosition.Begin(m_Half1Obj, 0.3f, Vector3.zero);
		TweenPosition.Begin(m_Half2Obj, 0.3f, new Vector3(1200, 0, 0));
        CommonTools.SetRenderActive(m_PreBtn, false);
        CommonTools.SetRenderActive(m_NextBtn, true);

	}

	public void OnClickNextHalf()
	{
		// Slides the first half out to the left while the second moves in, over 0.3 seconds.
		TweenPosition.Begin(m_Half1Obj, 0.3f, new Vector3(-1200, 0, 0));
		TweenPosition.Begin(m_Half2Obj, 0.3f, Vector3.zero);
        CommonTools.SetRenderActive(m_PreBtn, true);
        CommonTools.SetRenderActive(m_NextBtn, false);
	}

	public override void ConnectTimeOut()
	{
		base.ConnectTimeOut();
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FAIL , null); //没有消息返回，就认为是不在时间段
	}

	public Transform m_GuessBtn;
	public void OnClickGuess()
	{
        MainPanelMgr.Instance.ShowDialog("LeagueGuessPanel", true, 0);
	}

	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnGetFinalInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_GETFINALINFO, OnReqFinalInfo);
	}
}
