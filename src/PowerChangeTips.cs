/*
 * Counts a power label up from one value to another in steps about every 0.02 seconds and shows
 * the difference beside it. It closes its own dialog a second after reaching the target, or at
 * once when the value does not rise.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;

public class PowerChangeTips : PanelBase
{


    public GameObject m_Effect;
    public UILabel m_LabelPower;
    public UILabel m_LabelChange;

    public void InitData(int from,int to)
    {
        m_LabelPower.text = from.ToString();
        m_LabelChange.text = (to - from).ToString();
        StartCoroutine(StartNumberChange(from, to));
    }


    IEnumerator StartNumberChange(int from, int to)
    {
        int cha = to - from;
        // Step size is truncated to int below: 100→350 gives 2.5, so steps of 2. A gap under 100
        // is raised to a step of 1; the final step snaps exactly to the target.
        float numPerTimes = (float)cha / 100;
        if (numPerTimes < 1)
        {
            numPerTimes = 1;
        }
        if (from >= to)
        {
            MainPanelMgr.Instance.HideDialog("PowerChangeTips");
            yield break;
        }
        while (from < to)
        {
            if (from + (int)numPerTimes >= to)
            {
                from = to;
            }
            m_LabelPower.text = from.ToString();
            from = from + (int)numPerTimes;
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(1f);
        MainPanelMgr.Instance.HideDialog("PowerChangeTips");
    }
}
