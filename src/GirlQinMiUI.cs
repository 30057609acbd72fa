/*
 * Runs a panel whose background fades in when enabled and whose return button fades it out. While
 * the panel is enabled, GirlUI's random sounds are off. Returning plays GirlUI's sound and effect
 * first. The dialog is hidden through the panel manager only after the fade-out finishes.
 */
using UnityEngine;
using RENNOTIA;

public class GirlQinMiUI : PanelBase 
{

    GameObject m_BigBG;

    UITexture m_Texture;
    UIGrid m_Grid;
    UIButton m_ButtonReturn;

	// Use this for initialization
	void Awake () 
    {
        m_BigBG = transform.FindChild("黑背景").gameObject;
        m_Grid = transform.FindChild(@"黑背景/Scroll View Level Attr/Grid").GetComponent<UIGrid>();
        m_ButtonReturn = transform.FindChild("黑背景/ButtonReturn").GetComponent<UIButton>();
        m_Texture = transform.FindChild(@"黑背景/Texture").GetComponent<UITexture>();

	}

    // Init
    void Start()
    {
        //三角点击事件
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
    }

    void OnDisable()
    {
        GirlUI.RandomSoundToggle = true;
    }

    void OnEnable()
    {
        GirlUI.RandomSoundToggle = false;

        this.StartTweenAlphaShow(m_BigBG);
    }

    // 返回按钮点击
    void OnReturnClick(GameObject obj)
    {
        // FindObjectOfType returns null when no active GirlUI exists, so this click relies on one
        // being present in the scene.
        FindObjectOfType<GirlUI>().PlaySoundAndEffect();

        StartTweenAlphaHide(m_BigBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlQinMiUI", true);
    }

    GameObject AddObjToGrid(string path, UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, CoreEntry.gResLoader.Load(path) as GameObject);
    }
}
