/*
 * Result screen for the treasure mode. On enable it clears its labels and waits 1.4 seconds. It
 * then counts up the two treasure counts and the score from TreasureUIMgr one after another, and
 * shows the continue object when done. Exiting hides this UI and quits the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class TreasureResult : MonoBehaviour 
{
    public GameObject m_CongrtObj;
    public GameObject m_TreasureObj;

    public UILabel m_LargeTreasureNum;
    public UILabel m_SmallTreasureNum;
    public UILabel m_GoldScore;

    public GameObject m_ContinueObj;
    void OnEnable()
    {
        CoreEntry.GameStart = false;

        m_CongrtObj.SetActive(false);
        m_TreasureObj.SetActive(false);
        m_ContinueObj.SetActive(false);

        m_LargeTreasureNum.text = System.String.Empty;
        m_SmallTreasureNum.text = System.String.Empty;
        m_GoldScore.text = System.String.Empty;

        // The labels stay empty for 1.4 seconds, until ShowLabel reveals them and starts the
        // count-up.
        Invoke("ShowLabel", 1.4f);
    }

    void ShowLabel()
    {
        m_CongrtObj.SetActive(true);
        m_TreasureObj.SetActive(true);

        StartCoroutine(ShowDynamicLabel());
    }

    IEnumerator ShowDynamicLabel()
    {
        int from = 0;
        int to = 0;
        int step = 0;

        to = TreasureUIMgr.Instance.GetTreasureCount(0);
        // Each count rises in about ten steps of 0.1 seconds. For 57 the step is 5, showing 0, 5 …
        // 55 and then 57. Below 10 the step is 1, and a target of zero or less skips straight to
        // the final value.
        step = (to - from) / 10;
        if (step < 1) step = 1;
        while(from < to)
        {
            m_LargeTreasureNum.text = from.ToString();
            from += step;
            yield return new WaitForSeconds(0.1f);
        }
        m_LargeTreasureNum.text = to.ToString();

        from = 0;
        to = TreasureUIMgr.Instance.GetTreasureCount(1);
        step = (to - from) / 10;
        if (step < 1) step = 1;
        while (from < to)
        {
            m_SmallTreasureNum.text = from.ToString();
            from += step;
            yield return new WaitForSeconds(0.1f);
        }
        m_SmallTreasureNum.text = to.ToString();

        from = 0;
        to = TreasureUIMgr.Instance.GetScore();
        step = (to - from) / 10;
        if (step < 1) step = 1;
        while (from < to)
        {
            m_GoldScore.text = from.ToString();
            from += step;
            yield return new WaitForSeconds(0.1f);
        }
        m_GoldScore.text = to.ToString();

        // The continue object appears only after all three counts finish.
        m_ContinueObj.SetActive(true);
    }

    public void OnClickExit()
    {
        FrameManager.FM.HideUIByName("Treasure/TreasureResult");
        RENNOTIA.GameMgr.QuitGame();
    }
}
