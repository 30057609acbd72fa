/*
 * A single row of the raid target list that keeps the target's data and forwards button clicks.
 * The target is either a robot config row or viewed actor data, and IsRealPlayer tells which.
 * Start binds the challenge and sweep buttons to handlers that call the delegates given to
 * RegisterCallback, passing this row, and that do nothing while a delegate is null.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class DuoBaoEnemyItem : MonoBehaviour
{
	public UIGrid			m_Grid;
	public UISprite m_SpriteIcon;
	public UILabel m_LabelName;
	public UILabel m_LabelLevel;
	public UIButton m_ButtonChallenge;
	public UIButton m_ButtonSweep;
	public UILabel mBtnLabel;
	public UILabel m_LabelGuild;
	public UILabel m_LabelChance;
	/// <summary>
	/// Target's fight power, which the list panel compares against the player's own.
	/// </summary>
	public int mPower = 0;
	
	[HideInInspector]
	public robot RobotPlayerDesc
	{
		get
		{ 
			return m_RobotPlayerDesc;
		}
		set
		{
			m_RobotPlayerDesc = value;
		}
	}
	
	[HideInInspector]
	public RENNOTIA.MsgData_sActorViewActorData ViewActorData
	{
		get
		{ 
			return m_ViewActorData;
		}
		set
		{
			m_ViewActorData = value;
		}
	}
	
	[HideInInspector]
	public bool IsRealPlayer
	{
		get
		{ 
			return m_IsRealPlayer;
		}
		set
		{
			m_IsRealPlayer = value;
		}
	}
	
	
	public delegate void ItemOnClickDelegate(DuoBaoEnemyItem script);
	
	private robot	m_RobotPlayerDesc;
	private MsgData_sActorViewActorData m_ViewActorData;
	private bool m_IsRealPlayer;
	
	private ItemOnClickDelegate m_Callback; 
	private ItemOnClickDelegate m_SweepCallback; 
	
	void Start ()
	{
		UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeClick;
		UIEventListener.Get(m_ButtonSweep.gameObject).onClick = OnSweepClick;
	}
	
	/// <summary>
	/// Each call replaces both delegates; omitted arguments clear them.
	/// </summary>
	public void RegisterCallback( ItemOnClickDelegate callback = null , ItemOnClickDelegate sweepCallback = null){
		m_Callback = callback;
		m_SweepCallback = sweepCallback;
	}
	
	void OnChallengeClick(GameObject obj)
	{
		if( m_Callback != null )
		{
			m_Callback(this);
		}
	}
	
	void OnSweepClick(GameObject obj)
	{
		if( m_SweepCallback != null ){
			m_SweepCallback(this);
		}
	}
}
