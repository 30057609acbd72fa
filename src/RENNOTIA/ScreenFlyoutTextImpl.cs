/*
 * Shows system messages as labels under this object, placed near the top center of the screen, in
 * three styles: flying right, pushing up, or fading in place. Messages arrive through the
 * EU_SCREENFLYOUTTEXT event, and OnEvent maps them to a style and color and calls
 * AddScreenFlyoutText. Timeout messages that arrive while one is already up wait in
 * m_TimeOutTextQueue instead. Update animates each active label from its elapsed real time and,
 * when a timeout label expires, starts the next queued one. Expired labels are deactivated and
 * stay in the list for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RENNOTIA
{
	public class ScreenFlyoutTextImpl : MonoBehaviour
	{
        public UIFont font;
        public UILabel.Effect effect;
        ScreenFlyoutTextAnim flyoutTextAnim;
        /// <summary>
        /// Scale applied to the animation component's speeds and offsets when Update turns them
        /// into UI units.
        /// </summary>
        public float speedRatio = 100f;
        public float pushupStyleStartOffset = 30f;
        public int labelWidth = 200;
        public int labelHeight = 60;

        public enum FLYOUT_TYPE
        {
            FT_FLYRIGHT = 0,
            FT_PUSHUP = 1,
            FT_STATIC_TIMEOUT = 2
        }

        private struct FlyoutTextElement
        {
            public Color showColor;
            public FLYOUT_TYPE showType;
            public string sText;
            public Vector2 vCurPos;
            public float fMaxLife;
            public float fStartTime;            
            public GameObject labelobj;
        }

        public enum TIMEOUT_TEXT_STATE
        {
            TTS_NOTCREATE = 0,
            TTS_CREATED = 1
        }
        
        ////系统刷新组
        List<FlyoutTextElement> m_FlyoutTextList = new List<FlyoutTextElement>();

        ////即将超时list
        Queue<FlyoutTextElement> m_TimeOutTextQueue = new Queue<FlyoutTextElement>();
        /// <summary>
        /// TTS_CREATED while a timeout label is showing; set by AddScreenFlyoutText and cleared in
        /// Update when a timeout label expires with nothing queued.
        /// </summary>
        TIMEOUT_TEXT_STATE m_TimeOutTextState;

		// Use this for initialization
		void Start()
		{
            flyoutTextAnim = gameObject.GetComponent<ScreenFlyoutTextAnim>();

            UnityEngine.Camera uiCamera = FrameManager.FM.uiCamera;
            //decide the position of the text;
            float posx = UnityEngine.Screen.width / 2f;
            // Example: on a 1920x1080 screen the anchor is the screen point (960, 810), three
            // quarters up from the bottom, converted to the UI camera's world space.
            float posy = UnityEngine.Screen.height * 3f / 4f;
            Vector3 pos = new Vector3(posx, posy, 0); 
            Vector3 nGUIWorldPos = uiCamera.ScreenToWorldPoint(pos);
            gameObject.transform.position = nGUIWorldPos;

            EventToUI.RegisterEvent("EU_SCREENFLYOUTTEXT", OnEvent);
            EventToUI.RegisterEvent("EU_CLEAR_SCREENFLYOUT_TEXT", OnEvent);
		}

        void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_SCREENFLYOUTTEXT") == 0)
            {
                // The arguments must be an int type, the string text, a float lifetime in seconds
                // and an int color; only SMC_RED changes the color from white.
                SYSMSG_TYPE type = (SYSMSG_TYPE)((int)EventToUI.GetArg(UIEventArg.Arg1));
                string sText = (string)EventToUI.GetArg(UIEventArg.Arg2);
                float fRemainTime = (float)EventToUI.GetArg(UIEventArg.Arg3);
                SYSMSG_COLOR showColor = (SYSMSG_COLOR)((int)EventToUI.GetArg(UIEventArg.Arg4));
                FLYOUT_TYPE flyType = FLYOUT_TYPE.FT_FLYRIGHT;
                if (type == SYSMSG_TYPE.SMT_PUSHUP)
                    flyType = FLYOUT_TYPE.FT_PUSHUP;
                else if (type == SYSMSG_TYPE.SMT_TIMEOUT)
                {
                    flyType = FLYOUT_TYPE.FT_STATIC_TIMEOUT;
                }
                Color color = Color.white;
                if (showColor == SYSMSG_COLOR.SMC_RED)
                    color = Color.red;

                //暂时的做法
                if (type == SYSMSG_TYPE.SMT_TIMEOUT && m_TimeOutTextState != TIMEOUT_TEXT_STATE.TTS_NOTCREATE)
                {
                    // Queued items keep only their base info; the label and start time are
                    // assigned when Update dequeues and re-adds them.
                    FlyoutTextElement element;
                    element = new FlyoutTextElement();
                    InitBaseInfo(ref element, flyType, color, sText, fRemainTime);
                    m_TimeOutTextQueue.Enqueue(element);
                }
                else
                    AddScreenFlyoutText(flyType, color, sText, fRemainTime);
            }
            else if (EventToUI.sEvent.CompareTo("EU_CLEAR_SCREENFLYOUT_TEXT") == 0)
            {
                // Clears only waiting timeout texts; labels already on screen run to the end of
                // their life.
                m_TimeOutTextQueue.Clear();
            }
        }


        void InitBaseInfo(ref FlyoutTextElement element, FLYOUT_TYPE showType, Color showColor, string text, float fRemaintime)
        {
            element.showType = showType;
            element.showColor = showColor;
            element.sText = text;
            element.fMaxLife = fRemaintime;
        }

        public void AddScreenFlyoutText(FLYOUT_TYPE showType, Color showColor, string text, float fRemaintime)
        {
            FlyoutTextElement newItem;

        
            // The first 100 entries each get a new label from the SystemText prefab; after that
            // the oldest entry at index 0 is taken over and reactivated, whether or not it is
            // still showing.
            if (m_FlyoutTextList.Count < 100)
            {

                newItem = new FlyoutTextElement();
                newItem.labelobj = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource("UI/Prefabs/SystemText"));
                NGUITools.SetLayer(newItem.labelobj, gameObject.layer);
                newItem.labelobj.transform.parent = gameObject.transform;
            }
            else
            {
                newItem = m_FlyoutTextList[0];
                m_FlyoutTextList.Remove(newItem);
                NGUITools.SetActive(newItem.labelobj, true);
            }

            // The stored element color is white, while the label below gets showColor.
            InitBaseInfo(ref newItem, showType, Color.white, text, fRemaintime);
            newItem.fStartTime = Time.realtimeSinceStartup;
            float fScreenWidth = UnityEngine.Screen.width / 2f;
           
            if (showType == FLYOUT_TYPE.FT_FLYRIGHT)
            {
                // Fly-right texts start half a screen width left of the anchor, for example x =
                // -960 on a 1920-wide screen.
                newItem.vCurPos = new Vector2(-fScreenWidth, 0);
            }
            else if (showType == FLYOUT_TYPE.FT_PUSHUP)
            {
                newItem.vCurPos = new Vector2(0, pushupStyleStartOffset);
            }
            else if (showType == FLYOUT_TYPE.FT_STATIC_TIMEOUT)
            {
                newItem.vCurPos = new Vector2(0, 0);
                m_TimeOutTextState = TIMEOUT_TEXT_STATE.TTS_CREATED;
            }

            UILabel itemLabel = newItem.labelobj.GetComponent<UILabel>();
            itemLabel.text = text;
            itemLabel.font = font;
            itemLabel.color = showColor;
            itemLabel.fontSize = 32;
            itemLabel.effectStyle = effect;
            itemLabel.SetDimensions(labelWidth, labelHeight);


            // A z scale of 0 flattens the label; the position is local to this anchor object.
            newItem.labelobj.transform.localScale = new Vector3(1.0f, 1.0f, 0);
            newItem.labelobj.transform.localPosition = new Vector3(newItem.vCurPos.x, newItem.vCurPos.y, 0);
            m_FlyoutTextList.Add(newItem);
        }

        void Delete(FlyoutTextElement flyoutText)
        {
            //经过实验得知 NGUI的Destroy是解决不了同帧内创建和销毁的问题
            NGUITools.SetActive(flyoutText.labelobj, false);
        }

        void Update()
        {
            float fNow = Time.realtimeSinceStartup;           

            // Walks newest to oldest and skips inactive labels.
            int nSum = m_FlyoutTextList.Count;
            //用while替代for
            while (nSum > 0)
            {
                nSum--;
                // item is a copy of the struct and is never written back, so the list keeps each
                // start position and every frame computes the position from the start plus elapsed
                // time instead of accumulating.
                FlyoutTextElement item = m_FlyoutTextList[nSum];

                if (item.labelobj.activeSelf == false)
                    continue;
                float fRealOpenTime = fNow - item.fStartTime;         
                
           
                if (item.showType == FLYOUT_TYPE.FT_FLYRIGHT)
                {
                    // Example: speed 2, speedRatio 100 and 0.5 s elapsed move a text that started
                    // at -960 to -860.
                    float newx = item.vCurPos.x + flyoutTextAnim.fFlyRightSpeed * speedRatio * fRealOpenTime;
                    float newy = item.vCurPos.y;
                    item.vCurPos = new Vector2(newx, newy);
                }
                else if (item.showType == FLYOUT_TYPE.FT_PUSHUP)
                {
                    // The ratio is capped at 1 so the push-up offset stops at its final value once
                    // the life is over.
                    float fRatio = fRealOpenTime / item.fMaxLife;
                    if (fRatio > 1f)
                        fRatio = 1f;
                    float fOffset = flyoutTextAnim.GetPushUpStylePos(fRatio);
                    float newx = item.vCurPos.x;
                    float newy = item.vCurPos.y + fOffset * speedRatio;
                    item.vCurPos = new Vector2(newx, newy);
                }
                else if (item.showType == FLYOUT_TYPE.FT_STATIC_TIMEOUT)
                {
                    float newx = item.vCurPos.x;
                    float newy = item.vCurPos.y;
                    item.vCurPos = new Vector2(newx, newy);
                    UILabel itemLabel = item.labelobj.GetComponent<UILabel>();
                    //set alpha
                    float fRatio = fRealOpenTime / item.fMaxLife;
                    // This fade ratio is not capped, so it can pass values above 1 in the frame
                    // the label expires.
                    float alpha = flyoutTextAnim.GetTimeOutStyleAlpha(fRatio);
                    itemLabel.alpha = alpha;
                   
                }



                item.labelobj.transform.localPosition = new Vector3(item.vCurPos.x, item.vCurPos.y, 0);

                //change frame
                if (fRealOpenTime > item.fMaxLife)
                {
                   
                        // Each expired label is handled once: Delete deactivates it, and the
                        // activeSelf check skips it in later frames.
                        LogMgr.UnityLog(fRealOpenTime.ToString() + ":" + item.fMaxLife.ToString());
                        //不能立即destory
                        if (item.showType == FLYOUT_TYPE.FT_STATIC_TIMEOUT)
                        {
                            //重新添加
                            if (m_TimeOutTextQueue.Count > 0)
                            {
                                // Timeout texts run one at a time: the next queued one starts as
                                // the current one expires, and the state drops back to
                                // TTS_NOTCREATE only when the queue is empty, so a new timeout
                                // message then shows at once.
                                FlyoutTextElement element = m_TimeOutTextQueue.Dequeue();
                                AddScreenFlyoutText(element.showType, element.showColor, element.sText, element.fMaxLife);
                            }
                            else
                            {
                                m_TimeOutTextState = TIMEOUT_TEXT_STATE.TTS_NOTCREATE;
                            }
                        }
                        Delete(item);
                }
            }
        }
	}
}
