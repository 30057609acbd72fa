/*
 * Scrolls queued text labels right to left across the container, one at a time. Create places a
 * label at the container's right edge, reusing a hidden one from the pool when possible, and
 * starts scrolling only if nothing else is queued. When each tween finishes it calls Hide, which
 * returns the head label to the pool and starts the next one. The whole object is deactivated once
 * the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class TipsHouseRaceLamp : MonoBehaviour
    {
        [HideInInspector]
        public UILabel mContent = null;

        public GameObject mTipsLabel;

        public UISprite mContain;

        public UIFont defaultFont;

        private Camera uiCamera;

        /// <summary>
        /// Used only to give each newly instantiated label a distinct name.
        /// </summary>
        int counter = 0;

        protected class TipsText
        {
            public Vector3 MCWPostion;
            public GameObject TipsLabel;
        }

        /// <summary>
        /// Queue of labels that are waiting or scrolling. Index 0 is the one currently moving.
        /// </summary>
        List<TipsText> m_TipsTextList = new List<TipsText>();

        /// <summary>
        /// Pool of hidden labels that Create reuses, taking them from the end.
        /// </summary>
        List<TipsText> m_UnusedList = new List<TipsText>();

        private void Start()
        {
        }

        public void Create(string text)
        {
            if (m_UnusedList.Count > 0)
            {
                TipsText entry = m_UnusedList[m_UnusedList.Count - 1];
                m_UnusedList.RemoveAt(m_UnusedList.Count - 1);

                // The start point is the container's right edge. Width is an integer, so a
                // container 601 wide gives x = 300.
                entry.MCWPostion = new Vector3(mContain.width / 2, 0f);
                entry.TipsLabel.transform.localPosition = entry.MCWPostion;
                UILabel label = entry.TipsLabel.GetComponent<UILabel>();
                label.text = text;

                NGUITools.SetActive(entry.TipsLabel, true);
                m_TipsTextList.Add(entry);
                // A count of one means the queue was empty and no tween is running, so this label
                // must be started here. Otherwise it waits for the one ahead to finish.
                if (m_TipsTextList.Count == 1)
                {
                    TwPosition();
                }
                return;
            }

            TipsText tip = new TipsText();
            tip.MCWPostion = new Vector3(mContain.width / 2, 0f);
            tip.TipsLabel = (GameObject)Object.Instantiate(mTipsLabel);
            if (tip.TipsLabel == null)
            {
                LogMgr.UnityError("Drop label load failed!");
            }
            tip.TipsLabel.transform.parent = mContain.transform;
            tip.TipsLabel.transform.localScale = new Vector3(1f, 1f, 1f);
            tip.TipsLabel.name = counter.ToString();
            tip.TipsLabel.transform.localPosition = tip.MCWPostion;
            NGUITools.SetLayer(tip.TipsLabel, mContain.gameObject.layer);

            UILabel content = tip.TipsLabel.GetComponent<UILabel>();
            content.text = text;

            m_TipsTextList.Add(tip);
            counter++;
            if (m_TipsTextList.Count == 1)
            {
                TwPosition();
            }
        }

        public void TwPosition()
        {
            if (m_TipsTextList.Count > 0)
            {
                base.gameObject.SetActive(true);
                TipsText text = m_TipsTextList[0];
                TweenPosition position = TweenPosition.Begin(text.TipsLabel.gameObject, 1f, new Vector3(0f, 0f, 0f));
                UILabel label = text.TipsLabel.GetComponent<UILabel>();
                position.from = text.MCWPostion;
                // The label ends one full label width past the left edge. For a container 600 wide
                // and a label 200 wide, it moves from x = 300 to x = -500, a distance of 800. That
                // takes 0.01 × 800 = 8 seconds, a fixed speed of 100 units per second.
                Vector3 vector = text.MCWPostion;
                vector.x = (-mContain.width / 2) + (-label.width);
                position.to = vector;
                position.duration = 0.01f * (mContain.width + label.width);
                // The finish callback advances the queue through Hide.
                EventDelegate.Add(position.onFinished, new EventDelegate.Callback(Hide));
            }
            else
            {
                base.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Does nothing on an empty queue. Otherwise it pools the head label and then starts the
        /// next tween or deactivates the object.
        /// </summary>
        public void Hide()
        {
            if (m_TipsTextList.Count > 0)
            {
                TipsText entry = m_TipsTextList[0];
                Delete(entry);
                TwPosition();
            }
        }

        private void Delete(TipsText entry)
        {
            m_TipsTextList.Remove(entry);
            m_UnusedList.Add(entry);
            NGUITools.SetActive(entry.TipsLabel, false);
        }
    }
}
