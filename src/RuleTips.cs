/*
 * Rule popup. Enabling scales in the small background, parks the rule text far to the side until
 * that tween ends, and raises the UI-effect event with 0; disabling raises it again with 1.
 * Clicking the big background plays the hide tween and then closes the dialog.
 */
using UnityEngine;
using RENNOTIA;

public class RuleTips : PanelBase
{
    public GameObject m_SmallBG;

    public UILabel m_LabelName;

    public UILabel m_LabelRule;
    GameObject m_BigBG;
    /// <summary>
    /// One parameter object is reused for both events, so its intParameter is set right before each
    /// trigger.
    /// </summary>
    EventParameter mShowEventParame=new EventParameter();
    void Awake()
    {
        m_BigBG = this.FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        m_LabelRule.transform.localPosition = new Vector3(10000f, 0f, 0f);
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
        mShowEventParame.intParameter = 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE,mShowEventParame);
    }

    void OnDisable()
    {
        mShowEventParame.intParameter = 1;
      
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE,mShowEventParame);
    }

    void OnShowFinish(GameObject obj)
    {
        m_LabelRule.transform.localPosition = Vector3.zero;
    }


    public void OnReturnClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    public void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("RuleTips");
    }
}
