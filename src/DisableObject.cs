/*
 * Deactivates the assigned m_disableObj each time this component becomes enabled and again each
 * time it becomes disabled.
 */
using UnityEngine;


public class DisableObject : MonoBehaviour
{
    public GameObject m_disableObj;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if(null!=m_disableObj)
        {
            m_disableObj.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (null != m_disableObj)
        {
            m_disableObj.SetActive(false);
        }
    }


}
