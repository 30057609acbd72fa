/*
 * Serves as the base for NGUI panels. It tracks shown state, last show time and depth, shows and
 * hides the GameObject with an optional grow-in scale coroutine, and caches named child objects.
 * It also keeps one pending red-hint request that a caller arms, polls once and then fires. Its
 * entry check either succeeds at once or asks the server whether an activity is open, then waits
 * for the GE_IS_OPEN event behind a wait dialog. The animation helpers run coroutines on this
 * component and call back when their wait ends, and the dialog tween helpers first stop all of its
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using RENNOTIA;
using System.Collections.Generic;
 
public class PanelBase : NGUI_Base
{
    /// <summary>
    /// Holds one pending red-hint request; IsListening is the one-shot flag that
    /// ShouldConsumeRedHintInfoData clears.
    /// </summary>
    public struct GetRedHintInfoData
    {
        public OnGetRedHintInfo Handle;
        public string PanelName;
        public int Index;
        public int Id;
        public bool IsListening;
    }

    public delegate void OnGetRedHintInfo(string panelName, int index, int id, bool isActive);

    public delegate void VoidDelegate(GameObject go);

    public delegate void CloseCallBack();

    private bool isTweenOpen = false;        //是否有动画打开Panel
    protected bool isShown = false;
    protected PanelManager mPanelMgr;
    protected int m_depth;
    protected float m_lastShowTime = 0;
    protected float m_inMemoryTime = 0;
    protected CloseCallBack m_closeCB;
    private string mPanelName = "";

    protected System.Collections.Generic.Dictionary<string, GameObject> subObjects = new Dictionary<string, GameObject>();
    private System.Action Activity_SuccessHandle;
    private System.Action Activity_FailureHandle;
    private Action ShowFinishCallBack;
    private Action HideFinishCallBack;

    /// <summary>
    /// TweenShow adds tweenStepValue to the x and y scale every tweenInterval seconds.
    /// </summary>
    private float tweenInterval = 0.008f;
    private float tweenStepValue = 0.02f;
    /// <summary>
    /// Doubles as the running scale of TweenShow and is set back to 0.2 when that coroutine
    /// finishes.
    /// </summary>
    private Vector3 defalutScale = new Vector3(0.2f, 0.2f, 1);
    protected GetRedHintInfoData redHintInfoData = new GetRedHintInfoData();
    private Vector3 TempPos = Vector3.zero;
    /// <summary>
    /// Stays -1 until RequireToEnter_FromNet stores the activity id that GE_IS_OPEN compares
    /// replies against.
    /// </summary>
    protected Int32 Activity_ID = -1;

    public bool IsTweenOpen 
    { 
        get { return isTweenOpen; } 
        set { isTweenOpen = value; } 
    }

    public bool IsShown { get { return isShown; } }

    public CloseCallBack CloseCB 
    { 
        get { return m_closeCB; } 
        set { m_closeCB = value; } 
    }

    public virtual void OnMsg(params object[] param) { }

    public float InMemoryTime
    {
        get { return m_inMemoryTime; }
        set { m_inMemoryTime = value; }
    }

    public int Depth
    {
        get
        {
            return m_depth;
        }
        set
        {
            // Shifts this panel and its children by the gap between the new depth and the
            // UIPanel's current depth. For example, current depth 5 and new depth 12 gives
            // AdjustDepth(+7). With no UIPanel, the gap is measured from 0.
            m_depth = value;
            int original = 0;
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                original = panel.depth;
            }
            NGUITools.AdjustDepth(gameObject, m_depth - original);
        }
    }

    public PanelManager PanelMgr
    {
        get { return mPanelMgr; }
        set { mPanelMgr = value; }
    }

    public string PanelName
    {
        get { return mPanelName; }
        set { mPanelName = value; }
    }

    // Use this for initialization
    public void Start()
    {
        // Seeds m_depth from the UIPanel so the Depth getter reports the real depth before
        // anything sets it.
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            m_depth = panel.depth;
        }
    }

    public virtual void Init() { }

    public virtual string getPanelName()
    {
        return "no name ";
    }

    //获取最近显示的时间
    public float LastShowTime 
    { 
        get { return m_lastShowTime; } 
        set { m_lastShowTime = value; } 
    }

    /// <summary>
    /// 控制对象的显示与隐藏
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isShow"></param>
    public void SetItemShowEnable(Transform go, bool isShow)
    {                
        // Hides by pushing the local z to 5000 instead of deactivating, so the object keeps
        // running; showing sets z to 0, not to any earlier z.
        TempPos = go.localPosition;
        TempPos.z = (isShow == false) ? 5000 : 0;
        go.localPosition = TempPos;
    }

    public virtual void Show(bool active)
    {
        // The time is stamped even when active is false, but such a call changes nothing else;
        // Hide is the way to close.
        LastShowTime = Time.time;
        if (active)
        {
            if (isTweenOpen)
            {
                // With a tween, the scale drops to the small start value before activation, so the
                // panel never appears at full size first.
                transform.localScale = defalutScale;
            }
            
            gameObject.SetActive(true);
            isShown = true;

            if (isTweenOpen)
            {
                StartCoroutine(TweenShow());
            }
        }
    }

    public virtual void Hide(bool disable = true)
    {
        LastShowTime = Time.time;
        // The close callback runs before isShown is cleared, and it runs even when disable is
        // false.
        if (m_closeCB != null)
        {
            m_closeCB();
        }
        isShown = false;

        if (disable)
        {
            // Exceptions from deactivation are logged and swallowed, so isShown stays false either
            // way.
            try
            {
                transform.gameObject.SetActive(false);
            }
            catch (Exception e)
            {
                LogMgr.UnityLog(e.ToString());
            }
            
        }
    }

    public virtual void OnReturnPrePanel(bool hasEffect = true)
    {
        // The base only logs; returning to this panel does something only where a subclass
        // overrides it.
        LogMgr.UnityLog("Error! 没有实现OnReturnPrePanel");
    }

    protected void AddSubObject<T>(string name) where T : Component
    {
        // The type argument is not used. A child missing under this name is simply not registered,
        // and registering the same name twice throws from Dictionary.Add.
        Transform child = transform.FindChild(name);
        if (null != child)
        {
            subObjects.Add(name, child.gameObject);
        }
    }

    /// <summary>
    /// Returns null when the name was never registered or when its object has no component of type
    /// T.
    /// </summary>
    protected T FindSubObject<T>(string name) where T : Component
    {
        T reVal = null;
        if (subObjects.ContainsKey(name))
        {
            GameObject localVal = subObjects[name];
            reVal = localVal.GetComponent<T>();
        }

        return reVal;
    }

    /// <summary>
    /// Each pass waits tweenInterval, grows x and y by tweenStepValue and starts a fresh copy of
    /// itself instead of looping. The chain ends only when defalutScale equals Vector3.one, which
    /// snaps the scale to one and resets the start value.
    /// </summary>
    IEnumerator TweenShow()
    {
        if (defalutScale == Vector3.one)
        {
            defalutScale = new Vector3(0.2f, 0.2f, 1);
            transform.localScale = Vector3.one;
            yield break;
        }
        yield return new WaitForSeconds(tweenInterval);
        defalutScale.x += tweenStepValue;
        defalutScale.y += tweenStepValue;
        transform.localScale = defalutScale;
        StartCoroutine(TweenShow());
    }

    /// <summary>
    /// Arms the single pending request; a second call before consumption overwrites the first.
    /// </summary>
    public virtual void CallRedHintInfo(OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
    {
        redHintInfoData.Handle = OnGetRedHintInfoHandle;
        redHintInfoData.PanelName = panelName;
        redHintInfoData.Index = index;
        redHintInfoData.Id = id;
        redHintInfoData.IsListening = true;
    }

    /// <summary>
    /// Returns true at most once per CallRedHintInfo, so a caller can gate ComsuneRedHintInfoData
    /// on it.
    /// </summary>
    public bool ShouldConsumeRedHintInfoData()
    {
        if (redHintInfoData.IsListening == true)
        {
            redHintInfoData.IsListening = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Neither checks nor changes IsListening and does not clear Handle, so later calls fire the
    /// same stored callback again.
    /// </summary>
    public void ComsuneRedHintInfoData(bool isActive)
    {
        if (redHintInfoData.Handle != null)//如果回调被重置，标明已经被消费，无操作
        {
            redHintInfoData.Handle(redHintInfoData.PanelName, redHintInfoData.Index, redHintInfoData.Id, isActive);
        }
    }

    public void OnDestroy()
    {
        // Drops the listener that RequireToEnter_FromNet may have added. If the panel is still
        // rendering, Hide(false) runs the close callback without deactivating the object.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        if (CommonTools.IsRenderActive(transform)) Hide(false);
    }

    public virtual void RequireToEnter(PanelBase parentPanel, int id, System.Action SuccessHandle, System.Action FailureHandle)
    {
       // Defaults to the local path, which succeeds at once; subclasses can route to
       // RequireToEnter_FromNet instead.
       RequireToEnter_FromLocal(parentPanel, id, SuccessHandle, FailureHandle);
    }

    public void RequireToEnter_FromLocal(PanelBase parentPanel, int id, System.Action SuccessHandle, System.Action FailureHandle)
    {
        // FailureHandle is never called on this path.
        if (SuccessHandle != null)
        {
            SuccessHandle();
        }
    }

    public void RequireToEnter_FromNet(PanelBase parentPanel, int id, System.Action SuccessHandle, System.Action FailureHandle)
    {
        // In debug mode the server round trip is skipped and the request succeeds locally.
        if (LogMgr.isDebugActivity)
        {
           RequireToEnter_FromLocal(parentPanel, id,SuccessHandle, FailureHandle);
            return;
        }
        // The listener, handlers and id are stored before the request is sent, because GE_IS_OPEN
        // reads them when the reply arrives.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_IS_OPEN, GE_IS_OPEN);
        Activity_SuccessHandle = SuccessHandle;
        Activity_FailureHandle = FailureHandle;
        Activity_ID = id;
        NetLogicGame.Instance.sendReqReqActivityIsOpen((Byte)Activity_ID);
        WaitDialog waitDlg = MainPanelMgr.Instance.ShowDialog("WaitDialogEx") as WaitDialog;
        if (waitDlg != null)
        {
            // The wait dialog hides itself after five seconds if no reply comes.
            waitDlg.DelayHide(5.0f);
        }
    }

    /// <summary>
    /// Result 0 runs the success handler, and any other result runs the failure handler. Either
    /// way, even for a reply about another activity, the listener is removed and the wait dialog
    /// hidden, so only one reply is handled per request.
    /// </summary>
    void GE_IS_OPEN(GameEvent ge, EventParameter paramter)
    {
        MsgData_sActivityIsOpen _Activity_date = paramter.msgParameter as MsgData_sActivityIsOpen;
        if (_Activity_date != null)
        {
            if (_Activity_date.ActivityID == Activity_ID)
            {
                if (_Activity_date.result == 0)
                {
                    if (Activity_SuccessHandle != null)
                        Activity_SuccessHandle();
                }
                else
                {
                    if (Activity_FailureHandle != null)
                        Activity_FailureHandle();
                }
            }
        }

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_IS_OPEN, GE_IS_OPEN);

        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
    }


    public void ConnectStart()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialog");
        // ConnectSuccess must be called within 10 seconds to cancel the timeout; otherwise
        // ConnectTimeOut hides the wait dialog and shows a failure tip.
        Invoke("ConnectTimeOut", 10f);
    }

    public void ConnectTimeOut()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialog");
        Tips.SetTipsText("获取数据失败", "ConnectTimeOut");

    }

    public void ConnectSuccess()
    {

        MainPanelMgr.Instance.HideDialog("WaitDialog");
        CancelInvoke("ConnectTimeOut");

    }
    #region 动画方法

    #region 弹框动画
    //显示打开弹框时候的动画
    public void TweenShowDialogAnim(GameObject root,Action finishCallBack)
    {
        // Stopping every coroutine on this component also cancels a running TweenShow and any
        // pending show or hide callback, which is then dropped without running.
        StopAllCoroutines();
        ShowFinishCallBack = finishCallBack;
        StartCoroutine(TweenShowDialogBuyIem(root));
    }

    IEnumerator TweenShowDialogBuyIem(GameObject root)
    {
        // The root is not animated; the callback fires after 0.1 seconds and is cleared so it runs
        // once.
        yield return new WaitForSeconds(0.1f);
        if (ShowFinishCallBack != null)
        {
            ShowFinishCallBack();
        }
        ShowFinishCallBack = null;
    }

    //显示关闭弹框时候的动画
    public void TweenHideDialogAnim(GameObject root, Action finishCallBack)
    {
        StopAllCoroutines();
        HideFinishCallBack = finishCallBack;
        StartCoroutine(TweenHideDialog(root));
    }

    IEnumerator TweenHideDialog(GameObject root)
    {
        yield return new WaitForSeconds(0.1f);
        if (HideFinishCallBack != null)
        {
            HideFinishCallBack();
        }
        HideFinishCallBack = null;
    }
    #endregion

    #region 动画封装
    //显示渐变
    public void StartTweenAlphaShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // The object needs a UIWidget. Alpha starts at 0 so the fade runs from transparent to
        // opaque over 0.5 seconds.
        obj.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0);
        StartCoroutine(TweenAlphaAnimationShow(obj, finishCallback));
    }

    IEnumerator TweenAlphaAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenAlpha.Begin(obj, 0.5f, 1);
        // The wait matches the tween length, so the callback fires as the fade ends.
        yield return new WaitForSeconds(0.5f);
        if (finishCallback != null)
            finishCallback(obj);
    }

    //隐藏渐变
    public void StartTweenAlphaHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAlphaAnimationHide(obj, finishCallback));
    }
    IEnumerator TweenAlphaAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenAlpha.Begin(obj, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (finishCallback != null)
            finishCallback(obj);
    }



    //显示缩放
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Only waits 0.1 seconds before the callback; nothing is scaled.
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
            finishCallback(obj);
    }

    //隐藏缩放
    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
            finishCallback(obj);
    }
    #endregion
    #endregion
}
