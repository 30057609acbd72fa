/*
 * Plays a looping arrow animation beside a story label while this panel is shown. GuidMgr's
 * WuJiang flag is true only between OnEnable and OnDisable. Enabling the panel also fires the
 * event that hides the general guide panel.
 */
using UnityEngine;
using RENNOTIA;

public class GuideWujiang : PanelBase
{
	public Transform arrow;
	public Transform stroyText;

	public UnityEngine.GameObject mFirstArrow;
	public UnityEngine.GameObject mSecondArrow;
	
	public override void Init()
	{
		base.Init();
	}
	
	void OnEnable()
	{
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Hide_Guide_Panel, null);
		Invoke("tweenPos", 0.001f);//动画
		GuidMgr.Instance.WuJiang = true;
	}
	
	void tweenPos()
	{
		// Begin's zero target is overwritten at once by from and to. The second-guide case then
		// swaps in another path and label position before PlayForward starts the loop.
		TweenPosition tween = TweenPosition.Begin(arrow.gameObject, 2, Vector3.zero);
		tween.style = UITweener.Style.Loop;
		tween.from = new Vector3(-118, -310, 0);
		tween.to = new Vector3(-370, 10, 0);
		stroyText.localPosition = new Vector3(-141.6f, 100, 0);
		CoreEntry.gAudioMgr.PlayUISound(200048);
		mFirstArrow.gameObject.SetActive(!GuidMgr.Instance.WujianSecondGuid());
		mSecondArrow.gameObject.SetActive(GuidMgr.Instance.WujianSecondGuid());
		if(GuidMgr.Instance.WujianSecondGuid())
		{
			tween.from = new Vector3(-54, -345, 0);
			tween.to = new Vector3(325, -4, 0);
			stroyText.localPosition = new Vector3(-122f, 138.5f, 0);
		}
		tween.PlayForward();
	}
	
	void OnDisable()
	{
		GuidMgr.Instance.WuJiang = false;
	}
}
