/*
 * Static entry points route tip text to the right display: in a fight scene panels are loaded and
 * shown through FrameManager, and elsewhere through MainPanelMgr. The Tips panel itself shows one
 * message, pops its label in with a scale tween and hides itself when a 1.2-second position tween
 * finishes. Power, scrolling and VIP tips are forwarded to their own panels, and several of those
 * helpers do nothing in a fight scene.
 */
using System; 
using UnityEngine; 

namespace RENNOTIA 
{ 
    public class Tips : PanelBase 
    { 
        public UILabel mContent;

        /// <summary>
        /// Last button name shown; SetTipText compares it with the incoming name to decide whether
        /// a call is a repeat.
        /// </summary>
        public string mStrButtonName = "空";//写死..

        /// <summary>
        /// 快速按钮设置
        /// tips的通用按钮为确定 ,当做确定按钮处理
        /// </summary>
        /// <param name="text"></param>
        /// <param name="buttonName"></param>
        public static void SetTipsText(string text ,string buttonName = "")
        {
            if (CoreEntry.InFightScene == true)
            {
                GameObject go = null;
                // Loads the frame at medium strata before querying it; the text is set and the
                // frame shown only if the query finds it.
                FrameManager.FM.LoadUIWithName("Tips/Tips" , FRAMESTRATA_T.FS_MEDIUM);

                if (FrameManager.FM.QueryFrameWithName("Tips/Tips",out go))
                {
                    Tips pb = go.GetComponent<Tips>();
                    pb.SetTipText(text,buttonName);
                    FrameManager.FM.ShowUIByName("Tips/Tips");
                }

            }
            else
            {
                // Outside a fight the panel comes from MainPanelMgr and is cast to Tips directly.
                Tips tips = (Tips)MainPanelMgr.Instance.GetPanel("Tips");
                tips.SetTipText(text, buttonName);
                tips.Show(true);
            }

        }

        /// <summary>
        /// 滚动提示
        /// </summary>
        /// <param name="text"></param>
        public static void SetTipsHorizontal(string text)
        {
            if (CoreEntry.InFightScene == false)
            {
                // Skipped when no panel manager exists or the current panel is the login panel,
                // and also when the horizontal panel or its TipsHouseRaceLamp component is
                // missing.
                if (MainPanelMgr.Instance != null && "LoginPanel".Equals(MainPanelMgr.Instance.CurPanelName) == false)
                {
                    PanelBase tH = MainPanelMgr.Instance.GetPanel("ScrollTipHorizontal");
                    if (tH != null)
                    {
                        TipsHouseRaceLamp tipsHouseRaceLamp = tH.gameObject.GetComponent<TipsHouseRaceLamp>();
                        if (tipsHouseRaceLamp != null)
                        {
                            tipsHouseRaceLamp.Create(text);
                            tH.Show(true);
                        }
                    }
                }
            }
        }

        /// <param name="text"></param>
        public static void SetTipsScrollVertical(string text)
        {
            if (CoreEntry.InFightScene == false)
            {
                //仅在主城或其他界面播放
                PanelBase pb = MainPanelMgr.Instance.GetPanel("ScrollTipsVertical");

                if (pb == null)
                {
                    return;
                }
                TipsScrollVertical scrollverticaltips = pb.gameObject.GetComponent<TipsScrollVertical>();
                scrollverticaltips.SetTextStr(text);
                pb.Show(true);
            }
            else
            {
                GameObject o = null;
                // In a fight the vertical scroll tip loads at tooltip strata, not the medium
                // strata used for plain tips.
                FrameManager.FM.LoadUIWithName("Tips/ScrollTipsVertical", FRAMESTRATA_T.FS_TOOLTIP);

                if (FrameManager.FM.QueryFrameWithName("Tips/ScrollTipsVertical", out o))
                {
                    PanelBase pb = o .GetComponent<PanelBase>();
                    TipsScrollVertical scrollverticaltips = pb.gameObject.GetComponent<TipsScrollVertical>();
                    scrollverticaltips.SetTextStr(text);
                    pb.Show(true);
                }
            }
        }



        /// <summary>
        /// 战力
        /// </summary>
        /// <param name="text"></param>
        public static void SetTipsPowerText(string text)
        {
            if (CoreEntry.InFightScene == true)
            {
                
            }
            else
            {
                TipsPower tipsPow = (TipsPower)MainPanelMgr.Instance.GetPanel("TipsPower");              
                tipsPow.SetTipText(text);
                tipsPow.Show(true);
                
            }
        }

        public static void SetTipsPowerChangeValue(float from , float to)
        {
            // Equal values mean no change, so nothing is shown.
            if(from == to)
            {
                return;
            }

            // In a fight scene the power change is not shown at all.
            if (CoreEntry.InFightScene == true)
            {

            }
            else
            {
                TipsPower tipsPow = (TipsPower)MainPanelMgr.Instance.GetPanel("TipsPower");
                tipsPow.SetTipChangeValue(from , to);
                tipsPow.Show(true);

            }
        }


        public static void PlayerVipLevelUpEffect()
        {
            // Unlike the other power helpers, this one runs without checking for a fight scene.
            TipsPower tipsPow = (TipsPower)MainPanelMgr.Instance.GetPanel("TipsPower");
            tipsPow.PlayerVipLevelUpEffect();
            
            tipsPow.Show(true);
        }

        void Awake()
        {
        }

        void Start()
        {
        }

        public override void Init()
        {
            base.Init();
            
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
            
        }


        public void SetTipText(string text , string buttonName)
        {
            // A repeat of the same text and button name while the panel is already active returns
            // early, so the sound and tweens do not restart. Any other call plays the UI sound
            // first.
            if (mContent.text.Equals(text) && base.gameObject.activeSelf && mStrButtonName.Equals(buttonName))
            {
                return;
            }
            else
            {
                CoreEntry.gAudioMgr.PlayUISound(100060);
            }
            mStrButtonName = buttonName;
            mContent.text = text;
            // Scale 0 hides the label until the 0.2-second scale tween below brings it to full
            // size.
            mContent.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            mContent.transform.localPosition = new Vector3(0,50,0) ;
            
            // Start and target are both (0,50,0), so this tween only acts as a 1.2-second timer
            // whose finish hides the tip.
            TweenPosition tp1 = TweenPosition.Begin(mContent.gameObject, 1.2f, new Vector3(0,50,0));
            tp1.PlayForward();
            EventDelegate.Add(tp1.onFinished, OnReturnButton);

            TweenScale tp2 = TweenScale.Begin(mContent.gameObject, 0.2f, new Vector3(1, 1, 1));
            tp2.PlayForward();
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        public void OnReturnButton()
        {
            this.Hide(true);
        }
    } 
} 
