/*
 * Shows one card in the UI. Assigning CardAttr sets CardResID, which looks up the card record and
 * fills the name label and the camp and job sprites through the static maps. A handler registered
 * with registerItemOnClick gets the resource ID on click.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class CardItem : MonoBehaviour {

	private int cardID;


	private int cardResID;


	public UILabel cardName;
	public UISprite country;
	public UISprite job;
	public UISprite elements;


	/// <summary>
	/// Keys are CardCamp values; a record camp missing here makes the CardResID setter throw
	/// KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, string > campNameMap = new Dictionary<int, string >(){
		{(int)CardCamp.CAMP_WEI,"WJ_wgg_icon"},
		{(int)CardCamp.CAMP_SHU,"WJ_sg_icon"},
		{(int)CardCamp.CAMP_WU,"WJ_wg_icon"},
		{(int)CardCamp.CAMP_QUN,"WJ_qx_icon"}
	};


	public static Dictionary<int, string > jobMap = new Dictionary<int, string >(){
		{(int)CardJob.JOB_WuJiang,"mf_icon"},
		{(int)CardJob.JOB_RouDun,"ll_icon"},
		{(int)CardJob.JOB_MouShi,"mj_icon"}

	};
	

	public enum CardCamp{
		CAMP_WEI = 1,
		CAMP_SHU = 2,
		CAMP_WU = 3,
		CAMP_QUN = 4
	}

	public enum CardJob{
		JOB_WuJiang = 1,
		JOB_RouDun = 2,
		JOB_MouShi = 3
	}

	/// <summary>
	/// Gets or sets the card I.
	/// </summary>
	/// <value>The card I.</value>
	public int CardID {
		get {
			return cardID;
		}
		set {
			cardID = value;
		}
	}

	private RENNOTIA.BaseAttr mCardAttr;
	/// <summary>
	/// Gets or sets the card attribute.
	/// </summary>
	/// <value>The card attribute.</value>
	public RENNOTIA.BaseAttr CardAttr {
		get {
			return mCardAttr;
		}
		set {
			mCardAttr = value;
			// Assigning the resource ID here also refreshes the display.
			CardResID = value.ResID;
		}
	}
				
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public delegate void ItemOnClickDelegate(int itemID);
	
	private ItemOnClickDelegate mItemOnClick;


	public int CardResID {
		get {
			return cardResID;
			
		}
		set {
			cardResID = value;
			Card table= CsvLoader.GetRecordCard(cardResID);
			// If the label isn't wired or no record exists, only the ID is stored.
			if(cardName != null && table != null){
				cardName.text = table.name;
				country.spriteName = campNameMap[table.cardCamp];
				job.spriteName = jobMap[table.cardJob];
			} 
		}
	}
		
	/// <summary>
	/// Replaces any earlier handler rather than adding to it.
	/// </summary>
	public void registerItemOnClick(ItemOnClickDelegate itemOnClick){
		mItemOnClick = itemOnClick;
	}
	
	virtual protected void OnClick() {
		// registerItemOnClick must run first, because the delegate is invoked unchecked.
		mItemOnClick(CardResID);
	}

}
