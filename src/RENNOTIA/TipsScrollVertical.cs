/*
 * Shows queued strings one at a time, each as a label rising from vPosS to vPosE. Callers append
 * text through SetTextStr or SetText. While the object is enabled, a coroutine takes each string
 * in order and shows it on a pooled or newly cloned label for 0.4 seconds, then returns the label
 * to the pool. Three lists carry the state: pending text, labels on screen, and hidden labels
 * ready for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class TipsScrollVertical : MonoBehaviour
    {
        public Vector3 vPosS;
        public Vector3 vPosE;
        public float mHeight;

        public GameObject mTipsLabel;

        private ArrayList mCurTipsList = new ArrayList();               //当前的tips 
        private ArrayList mUnUseTipsList = new ArrayList();             //没有使用的tips
        private ArrayList mTextList = new ArrayList();

        public void Start()
        {
            // Start overwrites any values set in the Inspector, so tips always start at the local
            // origin and rise by mHeight.
            vPosS = new Vector3(0, 0, 0);
            vPosE = new Vector3(0, mHeight, 0);
        }

        private void OnEnable()
        {
            // The coroutine is started by name so that StopCoroutine with the same name in
            // OnDisable can stop it.
            StartCoroutine("doAni");
        }

        private void OnDisable()
        {
            StopCoroutine("doAni");
        }

        public void SetTextStr(string str)
        {
            mTextList.Add(str);
        }

        public void SetText(string[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                mTextList.Add(arr[i]);
            }
        }

        public IEnumerator doAni()
        {
            while (true)
            {
                // Each pass shows one string and hides it before the next, so after the first
                // label is created it keeps being reused. Queuing three strings shows them one
                // after another over about 1.2 seconds with a single label object.
                while (mTextList.Count > 0)
                {
                    UILabel label = null;
                    if (mUnUseTipsList.Count > 0)
                    {
                        label = (UILabel)mUnUseTipsList[0];
                        mUnUseTipsList.Remove(label);
                    }
                    else//创建新的tips
                    {

                        var obj = (GameObject)GameObject.Instantiate(mTipsLabel);
                        label = obj.GetComponent<UILabel>();

                        label.transform.parent = this.transform;
                        label.transform.localScale = new Vector3(1, 1, 1);

                        // A new label takes this object's layer, so it follows the same
                        // layer-based rendering as its parent.
                        NGUITools.SetLayer(label.gameObject, gameObject.layer);
                    }
                    label.text = (string)mTextList[0];
                    label.transform.localPosition = vPosS;

                    NGUITools.SetActive(label.gameObject, true);
                    TweenPosition tp = TweenPosition.Begin(label.gameObject, 0.4f, vPosE);
                    tp.PlayForward();

                    mCurTipsList.Add(label);
                    mTextList.RemoveAt(0);
                    yield return new WaitForSeconds(0.4f);
                    // After the 0.4 second rise, this hides the oldest label on screen, which is
                    // the one just shown.
                    OnHide();
                }
                // Waits one frame while the queue is empty.
                yield return 0;
            }
        }

        /// <summary>
        /// 删除某个tips
        /// </summary>
        public void OnHide()
        {
            // Takes the oldest entry; with an empty list nothing happens.
            if (mCurTipsList.Count > 0)
            {
                UILabel obj = (UILabel)mCurTipsList[0];
                Delete(obj);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="lable"></param>
        void Delete(UILabel lable)
        {
            // Moves the label from the on-screen list to the reuse pool and deactivates it.
            mCurTipsList.Remove(lable);
            mUnUseTipsList.Add(lable);
            NGUITools.SetActive(lable.gameObject, false);
        }

        public void testText()
        {
            string[] arry = new string[4];
            arry[0] = "滩汉1";
            arry[1] = "滩汉2";
            arry[2] = "滩汉3";
            arry[3] = "滩汉4";
            SetText(arry);

            SetTextStr("2233");
            SetTextStr("223355");
        }
    }
}
