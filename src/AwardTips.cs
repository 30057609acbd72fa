/*
 * Reward list: AddItem instantiates a SimpleItem under the grid with an item id and count and
 * repositions after each add, and Clear destroys all entries.
 */
using UnityEngine;

public class AwardTips : Common_Base {


    public UIGrid m_Grid;

    public void Awake()
    {
           

    }

    public void Clear()
    {
        m_Grid.DestroyAll();
    }

    public void AddItem(int id,int num)
    {
        GameObject gItem = NGUITools.AddChild(m_Grid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", typeof(GameObject)));
        SimpleItem si = gItem.GetComponent<SimpleItem>();
        si.Init(id, num);
        
        m_Grid.Reposition();


    }

}
