using UnityEngine;

/// <summary>
/// Widget references for the reward panel that BaGuaUI clears and hides.
/// </summary>
public class HuoDongAwardPanel : MonoBehaviour
{

    //grid
    public UIGrid m_GridItems;

    //活动名
    public UILabel m_LabelName;
    //提示
    public UILabel m_LabelSuggest;

    //整体
    public GameObject m_SmallBG;

    // Use this for initialization;
    void Start()
    {
    }
};
