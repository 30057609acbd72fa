/*
 * A sign-in reward cell that shows an item tooltip while pressed and hides it on release.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class SignInAwardItem : MonoBehaviour
{
    public BagItem m_BagItem;
    public UILabel m_LabelDay;
    public UILabel m_LabelVipLevel;
    public GameObject m_Getted;
    public GameObject m_Retroactive;
    public UISprite m_SpriteHint;
    public SignRecordItemType m_Type;
    public int mItemId;

    void Start()
    {
        // Listens for presses on the cell's own object.
        UIEventListener.Get(gameObject).onPress = OnItemPress;
    }

    public void OnItemPress(GameObject obj, bool state)
    {
        if (mItemId == 0)
            return;
        // No tooltip for an empty cell, or while the retroactive marker or hint sprite is visible.
        if (m_Retroactive.activeInHierarchy || m_SpriteHint.gameObject.activeInHierarchy)
            return;
        if (state)
        {
            ItemTips pannel = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
            // The tooltip is anchored at the count label's world position.
            pannel.SetDetail(m_BagItem.m_LabelNumber.gameObject.transform.position, mItemId);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }
}
