// Stand-in for NGUI: UIInput, a text field; keeps its value, shows it (or the default text) on its label and calls onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    static UIInput selection;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText;

    public string defaultText
    {
        get { if (mDefaultText == null) mDefaultText = label != null ? label.text : ""; return mDefaultText; }
        set { mDefaultText = value; UpdateLabel(); }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) { UpdateLabel(); return; }
            mValue = v;
            UpdateLabel();
            UIInput previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    /// <summary>
    /// Selection is only this static field in the stub; NGUI's UIInput selects and deselects
    /// through UICamera.selectedObject, which is never touched here.
    /// </summary>
    public bool isSelected { get { return selection == this; } set { if (value) selection = this; else if (selection == this) selection = null; } }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
    }
}
