/*
 * Dims the object's UISprite to alpha 0.8 over half a second and back to 1 over the next half.
 * Enabling or disabling the object resets alpha to 1, and disabling also stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class JewelIconAlpha : MonoBehaviour
{
    private UISprite  m_Icon;


    public void StartAniamtion()
    {
        if(m_Icon == null)
        {
            m_Icon = transform.GetComponent<UISprite>();

        }
        StartCoroutine(DoAnimation());
    }

    IEnumerator DoAnimation()
    {

        TweenAlpha.Begin(this.gameObject, 0.5f, 0.8f);
        yield return new WaitForSeconds(0.5f); 
        TweenAlpha.Begin(this.gameObject, 0.5f, 1.0f);
        yield return new WaitForSeconds(0.5f); 
    }

    void OnEnable()
    {
        if(m_Icon == null)
        {
            m_Icon = transform.GetComponent<UISprite>();

        }
        m_Icon.alpha = 1;
    }

    void OnDisable()
    {
        StopAllCoroutines();

        if(m_Icon != null)
        {
            m_Icon.alpha = 1;
        }
    }

}
