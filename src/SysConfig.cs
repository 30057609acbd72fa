/*
 * System settings dialog with return, account logout and quit actions. Opening scales the main
 * container up from 0.1 with a short tween, and closing scales it back down before asking
 * MainPanelMgr to hide the dialog. Logout and quit share one ConfirmTips dialog: the OK button's
 * name is set to "1" or "2" to record which action is pending, and OnConfirm reads it back. A
 * GE_THIRDPARTY_EXIT event, listened to only while the panel is enabled, either quits at once or
 * opens the quit confirmation.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;

public class SysConfig : PanelBase
{
    //控件声明
    public GameObject       m_SmallBG;
    public UIButton         m_ButtonReturn;        //返回按钮
    public UIButton         m_ButtonExit;          //退出按钮

    public UIButton         m_ButtonExitGame;      //退出游戏按钮

    public UIToggle         m_ToggleMusic;         //音乐
    public UIToggle         m_ToggleEax;           //音效

    public delegate void    VoidDelegate();

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Shrinks obj to 0.1 first so the tween in TweenAnimationShow grows it from a fixed size,
        // whatever its scale was.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
        // Waits as long as the 0.1 second tween, so the callback runs once the scale has about
        // reached its target.
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback();
        }
    }

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Unlike the show path, the start scale is not reset, so the tween shrinks from whatever
        // size obj has now.
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback();
        }
    }

    void Awake() {
        // All widgets are looked up by path under PanelContainerMain, overwriting any values
        // assigned in the inspector.
        m_SmallBG       = transform.FindChild("PanelContainerMain").gameObject;

        m_ButtonReturn  = transform.FindChild("PanelContainerMain/ButtonReturn").GetComponent<UIButton>();
        m_ButtonExit    = transform.FindChild("PanelContainerMain/ButtonExit").GetComponent<UIButton>();

        m_ButtonExitGame = transform.FindChild("PanelContainerMain/ButtonExitGame").GetComponent<UIButton>();

        m_ToggleMusic   = transform.FindChild("PanelContainerMain/ButtonMusic").GetComponent<UIToggle>();
        m_ToggleEax     = transform.FindChild("PanelContainerMain/ButtonEax").GetComponent<UIToggle>();
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonExit.gameObject).onClick = OnExitClick;
        UIEventListener.Get(m_ButtonExitGame.gameObject).onClick = OnExitGameClick;
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = onBtnReturn;
    }

    void OnEnable() {
        StartTweenScaleShow(m_SmallBG);

        // Paired with RemoveListener in OnDisable so ConfirmExit only fires while the dialog is
        // enabled.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_THIRDPARTY_EXIT, ConfirmExit);
    }

    void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_THIRDPARTY_EXIT, ConfirmExit);
    }
        
    void OnExitClick(UnityEngine.GameObject obj)
    {
        RENNOTIA.ConfirmTips TipConfirmTip = MainPanelMgr.Instance.ShowDialog("ConfirmTips", true) as RENNOTIA.ConfirmTips;
        
        TipConfirmTip.m_LabelText.text = "您确定要退出账号吗?";
        // The name tags the pending action; OnConfirm logs out on "1" and quits on any other name.
        TipConfirmTip.m_ButtonOK.name = "1";
        UIEventListener.Get(TipConfirmTip.m_ButtonOK.gameObject).onClick = OnConfirm;
    }

    void OnConfirm(UnityEngine.GameObject obj) {
        MainPanelMgr.Instance.HideDialog("ConfirmTips", true);

        if (obj.name == "1") {
            DataAnalyser.instance.ThirdPartyLogout();
        } else {
            Application.Quit();
        }
    }

    void OnExitGameClick(UnityEngine.GameObject obj){
        DataAnalyser.instance.Quit();
    }

    void MakeSureToExit() {
        RENNOTIA.ConfirmTips TipConfirmTip = MainPanelMgr.Instance.ShowDialog("ConfirmTips", true) as RENNOTIA.ConfirmTips;

        TipConfirmTip.m_LabelText.text = "您确定要退出游戏吗?";
        TipConfirmTip.m_ButtonOK.name = "2";
        UIEventListener.Get(TipConfirmTip.m_ButtonOK.gameObject).onClick = OnConfirm;
    }

    /// <summary>
    /// intParameter 1 quits without asking; a null parameter or any other value shows the quit
    /// confirmation.
    /// </summary>
    void ConfirmExit(GameEvent ge, EventParameter parameter) {
        if (parameter != null && parameter.intParameter == 1) {
            Application.Quit();
        } else {
            MakeSureToExit();
        }
    }

    public override void Init() {
        base.Init();
    }

    public override void Show(bool enable) {
        base.Show(enable);
    }

    public override void Hide(bool disable) {
        base.Hide(disable);
    }

    private void onBtnReturn(UnityEngine.GameObject obj)
    {
        // Hiding the dialog waits for the shrink tween through the finish callback.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish() {
        MainPanelMgr.Instance.HideDialog("SysConfig", true); 
    }

    public void onMusicValueChange() {
    }
    public void onEaxValueChange() {
    }
}
