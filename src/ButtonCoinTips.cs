/*
 * Press-and-hold item tip: pressing down opens ItemTips for m_ItemId, placed at the button's world
 * position, and releasing hides it again.
 */
using UnityEngine;

public class ButtonCoinTips : MonoBehaviour {

    public int m_ItemId;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onPress = OnItemPress;
    }

    private void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tipsPane = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);

            tipsPane.SetDetail(obj.transform.position, m_ItemId);
        }
        else
        {
            //隐藏面板
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }

}
