/*
 * Shows a full-screen result banner when either of two UI events arrives, fills it with two scores
 * from the event arguments and animates them. StaticEventRegister must run first so the shared
 * handler is reached. The handler tells the events apart by EventToUI.sEvent, loads or reuses the
 * panel through FrameManager, writes its labels and starts the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class GongChengKillFinish : MonoBehaviour {
	public UILabel m_LabelTips;
	public UILabel m_LabelMyScore;
	public UILabel m_LabelEnemyScore;

	public UILabel m_LabelKillHerosNumber;

	public UILabel m_LabelMyScoreText;
	public UILabel m_LabelEnemyScoreText;
	public GameObject m_Effect;
	
	
	public static void StaticEventRegister()
	{
		EventToUI.RegisterEvent("GONGCHENG_KILL_FINISH", OnStaticEvent);
		EventToUI.RegisterEvent("REALTIMEPVP_TIMEOUT", OnStaticEvent);
	}
	
	/// <summary>
	/// Both branches do the same work except for two things: the kill-count line, and the two score
	/// captions, which show for the kill-finish event and hide on time-out. Arg1 is read as this
	/// side's score and Arg2 as the other side's.
	/// </summary>
	public static void OnStaticEvent()
	{
		if (EventToUI.sEvent.CompareTo("GONGCHENG_KILL_FINISH") == 0)
		{
			GameObject goPanel = FrameManager.FM.LoadUIWithName("Battlefield/GongChengKillFinish", FRAMESTRATA_T.FS_FULLSCREEN, true, true);
			if (goPanel != null)
			{
				FrameManager.FM.ShowUIByName("Battlefield/GongChengKillFinish");

				GongChengKillFinish mine = goPanel.GetComponent<GongChengKillFinish>();

				int myScore = (int)EventToUI.GetArg(UIEventArg.Arg1);
				int enemyScore = (int)EventToUI.GetArg(UIEventArg.Arg2);

				mine.m_LabelMyScore.text = myScore.ToString();
				mine.m_LabelEnemyScore.text = enemyScore.ToString();
				mine.m_LabelKillHerosNumber.text = string.Format("击杀敌方武将{0}次", myScore.ToString());

				mine.m_LabelMyScoreText.gameObject.SetActive(true);
				mine.m_LabelEnemyScoreText.gameObject.SetActive(true);

				// Hidden here so the coroutine can switch it back on after its delay, which
				// replays it each time the banner opens.
				mine.m_Effect.SetActive(false);

				mine.StartAnim();
				
				// A tie such as 3 to 3 takes the else branch and gets the second color tag, the
				// same as a loss.
				if (myScore > enemyScore)
				{
					mine.m_LabelTips.text = "[0BFF21]战役结束!";
				}
				else
				{
					mine.m_LabelTips.text = "[FF390B]战役结束!";
				}
				
			}
		}
		else if (EventToUI.sEvent.CompareTo("REALTIMEPVP_TIMEOUT") == 0)
		{
			GameObject goPanel = FrameManager.FM.LoadUIWithName("Battlefield/GongChengKillFinish", FRAMESTRATA_T.FS_FULLSCREEN, true, true);
			if (goPanel != null)
			{
				FrameManager.FM.ShowUIByName("Battlefield/GongChengKillFinish");

				GongChengKillFinish mine = goPanel.GetComponent<GongChengKillFinish>();

				int myScore = (int)EventToUI.GetArg(UIEventArg.Arg1);
				int enemyScore = (int)EventToUI.GetArg(UIEventArg.Arg2);

				mine.m_LabelMyScore.text = myScore.ToString();
				mine.m_LabelEnemyScore.text = enemyScore.ToString();
				mine.m_LabelKillHerosNumber.text = string.Format("时间终了", myScore.ToString());

				mine.m_LabelMyScoreText.gameObject.SetActive(false);
				mine.m_LabelEnemyScoreText.gameObject.SetActive(false);

				mine.m_Effect.SetActive(false);

				mine.StartAnim();
				
				if (myScore > enemyScore)
				{
					mine.m_LabelTips.text = "[0BFF21]战役结束!";
				}
				else
				{
					mine.m_LabelTips.text = "[FF390B]战役结束!";
				}
				
			}
		}
	}

	public void StartAnim()
	{
		StartCoroutine(Anim());
	}
	
	/// <summary>
	/// Waits 0.1 seconds and shows the effect. Both score labels then grow to 1.5 over 0.3 seconds
	/// and, after a further 0.3 seconds, shrink back to 1.
	/// </summary>
	IEnumerator Anim()
	{
		yield return new WaitForSeconds(0.1f);

		m_Effect.SetActive(true);

		TweenScale.Begin(m_LabelMyScore.gameObject, 0.3f, new Vector3(1.5f, 1.5f, 1.5f));
		TweenScale.Begin(m_LabelEnemyScore.gameObject, 0.3f, new Vector3(1.5f, 1.5f, 1.5f));

		yield return new WaitForSeconds(0.3f);
		TweenScale.Begin(m_LabelMyScore.gameObject, 0.3f, new Vector3(1f, 1f, 1f));
		TweenScale.Begin(m_LabelEnemyScore.gameObject, 0.3f, new Vector3(1f, 1f, 1f));
	}
}
