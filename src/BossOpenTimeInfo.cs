/*
 * Lists the guild bosses using pooled rows. Every cached row is hidden first; rows are then
 * reactivated in order, and new ones are created under the grid once the pool runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
public class BossOpenTimeInfo : MonoBehaviour {
	public UIScrollView  m_scrollview;
	public UIGrid      m_grid;
	public GameObject  mSpriteHint; //prize hint
	private List<BossOpenTimeInfoItem> mCacheItem = new List<BossOpenTimeInfoItem>();
	public string itempath = "UI/Prefabs/Guild/BossOpenTimeInfoItem";
	void Awake () {
	}
	
	void OnEnable () {
		mSpriteHint.SetActive(GuildDataMgr.Instance.CanAward());
		
		List<Configs.GuildLevel> boosslist = GuildDataMgr.Instance.GetGuildBossIDAndLevel ();
		int count = 0;
		for (int i = 0; i < mCacheItem.Count; i++) {
			mCacheItem[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < boosslist.Count; i++) {

            // Entries with bossId 0 are skipped and take no row. For example, 5 entries with one
            // such entry and 3 cached rows reuse all 3 rows and create 1 more.
            if (boosslist[i].bossId == 0)
            {
                continue;
            }
			BossOpenTimeInfoItem instance = null;
			if(mCacheItem.Count > count){
				instance = mCacheItem[count];
				instance.gameObject.SetActive(true);
			}
			else{
				GameObject _item = NGUITools.AddChild(m_grid.gameObject,CoreEntry.gResLoader.Load(itempath,true) as GameObject);
				instance = _item.GetComponent<BossOpenTimeInfoItem>();
				mCacheItem.Add(instance);
			}
			count++;
			instance.setItem(boosslist[i]);
		}
		
		m_grid.repositionNow = true;
		
	}
	
	void OnDisable () { 
	} 
}
