/*
 * Counts hits from EU_COMBODEMAGE events and shows the running count while hits keep arriving
 * within RemainTime seconds of each other. Each hit goes through TriggerComboShow, which restarts
 * a timer that calls CloseComboState. When that timer fires, the count resets to 1 and the digit
 * and background are hidden. The digit appears only from the second hit on, so a single hit shows
 * nothing.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
    ///<summary>
    ///连击界面
    ///</summary>
    public class ComboDigitImpl : MonoBehaviour
    {
        private bool m_bComboState = false;
		public float RemainTime = 2.5f;
        /// <summary>
        /// The show check runs before the increment: the first hit finds 1 and shows nothing, the
        /// second finds 2 and shows "2", the third shows "3".
        /// </summary>
        private int m_iComboNum = 1;
		
    private void Start() 
    { 
		HideComboDigit();
    }

    private void OnEnable() 
    {
       
       EventToUI.RegisterEvent("EU_COMBODEMAGE", new UIOnEvent(OnEvent));
    }

    private void OnDisable() 
    {
        EventToUI.UnRegisterEvent("EU_COMBODEMAGE", new UIOnEvent(OnEvent));
    }

    public void OnEvent()
    {
         if(EventToUI.sEvent.CompareTo("EU_COMBODEMAGE") == 0)
        {
			TriggerComboShow();
        }
    }

	private void TriggerComboShow()
	{
		if (m_iComboNum > 1)
		{
			ShowComboDigit ();
		}
		if (m_bComboState)
		{
		  // Drops the pending CloseComboState call, and any other Invoke on this component, so the
		  // window is timed from this hit.
		  CancelInvoke();
		}
		m_iComboNum++;
		// RemainTime is both the delay and the period, but CloseComboState cancels the repeat on
		// its first run, so it fires once, RemainTime (2.5 s by default) after the latest hit.
		InvokeRepeating("CloseComboState", RemainTime, RemainTime);
		m_bComboState = true;
	}

    /// <summary>
    /// 显示连击数字
    /// </summary>
	private void ShowComboDigit()
	{
		GameObject unit    = gameObject.transform.FindChild ("ComboDigitObj").gameObject;
		GameObject digit   = unit.transform.FindChild ("ComboDigit_Anim").gameObject;
		UILabel num        = (UILabel)(digit.transform.FindChild ("ComboDigit_Num").gameObject.GetComponent(typeof(UILabel)));
		GameObject backGround  = unit.transform.FindChild ("ComboDigit_Background").gameObject;
		GameObject effect  = unit.transform.FindChild ("ContainerEffect").gameObject;
		// Turning the effect off and on again puts it through disable and enable on every shown
		// hit.
		effect.SetActive (false);
		effect.SetActive (true);
		digit.SetActive (true);
		backGround.SetActive (true);
		digit.animation.Play ();
		num.text = m_iComboNum.ToString ();
	}

	private void HideComboDigit()
	{
		GameObject unit    = gameObject.transform.FindChild ("ComboDigitObj").gameObject;
		GameObject digit   = unit.transform.FindChild ("ComboDigit_Anim").gameObject;			
		GameObject backGround  = unit.transform.FindChild ("ComboDigit_Background").gameObject;
		GameObject effect = unit.transform.FindChild ("ContainerEffect").gameObject;
		digit.SetActive (false);	
		backGround.SetActive (false);
	}

	private void CloseComboState()
	{
		m_bComboState = false;
		m_iComboNum = 1;
		CancelInvoke ();
		HideComboDigit ();
	}
}
}
