/*
 * Groups storeprice table rows by storeid and returns prices for a store entry and a purchase
 * count. The first read of Instance fills the static g_Dict. GetPrice and GetPriceList read g_Dict
 * directly, so they find nothing until Instance has been read once.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

public class StorePriceMgr
{
    private static StorePriceMgr m_StorePriceMgr = null;
	public static Dictionary<int,List<storeprice>> g_Dict = new Dictionary<int,List<storeprice>>();

    public static StorePriceMgr Instance
	{
		get
		{
			if(m_StorePriceMgr==null)
			{
				m_StorePriceMgr = new StorePriceMgr();
                CsvTable table = CsvMgr.Instance.loadFile("storeprice");
				if(table!=null)
				{
					for(int i=0;i<table.mList.Count;++i)
					{
						storeprice v=table.mList[i] as storeprice;
						if(v!=null)
						{
							if(g_Dict.ContainsKey(v.storeid))
								g_Dict[v.storeid].Add(v);
							else
							{
								List<storeprice> list = new List<storeprice>();
								list.Add(v);
								g_Dict.Add(v.storeid,list);
							}
						}
					}
				}
			}
			return m_StorePriceMgr;
		}
	}

    public int GetPrice(int id,int times)
    {
		if(!g_Dict.ContainsKey(id))
		{
            Debug.LogError("storeprice表里没有id为" + id + "的项");
			return -1;
		}
		List<storeprice> slist = g_Dict[id];
		for(int i=0;i<slist.Count;++i)
		{
			storeprice v = slist[i] as storeprice;
			// The first row whose rightinterval is at least times wins, so rows must be in rising
			// interval order: with intervals 5 and 10, times 7 gets the second row's price.
			if(times <= v.rightinterval)
			{
				return v.price;
			}
		}
		// Counts above every interval get the last row's price.
		return slist[slist.Count-1].price;
    }

	public List<storeprice> GetPriceList(int id)
	{
		if(!g_Dict.ContainsKey(id))
		{
            Debug.LogError("storeprice表里没有id为" + id + "的项");
			return null;
		}
		return g_Dict[id] as List<storeprice>;
	}
}
