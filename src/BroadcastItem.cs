/*
 * Shows the item tip dialog for m_Id while this object is pressed and hides it on release; Start
 * attaches the press handler to the object's own GameObject.
 */
using UnityEngine;

public class BroadcastItem : MonoBehaviour
{
    public UILabel m_labelName;
    public UILabel m_labelItemName;
    [HideInInspector]
    public int m_Id;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = OnIconPress;
    }

    public void OnIconPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips comp = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            comp.SetDetail(obj.transform.position, m_Id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
}
