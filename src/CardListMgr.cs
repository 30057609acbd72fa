/*
 * Animates a role model on the card list. Start plays atstand, switches to run after three
 * seconds, then replays run every ten seconds as long as mRoleGO still exists. DragRole turns the
 * model about its Y axis by the negative horizontal drag, and card button presses are only logged.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System.Collections.Generic;
using Configs;

public class CardListMgr : MonoBehaviour {

    public GameObject mRoleGO;

   
    Animation mAnimator;

	void Start () {
        if (mRoleGO != null)
        {
            mAnimator = mRoleGO.gameObject.GetComponent<Animation>();
           
            mAnimator.Play("atstand");
            StartCoroutine(LaterPlanceDance());
        }
	}
	
	void Update () {
	
	}

    IEnumerator LaterPlanceDance()
    {
        yield return new WaitForSeconds(3);
        PlayIdleDance();
    }

    void PlayIdleDance()
    {
        mAnimator.Play("run");
        StartCoroutine(LoopPlayIdleDance());
    }
    IEnumerator LoopPlayIdleDance()
    {
        yield return new WaitForSeconds(10);
        if (mRoleGO)
            PlayIdleDance();
    }

    public void DragRole(Vector2 delta)
    {
        if (mRoleGO != null)
        {
            mRoleGO.transform.Rotate(new Vector3(0, -delta.x,0));
        }
    }

    public void onCardButtonDown(int cardID)
    {
        LogMgr.UnityLog("英雄卡牌 点击:"+cardID);
    }
}
