/*
 * Shows one floating combat text tip (AI talk, buff or drop experience) that follows a world
 * object on the UI layer and plays a fixed fade, slide and pulse animation. SkillTipsMgr hands out
 * pooled instances; the caller sets the text, optionally the color or font style, and the owner.
 * LateUpdate keeps the tip over its owner, and at the end of the animation the tip returns itself
 * to the manager's pool under its mTipsType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillTips : MonoBehaviour
{
    private static string bloodBindName = "E_top";

    /// <summary>
    /// Cached GameObject of the owner, followed in LateUpdate; reset by SetOwner so it is rebound
    /// on the next frame.
    /// </summary>
    GameObject bloodBindObj;
    Transform owner;

    /// <summary>
    /// Decides which manager pool the tip goes back to.
    /// </summary>
    public SkillTipsType mTipsType = SkillTipsType.DropExpTips;
    GameObject child;
    UILabel uiLabel;
    UISprite background;

    public UIFont greenBuffFont;
    public UIFont redBuffFont;
    
    /// <summary>
    /// Resting offset of the text child; fromOffset and toOffset are added to it for the slide in
    /// and the slide out.
    /// </summary>
    public Vector3 InitOffset = new Vector3(0, 22, 0);
    public Vector3 fromOffset = new Vector3(-130, 0, 0);
    public Vector3 toOffset = new Vector3(130, -130, 0);
    public float fToScale = 1.25f;
    public float greenFontSizeScale = 1f;
    public float redFontSizeScale = 1f;
    public float waitTime = 1.25f;

    static Dictionary<string, Color> typehash = null;
    /// <summary>
    /// The color table is built once, on first call. An unknown name throws from the dictionary
    /// indexer, since no fallback is given.
    /// </summary>
    public static Color GetColor(string descstring)
    {
        if(typehash == null)
        {
            typehash = new Dictionary<string, Color>();
            typehash.Add("红色", new Color(1.0f,0.0f,0.0f,1.0f));
            typehash.Add("绿色", new Color(0.0f,1.0f,0.0f,1.0f));
            typehash.Add("白色", new Color(1.0f,1.0f,1.0f,1.0f));
            typehash.Add("黑色",new Color(0.0f,0.0f,0.0f,1.0f));
            typehash.Add("黄色",new Color(1.0f,1.0f,0.0f,1.0f));
            typehash.Add("粉红色",new Color(1.0f,0.2f,0.5f,1.0f));
            typehash.Add("褐色",new Color(0.5f,1.0f,0.0f,1.0f));
            typehash.Add("银色",new Color(0.71f,0.847f,0.91f,1.0f));
            typehash.Add("金色",new Color(1.0f,0.5f,0.0f,1.0f));
            typehash.Add("蓝色",new Color(0.0f,0.0f,1.0f,1.0f));
        }
        return typehash[descstring];
    }
    void Awake()
    {
        child = transform.FindChild("child").gameObject;
        uiLabel = child.GetComponent<UILabel>();
        background = gameObject.GetComponent<UISprite>();
	}
    /// <summary>
    /// Sets the text, sizes the background and starts the animation. The child and label are looked
    /// up again if Awake hasn't run yet.
    /// </summary>
    public void SetText(string text, SkillTipsType tipsType)
    {
        mTipsType = tipsType;
        if (child == null)
        {
            child = transform.FindChild("child").gameObject;
        }

        if (uiLabel == null)
        {
            uiLabel = child.GetComponent<UILabel>();
        }
        uiLabel.text = text;
        if (background != null)
        {
            // The background is the label size plus 30 wide and 40 high; for example a 100 by 20
            // label gives a 130 by 60 background.
            background.SetDimensions(uiLabel.width + 30, uiLabel.height + 40);
        }
        StartCoroutine(TipsAnimation());
    }
    /// <summary>
    /// Looks the child and label up again on every call instead of relying on the cached ones.
    /// </summary>
    public void SetColor(Color color)
    {
        child = transform.FindChild("child").gameObject;
        uiLabel = child.GetComponent<UILabel>();
        uiLabel.color = color;
    }
    /// <summary>
    /// Picks the green or red bitmap font and its uniform scale, then clears the tint, gradient and
    /// outline effect on the label.
    /// </summary>
    public void SetIsGood(bool isGood)
    {
        if (isGood)
        {
            uiLabel.bitmapFont = greenBuffFont;
            transform.localScale = new Vector3(greenFontSizeScale, greenFontSizeScale, greenFontSizeScale);
        }
        else
        {
            uiLabel.bitmapFont = redBuffFont;
            transform.localScale = new Vector3(redFontSizeScale, redFontSizeScale, redFontSizeScale);
        }
        uiLabel.color = Color.white;
        uiLabel.applyGradient = false;
        uiLabel.effectStyle = UILabel.Effect.None;
        
    }
    public void SetOwner(Transform tt)
    {
        owner = tt;
        bloodBindObj = null;
    }
    public Transform GetOwner()
    {
        return owner;
    }
    /// <summary>
    /// Runs after regular updates. It projects the owner's world position to the screen through the
    /// main camera, then back into the UI camera's world space with z zeroed, so the tip sits over
    /// the owner on the UI layer.
    /// </summary>
    void LateUpdate()
    {
        if (bloodBindObj == null && owner != null)
        {
            if (owner)
            {
                bloodBindObj = owner.gameObject;
            }
            else
            {
                SkillTipsMgr.Instance.RecoverTips(this, mTipsType);
            }
        }

        if(bloodBindObj)
        {
            Vector3 tt = Camera.main.WorldToScreenPoint(bloodBindObj.transform.position);
            tt.z = 0;
            Vector3 tt2 = RENNOTIA.FrameManager.FM.uiCamera.ScreenToWorldPoint(tt);
            Vector3 toPos = new Vector3(tt2.x, tt2.y, 0);

            transform.position = toPos;
        }
    }
    /// <summary>
    /// Fades in while sliding from InitOffset + fromOffset to InitOffset over 0.2s, pops to
    /// fToScale and back, holds, then fades out while sliding toward InitOffset + toOffset. With
    /// the default waitTime of 1.25 the hold is 0.5s and the whole run takes 1.05s.
    /// </summary>
    IEnumerator TipsAnimation()
    {
        TweenAlpha.Begin(child, 0.2f, 1f);
        TweenPosition.Begin(child, 0, InitOffset + fromOffset);
        TweenPosition.Begin(child, 0.2f, InitOffset);
        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(child, 0.1f, new Vector3(fToScale, fToScale, fToScale));
        yield return new WaitForSeconds(0.15f);
        // This 0.2s tween overlaps the following hold, which begins at once.
        TweenScale.Begin(child, 0.2f, new Vector3(1, 1, 1));
        yield return new WaitForSeconds(waitTime -0.75f);
        TweenAlpha.Begin(child, 0.2f, 0f);
        TweenPosition.Begin(child, 0.2f, InitOffset + toOffset);
        yield return new WaitForSeconds(0.2f);
        // The tip hands itself back to the pool when the animation ends.
        SkillTipsMgr.Instance.RecoverTips(this, mTipsType);
    }

}
