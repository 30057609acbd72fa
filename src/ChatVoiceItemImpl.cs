/*
 * Shows one voice chat row, with the same name, text, head and level setters as text rows plus the
 * recorded Int16 samples. Start caches the voiceIcon child's sprite name and disables its
 * animation. Each click toggles between playing, which starts the animation and passes the samples
 * to ChatMicrophoneInput, and stopped, which stops the animation and restores the cached sprite.
 * Only OnClick changes isPlaying, so the icon keeps animating until the row is clicked again.
 */
using UnityEngine;
using System;

public class ChatVoiceItemImpl : MonoBehaviour 
{
	/// <summary>
	/// Sprite name before any animation frame, restored when playback is toggled off.
	/// </summary>
	private string oldVoiceIcon;
	private UISprite spriteVoiceIcon;
	private UISpriteAnimation spriteAnimation;

    private int mRoleLevel;
    private string mText;

    /// <summary>
    /// Samples set through dataStream and handed to playback on click.
    /// </summary>
    private Int16[] intArr;

    private string mRoleName = string.Empty;
    private string mRoleHead = string.Empty;

    private bool isPlaying;

    public Int16[] dataStream
    {
        get { return intArr; }
        set { intArr = value; }
    }

    public string roleName
    {
        get { return mRoleName; }
        set
        {
            if (mRoleName == value) return;

            if (string.IsNullOrEmpty(value))
            {
                if (!string.IsNullOrEmpty(mRoleName))
                {
                    mRoleName = string.Empty;
                }
            }
            else if (mRoleName != value)
            {
                mRoleName = value;
                Transform trans = this.gameObject.transform.Find("RoleName");
                UILabel label = trans.GetComponent<UILabel>();

                label.text = mRoleName;
            }
        }
    }

    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value) return; 

            if (string.IsNullOrEmpty(value))
            {
                if (!string.IsNullOrEmpty(mText))
                {
                    mText = string.Empty;
                }
            }
            else if (mText != value)
            {
                mText = value;

                Transform trans = this.gameObject.transform.Find("Message");
                UILabel label = trans.GetComponent<UILabel>();

                label.text = mText;
            }
        }
    }

    public string roleHead
    {
        get { return mRoleHead; }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                mRoleHead = value;

                Transform trans = this.gameObject.transform.Find("RoleHeadBg/RoleHead");
                UISprite sprite = trans.GetComponent<UISprite>();
                sprite.spriteName = value;
            }
        }
    }

    public int roleLevel
    {
        get { return mRoleLevel; }
        set
        {
            // Same rule as the text row: negative levels are ignored.
            if (value >= 0)
            {
                mRoleLevel = value;

                Transform trans = this.gameObject.transform.Find("RoleLevelBg/RoleLevel");
                UILabel label = trans.GetComponent<UILabel>();
                label.text = value.ToString();
            }
        }
    }

    void Start()
    {
		Transform transIcon = transform.Find("voiceIcon");
		if(transIcon)
		{
			spriteVoiceIcon = transIcon.GetComponent<UISprite>();
			if(spriteVoiceIcon)
			{
				oldVoiceIcon = spriteVoiceIcon.spriteName;
			}

			spriteAnimation = transIcon.GetComponent<UISpriteAnimation>();
			if(spriteAnimation)
			{
				// Kept off so the icon stays still until the first click.
				spriteAnimation.enabled = false;
			}
		}
    }

	private void OnClick()
	{
		if(isPlaying)
		{
			if(spriteAnimation)
			{
				spriteAnimation.enabled = false;
			}
			// Empty when Start found no sprite; the current frame is then left as it is.
			if(!string.IsNullOrEmpty(oldVoiceIcon))
			{
				spriteVoiceIcon.spriteName = oldVoiceIcon;
			}
			isPlaying = false;
		}
		else
		{
			if(spriteAnimation)
			{
				spriteAnimation.enabled = true;
			}
            // An empty array skips playback but still enters the playing state, so the next click
            // resets the icon.
            if (intArr.Length > 0)
            {
                ChatMicrophoneInput.Instance.PlayClipData(intArr);
            }
            isPlaying = true;
		}
	}
}
