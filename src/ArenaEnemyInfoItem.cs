/*
 * Holds the three labels that show an opponent's name, power and rank.
 */
using UnityEngine;

public class ArenaEnemyInfoItem : MonoBehaviour
{
    public UILabel m_LabelName;
    public UILabel m_LabelPower;
    public UILabel m_LabelRank;
}
