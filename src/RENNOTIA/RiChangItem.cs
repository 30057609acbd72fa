/*
 * Shows one daily-instance challenge entry. SetChallengItme loads the challenge, its map
 * description and its drop list from CSV configs, then fills in the name, description, star rating
 * and reward icons, and keeps the drop ids in itemId. Pressing a reward icon finds that icon's id
 * by slot index and opens or hides the item tip. lingqu checks the daily limit and bag space, then
 * sends the challenge request for the stored nChallengId.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	public class RiChangItem : MonoBehaviour {

		public UILabel desc;
		public	UILabel mName;

		public int nChallengId;
    	public UISprite[] mItems;
   	    public UIStart mStart;

        /// <summary>
        /// Copy of the configured drop ids, indexed like mItems. It stays null until
        /// SetChallengItme gets through its lookups, and until then presses report item id 0.
        /// </summary>
        private List<int> itemId;
   		/// <summary>
   		/// Hooks every icon slot to OnItemPress, so mItems must be assigned in the scene before
   		/// Awake runs.
   		/// </summary>
   		void Awake(){

            for (int i = 0; i < mItems.Length; i++)
            {
                UIEventListener.Get(mItems[i].gameObject).onPress += OnItemPress;
            }
		}
        public void OnItemPress(GameObject obj, bool state)
        {
            int Id=0;
            // Matches the pressed object to its slot, so a press on slot 2 reads itemId[2].
            for (int i = 0; i < mItems.Length; i++)
            {
                if (mItems[i].gameObject == obj)
                {
                    if (itemId != null)
                    Id = itemId[i];
                }
            
            }
            // state is true on press and false on release, so the tip stays up only while the icon
            // is held.
            if (state)
            {
                ItemTips ui = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
                Vector3 p;
                Vector3 box = obj.transform.position;
                p = new Vector3(box.x, obj.transform.position.y + 10.0f, obj.transform.position.z);
                ui.SetDetail(obj.transform.position, Id);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips", true);
            }
       }
        public void OnItemClick(GameObject obj)
        {
            for (int i = 0; i < mItems.Length; i++)
            {
                if (mItems[i].gameObject == obj)
                {
                    if (itemId != null)
                    sourceWindow.ShowSourceItem(itemId[i]);
                    return;
                }
            }
        }

		void Start () {
		
		}
		
   		public void lingqu(){

   			Configs.GlobalConfigure config = Configs.CsvLoader.GetRecordGlobalConfigure(1);
   			// Entry is refused once the refresh count equals the daily count in global config
   			// record 1. The bag check follows, and only after both does the request go out and the
   			// connect-start event fire.
   			if(RiChangeWnd.refshTime == config.richangfubentimes){
   				Tips.SetTipsText("今日挑战次数已用完");
   				return;
   			}

			if(ItemCommonFunc.IsFullBag())
			{
				ItemCommonFunc.FullBagTips();
				return;
			}
   			NetLogicGame.Instance.sendReqRichangfuben(nChallengId);
   			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
   		}
   		
   		public void SetChallengItme(int id){

			// Selecting the current challenge again does nothing, which skips the config lookups
			// and the icon rebuild.
			if(nChallengId == id){
				return;
			}

		  	nChallengId = id;

   			Configs.RichangfubenChallenge cal = Configs.CsvLoader.GetRecordRichangfubenChallenge(id);
   			if(cal == null){
				RENNOTIA.LogMgr.ErrorLog("请检查：RichangfubenChallenge id:" + id);
   				return;
   			}

   			Configs.MapDescNum mapdescnum = Configs.CsvLoader.GetRecordMapDescNum(cal.mapid);
   			if(mapdescnum == null ){
   				RENNOTIA.LogMgr.ErrorLog("没找到map :" + cal.mapid);
   				return;
   			}	

   			Configs.MapDesc md = Configs.CsvLoader.GetRecordMapDesc(cal.mapid);
   			if(md == null){
   				RENNOTIA.LogMgr.ErrorLog("没找到map :" + cal.mapid);
   				return;
   			}

   			mStart.SetCurValue(md.StarLevel);

   			desc.text = md.missionDescription;

   			mName.text = md.name;
		
			int j = 0;

			// The loop reads item and itemcount by the same index for every slot, so both config
			// arrays need at least as many entries as mItems. Slots whose id has no item data are
			// hidden.
			itemId = new List<int>(mapdescnum.item);
            for (int i = 0; i < mItems.Length; i++)
            {
            	ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(mapdescnum.item[i]);
            	mItems[i].gameObject.SetActive(true);
            	if(item == null){
            		mItems[i].gameObject.SetActive(false);
            		continue;
            	}

            	j++;
            	
				UISprite su = mItems[i].transform.Find("quarity").GetComponent<UISprite>();
				ItemCommonFunc.SetIconBySplitName(ref mItems[i], item.ItemIcon);
				ItemCommonFunc.setQuartyByItemDataInfo(ref su, item);
				UILabel number = mItems[i].transform.Find("number").GetComponent<UILabel>();
				number.gameObject.SetActive(true);
				number.text = mapdescnum.itemcount[i].ToString();
            }
   		}
   	}
}
