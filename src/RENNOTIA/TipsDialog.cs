/*
 * Shows a reusable confirmation prompt with either two buttons (OK and Cancel) or one middle
 * button, plus one or two lines of message text. The static helpers pick where the panel comes
 * from by scene. In the fight scene it is loaded and queried through FrameManager under
 * "Tips/TipsDialog" and initialised on first use; otherwise the MainPanelMgr panel "TipsDialog" is
 * used. Each helper then sets the text and button captions, shows the panel and stores the click
 * delegates. Init must run before any caption or layout method, because it fills the three button
 * arrays from the child hierarchy. The button handlers run the stored delegate, hide the panel and
 * clear that delegate.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class TipsDialog : PanelBase
    {
        public delegate void OnDelegateClick();

        public UILabel mContent;
        public UILabel mContent1;
        /// <summary>
        /// Index 0 is the OK button, 1 is Cancel and 2 is the middle button. All three arrays hold
        /// nulls until Init fills them from the prefab's children.
        /// </summary>
        private GameObject[] BtnSprite = new GameObject[3];
        private UILabel[] BtnLabel = new UILabel[3];
        private GameObject[] Buttons = new GameObject[3];
        /// <summary>
        /// Stored by the SetDelegate methods. The static helpers overwrite these on every call,
        /// with null when the caller passes none.
        /// </summary>
        private TipsDialog.OnDelegateClick mClickOK;
        private TipsDialog.OnDelegateClick mClickCancel;
        private TipsDialog.OnDelegateClick mClickMiddle;

        /// <summary>
        /// Switches to the two-button layout and hides the middle button. If either caption is
        /// null, both buttons fall back to their sprite and hide their label, so one null caption
        /// also discards the other.
        /// </summary>
        public void SetBtnText(string btntext1, string btntext2)
        {
            this.Buttons[0].SetActive(true);
            this.Buttons[1].SetActive(true);
            this.Buttons[2].SetActive(false);
            if (btntext1 == null || btntext2 == null)
            {
                this.BtnSprite[0].SetActive(true);
                this.BtnSprite[1].SetActive(true);
                this.BtnLabel[0].gameObject.SetActive(false);
                this.BtnLabel[1].gameObject.SetActive(false);
            }
            else
            {
                this.BtnLabel[0].text = btntext1;
                this.BtnLabel[1].text = btntext2;
                this.BtnSprite[0].SetActive(false);
                this.BtnSprite[1].SetActive(false);
                this.BtnLabel[0].gameObject.SetActive(true);
                this.BtnLabel[1].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Switches to the single middle-button layout. A null caption leaves the middle button's
        /// sprite and label in whatever state they were last set to.
        /// </summary>
        public void SetSingleText(string btntext)
        {
            this.Buttons[0].SetActive(false);
            this.Buttons[1].SetActive(false);
            this.Buttons[2].SetActive(true);
            if (btntext != null)
            {
                this.BtnLabel[2].text = btntext;
                this.BtnSprite[2].SetActive(false);
                this.BtnLabel[2].gameObject.SetActive(true);
            }
        }

        public void SetDelegateOK(TipsDialog.OnDelegateClick click)
        {
            this.mClickOK = click;
        }
        public void SetDelegateMiddle(TipsDialog.OnDelegateClick click)
        {
            this.mClickMiddle = click;
        }
        public void SetDelegateCancel(TipsDialog.OnDelegateClick click)
        {
            this.mClickCancel = click;
        }
        /// <summary>
        /// Convenience overload that supplies the two fixed default captions and discards the
        /// returned dialog.
        /// </summary>
        public static void SetTipsText(string text, TipsDialog.OnDelegateClick clickOK = null, TipsDialog.OnDelegateClick clickCancel = null)
        {
            SetTipsText(text, "确定", "取消", clickOK, clickCancel);
        }
        public static void SetTipsTextTwoLine(string text, string text1, TipsDialog.OnDelegateClick clickOK = null, TipsDialog.OnDelegateClick clickCancel = null)
        {
            // Follows the same flow as the five-argument SetTipsText, but fills both content
            // labels. In the fight scene it opens the frame in the FS_MEDIUM stratum rather than
            // FS_FULLSCREEN_DIALOG.
            if (CoreEntry.InFightScene)
            {
                GameObject result = null;
                FrameManager.FM.LoadUIWithName("Tips/TipsDialog", FRAMESTRATA_T.FS_MEDIUM, true, false);
                if (FrameManager.FM.QueryFrameWithName("Tips/TipsDialog", out result))
                {
                    TipsDialog dialog = result.GetComponent<TipsDialog>();
                    // A null first label means Init has not yet run on this instance. The child
                    // lookups are done here once, before any caption is set.
                    if (dialog.BtnLabel[0] == null)
                    {
                        dialog.Init();
                    }
                    dialog.SetTipsTextTwoText(text, text1);
                    dialog.SetBtnText("确定", "取消");
                    FrameManager.FM.ShowUIByName("Tips/TipsDialog");
                    // The delegates are stored after the panel is shown. They are read only when a
                    // button handler runs, so this order does not affect a click.
                    dialog.SetDelegateOK(clickOK);
                    dialog.SetDelegateCancel(clickCancel);
                }
            }
            else
            {
                TipsDialog tipsDialog = (TipsDialog)MainPanelMgr.Instance.GetPanel("TipsDialog");
                tipsDialog.SetTipsTextTwoText(text, text1);
                tipsDialog.SetBtnText("确定", "取消");
                tipsDialog.Show(true);
                tipsDialog.SetDelegateOK(clickOK);
                tipsDialog.SetDelegateCancel(clickCancel);
            }
        }
        /// <summary>
        /// Returns the configured dialog. It returns null when, in the fight scene, the frame
        /// cannot be queried after loading.
        /// </summary>
        public static TipsDialog SetTipsText(string text, string textOK, string textCancel, TipsDialog.OnDelegateClick clickOK = null, TipsDialog.OnDelegateClick clickCancel = null)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject result = null;
                FrameManager.FM.LoadUIWithName("Tips/TipsDialog", FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, false);
                if (FrameManager.FM.QueryFrameWithName("Tips/TipsDialog", out result))
                {
                    TipsDialog dialog = result.GetComponent<TipsDialog>();
                    if (dialog.BtnLabel[0] == null)
                    {
                        dialog.Init();
                    }
                    dialog.SetTipText(text);
                    dialog.SetBtnText(textOK, textCancel);
                    FrameManager.FM.ShowUIByName("Tips/TipsDialog");
                    dialog.SetDelegateOK(clickOK);
                    dialog.SetDelegateCancel(clickCancel);
                    return dialog;
                }
            }
            else
            {
                TipsDialog tipsDialog = (TipsDialog)MainPanelMgr.Instance.GetPanel("TipsDialog");
                tipsDialog.SetTipText(text);
                tipsDialog.SetBtnText(textOK, textCancel);
                tipsDialog.Show(true);
                tipsDialog.SetDelegateOK(clickOK);
                tipsDialog.SetDelegateCancel(clickCancel);
                return tipsDialog;
            }
            return null;
        }

        /// <summary>
        /// Shows a single-button prompt through the same scene split. Only the middle delegate is
        /// set, so OK and Cancel delegates from an earlier prompt stay stored.
        /// </summary>
        public static TipsDialog SetSingleText(string text, string buttonText, TipsDialog.OnDelegateClick clickMiddle = null)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject result = null;
                FrameManager.FM.LoadUIWithName("Tips/TipsDialog", FRAMESTRATA_T.FS_MEDIUM, true, false);
                if (FrameManager.FM.QueryFrameWithName("Tips/TipsDialog", out result))
                {
                    TipsDialog dialog = result.GetComponent<TipsDialog>();
                    if (dialog.BtnLabel[0] == null)
                    {
                        dialog.Init();
                    }
                    dialog.SetTipText(text);
                    dialog.SetSingleText(buttonText);
                    FrameManager.FM.ShowUIByName("Tips/TipsDialog");
                    dialog.SetDelegateMiddle(clickMiddle);
                    return dialog;
                }
            }
            else
            {
                TipsDialog tipsDialog = (TipsDialog)MainPanelMgr.Instance.GetPanel("TipsDialog");
                tipsDialog.SetTipText(text);
                tipsDialog.SetSingleText(buttonText);
                tipsDialog.Show(true);
                tipsDialog.SetDelegateMiddle(clickMiddle);
                return tipsDialog;
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh dialog rather than reusing a managed panel. It loads the prefab, adds a
        /// copy as a child of root with the prefab's scale, and activates the copy. The copy is not
        /// registered with FrameManager or MainPanelMgr, so the caller owns the new object.
        /// </summary>
        public static TipsDialog SetSingleText_Original(GameObject root, string text, string buttonText, TipsDialog.OnDelegateClick clickMiddle = null)
        {
            GameObject result = null;
            string panelPath = "UI/Prefabs/Tips/TipsDialog";
            LogMgr.UnityLog("LoadUIWithName:" + panelPath);
            GameObject prefab = CoreEntry.gResLoader.Load(panelPath) as GameObject;
            // The prefab is made inactive before cloning, so the copy is created inactive and runs
            // its enable logic only after its scale has been set.
            NGUITools.SetActive(prefab, false);
            GameObject copy = NGUITools.AddChild(root, prefab);
            copy.transform.localScale = prefab.transform.localScale;
            NGUITools.SetActive(copy, true);
            result = copy;

            TipsDialog dialog = result.GetComponent<TipsDialog>();
            if (dialog.BtnLabel[0] == null)
            {
                dialog.Init();
            }
            dialog.SetTipText(text);
            dialog.SetSingleText(buttonText);
            dialog.SetDelegateMiddle(clickMiddle);
            return dialog;
        }

        private void Awake()
        {
        }

        private void Start()
        {
        }

        /// <summary>
        /// Each activation schedules a guide notification 0.1 seconds later, so the guide system
        /// hears about the dialog only once it is enabled.
        /// </summary>
        private void OnEnable()
        {
            base.Invoke("TweenPositionFinsish", 0.1f);
        }

        public void resetDepth()
        {
            UIPanel panel = base.gameObject.GetComponent<UIPanel>();
            panel.depth = 110000;
        }

        /// <summary>
        /// Resolves Background/OKBtn, CancelBtn and MiddleBtn. For each it stores the Sprite child,
        /// the Label component and the button object itself. Buttons[i] is taken as the sprite's
        /// parent, which is the button transform.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Transform okBtn = base.transform.FindChild("Background").FindChild("OKBtn");
            this.BtnSprite[0] = okBtn.FindChild("Sprite").gameObject;
            this.BtnLabel[0] = okBtn.FindChild("Label").GetComponent<UILabel>();
            this.Buttons[0] = this.BtnSprite[0].transform.parent.gameObject;
            Transform cancelBtn = base.transform.FindChild("Background").FindChild("CancelBtn");
            this.BtnSprite[1] = cancelBtn.FindChild("Sprite").gameObject;
            this.BtnLabel[1] = cancelBtn.FindChild("Label").GetComponent<UILabel>();
            this.Buttons[1] = this.BtnSprite[1].transform.parent.gameObject;
            Transform middleBtn = base.transform.FindChild("Background").FindChild("MiddleBtn");
            this.BtnSprite[2] = middleBtn.FindChild("Sprite").gameObject;
            this.BtnLabel[2] = middleBtn.FindChild("Label").GetComponent<UILabel>();
            this.Buttons[2] = this.BtnSprite[2].transform.parent.gameObject;
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        public void TweenPositionFinsish()
        {
            GuidDataMgr.SendMsgToGuideMgr("TipsDialog");
        }

        /// <summary>
        /// Single-line mode hides the second content label, so text left over from a two-line
        /// prompt does not stay visible.
        /// </summary>
        public void SetTipText(string text)
        {
            this.mContent.gameObject.SetActive(true);
            this.mContent1.gameObject.SetActive(false);
            this.mContent.text = text;
        }

        public void SetTipsTextTwoText(string text, string text1)
        {
            this.mContent.gameObject.SetActive(true);
            this.mContent1.gameObject.SetActive(true);
            this.mContent.text = text;
            this.mContent1.text = text1;
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        /// <summary>
        /// Runs the cancel delegate first, then hides the panel, then clears the delegate. A cancel
        /// delegate that the callback itself registers is therefore cleared as well.
        /// </summary>
        public void OnReturnButton()
        {
            if (this.mClickCancel != null)
            {
                this.mClickCancel();
            }
            this.Hide(true);
            this.mClickCancel = null;
        }

        /// <summary>
        /// Uses the same order as OnReturnButton, but for the OK delegate. The cancel delegate is
        /// left stored.
        /// </summary>
        public void OnOKButton()
        {
            if (this.mClickOK != null)
            {
                this.mClickOK();
            }
            this.Hide(true);
            this.mClickOK = null;
        }
    }
}
