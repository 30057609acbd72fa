/*
 * Turns server messages, delivered as game events, into updates of the client's bag, hero cards,
 * chat, shop, recharge and VIP state, then raises UI events so panels redraw. ResisterMsg must run
 * on the shared instance before any message arrives, and the handlers cast
 * EventParameter.msgParameter to their message type. Bag entries are built by addOneItem from the
 * item config table and found again by guid through BagMgr. Equipment handlers tag items with the
 * wearing hero's uid (mRoleID) and fill the hero's EquipArray so CardMgr can recompute stats. Tip
 * messages are rendered by filling '$' placeholders in table templates through ReplaceFirst; the
 * only instance state is the last seen VIP level.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Configs;
using LitJson;
using RENNOTIA;
using UnityEngine;

namespace RENNOTIA
{
	/// <summary>
	/// Holds the listener methods for the server message events; the bag handlers finish by raising
	/// GE_UI_BAG_REFSH, and most of them GE_UI_CARD_INFO as well, so views redraw from the changed
	/// data.
	/// </summary>
	public class NetMsgClientWarpper
	{
		/// <summary>
		/// Created on the first read and reused after that, so every caller, including the
		/// delegates ResisterMsg registers, shares one object and its vip field.
		/// </summary>
		public static NetMsgClientWarpper Instance
		{
			get
			{
				if (NetMsgClientWarpper.s_netMsgItem == null)
				{
					NetMsgClientWarpper.s_netMsgItem = new NetMsgClientWarpper();
				}
				return NetMsgClientWarpper.s_netMsgItem;
			}
		}

		/// <summary>
		/// Puts vip back to the -1 sentinel, so the next main-role property message only records
		/// the VIP level and plays no level-up effect.
		/// </summary>
		public void Release()
		{
			this.vip = -1;
		}

		/// <summary>
		/// Binds each server message event to its handler on CoreEntry.gEventMgr. Until this runs
		/// none of the handlers below receive anything, and because the delegates target this
		/// object it should be called on Instance.
		/// </summary>
		public void ResisterMsg()
		{
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_INITLIST, new EventMgr.EventFunction(this.onCardInitList));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_DELITEM, new EventMgr.EventFunction(this.onEventBagDelItem));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_ADDITEM, new EventMgr.EventFunction(this.onEventBagAddItem));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_INITLIST, new EventMgr.EventFunction(this.onEventBagInitlist));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_UPDATEITEM, new EventMgr.EventFunction(this.onEventBagUpdateItem));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_UPDATEITEMS, new EventMgr.EventFunction(this.onEventBagUpdateItemS));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PET_DATA_UPDATE, new EventMgr.EventFunction(this.onEventPetDataUpdate));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_UPDATEITEMCOUNT, new EventMgr.EventFunction(this.onEventBagUpdateItemCount));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_CHANGE, new EventMgr.EventFunction(this.onEventEquipChange));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_JINJIE, new EventMgr.EventFunction(this.onEventjinjie));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_UP, new EventMgr.EventFunction(this.onEventEquipUp));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_UP_ALL, new EventMgr.EventFunction(this.onEventEquipUpAll));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_STRONG, new EventMgr.EventFunction(this.onEventEquipStrong));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_UPGRADE, new EventMgr.EventFunction(this.onEventJewelUpgrade));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LOTTERY_RESULT, new EventMgr.EventFunction(this.onEventLotteryResult));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LOTTERY_DATA, new EventMgr.EventFunction(this.onEventLotteryData));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CHAT, new EventMgr.EventFunction(this.onEventChat));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PRIVATE_CHAT, new EventMgr.EventFunction(this.onEventPrivateChat));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYTILI_TIMES, new EventMgr.EventFunction(this.OnEventBuyTiliTimes));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYTILI, new EventMgr.EventFunction(this.OnEventBuyTili));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYHUOLI_TIMES, new EventMgr.EventFunction(this.OnEventBuyHuoliTimes));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYHUOLI, new EventMgr.EventFunction(this.OnEventBuyHuoli));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNT_STORES_BUY_TIME, new EventMgr.EventFunction(this.OnEventDiscountStoresBuyTime));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNT_STORES_RECOVERY_TIME, new EventMgr.EventFunction(this.OnEventDiscountStoresTime));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNTSTORESINFO, new EventMgr.EventFunction(this.OnEventDiscountStoresInfo));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DISCOUNTSTORESBUYITEM, new EventMgr.EventFunction(this.OnEventDiscountStoresBuyItem));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TILI_RECOVERY_TIME, new EventMgr.EventFunction(this.OnEventTiLiTime));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_HUOLI_RECOVERY_TIME, new EventMgr.EventFunction(this.OnEventRecoverTime));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYGOLD_TIMES, new EventMgr.EventFunction(this.OnEventBuyGoldTimes));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYGOLD, new EventMgr.EventFunction(this.OnEventBuyGold));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_INFO, new EventMgr.EventFunction(this.OnEventRechargeInfo));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, new EventMgr.EventFunction(this.OnEventRechargeSuccess));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIPBAG_INFO, new EventMgr.EventFunction(this.OnEventVipBag_Info));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIPBAG_RESULT, new EventMgr.EventFunction(this.OnEventVipBagResult));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_AWARD_RESULT, new EventMgr.EventFunction(this.OnEventRecharge_award_result));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TAKE_FIRSTRECHARGE_AWARD_RESULT, new EventMgr.EventFunction(this.OnEventFirstRechargeAwardResult));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_TUPO, new EventMgr.EventFunction(this.OnEventEquipTupo));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_COMPOSEITEM, new EventMgr.EventFunction(this.OnEventEquipComposeItem));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_STRONG, new EventMgr.EventFunction(this.OnEventBingshuStrong));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_TUPO, new EventMgr.EventFunction(this.OnEventBingshuTuPo));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_JINGLIAN, new EventMgr.EventFunction(this.OnEventBingshuJingLian));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_LIANHUA, new EventMgr.EventFunction(this.OnEventBingshuLianhua));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDDATA_RET, new EventMgr.EventFunction(this.OnEventSdDataRet));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SDDATA_RET_EX, new EventMgr.EventFunction(this.OnEventSdDataRetEx));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TIPMSG, new EventMgr.EventFunction(this.OnEventTipsMgr));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SERVER_TIME, new EventMgr.EventFunction(this.OnMsgServerTime));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, new EventMgr.EventFunction(this.OnMsgMainRoleProerty));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_UP, new EventMgr.EventFunction(this.OnWingLevelUp));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_SKILL_UPDATE, new EventMgr.EventFunction(this.OnWingSkillUpdate));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_SKILL_REFRESH, new EventMgr.EventFunction(this.OnWingSkillRefresh));
		}

		/// <summary>
		/// For every pet in the list, looks up each of its fifteen equip guids in the bag and marks
		/// the items it finds as worn by that pet (mRoleID = petuid), then has CardMgr recompute
		/// the pet from its equipment. Guids not in the bag, such as 0 for an empty slot, are
		/// skipped, so the bag must already be filled by onEventBagInitlist for these ownership
		/// marks to land.
		/// </summary>
		public void onCardInitList(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetSendList msgData_sPetSendList = paramter.msgParameter as MsgData_sPetSendList;
			using (List<MsgData_stPetData>.Enumerator enumerator = msgData_sPetSendList.petdata.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MsgData_stPetData data = enumerator.Current;
					ItemDataInfo itemDataInfo = null;
					BagMgr.Instance.GetItemByIndex(data.equip1, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip2, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip3, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip4, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip5, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip6, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip7, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip8, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip9, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip10, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip11, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip12, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip13, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip14, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip15, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					PlayerAttr pcard = CardMgr.Instance.getCardByUID(data.petuid);
					// Runs once per pet after all fifteen slots are tagged, so the recompute sees
					// the pet's complete set of worn items.
					CardMgr.Instance.onEquipDataChange(data.petuid);
				}
			}
		}

		/// <summary>
		/// Removes the item by its guid, then raises the bag refresh with the incoming parameter
		/// unchanged and the card info refresh with null.
		/// </summary>
		public void onEventBagDelItem(GameEvent ge, EventParameter paramter)
		{
			MsgData_sDelItem msgData_sDelItem = paramter.msgParameter as MsgData_sDelItem;
			BagMgr.Instance.DeleteItemByIndex(msgData_sDelItem.itemguid);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// Logs the guid, id and count of the new item, adds it through addOneItem, and refreshes
		/// both the bag and card views.
		/// </summary>
		public void onEventBagAddItem(GameEvent ge, EventParameter paramter)
		{
			MsgData_sAddItem msgData_sAddItem = paramter.msgParameter as MsgData_sAddItem;
			LogMgr.UnityLog(string.Format("onAddItem itemguid:{0} itemid:{1} itemcnt:{2}", msgData_sAddItem.item.itemguid, msgData_sAddItem.item.itemid, msgData_sAddItem.item.count));
			this.addOneItem(msgData_sAddItem.item);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// Adds every item of the initial bag list through addOneItem. A null message or a null
		/// list is logged and ignored with no refresh; an empty list still raises the bag refresh.
		/// Only the bag view is notified here, not card info.
		/// </summary>
		public void onEventBagInitlist(GameEvent ge, EventParameter paramter)
		{
			MsgData_sInitBagItem msgData_sInitBagItem = paramter.msgParameter as MsgData_sInitBagItem;
			if (msgData_sInitBagItem == null)
			{
				Debug.LogError("获取背包数据错误!");
				return;
			}
			if (msgData_sInitBagItem.items == null)
			{
				Debug.LogError("获取背包数据错误!");
				return;
			}
			for (int i = 0; i < msgData_sInitBagItem.items.Count; i++)
			{
				this.addOneItem(msgData_sInitBagItem.items[i]);
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
		}

		/// <summary>
		/// Overwrites an existing bag entry in place from a full item record. An unknown guid
		/// changes nothing but both refresh events still fire; an item id with no config row is
		/// logged and the method returns before either event.
		/// </summary>
		public void onEventBagUpdateItem(GameEvent ge, EventParameter paramter)
		{
			MsgData_stBagItemInfo msgData_stBagItemInfo = paramter.msgParameter as MsgData_stBagItemInfo;
			ItemDataInfo itemDataInfo = null;
			BagMgr.Instance.GetItemByIndex(msgData_stBagItemInfo.itemguid, out itemDataInfo);
			if (itemDataInfo != null)
			{
				itemDataInfo.ItemID = msgData_stBagItemInfo.itemid;
				itemDataInfo.Count = msgData_stBagItemInfo.count;
				// The config is looked up again from the new item id, since the record may carry a
				// different id than the entry held before.
				itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(itemDataInfo.ItemID);
				if (itemDataInfo.ItemConfig == null)
				{
					Debug.LogError("更新物品信息出错，请检查!!!");
					return;
				}
				if (itemDataInfo.ItemConfig != null)
				{
					// The copied fields depend on the category, the same mapping addOneItem uses:
					// equipment keeps level and strong as star level; bingshu also keeps dura as
					// refine level and duraMax as refine exp; a jewel takes its star level from
					// the config quality; a wing keeps level, duraMax and its skill guids; a wing
					// stone keeps only duraMax.
					if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
						itemDataInfo.ItemEquipAttr.mStarLevel = msgData_stBagItemInfo.strong;
					}
					else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
						itemDataInfo.ItemEquipAttr.mStarLevel = msgData_stBagItemInfo.strong;
						itemDataInfo.ItemEquipAttr.mRefineLevel = msgData_stBagItemInfo.dura;
						itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
					}
					else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
						itemDataInfo.ItemEquipAttr.mStarLevel = itemDataInfo.ItemConfig.itemQuality;
					}
					else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING)
					{
						itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
						itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
						// Copies the first skillcount skill guids; both ItemArray and wingskill
						// must hold at least that many entries. Slots past skillcount keep the
						// values they already had, since the entry is updated in place.
						for (int i = 0; i < msgData_stBagItemInfo.skillcount; i++)
						{
							itemDataInfo.ItemArray[i] = msgData_stBagItemInfo.wingskill[i];
						}
					}
					else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING_STONE)
					{
						itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
					}
				}
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// Batch form of onEventBagUpdateItem, applied to each record in list order. A record whose
		/// item id has no config row returns from the whole method, so the records after it are not
		/// applied and neither refresh event fires; records with an unknown guid are simply passed
		/// over.
		/// </summary>
		public void onEventBagUpdateItemS(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBagItemUpdate msgData_sBagItemUpdate = paramter.msgParameter as MsgData_sBagItemUpdate;
			for (int i = 0; i < msgData_sBagItemUpdate.items.Count; i++)
			{
				MsgData_stBagItemInfo msgData_stBagItemInfo = msgData_sBagItemUpdate.items[i];
				ItemDataInfo itemDataInfo = null;
				BagMgr.Instance.GetItemByIndex(msgData_stBagItemInfo.itemguid, out itemDataInfo);
				if (itemDataInfo != null)
				{
					itemDataInfo.ItemID = msgData_stBagItemInfo.itemid;
					itemDataInfo.Count = msgData_stBagItemInfo.count;
					itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(msgData_stBagItemInfo.itemid);
					if (itemDataInfo.ItemConfig == null)
					{
						Debug.LogError("下发玩家物品出错，请检查!!!");
						return;
					}
					if (itemDataInfo.ItemConfig != null)
					{
						if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
						{
							itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
							itemDataInfo.ItemEquipAttr.mStarLevel = msgData_stBagItemInfo.strong;
						}
						else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
						{
							itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
							itemDataInfo.ItemEquipAttr.mStarLevel = msgData_stBagItemInfo.strong;
							itemDataInfo.ItemEquipAttr.mRefineLevel = msgData_stBagItemInfo.dura;
							itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
						}
						else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
						{
							itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
							itemDataInfo.ItemEquipAttr.mStarLevel = itemDataInfo.ItemConfig.itemQuality;
						}
						else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING)
						{
							itemDataInfo.ItemEquipAttr.mLevel = msgData_stBagItemInfo.level;
							itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
							for (int j = 0; j < msgData_stBagItemInfo.skillcount; j++)
							{
								itemDataInfo.ItemArray[j] = msgData_stBagItemInfo.wingskill[j];
							}
						}
						else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING_STONE)
						{
							itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_stBagItemInfo.duraMax;
						}
					}
				}
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// Rebuilds each listed pet's card from the server record: identity, level, star, exp,
		/// breakthrough level, all fifteen equip guids, skill levels, wake-up data and buffs.
		/// Afterwards every card's relation list is refreshed and the card info view is raised
		/// once.
		/// </summary>
		public void onEventPetDataUpdate(GameEvent ge, EventParameter paramter)
		{
			if (CommonTools.IsEventMsgNull(paramter))
			{
				return;
			}
			MsgData_sPetDataUpdate msgData_sPetDataUpdate = paramter.msgParameter as MsgData_sPetDataUpdate;
			using (List<MsgData_stPetData>.Enumerator enumerator = msgData_sPetDataUpdate.petdata.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MsgData_stPetData data = enumerator.Current;
					// Each pet uid must already have a card in CardMgr, as the returned card is
					// used directly.
					PlayerAttr playerAttr = CardMgr.Instance.getCardByUID(data.petuid);
					playerAttr.setResID(data.petid);
					playerAttr.SetLevel(data.level);
					playerAttr.SetStarLevel(data.star);
					playerAttr.setExp(data.exp);
					playerAttr.setServerID(data.petuid);
					playerAttr.SetZhuZhan(ZhuZhanMgr.Instance.localZhuZhanData);
					playerAttr.TuPoLevel = data.quality;
					// Index n of EquipArray takes the guid of equip(n+1): index 0 holds equip1 and
					// index 14 holds equip15, the same indexing onEventEquipChange uses through
					// equipindex.
					playerAttr.EquipArray[0] = data.equip1;
					playerAttr.EquipArray[1] = data.equip2;
					playerAttr.EquipArray[2] = data.equip3;
					playerAttr.EquipArray[3] = data.equip4;
					playerAttr.EquipArray[4] = data.equip5;
					playerAttr.EquipArray[5] = data.equip6;
					playerAttr.EquipArray[6] = data.equip7;
					playerAttr.EquipArray[7] = data.equip8;
					playerAttr.EquipArray[8] = data.equip9;
					playerAttr.EquipArray[9] = data.equip10;
					playerAttr.EquipArray[10] = data.equip11;
					playerAttr.EquipArray[11] = data.equip12;
					playerAttr.EquipArray[12] = data.equip13;
					playerAttr.EquipArray[13] = data.equip14;
					playerAttr.EquipArray[14] = data.equip15;
					// Same ownership tagging as onCardInitList: each worn item found in the bag
					// gets this pet's uid.
					ItemDataInfo itemDataInfo = null;
					BagMgr.Instance.GetItemByIndex(data.equip1, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip2, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip3, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip4, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip5, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip6, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip7, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip8, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip9, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip10, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip11, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip12, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip13, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip14, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					BagMgr.Instance.GetItemByIndex(data.equip15, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = data.petuid;
						itemDataInfo = null;
					}
					// The three inborn skill levels are passed as one array in the order 1, 2, 3.
					playerAttr.SetSkillLevelData(new int[]
					{
						data.inbornskill1,
						data.inbornskill2,
						data.inbornskill3
					});
					playerAttr.WakeupLevel = data.juexinglevel;
					playerAttr.WakeupPropPercentList = data.juexingprop;
					// Each of the four acquired-skill ids is mapped to a buff through
					// HeroWakeupMgr.GetBuffByItem and stored in slot order 1 to 4.
					List<int> list = new List<int>();
					list.Add(HeroWakeupMgr.GetBuffByItem(data.acqskill1));
					list.Add(HeroWakeupMgr.GetBuffByItem(data.acqskill2));
					list.Add(HeroWakeupMgr.GetBuffByItem(data.acqskill3));
					list.Add(HeroWakeupMgr.GetBuffByItem(data.acqskill4));
					playerAttr.SetWakeupBuffList(list);
					playerAttr.SetGirlInfo(GirlMgr.Instance.GirlInfo);
				}
			}
			// Runs after every pet in the message is updated and covers all cards, not only the
			// updated ones, so each card's relation list is rebuilt from the current
			// qinYanCardList. Every entry of CardList must be a PlayerAttr or the cast throws.
			using (List<BaseAttr>.Enumerator enumerator2 = CardMgr.Instance.CardList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					PlayerAttr playerAttr2 = (PlayerAttr)enumerator2.Current;
					playerAttr2.SetQingYuanHeroes(CardMgr.Instance.qinYanCardList);
				}
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// series is used as the item guid here, and only the stack count is replaced. An unknown
		/// guid changes nothing, but both views are still refreshed.
		/// </summary>
		public void onEventBagUpdateItemCount(GameEvent ge, EventParameter paramter)
		{
			MsgData_sItemCountChange msgData_sItemCountChange = paramter.msgParameter as MsgData_sItemCountChange;
			ItemDataInfo itemDataInfo = null;
			BagMgr.Instance.GetItemByIndex(msgData_sItemCountChange.series, out itemDataInfo);
			if (itemDataInfo != null)
			{
				itemDataInfo.Count = msgData_sItemCountChange.cnt;
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_BAG_REFSH, paramter);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);
		}

		/// <summary>
		/// Applies a batch of slot changes for pets. Each unit is one of three cases chosen by
		/// which guids are zero: put on, swap, or take off. The affected card is recomputed after
		/// each unit, the UI is told once at the end, and for jewel and bingshu slots an analytics
		/// report of the default team's items in that slot range is sent.
		/// </summary>
		public void onEventEquipChange(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipChange msgData_sPetEquipChange = paramter.msgParameter as MsgData_sPetEquipChange;
			// Raised before the result check, so GE_UI_PANEL_CONNECT_SUCCESS listeners hear back
			// even when result is non-zero and the method returns without applying anything.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
			if (msgData_sPetEquipChange.result != 0)
			{
				Debug.LogWarning("onEventEquipChange result != 0");
				return;
			}
			CoreEntry.gAudioMgr.PlayUISound(100063, null);
			for (int i = 0; i < msgData_sPetEquipChange.items.Count; i++)
			{
				MsgData_petEquipChangeUnit msgData_petEquipChangeUnit = msgData_sPetEquipChange.items[i];
				// Put on: the slot was empty (old guid 0). The slot takes the new guid and the
				// item is tagged with the pet's uid; an item missing from the bag is only logged.
				if (msgData_petEquipChangeUnit.olditemguid == 0UL && msgData_petEquipChangeUnit.newitemguid != 0UL)
				{
					BaseAttr cardByUID = CardMgr.Instance.getCardByUID(msgData_petEquipChangeUnit.petuid);
					ItemDataInfo itemDataInfo = null;
					cardByUID.EquipArray[msgData_petEquipChangeUnit.equipindex] = msgData_petEquipChangeUnit.newitemguid;
					BagMgr.Instance.GetItemByIndex(msgData_petEquipChangeUnit.newitemguid, out itemDataInfo);
					if (itemDataInfo != null)
					{
						itemDataInfo.ItemEquipAttr.mRoleID = msgData_petEquipChangeUnit.petuid;
					}
					else
					{
						LogMgr.UnityLog("穿上,背包找不到此物品,请检查错误 !!!!");
					}
				}
				else if (msgData_petEquipChangeUnit.olditemguid != 0UL && msgData_petEquipChangeUnit.newitemguid != 0UL)
				{
					// Swap: the item being replaced is read from the card's current slot rather
					// than from olditemguid. It loses its owner (mRoleID 0) before the new guid is
					// stored and the new item is tagged.
					ItemDataInfo itemDataInfo2 = null;
					BaseAttr cardByUID2 = CardMgr.Instance.getCardByUID(msgData_petEquipChangeUnit.petuid);
					ulong index = cardByUID2.EquipArray[msgData_petEquipChangeUnit.equipindex];
					BagMgr.Instance.GetItemByIndex(index, out itemDataInfo2);
					if (itemDataInfo2 != null)
					{
						itemDataInfo2.ItemEquipAttr.mRoleID = 0;
					}
					else
					{
						LogMgr.UnityLog("更换,背包找不到此物品,请检查错误 1 !!!!");
					}
					cardByUID2.EquipArray[msgData_petEquipChangeUnit.equipindex] = msgData_petEquipChangeUnit.newitemguid;
					index = msgData_petEquipChangeUnit.newitemguid;
					BagMgr.Instance.GetItemByIndex(index, out itemDataInfo2);
					if (itemDataInfo2 != null)
					{
						itemDataInfo2.ItemEquipAttr.mRoleID = msgData_petEquipChangeUnit.petuid;
					}
					else
					{
						LogMgr.UnityLog("更换背包找不到此物品,请检查错误 2 !!!!");
					}
				}
				else if (msgData_petEquipChangeUnit.olditemguid != 0UL && msgData_petEquipChangeUnit.newitemguid == 0UL)
				{
					// Take off: old guid set and new guid 0. The item in the slot is untagged and
					// the slot is set to 0. A unit with both guids 0 matches none of the three
					// cases and only reaches the recompute below.
					ItemDataInfo itemDataInfo3 = null;
					BaseAttr cardByUID3 = CardMgr.Instance.getCardByUID(msgData_petEquipChangeUnit.petuid);
					if (cardByUID3 != null)
					{
						ulong index2 = cardByUID3.EquipArray[msgData_petEquipChangeUnit.equipindex];
						BagMgr.Instance.GetItemByIndex(index2, out itemDataInfo3);
						if (itemDataInfo3 != null)
						{
							itemDataInfo3.ItemEquipAttr.mRoleID = 0;
						}
						else
						{
							LogMgr.UnityLog("御下,背包找不到此物品,请检查错误!!!!");
						}
						cardByUID3.EquipArray[msgData_petEquipChangeUnit.equipindex] = 0UL;
					}
				}
				// For the card currently selected in BSDataMgr, the power before and after the
				// recompute goes into intParameter1 and intParameter2 for the GE_UI_EQUIP_CHANGE
				// listeners. If several units name the selected card, the last one's values
				// remain; other cards are recomputed without recording power.
				if (BSDataMgr.GetSelPlayInfo() != null && msgData_petEquipChangeUnit.petuid == BSDataMgr.GetSelPlayInfo().ServerID)
				{
					float cardCurrPower = BSDataMgr.GetCardCurrPower();
					CardMgr.Instance.onEquipDataChange(msgData_petEquipChangeUnit.petuid);
					float cardCurrPower2 = BSDataMgr.GetCardCurrPower();
					paramter.intParameter1 = Mathf.RoundToInt(cardCurrPower);
					paramter.intParameter2 = Mathf.RoundToInt(cardCurrPower2);
				}
				else
				{
					CardMgr.Instance.onEquipDataChange(msgData_petEquipChangeUnit.petuid);
				}
			}
			// Raised once, after every unit has been applied.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_CHANGE, paramter);
			int firstSlot;
			int lastSlot;
			string key;
			string format;
			// The report is chosen by the first unit's slot: above 7 reports slots 8 to 13 under
			// DE_PET_BINGSHU_USE, 4 to 7 reports slots 4 to 7 under DE_PET_BAOSHI_USE, and 0 to 3
			// sends no report. Example: equipindex 9 gives firstSlot 8 and lastSlot 13, so six
			// keys per hero.
			if (msgData_sPetEquipChange.items[0].equipindex > 7)
			{
				firstSlot = 8;
				lastSlot = 13;
				key = DataEvent.DE_PET_BINGSHU_USE;
				format = "上阵武将宝石{0}id";
			}
			else
			{
				if (msgData_sPetEquipChange.items[0].equipindex <= 3)
				{
					return;
				}
				firstSlot = 4;
				lastSlot = 7;
				key = DataEvent.DE_PET_BAOSHI_USE;
				format = "上阵武将宝物{0}id";
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["actorId"] = MainRole.Instance.actorid.ToString();
			// Slots whose guid is not found in the bag are reported with the value "0", and the
			// slot loop also stops at the end of a hero's EquipArray when that comes before
			// lastSlot.
			BaseAttr[] defaultTeam = CardMgr.Instance.GetDefaultTeam();
			int j = 0;
			int keyCount = 0;
			// keyCount keeps counting across every team member, so the keys are numbered in sequence
			// over the whole team. For example, two heroes with four slots each in range 4..7
			// produce keys 1 to 8. An empty team position (null) adds no keys.
			while (j < defaultTeam.Length)
			{
				if (defaultTeam[j] != null)
				{
					int slot = firstSlot;
					while (slot < defaultTeam[j].EquipArray.Length && slot <= lastSlot)
					{
						ulong itemGuid = defaultTeam[j].EquipArray[slot];
						ItemDataInfo itemDataInfo4 = null;
						BagMgr.Instance.GetItemByIndex(itemGuid, out itemDataInfo4);
						if (itemDataInfo4 != null)
						{
							dictionary[string.Format(format, keyCount + 1)] = itemDataInfo4.ItemID.ToString();
						}
						else
						{
							dictionary[string.Format(format, keyCount + 1)] = "0";
						}
						slot++;
						keyCount++;
					}
				}
				j++;
			}
			// The change time comes from the server clock, written as year-month-day
			// hour:minute:second.
			dictionary["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
			DataAnalyser.instance.OnEvent(key, dictionary);
		}

		/// <summary>
		/// Handles the result of an equipment advance. The sound plays on any result. On result 0
		/// the new item guid replaces the slot and is tagged with the pet's uid, and the current
		/// card is recomputed with the power before and after stored in intParameter1 and
		/// intParameter2. Any other result only shows a tip.
		/// </summary>
		public void onEventjinjie(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipJinjie msgData_sPetEquipJinjie = paramter.msgParameter as MsgData_sPetEquipJinjie;
			CoreEntry.gAudioMgr.PlayUISound(100045, null);
			if (msgData_sPetEquipJinjie.result == 0)
			{
				float oldPower = EquipPanel.GetCardCurrPower();
				ItemDataInfo itemDataInfo = null;
				PlayerAttr pcard = CardMgr.Instance.getCardByUID(msgData_sPetEquipJinjie.petuid);
				EquipQualityMaster equipQualityMaster = null;
				int sSuitJinJieLevel = EquipJinjiePanel.sSuitJinJieLevel;
				// The new item must already be in the bag, since it is used directly on the next
				// line.
				BagMgr.Instance.GetItemByIndex(msgData_sPetEquipJinjie.newitemguid, out itemDataInfo);
				itemDataInfo.ItemEquipAttr.mRoleID = msgData_sPetEquipJinjie.petuid;
				pcard.EquipArray[msgData_sPetEquipJinjie.equipindex] = msgData_sPetEquipJinjie.newitemguid;
				// The recompute targets EquipDataMgr's current card by resource id, not the pet
				// uid from the message, and the two EquipPanel.GetCardCurrPower readings bracket
				// this call.
				CardMgr.Instance.onEquipDataChangeByResID(EquipDataMgr.Instance.CurCardItemID);
				float newPower = EquipPanel.GetCardCurrPower();
				equipQualityMaster = EquipSuitMgr.Instance.getNetQualityMasterProperty(pcard);
				// intParameter becomes 1 when the quality master level now differs from the value
				// in EquipJinjiePanel.sSuitJinJieLevel; otherwise it keeps whatever value the
				// parameter arrived with.
				if (equipQualityMaster != null && EquipJinjiePanel.sSuitJinJieLevel != equipQualityMaster.masterlevel)
				{
					paramter.intParameter = 1;
				}
				paramter.intParameter1 = Mathf.RoundToInt(oldPower);
				paramter.intParameter2 = Mathf.RoundToInt(newPower);
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_Jinjie, paramter);
			}
			else
			{
				Tips.SetTipsText("进阶失败", "onEventjinjie");
			}
		}

		/// <summary>
		/// Applies new levels to one or more items, then recomputes EquipDataMgr's current card and
		/// reports power before and after in intParameter1/2, with intParameter set to 1 when the
		/// card's upgrade master level changed. A non-zero result only logs a warning and raises
		/// nothing.
		/// </summary>
		public void onEventEquipUp(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipUpLevel msgData_sPetEquipUpLevel = paramter.msgParameter as MsgData_sPetEquipUpLevel;
			if (msgData_sPetEquipUpLevel.result != 0)
			{
				Debug.LogWarning("onEventEquipUp result != 0");
				return;
			}
			float oldPower = EquipPanel.GetCardCurrPower();
			int curCardItemID = EquipDataMgr.Instance.CurCardItemID;
			BaseAttr card = CardMgr.Instance.getCard(curCardItemID);
			EquipUpMaster netUpMasterProperty = EquipSuitMgr.Instance.getNetUpMasterProperty((PlayerAttr)card);
			// Defaults to 0 when the card has no upgrade master, so gaining a first master counts
			// as a change. Example: no master before (0) and level 2 after sets intParameter to 1;
			// a card with no master afterwards never sets it.
			int oldMasterLevel = 0;
			if (netUpMasterProperty != null)
			{
				oldMasterLevel = netUpMasterProperty.masterlevel;
			}
			// Each unit carries the new level of one item, and that item must be in the bag.
			for (int i = 0; i < msgData_sPetEquipUpLevel.items.Count; i++)
			{
				MsgData_petEquipUpLevelUnit msgData_petEquipUpLevelUnit = msgData_sPetEquipUpLevel.items[i];
				ItemDataInfo itemDataInfo = null;
				BagMgr.Instance.GetItemByIndex(msgData_petEquipUpLevelUnit.itemguid, out itemDataInfo);
				ItemDataInfo itemDataInfo2 = new ItemDataInfo();
				itemDataInfo2.ItemConfig = itemDataInfo.ItemConfig;
				itemDataInfo2.ItemEquipAttr.mLevel = itemDataInfo.ItemEquipAttr.mLevel;
				itemDataInfo2.ItemEquipAttr.mRoleID = itemDataInfo.ItemEquipAttr.mRoleID;
				itemDataInfo2.ItemEquipAttr.mStarLevel = itemDataInfo.ItemEquipAttr.mStarLevel;
				itemDataInfo.ItemEquipAttr.mLevel = msgData_petEquipUpLevelUnit.newlevel;
			}
			CardMgr.Instance.onEquipDataChangeByResID(EquipDataMgr.Instance.CurCardItemID);
			float newPower = EquipPanel.GetCardCurrPower();
			netUpMasterProperty = EquipSuitMgr.Instance.getNetUpMasterProperty((PlayerAttr)card);
			if (netUpMasterProperty != null && oldMasterLevel != netUpMasterProperty.masterlevel)
			{
				paramter.intParameter = 1;
			}
			CoreEntry.gAudioMgr.PlayUISound(100044, null);
			paramter.intParameter1 = Mathf.RoundToInt(oldPower);
			paramter.intParameter2 = Mathf.RoundToInt(newPower);
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_UP, paramter);
		}

		/// <summary>
		/// Batch form of onEventEquipUp with two differences: on a non-zero result GE_UI_EQUIP_UP
		/// is still raised with the incoming parameter before returning, and units whose item is
		/// missing from the bag are logged and skipped.
		/// </summary>
		public void onEventEquipUpAll(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipUpLevel msgData_sPetEquipUpLevel = paramter.msgParameter as MsgData_sPetEquipUpLevel;
			if (msgData_sPetEquipUpLevel.result != 0)
			{
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_UP, paramter);
				Debug.LogWarning("onEventEquipUpAll result != 0");
				return;
			}
			int curCardItemID = EquipDataMgr.Instance.CurCardItemID;
			BaseAttr card = CardMgr.Instance.getCard(curCardItemID);
			EquipUpMaster netUpMasterProperty = EquipSuitMgr.Instance.getNetUpMasterProperty((PlayerAttr)card);
			int oldMasterLevel = 0;
			if (netUpMasterProperty != null)
			{
				oldMasterLevel = netUpMasterProperty.masterlevel;
			}
			for (int i = 0; i < msgData_sPetEquipUpLevel.items.Count; i++)
			{
				MsgData_petEquipUpLevelUnit msgData_petEquipUpLevelUnit = msgData_sPetEquipUpLevel.items[i];
				ItemDataInfo itemDataInfo = null;
				BagMgr.Instance.GetItemByIndex(msgData_petEquipUpLevelUnit.itemguid, out itemDataInfo);
				if (itemDataInfo == null)
				{
					LogMgr.UnityLog("一键升级，背包找不到此物品!");
				}
				else
				{
					ItemDataInfo itemDataInfo2 = new ItemDataInfo();
					itemDataInfo2.ItemConfig = itemDataInfo.ItemConfig;
					itemDataInfo2.ItemEquipAttr.mLevel = itemDataInfo.ItemEquipAttr.mLevel;
					itemDataInfo2.ItemEquipAttr.mRoleID = itemDataInfo.ItemEquipAttr.mRoleID;
					itemDataInfo2.ItemEquipAttr.mStarLevel = itemDataInfo.ItemEquipAttr.mStarLevel;
					itemDataInfo.ItemEquipAttr.mLevel = msgData_petEquipUpLevelUnit.newlevel;
				}
			}
			// The power before is read here, after the item levels are written but before the card
			// is recomputed, whereas onEventEquipUp reads it before its loop.
			float oldPower = EquipPanel.GetCardCurrPower();
			CardMgr.Instance.onEquipDataChangeByResID(EquipDataMgr.Instance.CurCardItemID);
			float newPower = EquipPanel.GetCardCurrPower();
			paramter.intParameter1 = Mathf.RoundToInt(oldPower);
			paramter.intParameter2 = Mathf.RoundToInt(newPower);
			netUpMasterProperty = EquipSuitMgr.Instance.getNetUpMasterProperty((PlayerAttr)card);
			if (netUpMasterProperty != null && oldMasterLevel != netUpMasterProperty.masterlevel)
			{
				paramter.intParameter = 1;
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_UP, paramter);
			CoreEntry.gAudioMgr.PlayUISound(100044, null);
		}

		/// <summary>
		/// The new strength is written to the item's star level before result is checked, so it is
		/// applied on any result. Only result 0 recomputes the card and fills intParameter1/2; the
		/// master-level comparison and GE_UI_EQUIP_STRONG run either way.
		/// </summary>
		public void onEventEquipStrong(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipStrength msgData_sPetEquipStrength = paramter.msgParameter as MsgData_sPetEquipStrength;
			float oldPower = EquipPanel.GetCardCurrPower();
			int curCardItemID = EquipDataMgr.Instance.CurCardItemID;
			BaseAttr card = CardMgr.Instance.getCard(curCardItemID);
			EquipStrongMaster netStrongMasterProperty = EquipSuitMgr.Instance.getNetStrongMasterProperty((PlayerAttr)card);
			int oldMasterLevel = 0;
			if (netStrongMasterProperty != null)
			{
				oldMasterLevel = netStrongMasterProperty.masterlevel;
			}
			ItemDataInfo itemDataInfo = null;
			BagMgr.Instance.GetItemByIndex(msgData_sPetEquipStrength.itemguid, out itemDataInfo);
			ItemDataInfo itemDataInfo2 = new ItemDataInfo();
			itemDataInfo2.ItemConfig = itemDataInfo.ItemConfig;
			itemDataInfo2.ItemEquipAttr.mLevel = itemDataInfo.ItemEquipAttr.mLevel;
			itemDataInfo2.ItemEquipAttr.mRoleID = itemDataInfo.ItemEquipAttr.mRoleID;
			itemDataInfo2.ItemEquipAttr.mStarLevel = itemDataInfo.ItemEquipAttr.mStarLevel;
			itemDataInfo.ItemEquipAttr.mStarLevel = msgData_sPetEquipStrength.newStrength;
			if (msgData_sPetEquipStrength.result == 0)
			{
				CardMgr.Instance.onEquipDataChangeByResID(EquipDataMgr.Instance.CurCardItemID);
				float newPower = EquipPanel.GetCardCurrPower();
				paramter.intParameter1 = Mathf.RoundToInt(oldPower);
				paramter.intParameter2 = Mathf.RoundToInt(newPower);
			}
			netStrongMasterProperty = EquipSuitMgr.Instance.getNetStrongMasterProperty((PlayerAttr)card);
			if (netStrongMasterProperty != null && oldMasterLevel != netStrongMasterProperty.masterlevel)
			{
				paramter.intParameter = 1;
			}
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_EQUIP_STRONG, paramter);
			CoreEntry.gAudioMgr.PlayUISound(100043, null);
		}

		/// <summary>
		/// On ret 0 the jewel's level goes up by one locally rather than being read from the
		/// message, and a worn jewel (mRoleID not 0) refreshes its card's attributes. The report
		/// carries the level after the increment, so a level 3 jewel reports 4. Every non-zero ret
		/// shows the same tip.
		/// </summary>
		private void onEventJewelUpgrade(GameEvent ge, EventParameter paramter)
		{
			MsgData_sStoneUpgrade msgData_sStoneUpgrade = paramter.msgParameter as MsgData_sStoneUpgrade;
			if (msgData_sStoneUpgrade.ret == 0)
			{
				ItemDataInfo itemDataInfo = BagMgr.Instance.GetItemByIndex(msgData_sStoneUpgrade.oldItem);
				itemDataInfo.ItemEquipAttr.mLevel++;
				if (itemDataInfo.ItemEquipAttr.mRoleID != 0)
				{
					PlayerAttr pcard = CardMgr.Instance.getCardByUID(itemDataInfo.ItemEquipAttr.mRoleID);
					if (pcard != null)
					{
						pcard.refreshAttrs();
					}
				}
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_JEWEL_UPGRADE_SUCCESS, paramter);
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary["actorId"] = MainRole.Instance.actorid.ToString();
				dictionary["宝石id"] = itemDataInfo.ItemID.ToString();
				dictionary["宝石等级"] = itemDataInfo.ItemEquipAttr.mLevel.ToString();
				dictionary["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
				DataAnalyser.instance.OnEvent(DataEvent.DE_PET_BAOSHI_UP, dictionary);
				return;
			}
			Tips.SetTipsText("石灵不足", "onEventJewelUpgrade");
		}

		/// <summary>
		/// Handles a recruit result: failures and empty results show a tip and stop; otherwise the
		/// recruited heroes and the currency spent are reported, and the award panel is filled and
		/// shown unless ChoukaPanel is the current panel.
		/// </summary>
		public void onEventLotteryResult(GameEvent ge, EventParameter paramter)
		{
			MsgData_sLotteryResult msgData_sLotteryResult = paramter.msgParameter as MsgData_sLotteryResult;
			if (msgData_sLotteryResult.result != 0)
			{
				Tips.SetTipsText("招募失败", "onEventLotteryResult1");
				return;
			}
			if (msgData_sLotteryResult.count < 1)
			{
				Tips.SetTipsText("招募结果数量为零", "onEventLotteryResult2");
				return;
			}
			for (int i = 0; i < msgData_sLotteryResult.szItemList.Count; i++)
			{
				MsgData_stLotteryItem msgData_stLotteryItem = msgData_sLotteryResult.szItemList[i];
				// Entries with a negative itemcount and a cardid of 0 or less are reported as
				// recruited heroes, looked up in the card table by itemid; an id with no card row
				// is not reported.
				if (msgData_stLotteryItem.itemcount < 0 && msgData_stLotteryItem.cardid <= 0)
				{
					Card recordCard = CsvLoader.GetRecordCard(msgData_stLotteryItem.itemid);
					if (recordCard != null)
					{
						DataAnalyser.instance.OnEvent(DataEvent.DE_GET_PET_BY_RECRUIT, recordCard.name);
					}
				}
			}
			// The cost is only known for ntype 1 and 2, taken from chouka1 and chouka10 of the
			// global config. ntype 0, any other type, or a missing config leave cost_num at 0,
			// which skips the currency report.
			int cost_num = 0;
			if (msgData_sLotteryResult.ntype == 0)
			{
				DataAnalyser.instance.OnEvent(DataEvent.DE_NORMAL_RECRUIT);
			}
			else if (msgData_sLotteryResult.ntype == 1)
			{
				GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
				if (globalConfig != null)
				{
					cost_num = globalConfig.chouka1;
				}
				DataAnalyser.instance.OnEvent(DataEvent.DE_MID_RECRUIT);
			}
			else if (msgData_sLotteryResult.ntype == 2)
			{
				GlobalConfigure globalConfig2 = CsvMgr.GetGlobalConfig();
				if (globalConfig2 != null)
				{
					cost_num = globalConfig2.chouka10;
				}
				DataAnalyser.instance.OnEvent(DataEvent.DE_HIGHT_RECRUIT);
			}
			if (cost_num != 0)
			{
				DataAnalyser.instance.Coin_Use("抽卡消耗", DataEvent.DE_YUANBAO, cost_num, MainRole.Instance.yuanbao);
			}
			// The award panel is filled and shown only when a current panel name exists and it is
			// not ChoukaPanel. setLotteryResult runs before ShowPanel so the panel holds its data
			// when it opens.
			string curPanelName = MainPanelMgr.Instance.CurPanelName;
			if (curPanelName != null && curPanelName != "ChoukaPanel")
			{
				ChoukaAwardWnd choukaAwardWnd = (ChoukaAwardWnd)MainPanelMgr.Instance.GetPanel("choukaAwardPanel");
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
				if (choukaAwardWnd != null)
				{
					choukaAwardWnd.setLotteryResult(msgData_sLotteryResult);
				}
				MainPanelMgr.Instance.ShowPanel("choukaAwardPanel", true, null);
			}
		}

		public void onEventLotteryData(GameEvent ge, EventParameter paramter)
		{
			MsgData_sLotteryData info = paramter.msgParameter as MsgData_sLotteryData;
			ChoukaWnd.SetLotteyData(info);
		}

		/// <summary>
		/// ChatPanel and ChatMgr each get their own MsgData_sSendChatEx built from the same
		/// message.
		/// </summary>
		public void onEventChat(GameEvent ge, EventParameter paramter)
		{
			MsgData_sSendChat sendData = paramter.msgParameter as MsgData_sSendChat;
			ChatPanel.OnSeverChatMsg(new MsgData_sSendChatEx(sendData));
			ChatMgr.Instance.OnServerChatMsg(new MsgData_sSendChatEx(sendData));
		}

		/// <summary>
		/// Recasts the private message as a chat message of the private channel with vip 0, adds
		/// the receiver name on the wrapper, and hands that one wrapper to both ChatPanel and
		/// ChatMgr.
		/// </summary>
		private void onEventPrivateChat(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPrivateChat msgData_sPrivateChat = paramter.msgParameter as MsgData_sPrivateChat;
			MsgData_sSendChat msgData_sSendChat = new MsgData_sSendChat();
			msgData_sSendChat.cid = (int)CHAT_TYPE.CHAT_TYPE_PRIVATE;
			msgData_sSendChat.aname = msgData_sPrivateChat.senderName;
			msgData_sSendChat.msg = msgData_sPrivateChat.msg;
			msgData_sSendChat.sex = msgData_sPrivateChat.sex;
			msgData_sSendChat.vip = 0;
			msgData_sSendChat.campid = msgData_sPrivateChat.campid;
			msgData_sSendChat.voicekey = msgData_sPrivateChat.voicekey;
			msgData_sSendChat.msgnum = msgData_sPrivateChat.msgnum;
			MsgData_sSendChatEx chatEx = new MsgData_sSendChatEx(msgData_sSendChat);
			chatEx.receiveName = msgData_sPrivateChat.receiversName;
			ChatPanel.OnSeverChatMsg(chatEx);
			ChatMgr.Instance.OnServerChatMsg(chatEx);
		}

		public void OnEventBuyTiliTimes(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyTiliTimes msgData_sBuyTiliTimes = paramter.msgParameter as MsgData_sBuyTiliTimes;
			MainRole.Instance.tili_times = msgData_sBuyTiliTimes.times;
		}

		public void OnEventBuyTili(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyTili msgData_sBuyTili = paramter.msgParameter as MsgData_sBuyTili;
			Tips.SetTipsText(string.Format("成功购买{0}体力", msgData_sBuyTili.value), "OnEventBuyTili");
		}

		public void OnEventBuyHuoliTimes(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyHuoliTimes msgData_sBuyHuoliTimes = paramter.msgParameter as MsgData_sBuyHuoliTimes;
			MainRole.Instance.huoli_times = msgData_sBuyHuoliTimes.times;
		}

		public void OnEventBuyHuoli(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyHuoli msgData_sBuyHuoli = paramter.msgParameter as MsgData_sBuyHuoli;
			Tips.SetTipsText(string.Format("成功购买{0}精力", msgData_sBuyHuoli.value), "OnEventBuyHuoli");
		}

		/// <summary>
		/// Takes its count from a MsgData_sBuyTiliTimes message, the type OnEventBuyTiliTimes also
		/// reads, and stores it as RandomMallMgr's buyresfhtimes.
		/// </summary>
		public void OnEventDiscountStoresBuyTime(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyTiliTimes msgData_sBuyTiliTimes = paramter.msgParameter as MsgData_sBuyTiliTimes;
			RandomMallMgr.Instance.buyresfhtimes = msgData_sBuyTiliTimes.times;
		}

		/// <summary>
		/// Reads the same MsgData_sTiliRecoveryTime type as OnEventTiLiTime, but writes the two
		/// times into RandomMallMgr instead of RoleData.
		/// </summary>
		public void OnEventDiscountStoresTime(GameEvent ge, EventParameter paramter)
		{
			MsgData_sTiliRecoveryTime msgData_sTiliRecoveryTime = paramter.msgParameter as MsgData_sTiliRecoveryTime;
			RandomMallMgr.Instance.singlelefttime = msgData_sTiliRecoveryTime.singlelefttime;
			RandomMallMgr.Instance.totallefttime = msgData_sTiliRecoveryTime.totallefttime;
		}

		/// <summary>
		/// Keeps the whole shop message as RandomMallMgr's data; an as-cast of another type stores
		/// null.
		/// </summary>
		public void OnEventDiscountStoresInfo(GameEvent ge, EventParameter paramter)
		{
			RandomMallMgr.Instance.mDataInfo = (paramter.msgParameter as MsgData_sGetRandShopInfo);
		}

		public void OnEventDiscountStoresBuyItem(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyRandShopItem msg = paramter.msgParameter as MsgData_sBuyRandShopItem;
			RandomMallMgr.Instance.OnEventDiscountStoresBuyItem(msg);
		}

		/// <summary>
		/// The single and total remaining times go into static RoleData fields, where any reader of
		/// RoleData picks them up.
		/// </summary>
		public void OnEventTiLiTime(GameEvent ge, EventParameter paramter)
		{
			MsgData_sTiliRecoveryTime msgData_sTiliRecoveryTime = paramter.msgParameter as MsgData_sTiliRecoveryTime;
			RoleData.tili_singlelefttime = msgData_sTiliRecoveryTime.singlelefttime;
			RoleData.tili_totallefttime = msgData_sTiliRecoveryTime.totallefttime;
		}

		public void OnEventRecoverTime(GameEvent ge, EventParameter paramter)
		{
			MsgData_sHuoliRecoveryTime msgData_sHuoliRecoveryTime = paramter.msgParameter as MsgData_sHuoliRecoveryTime;
			RoleData.huoli_singlelefttime = msgData_sHuoliRecoveryTime.singlelefttime;
			RoleData.huoli_totallefttime = msgData_sHuoliRecoveryTime.totallefttime;
		}

		public void OnEventBuyGoldTimes(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyGoldTimes msgData_sBuyGoldTimes = paramter.msgParameter as MsgData_sBuyGoldTimes;
			MainRole.Instance.Gold_times = msgData_sBuyGoldTimes.times;
		}

		public void OnEventBuyGold(GameEvent ge, EventParameter paramter)
		{
			MsgData_sBuyGold msgData_sBuyGold = paramter.msgParameter as MsgData_sBuyGold;
		}

		public void OnEventRechargeInfo(GameEvent ge, EventParameter paramter)
		{
			MsgData_sRechargeInfo msgData_sRechargeInfo = paramter.msgParameter as MsgData_sRechargeInfo;
			RechargeMgr.Instance.tp1_notfirst = msgData_sRechargeInfo.notfirst;
			RechargeMgr.Instance.yueke1 = msgData_sRechargeInfo.yueke1;
			RechargeMgr.Instance.yueke2 = msgData_sRechargeInfo.yueke2;
			RechargeMgr.Instance.yueke3 = msgData_sRechargeInfo.yueke3;
		}

		/// <summary>
		/// Looks up the recharge config row by configid. A row with tp 2 also sends a DE_MONTHCARD
		/// report, and a found row sends the payment report priced in usdprice with currency "USD".
		/// The seven-day credit, the tip and the currency-gain report run even when configid has no
		/// row.
		/// </summary>
		public void OnEventRechargeSuccess(GameEvent ge, EventParameter paramter)
		{
			MsgData_sRechargeSuccess msgData_sRechargeSuccess = paramter.msgParameter as MsgData_sRechargeSuccess;
			Recharge recordRecharge = CsvLoader.GetRecordRecharge(msgData_sRechargeSuccess.configid);
			if (recordRecharge != null)
			{
				if (recordRecharge.tp == 2)
				{
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary["actorId"] = MainRole.Instance.actorid.ToString();
					dictionary["角色名"] = MainRole.Instance.name;
					dictionary["日期"] = MainRole.Instance.GetServerCurTime().ToString();
					dictionary["月卡名称"] = recordRecharge.name;
					DataAnalyser.instance.OnEvent(DataEvent.DE_MONTHCARD, dictionary);
				}
				DataAnalyser.instance.VirtualCurrency_PaymentSuccess(msgData_sRechargeSuccess.orderid, msgData_sRechargeSuccess.configid.ToString(), msgData_sRechargeSuccess.yuanbao, recordRecharge.usdprice, "USD", msgData_sRechargeSuccess.channel, null);
			}
			SevenDaysAwardMgr.Instance.ChongZhiYuanbao(msgData_sRechargeSuccess.yuanbao);
			Tips.SetTipsText("购买成功", "OnEventRechargeSuccess");
			DataAnalyser.instance.Coin_Get("充值获得", DataEvent.DE_YUANBAO, msgData_sRechargeSuccess.yuanbao, 0f, MainRole.Instance.yuanbao);
		}

		public void OnEventVipBag_Info(GameEvent ge, EventParameter paramter)
		{
			MsgData_sVIPBagInfo msgData_sVIPBagInfo = paramter.msgParameter as MsgData_sVIPBagInfo;
			RechargeMgr.Instance.vipbag = msgData_sVIPBagInfo.vipbag;
		}

		public void OnEventVipBagResult(GameEvent ge, EventParameter paramter)
		{
			MsgData_sVIPBagResult msgData_sVIPBagResult = paramter.msgParameter as MsgData_sVIPBagResult;
			if (msgData_sVIPBagResult.result == 0)
			{
			}
		}

		public void OnEventRecharge_award_result(GameEvent ge, EventParameter paramter)
		{
			MsgData_sRechargeAwardResult msgData_sRechargeAwardResult = paramter.msgParameter as MsgData_sRechargeAwardResult;
			RechargeMgr.Instance.flag = msgData_sRechargeAwardResult.flag;
		}

		public void OnEventFirstRechargeAwardResult(GameEvent ge, EventParameter paramter)
		{
		}

		/// <summary>
		/// The star level takes newStrength on any result, and a worn item (mRoleID above 0) has
		/// its card recomputed. mNewStartLevel is oldStrength plus one on result 0 and minus one
		/// otherwise, so oldStrength 3 gives 4 or 2.
		/// </summary>
		public void OnEventEquipTupo(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetEquipTupo msgData_sPetEquipTupo = paramter.msgParameter as MsgData_sPetEquipTupo;
			ItemDataInfo itemDataInfo = null;
			BagMgr.Instance.GetItemByIndex(msgData_sPetEquipTupo.itemguid, out itemDataInfo);
			itemDataInfo.ItemEquipAttr.mStarLevel = msgData_sPetEquipTupo.newStrength;
			if (itemDataInfo.ItemEquipAttr.mRoleID > 0)
			{
				CardMgr.Instance.onEquipDataChange(itemDataInfo.ItemEquipAttr.mRoleID);
			}
			CoreEntry.gAudioMgr.PlayUISound(100047, null);
			if (msgData_sPetEquipTupo.result == 0)
			{
				BSDataMgr.Instance.mNewStartLevel = (int)(msgData_sPetEquipTupo.oldStrength + 1);
			}
			else
			{
				BSDataMgr.Instance.mNewStartLevel = (int)(msgData_sPetEquipTupo.oldStrength - 1);
			}
		}

		public void OnEventEquipComposeItem(GameEvent ge, EventParameter paramter)
		{
		}

		public void OnEventBingshuStrong(GameEvent ge, EventParameter paramter)
		{
		}

		public void OnEventBingshuTuPo(GameEvent ge, EventParameter paramter)
		{
		}

		public void OnEventBingshuJingLian(GameEvent ge, EventParameter paramter)
		{
		}

		/// <summary>
		/// On result 0 the item is reset to level 1 with star, refine level and refine exp at 0,
		/// and the sound plays only when the item is found. Non-zero results change nothing.
		/// </summary>
		public void OnEventBingshuLianhua(GameEvent ge, EventParameter paramter)
		{
			MsgData_sPetBingshuLianhua msgData_sPetBingshuLianhua = paramter.msgParameter as MsgData_sPetBingshuLianhua;
			if (msgData_sPetBingshuLianhua.result == 0)
			{
				ItemDataInfo itemDataInfo = BagMgr.Instance.GetItemByIndex(msgData_sPetBingshuLianhua.itemguid);
				if (itemDataInfo != null)
				{
					CoreEntry.gAudioMgr.PlayUISound(100055, null);
					itemDataInfo.ItemEquipAttr.mStarLevel = 0;
					itemDataInfo.ItemEquipAttr.mRefineLevel = 0;
					itemDataInfo.ItemEquipAttr.mRefineExp = 0;
					itemDataInfo.ItemEquipAttr.mLevel = 1;
				}
				else
				{
					LogMgr.LogError("兵书练化失败!");
				}
			}
		}

		/// <summary>
		/// Keeps a reference to the whole message in SevenDaysAwardMgr; OnEventSdDataRetEx does the
		/// same into the Ex field.
		/// </summary>
		public void OnEventSdDataRet(GameEvent ge, EventParameter paramter)
		{
			MsgData_sSevenDayResult msgData_sSevenDayResult = paramter.msgParameter as MsgData_sSevenDayResult;
			SevenDaysAwardMgr.Instance.mSevernDayList = msgData_sSevenDayResult;
		}

		public void OnEventSdDataRetEx(GameEvent ge, EventParameter paramter)
		{
			MsgData_sSevenDayResult msgData_sSevenDayResult = paramter.msgParameter as MsgData_sSevenDayResult;
			SevenDaysAwardMgr.Instance.mSevernDayListEx = msgData_sSevenDayResult;
		}

		/// <summary>
		/// Replaces only the first match of oldValue, read as a regular expression, which is why
		/// callers pass "\\$" to match a literal '$'. A null newValue removes the match. newValue
		/// is a .NET substitution pattern, so sequences such as "$0" or "$$" inside it are expanded
		/// rather than copied.
		/// </summary>
		public static string ReplaceFirst(string input, string oldValue, string newValue)
		{
			return new Regex(oldValue, RegexOptions.Multiline).Replace(input, (newValue == null) ? string.Empty : newValue, 1);
		}

		/// <summary>
		/// Shows a server tip. The tip table row decides the handling: scroll rows go to
		/// ScrollProcess and common rows to CommonProcess; without a row, param1 is shown as raw
		/// text.
		/// </summary>
		public void OnEventTipsMgr(GameEvent ge, EventParameter paramter)
		{
			if (CommonTools.IsEventMsgNull(paramter))
			{
				return;
			}
			MsgData_sSendTipmsg msgData_sSendTipmsg = paramter.msgParameter as MsgData_sSendTipmsg;
			// Table ids are one above the server's, so server id 0 looks up record 1.
			int id = (int)(msgData_sSendTipmsg.id + 1U);
			tipmsg recordtipmsg = CsvLoader.GetRecordtipmsg(id);
			if (recordtipmsg != null)
			{
				// A scroll row needs a non-null param1; a scroll row without it, or a row of any
				// other type, shows nothing. A found row always ends the handler, so the raw-text
				// fallback only runs when the table has no row.
				if (recordtipmsg.type1 == "scroll" && msgData_sSendTipmsg.param1 != null)
				{
					this.ScrollProcess(recordtipmsg, msgData_sSendTipmsg);
				}
				else if (recordtipmsg.type1 == "common")
				{
					this.CommonProcess(recordtipmsg, msgData_sSendTipmsg);
				}
				return;
			}
			// Without a table row, param1 itself is shown as a scrolling tip when it is longer
			// than two characters.
			if (msgData_sSendTipmsg.param1 != null && msgData_sSendTipmsg.param1.Length > 2)
			{
				Tips.SetTipsHorizontal(msgData_sSendTipmsg.param1);
			}
		}

		/// <summary>
		/// Builds the scrolling text for one tip row by filling the template's '$' placeholders
		/// left to right, with a layout chosen by tip.name, then sends it to the scrolling tip, to
		/// system chat, or to both as tip.param3 says.
		/// </summary>
		public void ScrollProcess(tipmsg tip, MsgData_sSendTipmsg data)
		{
			string text = string.Empty;
			if (tip.name.Equals("chouka1") || tip.name.Equals("chouka10") || tip.name.Equals("FirstLottery"))
			{
				// param1 fills the first '$'. param2 is a '+'-separated list of card ids, rendered
				// as names prefixed by their quality colour string and closed by "[-]", joined by
				// commas, and that list fills the second '$'.
				string content = tip.content;
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				string[] cardIds = data.param2.Split(new char[]
				{
					'+'
				});
				string cardNames = string.Empty;
				for (int i = 0; i < cardIds.Length; i++)
				{
					int id = 0;
					// TryParse leaves 0 for text that is not a number; that id then fails the card
					// lookup and is logged together with param1.
					int.TryParse(cardIds[i], out id);
					Card recordCard = CsvLoader.GetRecordCard(id);
					if (recordCard == null)
					{
						LogMgr.UnityError(string.Format("跑马灯_抽卡_参数错误：{0}", data.param1));
					}
					else
					{
						// The colour prefix is indexed by quality - 1, so quality 1 uses entry 0.
						// The comma is added only after found cards that are not last, so a
						// missing last card leaves a trailing comma after the previous name.
						cardNames = cardNames + AttrViewUtil.strColorStarLevel[recordCard.quality - 1] + recordCard.name + "[-]";
						if (i != cardIds.Length - 1)
						{
							cardNames += ",";
						}
					}
				}
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", cardNames);
				text = content;
			}
			else if (tip.name.Equals("baoxiang"))
			{
				// param1, then the item names from param2, then param2 itself fill three
				// placeholders in that order. Ids go through int.Parse, so a non-numeric id
				// throws. An id with no item config adds no name but still adds its comma: ids
				// 5+6+7 with 6 unknown give "A,,C", where A and C are the names.
				string content = tip.content;
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				string[] itemIds = data.param2.Split(new char[]
				{
					'+'
				});
				string itemNames = string.Empty;
				for (int j = 0; j < itemIds.Length; j++)
				{
					ItemDataInfo itemFromItemDescConfig = BagMgr.GetItemFromItemDescConfig(int.Parse(itemIds[j]));
					if (itemFromItemDescConfig != null)
					{
						itemNames = itemNames + ItemCommonFunc.GetItemColorString(itemFromItemDescConfig.Category, itemFromItemDescConfig.ItemQuality) + itemFromItemDescConfig.ItemName + "[-]";
					}
					if (j != itemIds.Length - 1)
					{
						itemNames += ",";
					}
				}
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", itemNames);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param2);
				text = content;
			}
			else if (tip.name.Equals("Tip"))
			{
				// Uses param1 verbatim, ignoring the template, when it is longer than two
				// characters; otherwise text stays empty and nothing is shown or posted.
				if (data.param1 != null && data.param1.Length > 2)
				{
					text = data.param1;
				}
			}
			else if (tip.name.Equals("Warrior"))
			{
				// param1 and param2 fill the first two placeholders and the card names from param3
				// fill the third. Every id here must parse and have a card row, as the record is
				// used directly.
				string content = tip.content;
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param2);
				string[] cardIds = data.param3.Split(new char[]
				{
					'+'
				});
				string cardNames = string.Empty;
				for (int k = 0; k < cardIds.Length; k++)
				{
					Card recordCard = CsvLoader.GetRecordCard(int.Parse(cardIds[k]));
					cardNames = cardNames + AttrViewUtil.strColorStarLevel[recordCard.quality - 1] + recordCard.name + "[-]";
					if (k != cardIds.Length - 1)
					{
						cardNames += ",";
					}
				}
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", cardNames);
				text = content;
			}
			else if (tip.name.Equals("WarriorStar"))
			{
				// param1 fills the first placeholder, the card names from param2 the second and
				// param3 the third. Unknown cards add no name but keep their comma, as in the
				// baoxiang layout.
				string content = tip.content;
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				string[] cardIds = data.param2.Split(new char[]
				{
					'+'
				});
				string cardNames = string.Empty;
				for (int l = 0; l < cardIds.Length; l++)
				{
					Card recordCard = CsvLoader.GetRecordCard(int.Parse(cardIds[l]));
					if (recordCard != null)
					{
						cardNames = cardNames + AttrViewUtil.strColorStarLevel[recordCard.quality - 1] + recordCard.name + "[-]";
					}
					if (l != cardIds.Length - 1)
					{
						cardNames += ",";
					}
				}
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", cardNames);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param3);
				text = content;
			}
			else if (tip.name.Equals("kuangdong"))
			{
				// All five params fill placeholders first, then the text is split on '#'. Only
				// exactly five segments are rebuilt: an empty param1 drops segments 0 and 1, and
				// an empty param3 drops segment 3. Example: "A#B#C#D#E" with param1 set and param3
				// empty becomes "ABCE". Any other count, including one changed by a '#' inside a
				// param, keeps the filled text with its '#' marks.
				string content = tip.content;
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param2);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param3);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param4);
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param5);
				string[] parts = content.Split(new char[]
				{
					'#'
				});
				if (parts.Length == 5)
				{
					content = string.Empty;
					if (string.IsNullOrEmpty(data.param1))
					{
						content += parts[2];
					}
					else
					{
						content += parts[0];
						content += parts[1];
						content += parts[2];
					}
					if (string.IsNullOrEmpty(data.param3))
					{
						content += parts[4];
					}
					else
					{
						content += parts[3];
						content += parts[4];
					}
				}
				text = content;
			}
			else
			{
				// Empty params are skipped, not substituted, so later params move up into earlier
				// placeholders. Example: template "$ and $ then $" with param1 "X", param2 empty
				// and param3 "Y" gives "X and Y then $".
				string content = tip.content;
				if (!string.IsNullOrEmpty(data.param1))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
				}
				if (!string.IsNullOrEmpty(data.param2))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param2);
				}
				if (!string.IsNullOrEmpty(data.param3))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param3);
				}
				if (!string.IsNullOrEmpty(data.param4))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param4);
				}
				if (!string.IsNullOrEmpty(data.param5))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param5);
				}
				if (!string.IsNullOrEmpty(data.param6))
				{
					content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param6);
				}
				text = content;
			}
			// tip.param3 routes the text: 0 or below shows it only as a scrolling tip, 1 or any
			// value above 2 shows it and also posts it to system chat, and 2 posts it to chat
			// only. Empty text is neither shown nor posted.
			if (tip.param3 != 2 && !string.IsNullOrEmpty(text))
			{
				Tips.SetTipsHorizontal(text);
			}
			if (tip.param3 > 0 && !string.IsNullOrEmpty(text))
			{
				// The system line is raised as GE_MSG_SYSTEM_CHAT and also pushed to ChatPanel and
				// ChatMgr, each getting its own wrapper.
				MsgData_sSendChat msgData_sSendChat = new MsgData_sSendChat();
				msgData_sSendChat.cid = (int)CHAT_TYPE.CHAT_TYPE_SYSTEM;
				msgData_sSendChat.msg = text;
				msgData_sSendChat.vip = 0;
				CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SYSTEM_CHAT, new EventParameter(msgData_sSendChat));
				ChatPanel.OnSeverChatMsg(new MsgData_sSendChatEx(msgData_sSendChat));
				ChatMgr.Instance.OnServerChatMsg(new MsgData_sSendChatEx(msgData_sSendChat));
			}
		}

		/// <summary>
		/// Fills the template the way ScrollProcess's default layout does, skipping empty params,
		/// and shows the result as a tip keyed by tip.name. The error log that follows runs on
		/// every call and records the actor id, the role name and the unfilled template, not the
		/// filled text.
		/// </summary>
		public void CommonProcess(tipmsg tip, MsgData_sSendTipmsg data)
		{
			string text = string.Empty;
			string content = tip.content;
			if (!string.IsNullOrEmpty(data.param1))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param1);
			}
			if (!string.IsNullOrEmpty(data.param2))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param2);
			}
			if (!string.IsNullOrEmpty(data.param3))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param3);
			}
			if (!string.IsNullOrEmpty(data.param4))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param4);
			}
			if (!string.IsNullOrEmpty(data.param5))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param5);
			}
			if (!string.IsNullOrEmpty(data.param6))
			{
				content = NetMsgClientWarpper.ReplaceFirst(content, "\\$", data.param6);
			}
			text = content;
			if (!string.IsNullOrEmpty(text))
			{
				Tips.SetTipsText(text, tip.name);
			}
			Debug.LogError(string.Format("actorid: {0} name: {1} content: {2}", MainRole.Instance.actorid, MainRole.Instance.name, tip.content));
		}

		/// <summary>
		/// Stores the server's current time together with the local clock reading taken when the
		/// message is handled, plus the server open time.
		/// </summary>
		public void OnMsgServerTime(GameEvent ge, EventParameter paramter)
		{
			MsgData_sSendServerTime msgData_sSendServerTime = paramter.msgParameter as MsgData_sSendServerTime;
			MainRole.Instance.curtime = msgData_sSendServerTime.curtime;
			MainRole.Instance.localtime = DateTime.Now;
			MainRole.Instance.serveropentime = msgData_sSendServerTime.serveropentime;
		}

		/// <summary>
		/// Detects a VIP level rise by comparing the stored vip with MainRole's current level. The
		/// message itself is not read, so MainRole must already hold the new level when this event
		/// fires.
		/// </summary>
		public void OnMsgMainRoleProerty(GameEvent ge, EventParameter paramter)
		{
			// Only a rise counts: the previous level must be known (not -1), the player must not
			// be in the first game entry, and the new level must be higher. Example: vip 3 with
			// viplevel 4 plays the effect and sends DE_VIPUPGRADE; a repeat message at 4 does
			// nothing.
			if (this.vip != -1 && !GuidMgr.Instance.FirstEnterGame && this.vip < MainRole.Instance.viplevel)
			{
				Tips.PlayerVipLevelUpEffect();
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary["actorId"] = MainRole.Instance.actorid.ToString();
				dictionary["角色名"] = MainRole.Instance.name;
				dictionary["日期"] = MainRole.Instance.GetServerCurTime().ToString();
				dictionary["VIP等级"] = MainRole.Instance.viplevel.ToString();
				DataAnalyser.instance.OnEvent(DataEvent.DE_VIPUPGRADE, dictionary);
			}
			// Recorded on every message, including the first, so the next message has a value to
			// compare against.
			this.vip = MainRole.Instance.viplevel;
		}

		/// <summary>
		/// Builds a new bag entry from a server item record and adds it to BagMgr. An item id with
		/// no config row is logged and the item is never added, so later lookups by its guid find
		/// nothing. Category fields follow the mapping used in onEventBagUpdateItem.
		/// </summary>
		public void addOneItem(MsgData_stBagItemInfo item)
		{
			ItemDataInfo itemDataInfo = new ItemDataInfo();
			itemDataInfo.Index = item.itemguid;
			itemDataInfo.ItemID = item.itemid;
			itemDataInfo.Count = item.count;
			itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(item.itemid);
			if (itemDataInfo.ItemConfig == null)
			{
				Debug.LogError("下发玩家物品出错，请检查!!!");
				return;
			}
			if (itemDataInfo.ItemConfig != null)
			{
				if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
				{
					itemDataInfo.ItemEquipAttr.mLevel = item.level;
					itemDataInfo.ItemEquipAttr.mStarLevel = item.strong;
				}
				else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
				{
					itemDataInfo.ItemEquipAttr.mLevel = item.level;
					itemDataInfo.ItemEquipAttr.mStarLevel = item.strong;
					itemDataInfo.ItemEquipAttr.mRefineLevel = item.dura;
					itemDataInfo.ItemEquipAttr.mRefineExp = (int)item.duraMax;
				}
				else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
				{
					itemDataInfo.ItemEquipAttr.mLevel = item.level;
					itemDataInfo.ItemEquipAttr.mStarLevel = itemDataInfo.ItemConfig.itemQuality;
				}
				else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING)
				{
					itemDataInfo.ItemEquipAttr.mLevel = item.level;
					itemDataInfo.ItemEquipAttr.mRefineExp = (int)item.duraMax;
					// A wing copies its first skillcount skill guids into ItemArray, which must
					// hold at least that many entries.
					for (int i = 0; i < item.skillcount; i++)
					{
						itemDataInfo.ItemArray[i] = item.wingskill[i];
					}
				}
				else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_WING_STONE)
				{
					itemDataInfo.ItemEquipAttr.mRefineExp = (int)item.duraMax;
				}
			}
			BagMgr.Instance.AddItem(itemDataInfo);
		}

		/// <summary>
		/// Sets level and exp from the message; only a level change refreshes the wearing card's
		/// attributes, so a gain in exp alone does not. A null message or an unknown guid is
		/// ignored.
		/// </summary>
		public void OnWingLevelUp(GameEvent ge, EventParameter parameter)
		{
			MsgData_sPetWingUpLevel msgData_sPetWingUpLevel = parameter.msgParameter as MsgData_sPetWingUpLevel;
			if (msgData_sPetWingUpLevel != null)
			{
				ItemDataInfo itemDataInfo = BagMgr.Instance.GetItemByIndex(msgData_sPetWingUpLevel.itemguid);
				if (itemDataInfo != null)
				{
					int mLevel = itemDataInfo.ItemEquipAttr.mLevel;
					itemDataInfo.ItemEquipAttr.mLevel = (int)msgData_sPetWingUpLevel.level;
					itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_sPetWingUpLevel.exp;
					if (mLevel != itemDataInfo.ItemEquipAttr.mLevel)
					{
						PlayerAttr cardByUID = CardMgr.Instance.getCardByUID(itemDataInfo.ItemEquipAttr.mRoleID);
						if (cardByUID != null)
						{
							cardByUID.refreshAttrs();
						}
					}
				}
			}
		}

		/// <summary>
		/// ntype 1 writes the given item guid into skill slot nindex, and any other ntype clears
		/// that slot to 0. The wearing card is then refreshed when the wing is found and its
		/// mRoleID maps to a card.
		/// </summary>
		public void OnWingSkillUpdate(GameEvent ge, EventParameter parameter)
		{
			MsgData_sPetWingSkill msgData_sPetWingSkill = parameter.msgParameter as MsgData_sPetWingSkill;
			if (msgData_sPetWingSkill != null)
			{
				ItemDataInfo itemDataInfo = BagMgr.Instance.GetItemByIndex(msgData_sPetWingSkill.wingguid);
				if (itemDataInfo != null)
				{
					itemDataInfo.ItemArray[msgData_sPetWingSkill.nindex] = ((msgData_sPetWingSkill.ntype != 1U) ? 0UL : msgData_sPetWingSkill.itemguid);
				}
				PlayerAttr cardByUID = (itemDataInfo != null) ? CardMgr.Instance.getCardByUID(itemDataInfo.ItemEquipAttr.mRoleID) : null;
				if (cardByUID != null)
				{
					cardByUID.refreshAttrs();
				}
			}
		}

		/// <summary>
		/// Stores skillid in the wing's mRefineExp, then refreshes the card CardMgr marks as
		/// current, which need not be the wing's wearer; that refresh happens even when the wing is
		/// not found.
		/// </summary>
		public void OnWingSkillRefresh(GameEvent ge, EventParameter parameter)
		{
			MsgData_sPetWingReSkill msgData_sPetWingReSkill = parameter.msgParameter as MsgData_sPetWingReSkill;
			if (msgData_sPetWingReSkill != null)
			{
				ItemDataInfo itemDataInfo = BagMgr.Instance.GetItemByIndex(msgData_sPetWingReSkill.itemguid);
				if (itemDataInfo != null)
				{
					itemDataInfo.ItemEquipAttr.mRefineExp = (int)msgData_sPetWingReSkill.skillid;
				}
				PlayerAttr card = CardMgr.Instance.getCard(CardMgr.Instance.CurCardItemID);
				if (card != null)
				{
					card.refreshAttrs();
				}
			}
		}

		/// <summary>
		/// Backing field for Instance; null until Instance is first read.
		/// </summary>
		private static NetMsgClientWarpper s_netMsgItem;

		/// <summary>
		/// Last VIP level seen by OnMsgMainRoleProerty; -1 means none has been seen since start or
		/// since Release.
		/// </summary>
		public int vip = -1;
	}
}
