/*
 * Loops through SpriteSwith's sprites on a repeating timer.
 */
using UnityEngine;

public class SpriteIconAnim : MonoBehaviour {

    public SpriteSwith mSwithAnim;
    bool IsPlay = false;
    int tempIndex = 0;
    public float PlayTimeDis = 0.1f;

    /// <summary>
    /// Cancels any running timer and restarts from 0; the first tick, after 0.1 s, shows index 1,
    /// then the sprite steps every PlayTimeDis seconds.
    /// </summary>
    public void Play()
    {
        CancelInvoke();
        tempIndex = 0;
        InvokeRepeating("UpdateSprite", 0.1f, PlayTimeDis);
    }

    /// <summary>
    /// Cancels the timer and returns to frame 0.
    /// </summary>
    public void Stop()
    {
        CancelInvoke();
        mSwithAnim.SetSpriteByIndex(0);
       
    }

    /// <summary>
    /// Advances and wraps around, so with 4 sprites the sequence is 1, 2, 3, 0, 1.
    /// </summary>
    void UpdateSprite()
    {

        tempIndex ++;
        int SpriteCount = mSwithAnim.mSelectSpriteNameGroup.Count;
        tempIndex = tempIndex < SpriteCount? tempIndex : 0;
        mSwithAnim.SetSpriteByIndex(tempIndex);
    }


}
