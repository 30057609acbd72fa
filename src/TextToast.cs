/*
 * Floating text toast. Outside fight scenes SetText opens the dialog, places its container,
 * restarts the label's position and alpha tweens, and closes the dialog two seconds after the most
 * recent call.
 */
using UnityEngine;
using RENNOTIA;

public class TextToast : PanelBase
{


	private UILabel m_LabelText;
	public UILabel LabelText
	{
		get { return m_LabelText; }
		set { m_LabelText = value; }
	}
	public GameObject m_Container;

	void Awake()
	{
		m_Container = this.transform.FindChild("GameObject").gameObject;
		m_LabelText = this.transform.FindChild("GameObject/LabelText").GetComponent<UILabel>();
	}

	void OnEnable()
	{
	}

	public static TextToast SetText(string text)
	{
		return SetText(text, new Vector3(0, 0, 0));
	}

	public static TextToast SetText(string text, Vector3 pos)
	{
        if (RENNOTIA.CoreEntry.InFightScene == true)
        {
            // In a fight scene no toast is shown and callers get null.
            return null;
            
        }

		TextToast tips = (TextToast)MainPanelMgr.Instance.ShowDialog("TextToast");

		tips.Set(text, pos);
		return tips;
	}
	public void Set(string text, Vector3 pos)
	{
		m_Container.transform.localPosition = pos;
		// Cancelling the pending close lets back-to-back toasts each get their full two seconds.
		this.CancelInvoke("ShowFinish");
		Invoke("ShowFinish", 2f);
		m_LabelText.text = text;
		
		TweenPosition tp1 = m_LabelText.GetComponent<TweenPosition>();

		tp1.ResetToBeginning();
		tp1.PlayForward();

		TweenAlpha ta1 = m_LabelText.GetComponent<TweenAlpha>();
		ta1.ResetToBeginning();
		ta1.PlayForward();
	}

	private void ShowFinish()
	{
		MainPanelMgr.Instance.HideDialog("TextToast");
	}
}
