/*
 * Panel holding a small background and name, level and attribute labels.
 */
using UnityEngine;

public class GirlAttrTips : PanelBase {

	public GameObject m_SmallBG;
	public UILabel m_LabelName;
	public UILabel m_LabelLevel;
	public UILabel m_LabelAttr;

}
