/*
 * Holds award and number labels for a flower button, and Awake does nothing.
 */
using UnityEngine;
using RENNOTIA;

public class GirlFlowerButton : MonoBehaviour {

    public UILabel m_LabelAward;
    public UILabel m_LabelNumber;

    void Awake()
    {
    }
}
