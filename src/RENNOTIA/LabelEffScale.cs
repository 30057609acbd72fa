/*
 * Pulses the attached label's scale up to 1.5 and back to 1 over about a second. Enabling or
 * disabling resets the scale to 1, but only once StartAnimation has stored the label.
 */
using UnityEngine;
using System.Collections;

namespace RENNOTIA
{
    public class LabelEffScale : MonoBehaviour
    {
  
		protected UILabel mContent;

		public void StartAnimation()
		{
			mContent = this.transform.GetComponent<UILabel>();
			// Started by name so that StopAllCoroutines in OnDisable can halt it mid-pulse.
			StartCoroutine("DoAnimation");
		}

		public IEnumerator DoAnimation()
		{
			TweenScale tp = TweenScale.Begin(this.gameObject, 0.5f, new Vector3(1.5f, 1.5f, 1.5f));
			tp.PlayForward();
			yield return new WaitForSeconds(0.5f);
			tp = TweenScale.Begin(this.gameObject, 0.5f, new Vector3(1f, 1f, 1f));
			tp.PlayForward();
		}

		public void OnEnable()
		{
			if (mContent != null)
			{
				mContent.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}

		public void OnDisable()
		{
			if (mContent != null)
			{
				this.StopAllCoroutines();
				mContent.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
    }
}
