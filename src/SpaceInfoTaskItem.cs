/*
 * Holds the label that shows one task entry's description.
 */
using UnityEngine;

public class SpaceInfoTaskItem : MonoBehaviour 
{
    public UILabel m_LabelDesc;
}
