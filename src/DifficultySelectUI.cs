/*
 * A popup that clears its grid and scales the small background in when enabled, then runs the
 * registered callback once the show tween ends. A click on the black background clears the grid
 * and scales it out, and the end of that tween hides the dialog through the panel manager.
 */
using UnityEngine;

public class DifficultySelectUI : PanelBase {

	public GameObject m_SmallBG;
    public UIGrid m_Grid;

    private GameObject m_BlackBG;
    private VoidDelegate callback;

    //初始化一些值
    void Awake()
    {
        m_BlackBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_BlackBG).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        m_Grid.DestroyAll();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }
    //约束显示后返回的监听
    void OnShowFinish(GameObject obj)
    {
        if (callback != null)
        {
            callback(gameObject);
        }
    }

    /// <summary>
    /// Replaces any earlier callback; null removes it.
    /// </summary>
    public void RegisterShowFinishCallback(VoidDelegate finishCallback = null)
    {
        callback = finishCallback;
    }

    public void OnReturnClick(GameObject obj)
    {
        m_Grid.DestroyAll();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("DifficultySelectUI");
    }
}
