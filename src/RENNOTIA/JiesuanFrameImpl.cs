/*
 * Runs the victory result screen. On EU_SHOWJIESUANFRAME it listens for the dungeon result message
 * and asks the game manager to send the finish request; the reply activates the frame. Start fills
 * up to six reward slots from the drop manager's item totals, then schedules a chain of reveal
 * steps by method name with Invoke. The close button, shown last, fades the sprites and the frame
 * out, restores hidden UI and quits to the main city.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    using UnityEngine;

    public class JiesuanFrameImpl : MonoBehaviour
    {

        /// <summary>
        /// Each delay below is relative: Start adds it to the running total of earlier steps, so it
        /// is the gap after the previous step rather than an absolute time.
        /// </summary>
        public float startDelayTime = 1f; //开始延迟显示

        public float toWinTime = 1f; //成功延迟显示

        public float toFlareTime = 1f; //光斑延迟显示
        public GameObject FlareTweenObj1;//第一张光斑
        public GameObject FlareTweenObj2;//第二张光斑

        public float toItemTime = 0.2f; //物品显示时间间隔

        public float toOverTime = 10f; //界面结束时间

        /// <summary>
        /// Also the number of ItemTweenN children looked up by path, from ItemTween1 upward, so it
        /// must not exceed the slots present in the hierarchy.
        /// </summary>
        private int iAwardItemNum = 6; // 奖励材料的总数

        /// <summary>
        /// 1-based number of the last revealed reward slot; Start resets it to 0 and
        /// PlayAwardItemAnim increments it before each lookup.
        /// </summary>
        private int iItemCurAnimIndex;

        /// <summary>
        /// Pairs a delay with the name of a method to call through Invoke, so Start can build the
        /// whole reveal schedule as one list.
        /// </summary>
        private class ProcessingfuncTimePair
        {
            public float _fTime;
            public string _sFuncName;

            public ProcessingfuncTimePair(float fTime, string funcName)
            {
                _fTime = fTime;
                _sFuncName = funcName;
            }
        }

        #region EventUI
        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_SHOWJIESUANFRAME", OnStaticEvent);
        }

        public static void OnStaticEvent()
        {
            // The handler removes itself on its first call, so each event handles one result
            // message.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
            CoreEntry.gGameMgr.SendFunbenFinsh();
        }


        public static void OnServerPushItemData(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
            MsgData_sSynFuBenResultAndLevelChange msgData = paramter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;
            MsgData_sSynFuBenResult MSG_sSynFuBenResult = msgData.award;


            foreach (MsgData_stFuBenAwardItem item in MSG_sSynFuBenResult.item)
            {
            }
            //触发事件去打开界面

            if (EventToUI.sEvent.CompareTo("EU_SHOWJIESUANFRAME") == 0)
            {
                GameObject jiesuanFrame = null;
                if (FrameManager.FM.QueryFrameWithName("JiesuanFrame", out jiesuanFrame))
                {
                    // Activating an inactive frame runs its Start the first time, which builds the
                    // reveal schedule.
                    if (jiesuanFrame.activeInHierarchy == false)
                    {
                        jiesuanFrame.SetActive(true);
                    }
                }
            }

        }
        #endregion

        // Use this for initialization
        void Start()
        {
            InitJiesuanFrame();

            // With the default field values, the calls fall at 1 s ShowJiesuan, 2 s ShowWinText
            // and 3 s ShowFlareEffect. The six PlayAwardItemAnim calls follow at 3.2 through 4.2
            // s, and ShowCloseBtn at 14.2 s.
            List<ProcessingfuncTimePair> lstProcessingfuncTimePair = new List<ProcessingfuncTimePair>();
            lstProcessingfuncTimePair.Add(new ProcessingfuncTimePair(startDelayTime, "ShowJiesuan"));
            lstProcessingfuncTimePair.Add(new ProcessingfuncTimePair(toWinTime, "ShowWinText"));
            lstProcessingfuncTimePair.Add(new ProcessingfuncTimePair(toFlareTime, "ShowFlareEffect"));

            iItemCurAnimIndex = 0;
            // One reveal is queued per slot whether or not InitJiesuanFrame filled it, so every
            // one of the iAwardItemNum slots is shown.
            for (int i = 0; i < iAwardItemNum; ++i)
            {
                lstProcessingfuncTimePair.Add(new ProcessingfuncTimePair(toItemTime, "PlayAwardItemAnim"));
            }

            lstProcessingfuncTimePair.Add(new ProcessingfuncTimePair(toOverTime, "ShowCloseBtn"));

            float fDelayTime = 0;
            for (int i = 0; i < lstProcessingfuncTimePair.Count; ++i)
            {
                fDelayTime += lstProcessingfuncTimePair[i]._fTime;
                Invoke(lstProcessingfuncTimePair[i]._sFuncName, fDelayTime);
            }
        }

        private void CloseBtnOnClick(GameObject closeBtnObj)
        {
            JiesuanFrameOver();

        }

        private void InitJiesuanFrame()
        {

            GameObject closeBtnObj = transform.Find("scaleBag/CloseBtn").gameObject;
            UIEventListener.Get(closeBtnObj).onClick = CloseBtnOnClick;


            // Every animated part starts hidden so each scheduled step can reveal it.
            transform.Find("Background").gameObject.SetActive(false);
            transform.Find("scaleBag/MetalFrame").gameObject.SetActive(false);
            transform.Find("scaleBag/FlareEffect").gameObject.SetActive(false);
            for (int i = 1; i <= iAwardItemNum; ++i)
            {
                string sPath = "scaleBag/ItemTween" + i.ToString();
                transform.Find(sPath).gameObject.SetActive(false);
            }
            transform.Find("scaleBag/WinText").gameObject.SetActive(false);
            transform.Find("scaleBag/CloseBtn").gameObject.SetActive(false);


            int iIndex = 1;
            // Walks the drop manager's id-to-count dictionary. iIndex advances only when a config
            // record exists, so items without one take no slot. For example, three items whose
            // second has no record fill ItemTween1 and ItemTween2. The loop stops once all six
            // slots are used.
            foreach (KeyValuePair<int, int> pair in ModuleServer.MS.GDropMgr.m_TotalItemdict)
            {
                if (iIndex > iAwardItemNum)
                {
                    break;
                }

                Configs.ItemDesc itemdesc = Configs.CsvLoader.GetRecordItemDesc(pair.Key);
                if (itemdesc != null)
                {
                    string sItemIconPath = "scaleBag/ItemTween" + iIndex.ToString() + "/ItemIcon";
                    GameObject itemIconNode = transform.Find(sItemIconPath).gameObject;

                    UISprite itemIcon = itemIconNode.GetComponent<UISprite>();
                    itemIcon.spriteName = itemdesc.itemIcon;

                    string sItemNamePath = "scaleBag/ItemTween" + iIndex.ToString() + "/ItemName";
                    GameObject itemNameNode = transform.Find(sItemNamePath).gameObject;

                    UILabel itemName = itemNameNode.GetComponent<UILabel>();
                    // A count above one is appended after an asterisk, so a count of 3 shows as
                    // the name followed by *3.
                    if (pair.Value > 1)
                    {
                        itemName.text = itemdesc.itemName + "*" + pair.Value.ToString();
                    }
                    else
                    {
                        itemName.text = itemdesc.itemName;
                    }
                    itemName.color = ModuleServer.MS.GDropMgr.GetQualityColor(itemdesc.itemQuality);

                    string sItemQualityPath = "scaleBag/ItemTween" + iIndex.ToString() + "/ItemQuality"; ;
                    GameObject itemQuality = transform.Find(sItemQualityPath).gameObject;

                    UISprite itemQualityIcon = itemQuality.GetComponent<UISprite>();
                    itemQualityIcon.spriteName = GetQualityIcon(itemdesc.itemQuality);
                    iIndex++;
                }
                // Logged for every entry visited, including those without a config record.
                LogMgr.UnityLog("物品 id:" + pair.Key.ToString() + ", num:" + pair.Value.ToString());
   
            }
            LogMgr.UnityLog("金钱数量:" + ModuleServer.MS.GDropMgr.m_TotalDropMoneyValue.ToString());
            
        }

        private void onMissionComplete()
        {


        }

        private void ShowJiesuan()
        {
            // Everything but this frame is hidden here; JiesuanTweenOnFinished later calls
            // ResumeAllHideUI to bring it back.
            FrameManager.FM.HideAllUIExceptFrame("JiesuanFrame");

            GameObject ItemBg = transform.Find("Background").gameObject;
            ItemBg.SetActive(true);
            UIPlayTween itemBgtweenItem = ItemBg.GetComponent<UIPlayTween>();
            itemBgtweenItem.Play(true);

            GameObject framsTween = transform.Find("scaleBag/MetalFrame").gameObject;
            framsTween.SetActive(true);
            UIPlayTween framsTweenItem = framsTween.GetComponent<UIPlayTween>();
            framsTweenItem.Play(true);
        }

        private void ShowWinText()
        {
            GameObject myWinText = transform.Find("scaleBag/WinText").gameObject;
            myWinText.SetActive(true);
            UIPlayTween tweenWinText = myWinText.GetComponent<UIPlayTween>();
            tweenWinText.Play(true);
        }

        private void ShowFlareEffect()
        {

            transform.Find("scaleBag/FlareEffect").gameObject.SetActive(true);
            PlayFlareAnim();
        }

        private void PlayFlareAnim()
        {
            UIPlayTween myRotation = FlareTweenObj1.GetComponent<UIPlayTween>(); 
            UIPlayTween myRotation2 = FlareTweenObj2.GetComponent<UIPlayTween>(); 
            //光斑1手动播放1遍
            myRotation.Play(true);
            //光斑2手动播放1遍
            myRotation2.Play(true);
        }

        private void PlayAwardItemAnim()
        {
            // Incremented before use, so the first call reveals ItemTween1 and the sixth reveals
            // ItemTween6.
            iItemCurAnimIndex++;
            string sAwardItemAnimName = "scaleBag/ItemTween" + iItemCurAnimIndex.ToString();
            GameObject AwardItemObj = transform.Find(sAwardItemAnimName).gameObject;
            AwardItemObj.SetActive(true);
            UIPlayTween AwardItemTween = AwardItemObj.GetComponent<UIPlayTween>();
            AwardItemTween.Play(true);
        }

        private void ShowCloseBtn()
        {
            GameObject CloseButton = transform.Find("scaleBag/CloseBtn").gameObject;
            CloseButton.SetActive(true);
            UIPlayTween CloseTween = CloseButton.GetComponent<UIPlayTween>();
            CloseTween.Play(true);
        }

        private void JiesuanFrameOver()
        {

            transform.Find("scaleBag/FlareEffect").gameObject.SetActive(false);

            // GetComponentsInChildren without the inactive flag returns sprites on active objects
            // only. Each of them, except the two named flare sprites, gets a new half-second fade
            // to zero alpha.
            UISprite[] curSprite = gameObject.GetComponentsInChildren<UISprite>();

            foreach (UISprite item in curSprite)
            {
                if (item.gameObject.name.Equals("FlareSprite1") || item.gameObject.name.Equals("FlareSprite2"))
                {
                    continue;
                }
                else
                {
                    TweenAlpha tweenAlpha = item.gameObject.AddComponent<TweenAlpha>();
                    tweenAlpha.from = 1;
                    tweenAlpha.to = 0f;
                    tweenAlpha.duration = 0.5f;
                    tweenAlpha.style = UITweener.Style.Once;
                    tweenAlpha.Play();
                }
            }

            TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
            tween.from = 1;
            tween.to = 0f;
            tween.duration = 1f;
            tween.style = UITweener.Style.Once;
            // The frame's own fade lasts one second, so the half-second child fades end first;
            // only this tween's callback closes the screen.
            tween.SetOnFinished(JiesuanTweenOnFinished);
            tween.Play();
        }

        void JiesuanTweenOnFinished()
        {

            FrameManager.FM.ResumeAllHideUI();
            gameObject.SetActive(false);
            BackToMainCity();
        }

        // 获取品质图标
        public string GetQualityIcon(int iQuality)
        {
            string strIconName = string.Empty;

            // Quality 2 to 5 maps to green, blue, purple and yellow boxes; any other value, such
            // as 0, 1 or 6, gives white.
            switch (iQuality)
            {
                case 2:
                    strIconName = "W_IconBox_Green";
                    break;
                case 3:
                    strIconName = "W_IconBox_Blue";
                    break;
                case 4:
                    strIconName = "W_IconBox_Purple";
                    break;
                case 5:
                    strIconName = "W_IconBox_Yellow";
                    break;
                default:
                    strIconName = "W_IconBox_White";
                    break;
            }

            return strIconName;
         
        }
        /// <summary>
        /// Leaving the victory screen goes through GameMgr.QuitGame, whereas the failure screen
        /// loads the MainCity scene directly.
        /// </summary>
        private void BackToMainCity()
        {
            gameObject.SetActive(false);
            GameMgr.QuitGame();
        }
    }

}
