/*
 * Counts a label's number from a start value to an end value over 20 steps, 0.05 s apart,
 * appending an optional suffix. It then writes the exact end value.
 */
using UnityEngine;
using System.Collections;

namespace RENNOTIA
{
public class LabelEffChangeNumber : MonoBehaviour 
{
    /// <summary>
    /// This method must be called to set up the label and values; the coroutine reads them.
    /// </summary>
    public void StarAnimation(int  startValue,int endValue,string sufixx)
	{
		mEndValue = endValue;
		mStartValue = startValue;
		mSuffix = sufixx;
		mContent = transform.GetComponent<UILabel>();
		StartCoroutine("ChangeNumber");
	}


	public  IEnumerator ChangeNumber()
	{
        int value = -mStartValue + mEndValue;
		int curValue = mStartValue;
        // The step is the difference divided by 20 in integers, with a minimum of 1. For 0 to 99,
        // the step is 4, giving 80 after 20 steps; the final write then shows 99. For 0 to 10, the
        // step is 1, and the value is clamped at 10 once it would pass it.
        int changValue = value/20;
		if(changValue == 0){
			changValue = 1;
		}
		float pertime = 0.05f;
		string tmp = null;
		for(int i=0;i<20;i++){
			curValue += changValue;
			if(curValue>mEndValue && changValue>0 || curValue<mEndValue && changValue < 0){
				curValue = mEndValue;
			}
			if(mSuffix == null){
				tmp = curValue.ToString();
			}else{
				tmp = curValue.ToString()+mSuffix;
			}
			mContent.text = tmp;
			yield return new WaitForSeconds(pertime);
		}
		// The final write guarantees the label ends on the exact end value even when integer steps
		// fall short.
		curValue = mEndValue;
		if(mSuffix == null){
			tmp = curValue.ToString();
		}else{
			tmp = curValue.ToString()+mSuffix;
		}
		mContent.text = tmp;
	}

	
	protected UILabel mContent;
	protected int mEndValue;
	protected int mStartValue;
	protected string mSuffix;

}
}
