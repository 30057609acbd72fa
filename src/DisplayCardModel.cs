/*
 * Shows one preview model under m_modelParent: changeModel swaps in an instantiated prefab with
 * its scripts switched off, and a short delayed Invoke then starts its idle animation.
 */
using UnityEngine;
using RENNOTIA;

public class DisplayCardModel : MonoBehaviour {

	public Transform	m_modelParent ;
	Animation			mAnimator ;
	string				mCurMode = string.Empty;
    
	// Use this for initialization
	void Start () {

		
	}
	
	public void changeModel(string path, float scale = 1)
    {
		// The path is recorded before loading, so a repeat call with the same path returns here
		// even if the earlier load failed.
		if (mCurMode.Equals (path)) 
		{
			return;
		}
		mCurMode = path;
		// 先清除之前的模型
		for (int i =0; i < m_modelParent.childCount; i ++) 
		{
			Transform child = m_modelParent.GetChild (i);
			// Destroy is deferred to the end of the frame, so childCount stays fixed and indexing
			// by i visits every old child.
			Destroy (child.gameObject);
		}
	

		GameObject go = CoreEntry.gResLoader.Load(path, 0, string.Empty, true) as GameObject;
		if (go == null)
		{
            return;

		}

		Quaternion rotation = go.transform.rotation;

		GameObject Obj = Instantiate(go) as GameObject;
        //立绘中加载模型时屏蔽模型上加载的脚本
        MonoBehaviour[] monoList = Obj.GetComponents<MonoBehaviour>();
        // GetComponents reads only the root object, so scripts on child objects stay enabled.
        foreach (MonoBehaviour mono in monoList)
        {
            mono.enabled = false;
        }
		// model display 
		float modelScale = 1;

		// With no parent yet, lossyScale equals the prefab's own scale, which is then reapplied as
		// local scale under m_modelParent.
		Vector3 myScale = Obj.transform.lossyScale;
		Obj.transform.parent= m_modelParent;
		Obj.transform.localPosition = Vector3.zero;
		Obj.transform.localRotation = rotation;
		Obj.transform.localScale = myScale;

        mAnimator = Obj.gameObject.GetComponent<Animation>();
		mAnimator.enabled = true ;

        Invoke ("delayPlayAction", 0.01f);
	}
	void OnEnable () 
	{
	}

	void delayPlayAction()
	{
		if (mAnimator != null) 
		{

            if (mAnimator.GetClipCount() > 1)
            {
                mAnimator.Play("standby");
            }
            else
            {
                mAnimator.Play("stand");
            }
		}
	}
}
