/*
 * Shows an item tip at the pressed object's position while it is held and hides the tip on
 * release, taking the item id from the pressed object's name.
 */
using System;
using Extension;
using RENNOTIA;
using UnityEngine;
using Configs;

public class ItemPress : MonoBehaviour
{
    void Start()
    {
        UIEventListener.Get(gameObject).onPress = OnPressIcon;
    }
    void OnPressIcon(GameObject obj, bool state)
    {
        if (state)
        {
            // The object's name must be a plain integer or Int32.Parse throws; LeaguePoolPanel
            // renames its reward icons to item ids to match this.
            int itemId = System.Int32.Parse(obj.name);
            ItemTips itemTips = MainPanelMgr.Instance.ShowDialog("ItemTips", true) as ItemTips;
            itemTips.SetDetail(obj.transform.position, itemId);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }
}
