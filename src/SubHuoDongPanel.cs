/*
 * Holds the sub-activity panel's background, remaining-tries label, grid and scroll view.
 */
using UnityEngine;

public class SubHuoDongPanel : MonoBehaviour
{

    //整体
    public GameObject m_SmallBG;

    //剩余次数
    public UILabel m_LabelLeftTimes;

    public UIGrid m_GridCopySpace;
    public UIScrollView m_ScrollView;
};
