using System;
using UnityEngine;

/// <summary>
/// A button of the game's own prefabs: a background sprite (mUiSprite), an optional second sprite
/// (mUiSprite_2, e.g. a "can claim" mark), a label, and an index the owner may use. A click calls
/// the callback set last with SetClickCallBack, with its argument if one was given; the click comes
/// through UIEventListener, as the guide passes on a touch of its copy to the original's.
/// </summary>
public class CommonUIButton : MonoBehaviour
{
    public UISprite mUiSprite;
    public UISprite mUiSprite_2;
    public UILabel mLabel;
    public int mIndex;

    private Action mClickCallBack;
    private Action<object> mClickCallBackWithParam;
    private object mClickParam;

    public void SetClickCallBack(Action callBack)
    {
        mClickCallBack = callBack;
        mClickCallBackWithParam = null;
        mClickParam = null;
    }

    public void SetClickCallBack(Action<object> callBack, object param)
    {
        mClickCallBackWithParam = callBack;
        mClickParam = param;
        mClickCallBack = null;
    }

    public void SetLabel(string text)
    {
        if (mLabel != null)
        {
            mLabel.text = text;
        }
    }

    public void SetSprite(string spriteName)
    {
        if (mUiSprite != null)
        {
            mUiSprite.spriteName = spriteName;
        }
    }

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    void OnClick(GameObject go)
    {
        if (mClickCallBackWithParam != null)
        {
            mClickCallBackWithParam(mClickParam);
        }
        else if (mClickCallBack != null)
        {
            mClickCallBack();
        }
    }
}
