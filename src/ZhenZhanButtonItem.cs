/*
 * Holds inspector-set references for one stage button, such as its icon, labels, id, level limit
 * and owning ZhenZhan, with no behaviour.
 */
using UnityEngine;
using Configs;

public class ZhenZhanButtonItem : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_SceneName;
    public UILabel m_Difficulty;
    public int m_Id;
    public int m_LevelLimit;
    public ZhenZhan m_ZhenZhan;

    void Start()
    {
    }

    void Update()
    {

    }
}
