/*
 * Shows a combat-power check prompt comparing the player's current power with the required power,
 * and reports the choice back with an integer the caller supplied. SetFightDialog fills the
 * MainPanelMgr panel outside the fight scene. OK and Cancel run their delegate with mParam. They,
 * and a click on the background mask, all close through OnReturnButton, which clears both
 * delegates and hides the panel.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class TipsFightDialog : PanelBase
    {
        public delegate void OnDelegateClick(int val);

        public int mParam;
        public GameObject mMask;
        public UILabel mCurrFightLabel;
        public UILabel mNeedFightLabel;
        public TipsFightDialog.OnDelegateClick mClickOK;
        public TipsFightDialog.OnDelegateClick mClickCancel;

        /// <summary>
        /// Does nothing in the fight scene and returns null in both branches, so callers cannot get
        /// the panel from it. The param value is stored only to be handed back to whichever
        /// delegate fires.
        /// </summary>
        public static TipsFightDialog SetFightDialog(int currPower, int NeedPower, int param, TipsFightDialog.OnDelegateClick clickOK = null, TipsFightDialog.OnDelegateClick clickCancel = null)
        {
            if (CoreEntry.InFightScene)
            {

            }
            else
            {
                TipsFightDialog tipsDialog = (TipsFightDialog)MainPanelMgr.Instance.GetPanel("TipsFightDialog");
                tipsDialog.Show(true);
                tipsDialog.mClickOK = clickOK;
                tipsDialog.mClickCancel = clickCancel;
                tipsDialog.SetFightText(currPower, NeedPower);
                tipsDialog.mParam = param;
            }
            return null;
        }
        public void SetFightText(int currpower, int needpower)
        {
            mCurrFightLabel.text =  string.Format("当前战力:{0}", currpower);
            // The required value is wrapped in NGUI color markup so it renders red.
            mNeedFightLabel.text = string.Format("需求战力:[ff0000]{0}[-]", needpower);
        }
        private void Awake()
        {
            // A click on the mask closes the dialog without running either delegate.
            UIEventListener.Get(mMask).onClick = onMaskReturn;
        }

        private void Start()
        {
        }

        private void OnEnable()
        {
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }
    
        /// <summary>
        /// Clearing the delegate after the call stops a repeat press from firing it again.
        /// OnReturnButton then clears the other delegate too.
        /// </summary>
        public void OnOk()
        {
            if(mClickOK != null)
            {
                mClickOK(mParam);
            }
            mClickOK = null;
            OnReturnButton();
        }

        public void OnCancel()
        {
            if (mClickCancel != null)
            {
                mClickCancel(mParam);
            }
            mClickCancel = null;
            OnReturnButton();
        }

        public void OnReturnButton()
        {
            mClickOK = null;
            mClickCancel = null;
            Hide(true);
        }
        public void onMaskReturn(GameObject obj)
        {
            OnReturnButton();
        }
    }
}
