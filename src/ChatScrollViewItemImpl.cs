/*
 * Holds one text chat row's message, role name, head sprite and level, and writes each new value
 * into a child widget found by path. The text and role name setters ignore equal values, and on
 * null or empty they only clear the cached string, leaving the label as it was. roleHead ignores
 * empty names and roleLevel ignores negative values, so a rejected value keeps the old one on
 * screen.
 */
using UnityEngine;

/// <summary>
/// ChatClipBoardImpl reads the same Message child when copying, so both components must sit on this
/// object.
/// </summary>
[RequireComponent(typeof(ChatClipBoardImpl))]
public class ChatScrollViewItemImpl : MonoBehaviour
{
    private int mRoleLevel;

    private string mText = string.Empty;
    private string mRoleName = string.Empty;
    private string mRoleHead = string.Empty;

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
                                
                // Assumes a child named Message exists; the lookup runs on every change.
                Transform trans = this.gameObject.transform.Find("Message");
                UILabel label = trans.GetComponent<UILabel>();

                label.text = mText;
            }
        }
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

    public string roleHead
    {
        get { return mRoleHead; }
        set
        {
            if(!string.IsNullOrEmpty(value))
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
            // Zero is shown as "0"; -1 leaves both the field and the label unchanged.
            if(value >= 0)
            {
                mRoleLevel = value ;

                Transform trans = this.gameObject.transform.Find("RoleLevelBg/RoleLevel");
                UILabel label = trans.GetComponent<UILabel>();
                label.text = value.ToString();
            }
        }
    }
}
