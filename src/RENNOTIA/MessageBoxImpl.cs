/*
 * Shows a title, a text and an optional Cancel button in a dialog frame loaded on demand.
 * StaticEventRegister hooks OnStaticEvent to EU_SHOWMESSAGEBOX. OnStaticEvent loads the frame
 * through FrameManager, activates it and passes the event's three arguments to Show. Buttons are
 * wired in Start, and each click hides the frame rather than destroying it.
 */
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The message box that ShellMgr.MessageBox opens through the EU_SHOWMESSAGEBOX event (Arg1
    /// title, Arg2 text, Arg3 whether Cancel shows). OK runs the callback ShellMgr keeps and closes
    /// the box; Cancel only closes it. The window is the prefab UI/Prefabs/Tips/MessageBox.
    /// </summary>
    public class MessageBoxImpl : MonoBehaviour
    {
        public const string FrameName = "Tips/MessageBox";

        public UILabel mTitleLabel;
        public UILabel mTextLabel;
        public GameObject mOKBtn;
        public GameObject mCancelBtn;

        /// <summary>
        /// Must run before the first EU_SHOWMESSAGEBOX is raised, or that event opens nothing.
        /// </summary>
        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_SHOWMESSAGEBOX", new UIOnEvent(OnStaticEvent));
        }

        public static void OnStaticEvent()
        {
            // The handler reads the current event name from EventToUI.sEvent and ignores any other
            // event.
            if (EventToUI.sEvent.CompareTo("EU_SHOWMESSAGEBOX") != 0)
            {
                return;
            }
            GameObject frame = FrameManager.FM.LoadUIWithName(FrameName, FRAMESTRATA_T.FS_DIALOG, true, false);
            if (frame == null)
            {
                return;
            }
            frame.SetActive(true);
            MessageBoxImpl box = frame.GetComponent<MessageBoxImpl>();
            if (box != null)
            {
                // Arg3 must hold a boxed bool, or the cast throws; Arg1 and Arg2 are cast to
                // string.
                box.Show((string)EventToUI.GetArg(UIEventArg.Arg1), (string)EventToUI.GetArg(UIEventArg.Arg2), (bool)EventToUI.GetArg(UIEventArg.Arg3));
            }
        }

        public void Show(string title, string text, bool showCancel)
        {
            if (mTitleLabel != null)
            {
                mTitleLabel.text = title;
            }
            if (mTextLabel != null)
            {
                mTextLabel.text = text;
            }
            if (mCancelBtn != null)
            {
                // With Cancel hidden, OK is the only way to close the box.
                mCancelBtn.SetActive(showCancel);
            }
        }

        void Start()
        {
            if (mOKBtn != null)
            {
                UIEventListener.Get(mOKBtn).onClick = OnOKClick;
            }
            if (mCancelBtn != null)
            {
                UIEventListener.Get(mCancelBtn).onClick = OnCancelClick;
            }
        }

        void OnOKClick(GameObject go)
        {
            // The box is hidden before the callback runs, so a callback that shows a box again is
            // not closed by this step.
            gameObject.SetActive(false);
            ModuleServer.MS.GShellMgr.CallMsgBoxOkCBFunc();
        }

        void OnCancelClick(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
