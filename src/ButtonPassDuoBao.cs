/*
 * Clicking the assigned button clears CoreEntry.GameStart and sends sendReqDuoBaoFinish with
 * argument 1.
 */
using UnityEngine;
using RENNOTIA;

public class ButtonPassDuoBao : MonoBehaviour {

	public UIButton m_Button = null;
	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(m_Button.gameObject).onClick = OnButtonClick;
	}

    void OnButtonClick(GameObject obj)
    {
        CoreEntry.GameStart = false;
        NetLogicGame.Instance.sendReqDuoBaoFinish(1);
    }
}
