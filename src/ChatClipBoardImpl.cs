/*
 * Adds long-press copy and paste to a chat row. OnPress schedules CheckLongPress, which acts only
 * if the press is still held past _longClickDuration. A long press pastes the shared clipboard
 * text into a UIInput on this object, or else shows btnCopy at the last hit point. Clicking
 * btnCopy stores the row's Message label text, and since that string is static, every instance
 * shares it.
 */
using UnityEngine;

public class ChatClipBoardImpl : MonoBehaviour
{
	public UIButton btnCopy;
	private bool isLastPressed =false;
    private float _longClickDuration = 1f;
    private float _lastPress = -1;
    private Vector3 position;

    private static string strClipboardContent = string.Empty;

	void Start()
	{
		if (btnCopy != null)
		{
			NGUITools.SetActive(btnCopy.gameObject, false);

			UIEventListener.Get(btnCopy.gameObject).onClick = OnCopyClicked;
		}
	}

    private void hideButton()
    {
        if (btnCopy != null)
        {
            NGUITools.SetActive(btnCopy.gameObject, false);
        }
    }
	
    protected virtual void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            _lastPress = Time.realtimeSinceStartup;
            // Checks 0.1 s after the threshold so the test can pass: a press at t=5.0 is checked
            // near t=6.1, and 1.1 > 1. Releasing earlier clears isLastPressed, so the check does
            // nothing.
            Invoke("CheckLongPress", _longClickDuration + 0.1f);
            position = UICamera.lastHit.point;
        }
		else if(isLastPressed && (Time.realtimeSinceStartup - _lastPress) > _longClickDuration)
		{	
            Invoke("hideButton", _longClickDuration + 0.1f);
		}
        // Updated last because the release branch must read the previous pressed state.
        isLastPressed = isPressed;
    }

    void CheckLongPress()
    {
		if(isLastPressed && (Time.realtimeSinceStartup - _lastPress) > _longClickDuration)
		{
            RENNOTIA.LogMgr.UnityLog("Time.realtimeSinceStartup :"+Time.realtimeSinceStartup.ToString() );
			OnLongPress();
		}
    }

    void OnLongPress()
    {
        RENNOTIA.LogMgr.UnityLog("OnLongPress :");
		UIInput chatInput = transform.GetComponent<UIInput>();
		if (chatInput != null)
		{
			// StripSymbols removes NGUI markup first; if nothing is left, the input keeps its old
			// value.
			string clipboardContent = NGUIText.StripSymbols(strClipboardContent);
			if(!string.IsNullOrEmpty(clipboardContent))
			{
				chatInput.value = clipboardContent;
			}
		}
		else if (btnCopy != null)
		{
			NGUITools.SetActive(btnCopy.gameObject, true);
			btnCopy.transform.position = UICamera.lastHit.point;
		}
	}

	void OnCopyClicked(GameObject objBtn)
	{
		NGUITools.SetActive(btnCopy.gameObject, false);

		Transform trans = this.gameObject.transform.Find("Message");
		UILabel label = trans.GetComponent<UILabel>();

		strClipboardContent = label.text;
	}
}
