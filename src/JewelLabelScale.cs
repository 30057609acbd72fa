/*
 * Pulses this object to 1.5 times its scale over 0.5 s and back to 1 over another 0.5 s. Enabling
 * resets the scale, and disabling stops the pulse and resets it so it never stays enlarged.
 */
using System.Collections;
using UnityEngine;

public class JewelLabelScale : MonoBehaviour
{
	public void StartAnimation()
	{
		base.StartCoroutine(this.DoAnimation());
	}

	private IEnumerator DoAnimation()
	{
		TweenScale ts = TweenScale.Begin(base.gameObject, 0.5f, new Vector3(1.5f, 1.5f, 1.5f));
		yield return new WaitForSeconds(0.5f);
		ts = TweenScale.Begin(base.gameObject, 0.5f, Vector3.one);
		yield return new WaitForSeconds(0.5f);
		yield break;
	}

	private void OnEnable()
	{
		base.transform.localScale = Vector3.one;
	}

	private void OnDisable()
	{
		base.StopAllCoroutines();
		base.transform.localScale = Vector3.one;
	}
}
