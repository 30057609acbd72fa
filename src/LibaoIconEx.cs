/*
 * Caches the UI parts of a gift icon on Awake: the sprite on this object becomes the icon, and the
 * quarity, number and name children supply the other parts.
 */
using UnityEngine;

public class LibaoIconEx : MonoBehaviour
{
    public UISprite mIcon = null;
    public UISprite mQuarity = null;
    public UILabel mNumber = null;
    public UILabel mName = null;

    void Awake()
    {
        mIcon = transform.GetComponent<UISprite>();
        Transform findQ = transform.Find("quarity");
        mQuarity = findQ.GetComponent<UISprite>();
        Transform findN = transform.Find("number");
        mNumber = findN.GetComponent<UILabel>();
        Transform findName = transform.Find("name");
        mName = findName.GetComponent<UILabel>();
    }
}
