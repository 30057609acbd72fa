// Stand-in for NGUI: UISpriteAnimation, steps its sprite through the atlas sprites whose names start with a prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    List<string> mSpriteNames = new List<string>();
    float mDelta;
    int mIndex;

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.unscaledDeltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (mIndex + 1 >= mSpriteNames.Count && !loop) { enabled = false; return; }
            mIndex = (mIndex + 1) % mSpriteNames.Count;
            mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    /// <summary>Collects the atlas's sprites that start with the prefix, in name order.</summary>
    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        mIndex = 0;
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UISpriteData sd in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(namePrefix) || sd.name.StartsWith(namePrefix)) mSpriteNames.Add(sd.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }
}
