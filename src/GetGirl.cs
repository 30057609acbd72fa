/*
 * Plays a reveal for a newly gained Harem entry. On enable it shows the black background and
 * border effect, then timed Invoke steps bring in the text effect and scale the small panel in,
 * and only after that are clicks accepted. Show fills the icon and name from the Harem config. A
 * click on the black background shrinks the panel toward the target arrow, hides the background,
 * plays the burst effect, then hides the dialog and runs the close callback.
 */
using UnityEngine;
using RENNOTIA;

public class GetGirl : PanelBase {

	public GameObject m_BlackBG;
	public GameObject m_SmallBG;
	public UITexture m_TextureIcon;
	public UITexture m_TextureName;
	public UIButton m_ButtonOK;
	public UILabel m_LabelTips;
	public GameObject m_TargetArrow;
	public GameObject m_GetEffectText;
	public GameObject m_BianEffect;
	public GameObject m_BoomEffect;

	/// <summary>
	/// Runs once after the dialog is hidden. OnDisable clears it, so it must be set again each time
	/// the panel is shown.
	/// </summary>
	public System.Action m_CloseCallback;

    /// <summary>
    /// Gates OnOKClick so the close sequence starts only after the show animation ends, and only
    /// once per showing.
    /// </summary>
    private bool m_AllowClick = true;

	void Awake()
	{
		m_TargetArrow = transform.FindChild ("TargetArrow").gameObject;
		m_GetEffectText = transform.FindChild ("字和爆").gameObject;

		m_BlackBG = transform.FindChild ("大黑背景").gameObject;

		m_BianEffect = transform.FindChild ("小背景/边框特效").gameObject;
		m_BoomEffect = transform.FindChild ("TargetArrow/图标上的爆点").gameObject;
	}

	void Start()
	{
		UIEventListener.Get(m_BlackBG).onClick = OnOKClick;
	}

	void OnEnable()
	{
        m_AllowClick = false;
		m_SmallBG.SetActive (false);
		m_GetEffectText.SetActive (false);
		m_BoomEffect.SetActive (false);

		m_BianEffect.SetActive (true);

		m_BlackBG.SetActive (true);

		Invoke ("DelayShowBigEffect", 1.0f);
	}

    void OnDisable()
    {
        // Guide triggers fire only when exactly one Harem id is owned and sUpNewCfg is set.
        // TriggerType 2 adds a second trigger at TriggerValue plus 10000.
        if (GirlMgr.Instance.GirlInfo.beautyid.Count == 1 && MainUIItemMgr.sUpNewCfg != null)
        {
            GuidMgr.Instance.TriggerGuid(MainRole.Instance.level);
            if (MainUIItemMgr.sUpNewCfg != null && MainUIItemMgr.sUpNewCfg.TriggerType == 2)
            {
                GuidMgr.Instance.TriggerGuid(MainUIItemMgr.sUpNewCfg.TriggerValue + 10000);
            }

            GuidDataMgr.SendMsgToGuideMgr("PanelMainUI");
        }

        m_CloseCallback = null;
    }

	private void DelayShowBigEffect()
	{
		m_GetEffectText.SetActive (true);
		Invoke ("DelayShowPanel", 0.1f);
	}

	private void DelayShowPanel()
	{
		m_SmallBG.SetActive (true);

        // OnOKClick leaves the panel moved toward the arrow, so the position tween is stopped and
        // the panel is put back at the origin before it scales in.
        m_SmallBG.GetComponent<TweenPosition>().enabled = false;
        m_SmallBG.transform.localPosition = new Vector3(0, 0, 0);
        StartTweenScaleShow(m_SmallBG, OnShowFinishParam);

		// The arrow sits on this scene object if it is found, and at the centre otherwise.
		// OnOKClick uses its local position as the move target.
		GameObject root = GameObject.Find ("BottomLeftRoot_ZY_mr_icon");
		if (root != null) 
		{
			m_TargetArrow.transform.position = root.transform.position;
		}
		else
		{
			m_TargetArrow.transform.localPosition = new Vector3 (0, 0, 0);
		}
	}

    void OnShowFinishParam(GameObject obj)
    {
        OnShowFinish();
    }

	private void OnShowFinish()
	{
		m_AllowClick = true;
		m_GetEffectText.SetActive (true);
	}

	public void Show(int id)
	{
		Configs.Harem desc = Configs.CsvLoader.GetRecordHarem (id);
		if (desc == null) 
		{
			Debug.LogError ("美人表里没有id为" + id + "的项");
			return;
		}

		m_TextureIcon.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(desc.model, typeof(Texture), 0f, string.Empty) as Texture;
		m_LabelTips.text = desc.name;
	}

	public void OnOKClick(GameObject obj)
	{
        if (!m_AllowClick)
        {
            return;
        }

        m_AllowClick = false;

		//动画
		TweenScale scale = m_SmallBG.GetComponent<TweenScale> ();
		scale.from = new Vector3 (1.0f, 1.0f, 1.0f);
		scale.to = new Vector3 (0.1f, 0.1f, 1.0f);
		scale.duration = 0.3f;
        scale.ResetToBeginning();
		scale.PlayForward ();

		TweenPosition pos = m_SmallBG.GetComponent<TweenPosition> ();
        pos.to = m_TargetArrow.transform.localPosition;
        pos.ResetToBeginning();
		pos.PlayForward ();

		m_BianEffect.SetActive (false);
		m_GetEffectText.SetActive (false);

		// The 0.3 s delay matches the shrink tween, so the background goes as the panel finishes
		// shrinking.
		Invoke ("HideBlackBG", 0.3f);
	}

	private void HideBlackBG()
	{
		m_BlackBG.SetActive (false);
		m_BoomEffect.SetActive (true);

		m_SmallBG.SetActive (false);

		Invoke ("HideDialog", 1.0f);
	}

	private void HideDialog()
	{
		// Read into a local first because OnDisable clears m_CloseCallback if hiding the dialog
		// disables this panel.
		System.Action closeCallback = m_CloseCallback;
		MainPanelMgr.Instance.HideDialog ("GetGirl", true);

        if (closeCallback != null)
        {
            closeCallback();
        }
	}
}
