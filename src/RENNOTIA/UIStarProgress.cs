/*
 * Paints an integer rating as lit and unlit star sprites on a row of UISprite slots, and can flash
 * a highlight child named "uf_star_zhuangbei" on a newly lit star. SetCurValue repaints the row
 * and hides every highlight. SetCurEffectValue repaints the row and, when the target star was not
 * already lit, shows that star's highlight and schedules HideStart one second later through
 * Unity's Invoke. Invoke looks HideStart up by its string name, so renaming the method stops the
 * highlight from being hidden.
 */
using UnityEngine;
namespace RENNOTIA
{
    public class UIStarProgress : MonoBehaviour
    {
        public UISprite[] mStartArr;

        // Use this for initialization
        void Start()
        {

        }
        public void SetCurValue(int nValue)
        {
            // Values above 5 wrap round: only nValue - 5 stars are lit, so 7 lights slots 0 and 1
            // and dims slots 2 to 4. This branch always touches five slots, so mStartArr needs at
            // least five entries.
            if (nValue > 5)
            {
                int index = 0;
                // The length test sits in the loop condition. If the array is shorter than the
                // count, no star is lit and the next loop dims everything from index 0.
                for (index = 0; mStartArr.Length >= nValue - 5 && index < nValue - 5; index++)
                {
                    mStartArr[index].spriteName = "start1";
                }
                for (; index < 5; index++)
                {
                    mStartArr[index].spriteName = "start2";
                }
                for (index = 0; index < 5; index++)
                {
                    Transform zhuangbeiSprite = mStartArr[index].transform.Find("uf_star_zhuangbei");
                    if (zhuangbeiSprite != null)
                    { zhuangbeiSprite.gameObject.SetActive(false); }
                }
            }
            else
            {
                int index = 0;
                // For 5 or less with five sprites, 3 lights slots 0 to 2 and dims 3 and 4; zero or
                // a negative value lights none.
                for (index = 0; mStartArr.Length >= nValue && index < nValue; index++)
                {
                    mStartArr[index].spriteName = "start1";
                }
                for (; index < mStartArr.Length; index++)
                {
                    mStartArr[index].spriteName = "start2";
                }
                for (index = 0; index < mStartArr.Length; index++)
                {
                    Transform zhuangbeiSprite = mStartArr[index].transform.Find("uf_star_zhuangbei");
                    if (zhuangbeiSprite != null)
                    { zhuangbeiSprite.gameObject.SetActive(false); }
                }
            }
        }

        public void SetCurEffectValue(int nValue)
        {
            // nValue is 1-based, so 0 or a value past the array's end throws. The "start1" test
            // runs before the repaint, so the highlight appears only on a star that was dim.
            if (mStartArr[nValue - 1].spriteName != "start1")
            {
                mStartArr[nValue - 1].transform.Find("uf_star_zhuangbei").gameObject.SetActive(true);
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
                // Every slot from nValue to 4 must have the highlight child, because the Find
                // result is used directly here.
                mStartArr[index].transform.Find("uf_star_zhuangbei").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the highlight on the first five slots and skips any slot without that child;
        /// SetCurEffectValue triggers it by name.
        /// </summary>
        public void HideStart()
        {
            for (int index = 0; index < 5; index++)
            {
                Transform zhuangbeiSprite = mStartArr[index].transform.Find("uf_star_zhuangbei");
                if (zhuangbeiSprite != null)
                {
                    zhuangbeiSprite.gameObject.SetActive(false);
                }
            }
        }
    }
}
