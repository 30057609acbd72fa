/*
 * Plays the animation for one round of the jewel guessing game from a result already stored on the
 * owning JewelGuessUI. On enable, a coroutine shows a fist effect for 0.8 s. It then picks the
 * player's gesture, derives the opponent's gesture from the result and shows both hands with a
 * result sprite and sounds. After 3.5 s more it closes itself. Disabling the panel tells the
 * owning UI to apply the guess result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class JewelGuessProcessUI : PanelBase
{
    /// <summary>
    /// Set through Initdata. The coroutine reads it after its first 0.8 s wait, so it must be set
    /// by then.
    /// </summary>
    private JewelGuessUI m_guessui;

    public UISprite m_leftsprite;
    public UISprite m_rightsprite;
    public UISprite m_vectorsprite;

    private void Awake()
    {
        m_leftsprite = transform.FindChild("leftSprite").GetComponent<UISprite>();
        m_rightsprite = transform.FindChild("rightSprite").GetComponent<UISprite>();
        m_vectorsprite = transform.FindChild("vectorSprite").GetComponent<UISprite>();

        var viewbg = transform.FindChild("bigBackground").gameObject;
        UIEventListener.Get(viewbg).onClick = OnRenturnClick;
    }
	// Use this for initialization
    void Start()
    {
	
	}
	
    void OnEnable()
    {
        m_leftsprite.gameObject.SetActive(false);
        m_rightsprite.gameObject.SetActive(false);
        // Started by name, so the string must match the coroutine method's name.
        StartCoroutine("guessProcess");

        
    }

    void OnDisable()
    {
        // Applying the result is tied to disable, so it runs however the panel gets closed,
        // whether by the timer or by a background click.
        if (m_guessui != null)
        {
            m_guessui.stoneGuessResult();
        }

        
    }

    public void Initdata(JewelGuessUI guessui)
    {
        m_guessui = guessui;
    }

    private IEnumerator guessProcess()
    {
        // An effect named "fist" left over from an earlier round is removed before a new one is
        // made.
        Transform trs = transform.FindChild("fist");
        if (trs != null)
        {
            trs.gameObject.SetActive(false);
            NGUITools.Destroy(trs.gameObject);
        }
        GameObject mEffect = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.Load("Effect/ui/caiquan/uf_caiquan"));
        SetRanderQueue rendQue = mEffect.AddComponent<SetRanderQueue>();
        // Each effect here is given render queue 3200.
        rendQue.renderQueue = 3200;
        mEffect.transform.parent = transform;
        mEffect.name = "fist";
        mEffect.SetActive(true);
        mEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        mEffect.transform.localPosition = new Vector3(0f, -70f, 0f);

        m_vectorsprite.gameObject.SetActive(false);

        CoreEntry.gAudioMgr.PlayUISound(100073);

        yield return new WaitForSeconds(0.8f);
        mEffect.gameObject.SetActive(false);
        if (trs != null)
        {
            trs.gameObject.SetActive(false);
            NGUITools.Destroy(trs.gameObject);
        }
        
        int tmp = m_guessui.m_guesstype;
        // Type 3 means a random gesture: Random.Range(0, 3) returns 0, 1 or 2.
        if (tmp == 3)
        {
            tmp = UnityEngine.Random.Range(0, 3);
        }
        GameObject objleft = addsprite(tmp, m_leftsprite.gameObject);
        m_vectorsprite.gameObject.SetActive(true);

        FingerGuessing npccfg = CsvLoader.GetRecordFingerGuessing(m_guessui.m_Jeweljoiner);
        int i = 0;
        // The opponent's gesture is derived from the player's: result 0 gives (tmp + 1) % 3,
        // result 1 gives the same gesture, and any other result gives (tmp + 2) % 3. With tmp = 0
        // that is 1, 0 and 2. A config entry, if found, adds a voice line: dialogSpeechID[2] for
        // result 0 and [3] for other results except 1.
        if (m_guessui.m_guessResult.result == 0)
        {
            i = (tmp + 1 ) %3;
            m_vectorsprite.spriteName = "BS_CB_Font_02";
            if (npccfg!=null)
            CoreEntry.gAudioMgr.PlayUISound(npccfg.dialogSpeechID[2]);

            CoreEntry.gAudioMgr.PlayUISound(100076);
        }
        else if (m_guessui.m_guessResult.result == 1)
        {
            i = tmp;
            m_vectorsprite.spriteName = "BS_CB_Font_04";

            CoreEntry.gAudioMgr.PlayUISound(100074);
        }
        else
        {
            i = (tmp - 1 + 3) %3;
            if(npccfg!=null)
            CoreEntry.gAudioMgr.PlayUISound(npccfg.dialogSpeechID[3]);

            CoreEntry.gAudioMgr.PlayUISound(100075);
           
            m_vectorsprite.spriteName = "BS_CB_Font_03";
        }

        GameObject objright = addsprite(i, m_rightsprite.gameObject);
        // The right hand is rotated 180 degrees about Y so that it faces the left one.
        objright.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        m_leftsprite.gameObject.SetActive(true);
        m_rightsprite.gameObject.SetActive(true);

        if (m_guessui.m_guessResult.result == 0)
        {
            // On result 0 only, an extra effect is placed under the parent panel and removed by
            // DestorySelfPwer's HideEffect after 3 s.
            mEffect = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.Load("Effect/ui/caiquan/uf_caiquanshengli"));
            mEffect.transform.parent = transform.parent;
            mEffect.SetActive(true);
            mEffect.transform.localPosition = Vector3.zero;
            mEffect.transform.localScale = Vector3.one;

            DestorySelfPwer self = mEffect.AddComponent<DestorySelfPwer>();
            self.Invoke("HideEffect", 3);
        }

        yield return new WaitForSeconds(3.5f);

        objleft.SetActive(false);
        objright.SetActive(false);
        OnRenturnClick(null);
    }

    /// <summary>
    /// Gesture 1 and gesture 2 each load their own prefab, and any other value, including 0, loads
    /// the default. The hand is named "qt" so OnRenturnClick can find and destroy it.
    /// </summary>
    private GameObject addsprite(int thread,GameObject parent)
    {
        string spritename = "Effect/ui/caiquan/uf_caiquan_quantou";

        if (thread == 1)
        {
            spritename = "Effect/ui/caiquan/uf_caiquan_jiandao";
        }
        else if (thread == 2)
        {
            spritename = "Effect/ui/caiquan/uf_caiquan_bu";
        }

        GameObject mEffect = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.Load(spritename));
        SetRanderQueue rendQue = mEffect.AddComponent<SetRanderQueue>();
        rendQue.renderQueue = 3200;

        mEffect.transform.parent = parent.transform;
        mEffect.name = "qt";
        mEffect.SetActive(true);
        mEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        mEffect.transform.localPosition = new Vector3(0f, 0f, 0f);

        return mEffect;
    }

    /// <summary>
    /// Uses the same 0, 1, 2 scheme to choose an icon sprite name, with any other value giving the
    /// default.
    /// </summary>
    private string Getsprite(int thread)
    {
        string spritename = "BS_CB_Icon_02";
        if (thread == 1)
        {
            spritename = "BS_CB_Icon_03";
        }
        else if (thread == 2)
        {
            spritename = "BS_CB_Icon_04";
        }

        return spritename;
    }
    /// <summary>
    /// Also wired to the big background, so tapping it closes the panel before the timer runs out.
    /// The "qt" hands under both sprites are destroyed so the next round starts without them.
    /// </summary>
    private void OnRenturnClick(GameObject obj)
    {
        Transform trs = m_leftsprite.transform.FindChild("qt");
        if (trs != null)
        {
            NGUITools.Destroy(trs.gameObject);
        }

        trs = m_rightsprite.transform.FindChild("qt");
        if (trs != null)
        {
            NGUITools.Destroy(trs.gameObject);
        }

        MainPanelMgr.Instance.HideDialog("JewelGuessProcessUI", true);
    }
}
