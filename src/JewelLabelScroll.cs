/*
 * Counts a label from one integer to another in 20 ticks 0.05 s apart, and strFormat must contain
 * {0}.
 */
using System.Collections;
using UnityEngine;

public class JewelLabelScroll : MonoBehaviour
{
	private int m_StartVal;

	private int m_StopVal;

	private int m_CurVal;

	private string m_StrFormat;

	private UILabel m_LabelText;

	public void StartAnimation(int starVal, int stopVal, string strFormat)
	{
		this.m_LabelText = base.transform.GetComponent<UILabel>();
		this.m_StartVal = starVal;
		this.m_StopVal = stopVal;
		this.m_StrFormat = strFormat;
		base.StartCoroutine(this.DoAnimation());
	}

	private IEnumerator DoAnimation()
	{
		int sizeVal = this.m_StopVal - this.m_StartVal;
		this.m_CurVal = this.m_StartVal;
		// Integer division truncates. For 0 to 45 the step is 2, so the count reaches 40 and the
		// final lines snap it to 45. Gaps under 20 force a step of 1, and the clamp holds the
		// value at stopVal.
		int step = sizeVal / 20;
		if (step == 0)
		{
			step = 1;
		}
		float perTime = 0.05f;
		for (int i = 0; i < 20; i++)
		{
			this.m_CurVal += step;
			if ((this.m_CurVal > this.m_StopVal && step > 0) || (this.m_CurVal < this.m_StopVal && step < 0))
			{
				this.m_CurVal = this.m_StopVal;
			}
			this.m_LabelText.text = string.Format(this.m_StrFormat, this.m_CurVal);
			yield return new WaitForSeconds(perTime);
		}
		this.m_CurVal = this.m_StopVal;
		this.m_LabelText.text = string.Format(this.m_StrFormat, this.m_CurVal);
		yield break;
	}

	private void OnDisable()
	{
		base.StopAllCoroutines();
	}
}
