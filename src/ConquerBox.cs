/*
 * Shows one reward box for a map of a conquest chapter and works out whether its reward is already
 * taken, claimable or locked. Clicks are passed back through the optional callback with the
 * chapter ID and map index.
 */
using Configs;
using Extension;
using RENNOTIA;
using UnityEngine;

// A18_MapReward
public class ConquerBox : MonoBehaviour
{
    public delegate void ClickBoxCallback(int conquerID, int mapIndex);

    public UISprite m_BoxIcon;
    public GameObject m_BoxEffect;
    public UILabel m_BoxNum;

    private int m_ConquerID;
    private int m_MapIndex;
    ClickBoxCallback m_Callback;
    private int m_State;                    // 0:已领取 1:可领取 -1未通关

    private string OPEN_SPRITE = "box_open";
    private string CLOSE_SPRITE = "box_close";

    public int ConquerID { get { return m_ConquerID; } }
    public int MapIndex { get { return m_MapIndex; } }

    /// <summary>
    /// The click handler is assigned rather than added, so repeated Init calls leave a single
    /// handler.
    /// </summary>
    public void Init(int conquerID, int mapIndex, int curID, int curIndex, ConquerBox.ClickBoxCallback callback = null)
    {
        UIEventListener.Get(gameObject).onClick = OnClickBox;

        m_ConquerID = conquerID;
        m_MapIndex = mapIndex;
        m_Callback = callback;
        ConquerTheWorld record = CsvLoader.GetRecordConquerTheWorld(m_ConquerID);
        MapDesc mapRecord = CsvLoader.GetRecordMapDesc(record.map[mapIndex]);
        m_BoxNum.text = mapRecord.name;

        if (FbPassMgr.Instance.IsPassReward(record.map[m_MapIndex]))
        {
            // Map index 7 uses the _bai variant of both the open and the closed sprite.
            m_BoxIcon.spriteName = mapIndex != 7 ? OPEN_SPRITE : OPEN_SPRITE + "_bai";
            m_BoxEffect.transform.SetActiveEx(false);
            m_State = 0;
        }
        else
        {
            m_BoxIcon.spriteName = mapIndex != 7 ? CLOSE_SPRITE:CLOSE_SPRITE + "_bai";
            PassData pass = FbPassMgr.Instance.GetPassData(mapRecord.iD);
            // Claimable only when the map has pass data with nonzero times and lies before the
            // player's progress. With curID 3 and curIndex 2, chapter 2 at any index qualifies,
            // and so does chapter 3 index 1; chapter 3 index 2 does not.
            if(pass != null && pass.times != 0)
            {
                if(conquerID < curID || (conquerID == curID && mapIndex < curIndex))
                {
                    m_State = 1;
                    m_BoxEffect.transform.SetActiveEx(true);
                    return;
                }
            }
            m_State = -1;
            m_BoxEffect.transform.SetActiveEx(false);
        }
    }

    public int BoxState { get { return m_State; } }

    void OnClickBox(GameObject obj)
    {
        if(m_Callback != null)
        {
            m_Callback(m_ConquerID, m_MapIndex);
        }
    }
}
