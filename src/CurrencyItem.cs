/*
 * Lists every record of the Currency table as rows in a grid, reusing row objects kept in
 * m_CurrencyList across openings. Show fills or creates rows by index and asks the grid to
 * reposition, and Hide parks every pooled row under m_ItemRoot so the next Show can reattach them.
 */
using Configs;
using Extension;
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

public class CurrencyItem : OptionItem
{
    const string m_ItemPath = "UI/Prefabs/SysConfig/CurrencyListItem";
    public UISprite m_TabSprite;
    public UILabel m_TabLabel;
    public UIGrid m_Grid;
    public Transform m_ItemRoot;
    /// <summary>
    /// Pool of row objects; index i serves table record i on each Show.
    /// </summary>
    List<GameObject> m_CurrencyList = new List<GameObject>();
    public override void Show()
    {
        if (GameOptions.ShowCurreny)
        {
            m_TabSprite.spriteName = string.Empty;
            m_TabLabel.text = string.Empty;
        }
        else
        {
            m_TabSprite.spriteName = "BB_on_btn";
            m_TabLabel.text = "货币";
        }
        CsvTable table = CsvMgr.Instance.loadFile("Currency");
        for (int i = 0; i < table.mList.Count; i++)
        {
            GameObject obj = null;
            // Rows already created are reattached to the grid and only missing ones are
            // instantiated, so the pool grows to the largest table seen.
            if (i < m_CurrencyList.Count)
            {
                obj = m_CurrencyList[i];
                obj.transform.SetItemEx(m_Grid.transform);
            }
            else
            {
                obj = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load(m_ItemPath) as GameObject);
                m_CurrencyList.Add(obj);
            }
            CurrencyLisItem item = obj.GetComponent<CurrencyLisItem>();
            item.Init(table.mList[i] as Configs.Currency);
        }
        m_Grid.repositionNow = true;
    }
    public override void Hide()
    {
        for (int i = 0; i < m_CurrencyList.Count; i++)
        {
            m_CurrencyList[i].transform.SetItemEx(m_ItemRoot);
        }
    }
}
