/*
 * Shows a world map panel with six clickable country labels. Awake finds the labels by child path,
 * and Start renames each label object to an index from 0 to 5 and routes taps to OnCountryClick,
 * which parses that index back. The top bar appears through a delayed Invoke, and returning plays
 * its leave animation before switching panels.
 */
using RENNOTIA;
using UnityEngine;
using Configs;
public class NewZhengZhanTianXiaMapUI : PanelBase {
    //国家
    private UILabel m_LabelDongYing;
    private UILabel m_LabelGaoLi;
    private UILabel m_LabelNanYue;
    private UILabel m_LabelMengGu;
    private UILabel m_LabelXiongNu;
    private UILabel m_LabelTuBo;
	private CommonTopBar m_CommonTopBar;
	void OnEnable()
	{
		Invoke("DelayShowTopBar", 0.1f);
	}
    void Awake()
    {
        // The paths use the original child names, so these lookups must run before Start renames
        // the objects; a lookup after renaming would not find them.
        m_LabelDongYing = transform.FindChild("世界地图/LabelDongYing").GetComponent<UILabel>();
        m_LabelGaoLi = transform.FindChild("世界地图/LabelGaoLi").GetComponent<UILabel>();
        m_LabelNanYue = transform.FindChild("世界地图/LabelNanYue").GetComponent<UILabel>();
        m_LabelMengGu = transform.FindChild("世界地图/LabelMengGu").GetComponent<UILabel>();
        m_LabelXiongNu = transform.FindChild("世界地图/LabelXiongNu").GetComponent<UILabel>();
        m_LabelTuBo = transform.FindChild("世界地图/LabelTuBo").GetComponent<UILabel>();       
    }
    void Start()
    {
        // OnCountryClick reads these names as indexes, so each label's name and number must stay
        // in step.
        m_LabelDongYing.gameObject.name = "0";
        m_LabelGaoLi.gameObject.name = "1";
        m_LabelNanYue.gameObject.name = "2";
        m_LabelMengGu.gameObject.name = "3";
        m_LabelXiongNu.gameObject.name = "4";
        m_LabelTuBo.gameObject.name = "5";

        UIEventListener.Get(m_LabelDongYing.gameObject).onClick = OnCountryClick;
        UIEventListener.Get(m_LabelGaoLi.gameObject).onClick = OnCountryClick;
        UIEventListener.Get(m_LabelNanYue.gameObject).onClick = OnCountryClick;
        UIEventListener.Get(m_LabelMengGu.gameObject).onClick = OnCountryClick;
        UIEventListener.Get(m_LabelXiongNu.gameObject).onClick = OnCountryClick;
        UIEventListener.Get(m_LabelTuBo.gameObject).onClick = OnCountryClick;
    }
    /****************************************************
    //function:点击特定国家
    ****************************************************/
    void OnCountryClick(GameObject obj)
    {
        // int.Parse throws if a clicked object's name is not a number.
        int countryName = int.Parse(obj.name);
    }
    public override string getPanelName()
    {
        return "征战天下";
    }
	private void DelayShowTopBar()
	{
		// Runs through Invoke 0.1 s after OnEnable; OnReturnPrePanel reads m_CommonTopBar, so it
		// depends on this having run.
		m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar;
	}
	public override void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation();
		// Waits ANIM_TIME so the leave animation plays before the panel switch.
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}
	private void DelayReturn()
	{
		// Opens the HuoDong panel when there is no previous panel to return to.
		if (!MainPanelMgr.Instance.ReturnPrePanel(true))
		{
			PanelMgr.ShowPanel("HuoDong", true);
		}
	}
}
