/*
 * Drives a boss health bar split into several tubes, plus its QiJue gauge. The static
 * OnStaticEvent stores the tube count and boss name, sets the QiJue flag and shows or hides the
 * frame. Enabling the frame registers instance listeners and reruns Start, and OnEvent and
 * OnQIjueEvent then feed 0~1 values through SetValue and SetQijueValue. Each Update turns these
 * into a tube index, a fill within that tube and a trailing damage value that slides down, then
 * sets the sprites and the tube count label.
 */
using UnityEngine;
using System;
using System.Collections;
using RENNOTIA;

namespace RENNOTIA
{
    public class BossBloodFrameImpl : MonoBehaviour
    {
        public UISprite sliderTopMove;          // 移动的量
        public UISprite sliderBlood;            // 当前的量
        /// <summary>
        /// Fills the whole current tube whenever the trailing value lies in a higher tube;
        /// otherwise shows the trailing fill within the current tube.
        /// </summary>
        public UISprite sliderMove;
        /// <summary>
        /// Draws the tube just below the current one at full fill, so a partly emptied tube shows
        /// the next tube's sprite behind it; cleared on the last tube.
        /// </summary>
        public UISprite sliderBkgBlood;

        public UISprite sliderQiJue;            //气绝值　
        public UISprite sliderQiJueMove;
        public GameObject QiJueZhiSpark;        //气绝值用到的特效火花
        public GameObject BossBloodEffect;      // Boss血条Effect
        /// <summary>
        /// Static so OnStaticEvent can set it before the frame is active; Start and UpdateQiJueShow
        /// read it.
        /// </summary>
        protected static bool OnQiJueZhi;       // 是否在气绝状态下

        public string[] sliderImageNames;   // 轮流绘制的图片名称, Count必须＞1
        public string sliderLastImageName;  // 最后一管图片名称
        public float fAnimSpeed;            // 伤害条滑动平均速度

        private static int iBloodTotalNum;  // 总Tube数
        private static string sBossName;    // Boss名字

        private UILabel tubeNumLabel;       // 多管血条显示的多管数

        private float fBloodValue;          // 当前血量（0~1）
        private float fMoveValue;           // 最终血量要滑动到的值（0~1）

        private float fQiJueValue;          // 当前的气绝值（0~1）
        /// <summary>
        /// Trailing QiJue value: SetQijueValue raises it at once and UpdateQiJueShow lowers it over
        /// time.
        /// </summary>
        private float fQiJueMove;

        private bool bGuideQuejiezhi;       // 是否已触发气绝指引

        /// <summary>
        /// Cached count, so tubeNumLabel is rewritten only when the tube changes.
        /// </summary>
        private int iShowBloodTubeIndex;    // 显示的BloodTube数（0~22*3）

        public GameObject m_bossBlood;

        private TweenRotation mTweenRotation;

        private bool isShaking;

        // 血量折算成Tube数目（每个小数代表一个tube, 1代表整数tube）
        private float fBloodFillAmount
        {
            get
            {
                // With 3 tubes, health 0.5 gives 1.5 tubes and a fill of 0.5. Health 1.0 gives
                // exactly 3, which returns 1 so the tube shows full rather than empty, and health
                // 0 gives 0.
                float fResult = 0f;

                float fTemp = fBloodValue * iBloodTotalNum;
                if (fTemp == Mathf.FloorToInt(fTemp) && fTemp > 0)
                {
                    fResult = 1f;
                }
                else
                {
                    fResult = fTemp - Mathf.FloorToInt(fTemp);
                }

                return fResult;
            }
        }

        // 当前血量所在的管数（0~22*3）
        private int iBloodTubeIndex
        {
            get
            {
                // Zero-based index: 3 tubes and health 0.5 give ceil(1.5)=2, index 1; health 1.0
                // gives index 2; health 0 stays at index 0.
                float fTemp = fBloodValue * iBloodTotalNum;
                int iResult = Mathf.CeilToInt(fTemp);

                if(iResult > 0)
                    iResult -= 1;

                return iResult;
            }
        }

        // 血量折算成Tube数目（每个小数代表一个tube, 1代表整数tube）
        private float fMoveFillAmount
        {
            get
            {
                float fResult = 0f;

                float fTemp = fMoveValue * iBloodTotalNum;
                if (fTemp == Mathf.FloorToInt(fTemp) && fTemp > 0)
                {
                    fResult = 1f;
                }
                else
                {
                    fResult = fTemp - Mathf.FloorToInt(fTemp);
                }

                return fResult;
            }
        }

        // 移动的量所在的管数（0~22*3）
        private int iMoveTubeIndex
        {
            get
            {
                float fTemp = fMoveValue * iBloodTotalNum;
                int iResult = Mathf.CeilToInt(fTemp);

                if (iResult > 0)
                    iResult -= 1;

                return iResult;
            }
        }

        private bool bShowTopMove
        {
            get
            {
                bool bResult = false;

                // 移动的量的管数大于当前量的管数时显示
                if (iMoveTubeIndex > iBloodTubeIndex)
                    bResult = true;

                return bResult;
            }
        }

        /// <summary>
        /// Must run before EU_BOSSBLOOD_SHOW is sent; these static handlers work while the frame is
        /// inactive and has no instance listeners.
        /// </summary>
        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_BOSSBLOOD_SHOW", OnStaticEvent);
            EventToUI.RegisterEvent("EU_BOSSBLOOD_HIDE", OnStaticEvent);
        }

        public static void OnStaticEvent()
        {
            if(EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_SHOW") == 0)
            {
                // 获得Boss血量管数
                iBloodTotalNum = (int)EventToUI.GetArg(UIEventArg.Arg1);
                // 获得Boss名称
                sBossName = (string)EventToUI.GetArg(UIEventArg.Arg2);
                
                GameObject oFrame;
                bool bFound = FrameManager.FM.QueryFrameWithName("fightBossBlood/BossBloodFrame", out oFrame);

                // Only an inactive frame is shown. If it is already visible, the new tube count
                // and name are stored, but Start does not rerun until the next activation.
                if (bFound && !oFrame.activeSelf)
                {
                    GameObject oBossObject = (GameObject)EventToUI.GetArg(UIEventArg.Arg3);
                    if (oBossObject != null)
                    {
						IActorObject oBoss = oBossObject.GetComponent<IActorObject>();
                        // A nonzero qiJueBuff turns the gauge on; a null Arg3 keeps the previous
                        // flag.
                        if (oBoss.actorBase.actorCreatureInfo.qiJueBuff != 0)
                        {
                            OnQiJueZhi = true;
                        }
                        else
                        {
                            OnQiJueZhi = false;
                        }
                    }
                    oFrame.SetActive(true);
                }
            }
            else if(EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_HIDE") == 0)
            {
                GameObject oFrame;
                bool bFound = FrameManager.FM.QueryFrameWithName("fightBossBlood/BossBloodFrame", out oFrame);

                if (bFound && oFrame.activeSelf)
                {
                    oFrame.SetActive(false);
                }
            }
        }

        void TriggerGuidBossQixuezhi()
        {
            GameObject fightBossBloodFrame = null;
            if (FrameManager.FM.QueryFrameWithName("fightBossBlood/BossBloodFrame", out fightBossBloodFrame))
            {
                GameObject bloodBar = fightBossBloodFrame.transform.Find("BBF_Background").gameObject;
                GuidPanel.Guid(bloodBar, 0.2f, string.Empty, Configs.Guide.CanShowPicEnum.YES, Configs.Guide.PicPositonEnum.LEFT, 0);
            }
            else
            {
                LogMgr.ErrorLog("气绝值指引失败");
            }
        }

        public void ShowEffectQixuezhi()
        {
            BossBloodEffect.gameObject.SetActive(true);
        }

        public void HideEffectQixuezhi()
        {
            BossBloodEffect.gameObject.SetActive(false);
        }
        

        private void SetValue(float fValue)
        {
            fBloodValue = Mathf.Clamp01(fValue);

            // Example with 3 tubes: the trailing value is 1.0 and health drops to 0.2 (0.6 tubes).
            // floor+1 gives 1 tube, which is less than 3, so the trailing value becomes 1/3. The
            // damage slide then starts at the top of the current tube instead of sweeping through
            // tubes already emptied. A rise in health snaps the trailing value up.
            if (fMoveValue <= fBloodValue)
            {
                fMoveValue = fBloodValue;
            }
            else
            {
                float fTemp = fBloodValue * iBloodTotalNum;
                fTemp = Mathf.FloorToInt(fTemp) + 1;

                if (fTemp < fMoveValue * iBloodTotalNum)
                {
                    fMoveValue = fTemp / iBloodTotalNum;
                }
            }


        }

        private void SetQijueValue(float fValue)
        {
            fQiJueValue = Mathf.Clamp01(fValue);
            // The trailing gauge is only pushed up here; UpdateQiJueShow brings it down.
            if (fQiJueMove < fQiJueValue)
                fQiJueMove = fQiJueValue;

            // The spark shows exactly when the gauge is 0 and is hidden for any other value.
            if (fQiJueValue == 0)
            {
                if (!QiJueZhiSpark.activeInHierarchy)
                {
                    QiJueZhiSpark.SetActive(true);
                }
            }
            else if (QiJueZhiSpark != null && QiJueZhiSpark.activeInHierarchy)
                QiJueZhiSpark.SetActive(false);
        }

        public void OnEvent()
        {
            if(EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_SETVALUE") == 0)
            {
                // Arg1 must be a boxed float; unboxing any other numeric type throws
                // InvalidCastException.
                float fValue = (float)EventToUI.GetArg(UIEventArg.Arg1);
                SetValue(fValue);
            }
        }

        public void OnQIjueEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_BOSSBLOOD_QIJUE_SETVALUE") == 0)
            {
                // This event reads its value from Arg3, not Arg1.
                float fValue = (float)EventToUI.GetArg(UIEventArg.Arg3);
                SetQijueValue(fValue);
            }
        }

        /// <summary>
        /// OnEnable also calls this, so every activation rebuilds the bar from the boss's current
        /// HP and from the stored name and flag.
        /// </summary>
        private void Start()
        {
            tubeNumLabel = transform.Find("BBF_Background/TubeNum").gameObject.GetComponent<UILabel>();

            SetValue(GetBossDefaultBlood());
            if (sBossName != null)
            {
                UILabel oBossName = transform.Find("BBF_Background/BossName").gameObject.GetComponent<UILabel>();
                oBossName.text = sBossName;
            }

            BossBloodEffect.SetActive(false);
            QiJueZhiSpark.SetActive(false);

            // Without the flag both gauge fills are zeroed and UpdateQiJueShow returns early.
            if (OnQiJueZhi)
            {
                SetQijueValue(1);
            }
            else
            {
                sliderQiJueMove.fillAmount = 0;
                sliderQiJue.fillAmount = 0;
            
                QiJueZhiSpark.SetActive(false);
            }

           
        }

        private float GetBossDefaultBlood()
        {
            float result = 1f;
            ActorBase bottleActor = CoreEntry.gGameMgr.GetBossActorBase();
            if (bottleActor != null)
                result = bottleActor.curHp * 1.0F / bottleActor.maxHp;
            return result;
        }

        //窗口开启时
        void OnEnable()
        {
            //没有boss，关闭
            if (CoreEntry.gGameMgr.GetBossActorObject() == null)
                this.gameObject.SetActive(false);

            // Added here and removed in OnDisable, so values arrive only while the frame is
            // visible.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_Boss_QiJue, on_GE_Boss_QiJue);
            EventToUI.RegisterEvent("EU_BOSSBLOOD_SETVALUE", OnEvent);
            EventToUI.RegisterEvent("EU_BOSSBLOOD_QIJUE_SETVALUE", OnQIjueEvent);
            m_bossBlood.transform.localRotation = Quaternion.identity;
            Start();
        }

        //窗口关闭时
        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_Boss_QiJue, on_GE_Boss_QiJue);
            EventToUI.UnRegisterEvent("EU_BOSSBLOOD_SETVALUE", OnEvent);
            EventToUI.UnRegisterEvent("EU_BOSSBLOOD_QIJUE_SETVALUE", OnQIjueEvent);
        }

        private void on_GE_Boss_QiJue(GameEvent ge, EventParameter para)
        {
            if (!isShaking)
            {
            }
        }

        IEnumerator ShakeBlood()
        {
            // Tilts the bar 3 degrees about z over 0.1 s, waits 0.13 s, tweens back, waits again
            // and resets. isShaking keeps Update from zeroing the rotation mid-tween.
            m_bossBlood.transform.localRotation = Quaternion.identity;
            float shakeTime = 0.1f;
            isShaking = true;
            mTweenRotation = TweenRotation.Begin(m_bossBlood, shakeTime,Quaternion.AngleAxis(3, new Vector3(0, 0, 1)));
            yield return new WaitForSeconds(shakeTime * 1.3f);
            mTweenRotation = TweenRotation.Begin(m_bossBlood, shakeTime,Quaternion.AngleAxis(0, new Vector3(0, 0, 1)));
            yield return new WaitForSeconds(shakeTime * 1.3f);
            m_bossBlood.transform.localRotation = Quaternion.identity;
            isShaking = false;
        }

        // 血条显示
        void UpdateBloodShow()
        {
            if (fMoveValue > fBloodValue && iBloodTotalNum > 0)
            {
                // Dividing by the tube count makes fAnimSpeed a rate in tubes per second. Speed 2,
                // 4 tubes and a 0.05 s frame lower the value by 0.025, a tenth of one tube.
                fMoveValue -= fAnimSpeed * Time.deltaTime / iBloodTotalNum;
            }
            if (fMoveValue < fBloodValue)
            {
                fMoveValue = fBloodValue;
            }

            if (bShowTopMove)
            {
                sliderTopMove.fillAmount = fMoveFillAmount;
                sliderMove.fillAmount = 1;
            }
            else
            {
                sliderTopMove.fillAmount = 0;
                sliderMove.fillAmount = fMoveFillAmount;
            }

            sliderBlood.spriteName = TubeIndex2SpriteName(iBloodTubeIndex);
            sliderBlood.fillAmount = fBloodFillAmount;

            if (iBloodTubeIndex > 0)
            {
                // Index minus one gives the tube below, so the two layers take different sprites
                // from the rotation.
                sliderBkgBlood.spriteName = TubeIndex2SpriteName(iBloodTubeIndex - 1);
                sliderBkgBlood.fillAmount = 1;
            }
            else
            {
                sliderBkgBlood.fillAmount = 0;
            }

            // 显示的tube管数与实际不一样时才更新tube管数的显示
            if (iShowBloodTubeIndex != iBloodTubeIndex + 1)
            {
                iShowBloodTubeIndex = iBloodTubeIndex + 1;

                // With three tubes left, counting the current one, the label reads X3; on the last
                // tube it is blank.
                if (iShowBloodTubeIndex > 1)
                    tubeNumLabel.text = "X" + iShowBloodTubeIndex;
                else
                    tubeNumLabel.text = string.Empty;
            }
        }

        // 气绝值显示
        void UpdateQiJueShow()
        {
            if(!OnQiJueZhi)
            {
                return;
            }

            if (fQiJueMove > fQiJueValue)
            {
                // Unlike the blood bar this is not divided by a tube count, so fAnimSpeed is in
                // whole gauges per second.
                fQiJueMove -= (fAnimSpeed * Time.deltaTime);
            }

            if (fQiJueMove < fQiJueValue)
            {
                fQiJueMove = 0;
            }

            // 气绝指引

            if ( MainRole.Instance.mapid == 4 && !GuidMgr.GetFubenPass(4) &&
                fQiJueValue == 0 && bGuideQuejiezhi == false)
            {
                // Nothing here clears this flag, so the guide fires at most once per component.
                bGuideQuejiezhi = true;
                Invoke("TriggerGuidBossQixuezhi", 0);
            }

            sliderQiJueMove.fillAmount = fQiJueMove;
            sliderQiJue.fillAmount = fQiJueValue;
        }

        // 血量折算的tube管数转化为图片名称
        string TubeIndex2SpriteName(int iTubeIndex)
        {
            // Tube 0 always uses sliderLastImageName, and other tubes rotate through
            // sliderImageNames offset by the total, so the top tube always gets the last name.
            // With 3 names and 10 tubes the offset is 1: tube 9 gives 0+3-1=2 (the last name), and
            // tube 1 gives 1+3-1=3, wrapped to 0.
            string sResult = sliderLastImageName;

            if (iTubeIndex > 0)
            {
                // 轮流绘制10管算法
                int iResidue1 = iBloodTotalNum % sliderImageNames.Length;
                int iResidue2 = iTubeIndex % sliderImageNames.Length + sliderImageNames.Length - iResidue1;
                if (iResidue2 >= sliderImageNames.Length)
                    iResidue2 -= sliderImageNames.Length;

                sResult = sliderImageNames[iResidue2];
            }

            return sResult;
        }

        void Update()
        {
            UpdateBloodShow();
            UpdateQiJueShow();

            if(!isShaking)
            {
                // Keeps the bar level every frame unless a shake is running.
                m_bossBlood.transform.localRotation = Quaternion.identity;
            }
            
        }
    }
}
