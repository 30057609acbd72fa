/*
 * Shows a rating on a row of sprites in two layouts. The first is an eight-slot card layout driven
 * by the CurValue setter. The second is a five-slot tiered layout in which values 1 to 5, 6 to 10
 * and above 10 each use their own pair of sprites. m_curValue keeps the last value passed to
 * SetCardCurValue or SetCurValue so the getter can return it. SetCurEffectValue and HideStart
 * flash a star: the target's highlight child is shown through CommonTools.SetRenderActive, and
 * HideStart is scheduled by name one second later.
 */
using UnityEngine;

namespace RENNOTIA
{
    //星级显示
    public class UIStart : MonoBehaviour
    {
        /// <summary>
        /// The setter stores nothing when the array isn't eight long, so the getter then keeps
        /// returning the previous value.
        /// </summary>
        private int m_curValue;
        public UISprite[] mStartArr;

        // Use this for initialization
        void Start()
        {

        }
        public int CurValue
        {
            get
            {
                return m_curValue;
            }
            set
            {
                // The setter accepts only an eight-sprite array. Any other length logs an error
                // and leaves m_curValue and the sprites unchanged.
                if (mStartArr.Length == 8)
                {
                    SetCardCurValue(value);
                }
                else
                {
                    Debug.LogError("星级显示错误");
                }
            }
        }

        public void SetCardCurValue(int nValue)
        {
            m_curValue = nValue;
            // All eight slots are reset to unlit first, then the first nValue slots are lit,
            // capped at 8. So 3 lights slots 0 to 2, 12 lights all eight, and a negative value
            // lights none.
            for (int i = 0; i < 8; ++i)
            {
                mStartArr[i].spriteName = "startNew2";
            }
            for (int i = 0; i < nValue && i < 8; ++i)
            {
                mStartArr[i].spriteName = "startNew1";
            }
        }

        public void SetCurValue(int nValue)
        {
            m_curValue = nValue;
            // Values above 10 have 10 taken off and use the ZS icons, and values from 6 to 10 have
            // 5 taken off and use thumb. For example, 13 gives three ZS_01_icon and two
            // ZS_02_icon, and 8 gives three thumb1 and two thumb0. Each branch writes slots up to
            // index 4, so the array must have at least five entries.
            if (nValue > 10)
            {
                int index = 0;
                // If the array is shorter than the reduced count, the length test stops the first
                // loop at once and all five slots get the unlit sprite.
                for (index = 0; mStartArr.Length >= nValue - 10 && index < nValue - 10; index++)
                {
                    mStartArr[index].spriteName = "ZS_01_icon";
                }
                for (; index < 5; index++)
                {
                    mStartArr[index].spriteName = "ZS_02_icon";
                }
            }
            else if (nValue > 5)
            {
                int index = 0;
                for (index = 0; mStartArr.Length >= nValue - 5 && index < nValue - 5; index++)
                {
                    mStartArr[index].spriteName = "thumb1";
                }
                for (; index < 5; index++)
                {
                    mStartArr[index].spriteName = "thumb0";
                }
            }
            else
            {
                int index = 0;
                for (index = 0; mStartArr.Length >= nValue && index < nValue; index++)
                {
                    mStartArr[index].spriteName = "start1";
                }
                for (; index < 5; index++)
                {
                    mStartArr[index].spriteName = "start2";
                }
            }
        }

        public void SetCurEffectValue(int nValue)
        {
            // nValue is 1-based. The highlight is shown only when the target star was not already
            // lit before this repaint.
            if (mStartArr[nValue - 1].spriteName != "start1")
            {
                CommonTools.SetRenderActive(mStartArr[nValue - 1].transform.Find("uf_star_zhuangbei").transform, true);
                Invoke("HideStart", 1.0f);
            }
            int index = 0;
            for (index = 0; index < nValue; index++)
            {
                mStartArr[index].spriteName = "start1";
            }
            for (; index < 5; index++)
            {
                mStartArr[index].spriteName = "start2";
                // Each slot from nValue to 4 must have the highlight child, because the Find
                // result is passed on without a check.
                CommonTools.SetRenderActive(mStartArr[index].transform.Find("uf_star_zhuangbei").transform, false);
            }
        }

        /// <summary>
        /// Clears the highlight on the first five slots and skips any slot without that child;
        /// SetCurEffectValue calls it through Invoke.
        /// </summary>
        public void HideStart()
        {
            for (int index = 0; index < 5; index++)
            {
                Transform zhuangbeiSprite = mStartArr[index].transform.Find("uf_star_zhuangbei");
                if (zhuangbeiSprite != null)
                {
                    CommonTools.SetRenderActive(zhuangbeiSprite.transform, false);
                }
            }
        }
    }
}
