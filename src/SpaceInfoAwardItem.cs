/*
 * Shows an item tooltip while the award icon is held down and hides it on release, using the
 * ItemID set from outside. Start hooks the press handler to the item's own GameObject.
 */
using UnityEngine;

public class SpaceInfoAwardItem : MonoBehaviour
{
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelNumber;
    private int m_itemID;

    public int ItemID
    {
        set { m_itemID = value; }
        get { return m_itemID; }
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = OnItemPress;
    }

    public void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            Vector3 pos = obj.transform.position;
            Vector3 position = new Vector3(pos.x, obj.transform.position.y + 10.0f, obj.transform.position.z);
            // The tooltip is placed at the pressed object's position, and its count label is
            // always set to 1.
            tips.SetDetail(obj.transform.position, ItemID);
			tips.m_LabelNumber.text = "1";
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
}
