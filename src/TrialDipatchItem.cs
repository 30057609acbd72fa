/*
 * Shows one line of the trial log: the final result when result is true, an animated waiting line
 * when info is null, or else who the player fought and whether they won. Init picks the mode, and
 * Update animates the waiting text until Close or another Init turns it off.
 */
using RENNOTIA;

public class TrialDipatchItem : UnityEngine.MonoBehaviour
{
    public UILabel m_DispatchLabel;
    public UILabel m_ResultLabel;

    bool m_IsShowNotice = false;
    float lastTime = 0f;
    int index = 0;
    /// <summary>
    /// Six dot patterns, cycled one per half second.
    /// </summary>
    string[] notices = new string[] { ".", "..", "...", "... .", "... ..", "... ..." };

    public void Init(MsgData_Notice info, bool result = false, bool in16 = false)
    {
        // Cleared first so that only the info == null branch below turns the animation on.
        m_IsShowNotice = false;

        if (result)
        {
            m_ResultLabel.text = in16 ? "恭喜你！成功晋级到十六强！海选赛结束。" : "很遗憾，你在海选赛中5负淘汰了。海选赛结束。";
            m_DispatchLabel.text = string.Empty;
            return;
        }

        if (info == null)
        {
            m_IsShowNotice = true;
            m_DispatchLabel.text = string.Empty;
            m_ResultLabel.text = "海选赛自动匹配对手战斗中.";
            lastTime = UnityEngine.Time.time;
            index = 0;
            return;
        }

        // NUL characters are stripped from tarname, and the [rrggbb]...[-] pairs are NGUI colour
        // tags; an iswin of 1 means a win and any other value a loss.
        string content = "[aeccff]" + MainRole.Instance.name + "[-]与[00ff00]" + info.tarname.Replace("\0", string.Empty) + "[-]对战获得了";
        if (info.iswin == 1)
        {
            content += "[00ff00]胜利[-]";
        }
        else
        {
            content += "[00ff00]失败[-]";
        }

        m_ResultLabel.text = string.Empty;
        m_DispatchLabel.text = content;
    }

    void Update()
    {
        // Appends the next dot pattern at most every 0.5 seconds; index % notices.Length wraps,
        // e.g. index 6 shows "." again.
        if (m_IsShowNotice && ((UnityEngine.Time.time - lastTime) > 0.5f))
        {
            m_ResultLabel.text = "海选赛自动匹配对手战斗中" + notices[index % notices.Length];
            index++;
            lastTime = UnityEngine.Time.time;
        }
    }

    public void Close()
    {
        m_IsShowNotice = false;
    }
}
