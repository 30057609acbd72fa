/*
 * Shows one model under a parent transform and swaps it when a different resource path is
 * requested. Scripts on the new instance are disabled, so only the model and its Animation
 * component stay active.
 */
using System;

using UnityEngine;

public class StoryModelCtrl : MonoBehaviour  {

	public Transform m_modelParent;
	Animation mAnimator;
	private string mCurMode = String.Empty;
	void Start () 
	{
	}

	public void changeModel(string path, float scale = 1)
	{
		// A repeated path returns early, so the shown model is not reloaded. If a load fails, the
		// path is still recorded, so later calls with that same path do nothing.
		if (mCurMode.Equals(path)) {
			return;
		}
		mCurMode = path;
		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for (int i = 0;i<m_modelParent.childCount;i++) {
			Transform trans = m_modelParent.GetChild(i);
			Destroy(trans.gameObject);
		}
		GameObject prefab = RENNOTIA.CoreEntry.gResLoader.Load(path, 0f, string.Empty, true) as GameObject;
		if (prefab == null) {
			return;
		}
		Quaternion prefabRotation = prefab.transform.rotation;
		GameObject tempObj = Instantiate(prefab) as GameObject;
		MonoBehaviour[] scripts = tempObj.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
		{
			script.enabled = false;
		}
		// Captures the world scale before parenting and reapplies it as local scale afterwards.
		Vector3 localsca = tempObj.transform.lossyScale;
		
		tempObj.transform.parent = m_modelParent;
		tempObj.transform.localPosition = Vector3.zero;
		tempObj.transform.localRotation = prefabRotation;
		
		tempObj.transform.localScale = localsca;
		mAnimator = tempObj.gameObject.GetComponent<Animation>();
		mAnimator.enabled = true;
	}
	
	void OnEnable()
	{
	}
	
	void delayPlayAction()
	{
		// Plays "standby" when the Animation holds more than one clip, otherwise "stand".
		if (mAnimator != null)
		{
			if (mAnimator.GetClipCount() > 1)
			{
				mAnimator.Play( "standby");
			}
			else
			{
				mAnimator.Play("stand");
			}
		}
	}
	
}
