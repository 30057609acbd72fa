/*
 * Turns clicks on an enemy row's PK button and icon into index callbacks, with the index parsed
 * from the row GameObject's name; Start attaches both listeners.
 */
using UnityEngine;

public class EnemyItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelLevel;
    public UILabel m_LabelName;
    public UILabel m_LabelRank;
    public UILabel m_LabelPower;

    public GameObject M_ButtonPK;
    public UILabel m_ButtonLabel;
    public UISprite m_ButtonTag;

    public delegate void IndexCallbackPtr(int index);
    [HideInInspector]
    public IndexCallbackPtr PKCallback;
    [HideInInspector]
    public IndexCallbackPtr IconCallback;

    void Start()
    {
        UIEventListener.Get(M_ButtonPK).onClick = OnPKClick;
        UIEventListener.Get(m_SpriteIcon.gameObject).onClick = OnIconClick;
    }

    void OnPKClick(GameObject obj)
    {
        if (PKCallback != null)
        {
            // The GameObject name must be a plain integer, such as "3"; any other name makes
            // int.Parse throw before the callback runs.
            int mIndex = int.Parse(gameObject.name);
            PKCallback(mIndex);
        }
    }

    void OnIconClick(GameObject obj)
    {
        if (IconCallback != null)
        {
            int mIndex = int.Parse(gameObject.name);
            IconCallback(mIndex);
        }

    }

}
