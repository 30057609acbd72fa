/*
 * Plays a letterbox effect. Two black bars slide over half a second between off-screen positions
 * and their local origin, and closing also shows an effect object for two seconds.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using LogMgr = RENNOTIA.LogMgr;
public class PanelFilmEffect : MonoBehaviour {
    public UISprite m_upBlack;
    public UISprite m_downBlack;
    public GameObject m_effect;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
    }

    /// <summary>
    /// Runs a full close-then-open cycle, two seconds apart.
    /// </summary>
    IEnumerator PlayAction()
    {
        PlayClose();
        yield return new WaitForSeconds(2f);
        PlayOpen();

    }

    public void PlayClose()
    {
        m_effect.SetActive(true);
        StartCoroutine(HideEffect());
        // The off-screen offset is the bar height plus 10, so a 100-pixel bar starts at y 110 and
        // -110.
        Vector3 pos = new Vector3(0, m_upBlack.height + 10, 0);
        m_upBlack.transform.localPosition = pos;
        m_downBlack.transform.localPosition = -pos;        
        TweenPosition.Begin(m_upBlack.gameObject, 0.5f, Vector3.zero);
        TweenPosition.Begin(m_downBlack.gameObject, 0.5f, Vector3.zero);
    }

    IEnumerator HideEffect()
    {
        yield return new WaitForSeconds(2f);
        m_effect.SetActive(false);
    }

    public void PlayOpen()
    {
        Vector3 pos = new Vector3(0, m_upBlack.height + 10, 0);
        m_upBlack.transform.localPosition = Vector3.zero;
        m_downBlack.transform.localPosition = Vector3.zero;
        TweenPosition.Begin(m_upBlack.gameObject, 0.5f, pos);
        TweenPosition.Begin(m_downBlack.gameObject, 0.5f, -pos);
    }
}
