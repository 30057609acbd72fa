/*
 * Yes/no dialog. SetTips finds the panel, by frame name in fight scenes or from MainPanelMgr
 * otherwise, and ShowTips writes the text and assigns the OK and Cancel click handlers. Clicking
 * the large background or calling CloseTips hides the dialog. When the open tween finishes, the
 * guide manager is notified.
 */
using UnityEngine;
using RENNOTIA;
namespace RENNOTIA
{
    public class ConfirmTips : PanelBase
    {
        public UILabel m_LabelText;
        public UIButton m_ButtonOK;
        public UIButton m_ButtonCancel;

        public GameObject m_SmallBG;

        GameObject m_BigBG;

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }
        void Awake()
        {
            // Finds the background object by name through a deep search of the children.
            m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
        }

        // Use this for initialization
        void Start()
        {
            // Clicking the background closes the dialog through the same method CloseTips uses.
            UIEventListener.Get(m_BigBG).onClick = OnReturnButton;
        }

        void OnEnable()
        {
            StartTweenScaleShow(m_SmallBG,OnWindowShowFinish);
        }

        void OnWindowShowFinish(GameObject obj)
        {
            // Reports that the confirm dialog is open, so a guide step waiting on it can continue.
            GuidDataMgr.SendMsgToGuideMgr("ConfirmTips");
        }

        public static void CloseTips()
        {
            if (CoreEntry.InFightScene)
            {
                GameObject confirmTipsObject = null;
                if (FrameManager.FM.QueryFrameWithName("Tips/ConfirmTips", out confirmTipsObject))
                {
                    ConfirmTips confirmTips = confirmTipsObject.GetComponent<ConfirmTips>();
                    // In a fight scene, the frame is shown by name before the panel is hidden.
                    FrameManager.FM.ShowUIByName("Tips/ConfirmTips");
                    confirmTips.OnReturnButton(null);
                }

            }
            else
            {
                ConfirmTips confirmTips = MainPanelMgr.Instance.GetPanel("ConfirmTips") as ConfirmTips;
                confirmTips.OnReturnButton(null);
            }
        }
        public static void SetTips(string text, UIEventListener.VoidDelegate confirmCallback = null, UIEventListener.VoidDelegate cancelCallback = null)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject confirmTipsObject = null;
                if (FrameManager.FM.QueryFrameWithName("Tips/ConfirmTips", out confirmTipsObject))
                {
                    ConfirmTips confirmTips = confirmTipsObject.GetComponent<ConfirmTips>();
                    FrameManager.FM.ShowUIByName("Tips/ConfirmTips");
                    confirmTips.ShowTips(text,confirmCallback,cancelCallback);
                }
            }
            else
            {
                ConfirmTips confirmTips = MainPanelMgr.Instance.GetPanel("ConfirmTips") as ConfirmTips;
                // Outside fight scenes, the panel is shown explicitly before its content is set.
                confirmTips.Show(true);
                confirmTips.ShowTips(text, confirmCallback, cancelCallback);   
            }
        }

        public void ShowTips(string text, UIEventListener.VoidDelegate confirmCallback = null, UIEventListener.VoidDelegate cancelCallback = null)
        {
            m_LabelText.text = text;

            // Both handlers are replaced on every call, so callbacks from an earlier tip never
            // carry over; passing null leaves that button with no click handler from this
            // listener.
            UIEventListener.Get(m_ButtonOK.gameObject).onClick = confirmCallback;

            UIEventListener.Get(m_ButtonCancel.gameObject).onClick = cancelCallback;
        }

        public void OnReturnButton(GameObject obj)
        {
            Hide();
        }

        void OnHideFinish(GameObject obj)
        {
            Hide();
        }
    }
}
