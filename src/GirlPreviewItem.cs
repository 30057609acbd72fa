/*
 * Forms one row of the level preview. Awake finds the row's level, icon and name widgets by child
 * name. It then spawns five property labels into its grid, which GirlLevelPreviewUI fills in
 * attribute order.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GirlPreviewItem : MonoBehaviour
{
    public UILabel m_LabelLevel;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UIGrid m_Grid;
    public List<UILabel> m_LabelList = new List<UILabel>();

    void Awake()
    {
        m_LabelList.Clear();
        m_LabelLevel = FindComponentDeepSearch<UILabel>("LabelLevel");
        m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");

        m_Grid.DestroyAll();
        for (int i = 0; i < 5; ++i)
		{
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Girl/PropertyLabelItem") as GameObject);
            m_LabelList.Add(obj.GetComponent<UILabel>());
        }
        m_Grid.Reposition();
    }

    public T FindComponentDeepSearch<T>(string name) where T : UnityEngine.Component
    {
        // Without arguments, GetComponentsInChildren also checks this object itself and skips
        // inactive children. The first exact name match in hierarchy order is returned, and null
        // comes back when nothing matches.
        T[] comps = gameObject.transform.GetComponentsInChildren<T>();
        for (int i = 0; i < comps.Length; ++i)
        {
            if (comps[i].name.CompareTo(name) == 0)
            {
                return comps[i];
            }
        }
        return null;
    }
}
