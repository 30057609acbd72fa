/*
 * On each enable, flashes a warning sprite over a background at 0.6 alpha, fades the sprite and
 * then the background out, resumes the game, and deactivates its own object so a later enable
 * replays the sequence.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;

public class BossWarning : MonoBehaviour {

    public GameObject m_textuere = null;
    public UISprite m_balckBG = null;
    void Start () 
    {
	    
    }

    void OnEnable()
    {
        StartCoroutine(delayInit());
    }

    IEnumerator delayInit()
    {
        yield return new WaitForEndOfFrame();
        m_textuere.GetComponent<UISprite>().alpha = 1;
        m_balckBG.alpha = 0.6f;
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(m_textuere, 0.3f, 0);
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(m_balckBG.gameObject, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        // This runs about 1.5 seconds after the frame ends, by which time both fades have
        // finished.
        CoreEntry.gGameMgr.resumeGame();
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
	
	void Update () 
    {
	
	}
}
