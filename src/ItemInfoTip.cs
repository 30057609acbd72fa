using UnityEngine;

/// <summary>
/// Item tooltip panel whose lifecycle methods only pass through to PanelBase.
/// </summary>
public class ItemInfoTip : PanelBase
{
	public UISprite m_SpriteIcon;

	public UISprite m_SpriteQuality;

	public UILabel m_LabelName;

	public UISliderEx m_SliderStars;

	public UILabel m_LabelAttr;

	public UILabel m_LabelDesc;

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Show the specified enable.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public override void Show(bool enable)
	{
		base.Show(enable);
	}

	/// <summary>
	/// Hide the specified disable.
	/// </summary>
	/// <param name="disable">If set to <c>true</c> disable.</param>
	public override void Hide(bool disable)
	{
		base.Hide(disable);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
	}
}
