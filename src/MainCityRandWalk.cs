/*
 * Makes the character wander between configured NPC positions, with each arrival scheduling the
 * next walk 30 seconds later; a name label appears after 3 seconds and is destroyed on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class MainCityRandWalk : MonoBehaviour
{
	List<object> m_configList;

	public string playerName;

	MsgData_sActorViewActorData m_ActorViewData;

	/// <summary>
	/// NPC的个人简介信息
	/// </summary>
	public MsgData_sActorViewActorData ActorViewData
	{
		get { return m_ActorViewData; }
		set { m_ActorViewData = value; }
	}

	void Start ()
	{	
		CsvTable table = CsvMgr.Instance.loadFile("MainUIConfig");
		if (table != null)
		{
			m_configList = table.mList;
		}

		// start to walk after 5 to 10 seconds
		Invoke("BeginNavigate", Random.Range(5, 10));
		Invoke("delayShowLable", 3.0f);
	}

	void delayShowLable()
	{
		m_playerNameObj = PlayerNameImpl.Create(gameObject, playerName, 0f, m_ActorViewData);
	}

	GameObject m_playerNameObj;
	void OnDisable()
	{
		if (m_playerNameObj != null)
		{
			GameObject.Destroy(m_playerNameObj);
		}
	}

	void BeginNavigate()
	{
		// A new walk is skipped only while one is in progress and started under 20 seconds ago.
		if (Time.time - lastMoveTime < 20.0f && isNavgating)
		{
			return;
		}

		MainUIConfig config = m_configList[UnityEngine.Random.Range(0, m_configList.Count)] as MainUIConfig;
		// X and z each shift by a whole number from -5 to 4, and y stays as configured.
		Vector3 pos = new Vector3(config.npcPosition[0] + Random.Range(-5, 5), config.npcPosition[1], config.npcPosition[2] + Random.Range(-5, 5));
		IActorObject act = GetComponent<IActorObject>();
		act.NavigateTo(pos);

		PlayerAutoMove pathfind = GetComponent<PlayerAutoMove>();
		pathfind.ArriveCB = delegate ()
		{
			// With int arguments, Random.Range(30, 31) always yields 30.
			Invoke("BeginNavigate", Random.Range(30, 31));
			isNavgating = false;
		};
		isNavgating = true;
		lastMoveTime = Time.time;
	}

	bool isNavgating = false;
	float lastMoveTime = 0.0f;
}
