/*
 * Shows a countdown bar while the main player is dizzy. An EU_ENTER_DIZZY event for that player
 * sets the duration, and each frame the slider drains while the sprite is opaque. The sprite turns
 * transparent, as it starts in Awake, once the time runs out.
 */
using UnityEngine;
using RENNOTIA;


public class FightStateBar : MonoBehaviour 
{
	UISlider m_Progress = null;
	UISprite m_Sprite = null;

	float m_TotalTime = 0.0f;
	float m_CurrentTime = 0.0f;

	void Awake ()
	{
		EventToUI.RegisterEvent("EU_ENTER_DIZZY",EnterDizzy);

		m_Progress = GetComponent<UISlider>();
		m_Sprite = GetComponent<UISprite>();
		m_Sprite.color	 = new Color(1.0f,1.0f,1.0f,0.0f);
	}


	void EnterDizzy()
	{
		GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
		if( target == CoreEntry.gTeamMgr.MainPlayer )
		{
			m_TotalTime = (float)EventToUI.GetArg(UIEventArg.Arg2);
			m_CurrentTime = m_TotalTime;
		}

	}

	// Update is called once per frame
	void Update ()
	{
		if( m_CurrentTime > 0.0f )
		{
			Color color = m_Sprite.color;
			if( color.a != 1.0f )
			{
				m_Sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}

			// The ratio is set before subtracting, so the first frame shows full. For example, a
			// 2-second dizzy reads 1.0 at first and 0.5 after one second.
			m_Progress.value = m_CurrentTime/m_TotalTime;
			m_CurrentTime -= Time.deltaTime;
		}
		else
		{
			if( m_Sprite.color.a != 0.0f )
			{
				m_Sprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
			}
		}
	}
}
