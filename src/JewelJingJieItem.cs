/*
 * Holds the labels and grid that show one tier's level, its requirement and its attribute rows.
 */
using UnityEngine;

public class JewelJingJieItem : MonoBehaviour
{
	public UILabel m_LabelCurrentLevel;

	public UILabel m_NeedLevel;

	public UIGrid m_Grid;
}
