/*
 * Drives the countdown for one journey entry. Awake binds child widgets by name. OnEnable zeroes
 * the timers and starts a once-per-second CountDownTick, and OnDisable stops it, so callers must
 * set the timers and the linked road item after enabling. Each tick, while the JourneyInfo node is
 * active, lowers m_LeftTime, writes it as H:MM:SS, and mirrors the progress and text onto the
 * linked JourneyRoadItem. When the time runs out it shows the arrival text and the take button. A
 * positive m_RobLeftTime then overwrites the label with an occupation countdown in the same tick.
 */
using UnityEngine;

public class JourneyInfoItem : Common_Base {

    public GameObject m_JourneyInfo;

    public UISprite m_SpriteCityName;

    public UILabel m_LabelInfo;

    public GameObject m_ButtonTake;

    public UILabel m_LabelLeftTime;

    public UILabel m_LabelLimite;

    public UILabel m_LabelButtonText;

    [HideInInspector]
    public int m_LeftTime;

    [HideInInspector]
    public int m_TotalTime;

    [HideInInspector]
    public int m_RobLeftTime;

    [HideInInspector]
    public JourneyRoadItem m_JourneyRoadItem;

    void Awake()
    {
        m_JourneyInfo = FindComponentDeepSearch<Transform>("JourneyInfo").gameObject;
        m_SpriteCityName = FindComponentDeepSearch<UISprite>("SpriteCityName");
        m_LabelInfo = FindComponentDeepSearch<UILabel>("LabelInfo");
        m_ButtonTake = FindComponentDeepSearch<Transform>("ButtonTake").gameObject;
        m_LabelLeftTime = FindComponentDeepSearch<UILabel>("LabelLeftTime");
        m_LabelLimite = FindComponentDeepSearch<UILabel>("LabelLimite");
        m_LabelButtonText = FindComponentDeepSearch<UILabel>("LabelButtonText");
    }

    void OnEnable()
    {
        m_JourneyInfo.SetActive(false);
        m_LeftTime = 0;
        m_TotalTime = 0;
        m_RobLeftTime = 0;
        // The old timer is cancelled first so that re-enabling does not stack a second repeating
        // call; the first tick fires after one second.
        CancelInvoke("CountDownTick");
        InvokeRepeating("CountDownTick", 1, 1);
    }

    void OnDisable()
    {
        CancelInvoke("CountDownTick");
    }

    public void CountDownTick()
    {
        // No time passes while the info node is hidden, because the whole tick is skipped,
        // including the decrement.
        if (!m_JourneyInfo.activeInHierarchy)
        {
            return;
        }

        if (m_JourneyRoadItem != null)
        {
            // Progress is computed before the decrement, as elapsed over total; for example, total
            // 600 and left 150 give 0.75.
            m_JourneyRoadItem.m_Slider.value = (float)(m_TotalTime - m_LeftTime) / m_TotalTime;
        }

        if (m_LeftTime > 0)
        {
            // While counting, the take button is hidden only when the grandparent object is named
            // GirlJourneyUI.
            if (m_ButtonTake.activeInHierarchy && transform.parent.parent.name == "GirlJourneyUI")
            {
                m_ButtonTake.SetActive(false);
            }

            // The value is lowered before formatting. With 1 second left, this tick shows
            // 00:00:00, and the next tick takes the arrival branch.
            m_LeftTime--;
            if (m_LeftTime < 0) m_LeftTime = 0;
            var LeftSecond = m_LeftTime;
            m_LabelLeftTime.text = "剩余:";

            //Hour
            string strHour = string.Empty;
            // Hours are not zero-padded. For example, 3725 gives "1:", then the remainder 125
            // gives "02:" and "05", so the label reads 1:02:05 after the prefix.
            if (LeftSecond >= 3600)
            {
                int iHour = LeftSecond / 3600;
                strHour = iHour.ToString();
                m_LabelLeftTime.text = m_LabelLeftTime.text + strHour + ":";
            }
            else
            {
                m_LabelLeftTime.text += "00:";
            }

            LeftSecond %= 3600;

            //Minite
            string strMinite = string.Empty;
            if (LeftSecond >= 60)
            {
                if (LeftSecond / 60 < 10)
                {
                    strMinite = "0" + (LeftSecond / 60).ToString();
                }
                else
                {
                    int iMinite = LeftSecond / 60;
                    strMinite = iMinite.ToString();
                }
                m_LabelLeftTime.text = m_LabelLeftTime.text + strMinite + ":";
            }
            else
            {
                // The label already holds the prefix at this point, so this check always passes
                // and "00:" is appended for any value under a minute.
                if (m_LabelLeftTime.text != string.Empty)
                {
                    m_LabelLeftTime.text = m_LabelLeftTime.text + "00:";
                }
            }

            //Sec
            string strSec = string.Empty;
            if (LeftSecond % 60 < 10)
            {
                strSec = "0" + (LeftSecond % 60).ToString();
            }
            else
            {
                int iSec = LeftSecond % 60;
                strSec = iSec.ToString();
            }

            m_LabelLeftTime.text = m_LabelLeftTime.text + strSec;

            if (m_JourneyRoadItem != null)
            {
                m_JourneyRoadItem.m_LabelLeftTime.text = m_LabelLeftTime.text;
            }
        }
        else
        {
            // At zero the arrival text replaces the countdown, and the take button is shown
            // whatever the parent is named.
            m_LabelLeftTime.text = "抵达目的地";

            if(m_JourneyRoadItem != null)
            {
                m_JourneyRoadItem.m_LabelLeftTime.text = "抵达目的地";
            }

            if (!m_ButtonTake.activeInHierarchy)
            {
                m_ButtonTake.SetActive(true);
            }
        }

        // This runs after the journey branch, so an active occupation countdown wins the label in
        // the same tick. It uses the same format, so 59 shows as 00:00:59 after its prefix.
        if (m_RobLeftTime > 0)
        {
            m_RobLeftTime--;
            if (m_RobLeftTime < 0) m_RobLeftTime = 0;
            var LeftSecond = m_RobLeftTime;
            m_LabelLeftTime.text = "占领倒计时:";

            //Hour
            string strHour = string.Empty;
            if (LeftSecond >= 3600)
            {
                int iHour = LeftSecond / 3600;
                strHour = iHour.ToString();
                m_LabelLeftTime.text = m_LabelLeftTime.text + strHour + ":";
            }
            else
            {
                m_LabelLeftTime.text += "00:";
            }

            LeftSecond %= 3600;

            //Minite
            string strMinite = string.Empty;
            if (LeftSecond >= 60)
            {
                if (LeftSecond / 60 < 10)
                {
                    strMinite = "0" + (LeftSecond / 60).ToString();
                }
                else
                {
                    int iMinite = LeftSecond / 60;
                    strMinite = iMinite.ToString();
                }
                m_LabelLeftTime.text = m_LabelLeftTime.text + strMinite + ":";
            }
            else
            {
                if (m_LabelLeftTime.text != string.Empty)
                {
                    m_LabelLeftTime.text = m_LabelLeftTime.text + "00:";
                }
            }

            //Sec
            string strSec = string.Empty;
            if (LeftSecond % 60 < 10)
            {
                strSec = "0" + (LeftSecond % 60).ToString();
            }
            else
            {
                strSec = (LeftSecond % 60).ToString();
            }

            m_LabelLeftTime.text = m_LabelLeftTime.text + strSec;

            if (m_JourneyRoadItem != null)
            {
                m_JourneyRoadItem.m_LabelLeftTime.text = m_LabelLeftTime.text;
            }
        }
    }
}
