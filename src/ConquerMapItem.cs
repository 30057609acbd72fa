/*
 * One chapter tile on the map overview. Init binds a chapter record and draws it greyed with a
 * mask when its ID is above the current chapter. Start hooks a click that reports the chapter ID
 * to the supplied callback.
 */
using UnityEngine;
using Configs;
using Extension;

public class ConquerMapItem : MonoBehaviour
{
    public UISprite m_NameIcon;
    public UnityEngine.GameObject m_MapMask;

    private Configs.ConquerTheWorld M_Data;
    private System.Action<int> m_CallBack;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClickMap;
    }
    public void Init(Configs.ConquerTheWorld data , UIAtlas noramlAtlas , UIAtlas grayAtlas, int curConquerID ,System.Action<int> callBack = null)
    {
        M_Data = data;
        if (M_Data == null)
            return;
        // The current chapter itself is drawn as open; only higher IDs are locked.
        if (M_Data.iD > curConquerID)
        {
            m_MapMask.transform.SetActiveEx(true);
            m_NameIcon.atlas = grayAtlas;
            m_NameIcon.color = Color.gray;
        }
        else
        {
            m_MapMask.transform.SetActiveEx(false);
            m_NameIcon.atlas = noramlAtlas;
            m_NameIcon.color = Color.white;

        }
        m_CallBack = callBack;
    }

    void OnClickMap(GameObject obj)
    {
        // A tile with no record, such as one past the end of the table, ignores clicks.
        if (M_Data == null)
            return;
        if (m_CallBack != null)
            m_CallBack(M_Data.iD);
    }
}
