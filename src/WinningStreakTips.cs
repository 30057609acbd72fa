/*
 * Shows a win-streak effect and sound chosen by the current streak length, then hides itself after
 * four seconds. The streak comes from WinningStreakMgr, whose mode flags choose which count to
 * read and are cleared here once used.
 */
using UnityEngine;
using RENNOTIA;

public class WinningStreakTips : PanelBase
{
    public UILabel m_Label;
    public int m_VectoryCount;
    public string[] m_strVectorArry = new string[]{"Effect/ui/liansheng/uf_shousheng", "Effect/ui/liansheng/uf_shousheng",
                                "Effect/ui/liansheng/uf_ersheng", "Effect/ui/liansheng/uf_sansheng", "Effect/ui/liansheng/uf_sisheng",
                                "Effect/ui/liansheng/uf_wusheng", "Effect/ui/liansheng/uf_chaoshen"};

    public int[] m_SoundIdVectorArry = new int[]{100050, 100050, 100050,
                                100050, 100050, 100050, 100050};

    void OnEnable()
    {
        Transform effect = transform.FindChild("effectObj");
        if (effect != null) NGUITools.Destroy(effect.gameObject);
        // The effect plays 0.5 seconds after enabling. Any pending hide is cancelled first, so
        // re-enabling restarts the four-second timer.
        Invoke("VectoryEffect", 0.5f);

        CancelInvoke("DelayHide");
        Invoke("DelayHide", 4.0f);
    }

    public void VectoryEffect()
    {
        m_VectoryCount = 0;
        // The flags are checked in order and only the first one set is used. AreanWin is cleared
        // only in its own branch; the other three are cleared after the checks.
        if (WinningStreakMgr.Instance.AreanWin)
        {
            WinningStreakMgr.Instance.AreanWin = false;
            m_VectoryCount = WinningStreakMgr.Instance.GetArenaVectoryCount();
        }
        else if (WinningStreakMgr.Instance.GongChengWin)
        {
            m_VectoryCount = WinningStreakMgr.Instance.GetZhangChangVectoryCount();
        }
        else if(WinningStreakMgr.Instance.GontCheng1v1MobaWin)
        {
            m_VectoryCount = WinningStreakMgr.Instance.GetZhangChangVectoryCount();
        }
        else if (WinningStreakMgr.Instance.FightWin)
        {
            m_VectoryCount = WinningStreakMgr.Instance.GetRealTimePk1v1VectoryCount();
        }

        WinningStreakMgr.Instance.GongChengWin = false;
        WinningStreakMgr.Instance.GontCheng1v1MobaWin = false;
        WinningStreakMgr.Instance.FightWin = false;

        if (m_VectoryCount > 0)
        {
            // Streaks above 6 use the last entry, so a streak of 9 uses index 6. Index 0 is never
            // reached because the count is above zero.
            int len = Mathf.Min(m_VectoryCount, 6);
            GameObject effect = NGUITools.AddChild(m_Label.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load(m_strVectorArry[len], 0, string.Empty, true));
            // This name matches the child that OnEnable looks up for removal.
            effect.name = "effectObj";
            CoreEntry.gAudioMgr.PlayUISound(m_SoundIdVectorArry[len], null);
        }
    }

    void DelayHide()
    {
        HideFinish(null);
    }

    void HideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("WinningStreakTips", true);
    }

    void OnDisable()
    {
        // Cancels a pending hide so it doesn't fire while the panel is disabled.
        CancelInvoke("DelayHide");
    }
	
}
