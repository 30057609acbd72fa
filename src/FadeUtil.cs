/*
 * Fades between two panels using a generated black texture. createBlackTexture, reached through
 * create, adds a UIPanel under the scene's UIRoot that carries this component and an inactive
 * 2048x1024 texture widget. DoFade raises the panel, fades the texture in over 30% of time, then
 * hides startPanel and shows endPanel. It fades the whole panel out over the remaining 70%, then
 * deactivates the texture and calls the callback. With time 1 that is 0.3 s in and 0.7 s out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 使用动态生成图片实现淡入淡出效果
/// </summary>
public class FadeUtil : MonoBehaviour
{
    private UITexture mFadeUITexture;

    public UITexture FadeUITexture { get { return mFadeUITexture; } set { mFadeUITexture = value; } }

    private UIPanel mParentPanel;

    public UIPanel ParentPanel { get { return mParentPanel; } set { mParentPanel = value; } }

    // Use this for initialization
    void Start()
    {
       
    }


    void OnDestroy()
    {
        Debug.Log("FadeUtil  OnDestroy ");
    }

    /// <summary>
    /// 创建一个用于淡入淡出的面板
    /// </summary>
    /// <returns></returns>
    public static FadeUtil create()
    {
        GameObject root = createBlackTexture();
        return root.GetComponent<FadeUtil>();
    }

    public void FadePanel(PanelManager pm,string startPanel,string endPanel,float time,System.Action finishCallBack=null)
    {
       StartCoroutine(DoFade(pm, startPanel, endPanel, time,finishCallBack));
       
    }

    public IEnumerator DoFade(PanelManager pm, string startPanel, string endPanel, float time, System.Action finishCallBack = null)
    {
     
        // Panel alpha is reset to 1 because the previous fade leaves it at 0.
        this.ParentPanel.depth = 1000;
        this.ParentPanel.alpha = 1f;
        mFadeUITexture.alpha = 0;//开始淡入淡出时用到的贴图
        mFadeUITexture.gameObject.SetActive(true);

       TweenAlpha fadeInAlpha = TweenAlpha.Begin(mFadeUITexture.gameObject, time * 0.3f, 1f);
       fadeInAlpha.from = 0;

        yield return new WaitForSeconds(time * 0.3f);

        // Both names must be registered in pm, since the GetPanel results are used without a null
        // check.
        pm.GetPanel(startPanel).Hide(true);
        pm.GetPanel(endPanel).Show(true);

        // This tween targets the panel rather than the texture, so the texture stays opaque while
        // everything under the panel fades out.
        TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject, time * 0.7f, 0f);
        tweenAlpha.from = 1f;
        yield return new WaitForSeconds(time * 0.7f);

        mFadeUITexture.gameObject.SetActive(false);
        if (finishCallBack != null)
            finishCallBack();
    }

    public static GameObject createBlackTexture()
    {
        Color transparent = Color.black;
        transparent.a = 255;
        // Create a new texture
        Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);

        for (int y = 0; y < 2; y++)
        {
            for (int x = 0; x < 2; x++)
            {
                tex.SetPixel(x, y, Color.black);
            }
        }

        tex.Apply();

        Texture2D text2d =  tex;

        text2d.SetPixel(0, 0, transparent);

        text2d.Apply();

        // Keeps the texture alive across scene loads.
        DontDestroyOnLoad(text2d);

        UIRoot uiroot = UIRoot.FindObjectOfType<UIRoot>();
        var go = uiroot.gameObject;
        var panel = NGUITools.AddChild<UIPanel>(go);
        var panelG = panel.gameObject;
        // Puts the new panel on the same layer as the UIRoot object.
        panelG.layer = go.layer;
        var fadeUtil = panelG.AddComponent<FadeUtil>();

        var ret = NGUITools.AddWidget<UITexture>(fadeUtil.gameObject);
        fadeUtil.FadeUITexture = ret;

        fadeUtil.ParentPanel = panel;
        
        ret.name = "fade Texture";
        ret.mainTexture = text2d;
        ret.width = 1024 * 2;
        ret.height = 512 * 2;
        ret.depth = 1000;
        ret.alpha = 1f;

        ret.MarkAsChanged();
        // Stays inactive until DoFade switches it on.
        ret.gameObject.SetActive(false);
        NGUITools.BringForward(fadeUtil.gameObject);
        NGUITools.BringForward(ret.gameObject);

        return panelG;
    }
}
