/*
 * Holds skill button objects and runs delayInit each time the component is enabled.
 */
using UnityEngine;
using RENNOTIA;

public class SkillUIImpl : MonoBehaviour
{
    public GameObject[] m_buttons;

    void Start()
    {
    }

    void OnEnable()
    {
        delayInit();
    }

    void OnDisable()
    {
    }

    void delayInit()
    {

    }

}
