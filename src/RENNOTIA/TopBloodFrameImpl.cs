/*
 * Keeps a head-top blood bar fitted to one game object and filled to match it. Init binds the bar
 * to an owner and an anchor child. LateUpdate then projects that anchor from the main camera,
 * through screen space, into the UI camera, and throttles moves for far or still anchors. It also
 * drains a dizzy timer slider. Shared UI events, registered in Awake and removed in OnDestroy,
 * deliver blood ratios, dizzy durations, show/hide and refresh requests. Every bar receives every
 * event, so the handlers check the target before changing state. Until Init has set an owner, the
 * position code does nothing.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class TopBloodFrameImpl : MonoBehaviour
    {
        public GameObject m_frontGrid;
        public UISprite m_bloodSprite;
        private UISlider bloodSlider;
        public UISlider BloodSlider
        {
            get
            {
                return bloodSlider;
            }
            set
            {
                bloodSlider = value;
            }
        }
        public UISprite m_teamFlag;

        /// <summary>
        /// Name of the child transform Init looks for on the owner to use as the anchor; it is
        /// static, so all bars share it.
        /// </summary>
        public static string bloodBindName = "E_top";
        public UISlider m_SliderDizzy;

        /// <summary>
        /// Set only by Init; while it is null, LateUpdate and UpdatePositionImmediate skip all
        /// work.
        /// </summary>
        GameObject owner;
        Camera uiCamera;
        private bool m_Show;
        /// <summary>
        /// Length of the current dizzy period and the time left in it; LateUpdate divides the
        /// second by the first to fill m_SliderDizzy.
        /// </summary>
        float m_TotalDizzyTime;
        float m_CurrentDizzyTime;

        GameObject bloodBindObj;

        /// <summary>
        /// Hides the dizzy slider until a dizzy event arrives and caches the UI camera used for
        /// projection. Each bar registers its own handlers, so one broadcast reaches every live
        /// bar.
        /// </summary>
        void Awake()
        {
            m_SliderDizzy.gameObject.SetActive(false);
            uiCamera = FrameManager.FM.uiCamera;

            EventToUI.RegisterEvent("EU_MONSTERDEMAGE", new UIOnEvent(OnEvent));
            EventToUI.RegisterEvent("EU_PLAYER_TOP_BLOOD_DAMAGE", new UIOnEvent(OnEvent));
            EventToUI.RegisterEvent("EU_UPDATE_TOP_BLOOD_POSITION", UpdatePositionImmediate);
            EventToUI.RegisterEvent("EU_SHOW_ALL_TOP_BLOOD", ShowAllTopBlood);
            EventToUI.RegisterEvent("EU_REFRESH_BLOOD", RefreshBlood);
            EventToUI.RegisterEvent("EU_ENTER_DIZZY", EnterDizzy);
        }

        void ShowAllTopBlood()
        {
            // Arg1 must hold a bool or the cast throws; no target is checked, so the value applies
            // to every bar at once.
            m_Show = (bool)EventToUI.GetArg(UIEventArg.Arg1);
            if (m_Show)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turns the bar off now and schedules ShowBlood to turn it back on 0.1 seconds later.
        /// </summary>
        void RefreshBlood()
        {
            gameObject.SetActive(false);
            Invoke("ShowBlood", 0.1f);
        }
        void ShowBlood()
        {
            gameObject.SetActive(true);
        }

        void OnDestroy()
        {
            // These new delegate instances equal the ones added in Awake, because delegate
            // equality compares target and method, so each call can remove its matching
            // registration.
            EventToUI.UnRegisterEvent("EU_MONSTERDEMAGE", new UIOnEvent(OnEvent));
            EventToUI.UnRegisterEvent("EU_PLAYER_TOP_BLOOD_DAMAGE", new UIOnEvent(OnEvent));
            EventToUI.UnRegisterEvent("EU_UPDATE_TOP_BLOOD_POSITION", UpdatePositionImmediate);
            EventToUI.UnRegisterEvent("EU_SHOW_ALL_TOP_BLOOD", ShowAllTopBlood);
            EventToUI.UnRegisterEvent("EU_REFRESH_BLOOD", RefreshBlood);
            EventToUI.UnRegisterEvent("EU_ENTER_DIZZY", EnterDizzy);
        }

        public void Init(GameObject monster, float fValue)
        {
            // A null owner or a negative ratio makes Init do nothing and keeps any earlier
            // binding.
            if (monster != null && fValue >= 0)
            {
                owner = monster;
                if (TeamMgr.IsMainPlayer(owner))
                {
                    m_teamFlag.gameObject.SetActive(true);
                }
                else
                {
                    m_teamFlag.gameObject.SetActive(false);
                }
                // Uses the child named by bloodBindName as the anchor; if it is missing, logs an
                // error and anchors to the owner's own transform.
                Transform tr = owner.transform.FindChild(bloodBindName);
                if (tr == null)
                {
                    LogMgr.LogError(owner.name + "has no child:" + bloodBindName);
                    bloodBindObj = owner;
                }
                else
                {
                    bloodBindObj = tr.gameObject;
                }
                // Clamps the ratio to [0,1] for the slider, e.g. 1.3 becomes 1.0; the lower clamp
                // cannot trigger here because negatives were rejected above.
                m_CurHpRatio = fValue;
                if (m_CurHpRatio > 1.0f)
                {
                    m_CurHpRatio = 1.0f;
                }
                if (m_CurHpRatio < 0.0f)
                {
                    m_CurHpRatio = 0.0f;
                }
                // Falls back to a UISlider on this same object when none was assigned.
                if (bloodSlider == null)
                {
                    bloodSlider = this.gameObject.GetComponent<UISlider>();
                }
                bloodSlider.value = m_CurHpRatio;
            }
        }

        /// <summary>
        /// Handles both damage events the same way. Arg1 is compared with this bar's own
        /// GameObject, not with the owner, so the sender must pass the bar object. Arg2 is the new
        /// ratio, clamped to [0,1] before it is written to the slider.
        /// </summary>
        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_MONSTERDEMAGE") == 0 || EventToUI.sEvent.CompareTo("EU_PLAYER_TOP_BLOOD_DAMAGE") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
                float fValue = (float)(EventToUI.GetArg(UIEventArg.Arg2));

                if (target == this.gameObject)
                {
                    m_CurHpRatio = fValue;
                    if (m_CurHpRatio > 1.0f)
                    {
                        m_CurHpRatio = 1.0f;
                    }
                    if (m_CurHpRatio < 0.0f)
                    {
                        m_CurHpRatio = 0.0f;
                    }
                    bloodSlider.value = m_CurHpRatio;
                }
            }
        }

        /// <summary>
        /// Moves the bar to its anchor straight away, without the distance and stillness throttles
        /// that LateUpdate applies. Only x and y are copied, so the bar keeps its own depth.
        /// </summary>
        void UpdatePositionImmediate()
        {
            if (uiCamera != null && owner != null)
            {
                if (bloodBindObj)
                {
                    Vector3 tempOne = Camera.main.WorldToScreenPoint(bloodBindObj.transform.position);
                    Vector3 tempTwo = uiCamera.ScreenToWorldPoint(tempOne);
                    Vector3 vTemp = this.transform.position;
                    vTemp.x = tempTwo.x;
                    vTemp.y = tempTwo.y;
                    this.transform.position = vTemp;
                }
            }
        }

        /// <summary>
        /// Starts a countdown only when Arg1 is this bar's owner. Arg2 is the duration in seconds;
        /// with 3, the slider starts full and LateUpdate empties it over three seconds.
        /// </summary>
        void EnterDizzy()
        {
            GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);

            if (target == owner)
            {
                m_TotalDizzyTime = (float)EventToUI.GetArg(UIEventArg.Arg2);
                m_CurrentDizzyTime = m_TotalDizzyTime;
            }
        }

        float m_CurHpRatio;

        /// <summary>
        /// Running in LateUpdate reads the anchor after this frame's Update calls have had their
        /// turn to move it.
        /// </summary>
        void LateUpdate()
        {
            if (CoreEntry.InFightScene == false)
            {
                this.gameObject.SetActive(false);
            }

            if (uiCamera != null && owner != null && bloodBindObj != null)
            {
                // m_CurrentDizzyTime starts equal to m_TotalDizzyTime, so this branch only runs
                // with a positive total and the ratio falls from 1 toward 0. For example, with a
                // total of 2, after 0.5 seconds of frames the slider shows 0.75.
                if (m_CurrentDizzyTime > 0)
                {
                    if (m_SliderDizzy.gameObject.activeInHierarchy == false)
                    {
                        m_SliderDizzy.gameObject.SetActive(true);
                    }
                    m_SliderDizzy.value = m_CurrentDizzyTime / m_TotalDizzyTime;
                    m_CurrentDizzyTime -= Time.deltaTime;
                }
                else
                {
                    if (m_SliderDizzy.gameObject.activeInHierarchy == true)
                    {
                        m_SliderDizzy.gameObject.SetActive(false);
                    }
                }

                if (Camera.main != null && bloodBindObj != null)
                {
                    // A squared distance above 1600 means the anchor is more than 40 units from
                    // the main camera, and such bars move at most once per second. For example, 50
                    // units gives 2500, so the return is taken until one second has passed since
                    // lastUpdateTime.
                    Vector3 offTemp = Camera.main.transform.position - bloodBindObj.transform.position;
                    if (offTemp.sqrMagnitude > 1600 && Time.time - lastUpdateTime < 1.0f)
                    {
                        return;
                    }
                }


                // The team flag is checked again each time the bar repositions, so a change in
                // main-player status shows without calling Init again.
                if (TeamMgr.IsMainPlayer(owner))
                {
                    m_teamFlag.gameObject.SetActive(true);
                }
                else
                {
                    m_teamFlag.gameObject.SetActive(false);
                }

                // Maps the anchor's world point to screen pixels with the main camera, then back
                // to world space with the UI camera, so the bar sits over the anchor as it appears
                // on screen.
                Vector3 tempOne = Camera.main.WorldToScreenPoint(bloodBindObj.transform.position);
                Vector3 tempTwo = uiCamera.ScreenToWorldPoint(tempOne);
                m_lastBindPos = bloodBindObj.transform.position;
                Vector3 vTemp = this.transform.position;
                vTemp.x = tempTwo.x;
                vTemp.y = tempTwo.y;

                // Skips the write when the bar would move less than 0.01 units (0.0001 squared)
                // within a second of the last write, so the position and lastUpdateTime still
                // refresh at least once per second.
                if ((this.transform.position - vTemp).sqrMagnitude < 0.0001f && Time.time - lastUpdateTime < 1.0f)
                {
                    return;
                }

                this.transform.position = vTemp;
                lastUpdateTime = Time.time;
            }
        }
        /// <summary>
        /// Time of the last position write; both throttles in LateUpdate compare against it.
        /// </summary>
        private float lastUpdateTime;
        Vector3 m_lastBindPos = Vector3.zero;
    }
}
