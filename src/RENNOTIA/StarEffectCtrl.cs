/*
 * Shows a given number of star objects out of a list, binding the list by scene path when the
 * inspector left it empty. setStarCount defers the work to a coroutine that waits for the end of
 * the frame and 0.2 s more, rebinds, then activates the first count entries and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace RENNOTIA
{
    // 过关奖励界面的星级效果控制
    public class StarEffectCtrl : MonoBehaviour
    {
        private GameObject[] m_StarList;
        public Transform[] m_StarListTransform;

        void Awake()
        {
            BandStarList();
        }

        void Start()
        {
            BandStarList();
        }

        public void setStarCount(int count)
        {
            StartCoroutine(delaySetStarCount(count));
        }

        private void BandStarList()
        {
            // The lookup runs only when the array is empty or its first slot is null; if the first
            // star path is not found, the array stays as it is.
            if (m_StarListTransform.Length < 1 || m_StarListTransform[0] == null)
            {
                GameObject obj = GameObject.Find("uf_tongguan/xingxing1");
                if (obj == null)
                {
                    return;
                }
                m_StarListTransform = new Transform[3];
                m_StarListTransform[0] = GameObject.Find("uf_tongguan/xingxing1").transform;
                m_StarListTransform[1] = GameObject.Find("uf_tongguan/xingxing2").transform;
                m_StarListTransform[2] = GameObject.Find("uf_tongguan/xingxing3").transform;
            }
        }

        private IEnumerator delaySetStarCount(int count)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.2f);
            BandStarList();
            
            m_StarListTransform[1].gameObject.SetActive(false);
            // For example, count 2 with three stars shows indexes 0 and 1 and hides 2; a count of
            // 0 or less hides all of them.
            for (int i = 0; i < m_StarListTransform.Length; i++)
            {
                if ( i >= count)
                {
                    m_StarListTransform[i].gameObject.SetActive(false);
                }
                else
                {
                    m_StarListTransform[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
