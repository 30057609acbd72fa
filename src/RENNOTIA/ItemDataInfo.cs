/*
 * Wraps one inventory item: an ItemDesc config record supplies the name, icon, price and base
 * stats, and the instance adds its own index, count, equip attributes, card job and a six-slot
 * ulong array. The stat getters start from the config value, then branch on Category. Bingshu
 * items add bonuses from the BingshuUp, BingshuStrong and BingshuTupo manager singletons, and
 * equip items add bonuses from EquipUp and EquipStrong. For jewel items the config is ignored and
 * the value comes from a gem record looked up by item ID and equip level. With no config assigned,
 * the stat and display getters return 0, null or an empty string, so ItemConfig must be set before
 * they mean anything.
 */
using UnityEngine;
using System;
using Configs;

namespace RENNOTIA
{
	public class ItemDataInfo
	{
		public ItemDataInfo()
		{
		}

		/// <summary>
		/// Backing ID. When a config is present, the getter overwrites it from the config. The
		/// jewel lookups below read this field directly, and the ItemConfig setter keeps it in step
		/// with the config.
		/// </summary>
		int mItemID;
		public int ItemID
		{
			// Re-syncs from the config on every read, so a value given through the setter only
			// lasts while ItemConfig is null or until the next read.
			get 
			{ 
				if (mItemConfig != null)
				{
					mItemID = mItemConfig.itemID;
				}
				return mItemID; 
			}
			set { mItemID = value; }
		}

		/// <summary>
		/// Static pass-through to the shared helper; no instance state is involved.
		/// </summary>
		public static String Decimal2Pt(float f)
		{
			return ItemCommonFunc.Decimal2Pt(f);
		}

		/// <summary>
		/// Empty color strings are the defaults and are forwarded unchanged, so any coloring choice
		/// is left to ItemCommonFunc.
		/// </summary>
		public string MakeAttrString(string attrColor = "", string valColor = "")
		{
			return ItemCommonFunc.MakeAttrString(this, attrColor, valColor);
		}

		/// <summary>
		/// Passes this item together with a second item to the helper, which builds a single string
		/// from the pair.
		/// </summary>
		public string MakeAttrStringStyle5(ItemDataInfo item)
		{
			return ItemCommonFunc.MakeAttrStringStyle5(this, item);
		}
		
		/// <summary>
		/// Same pairing as Style5 with this item first, but the helper returns an array of strings
		/// instead of one.
		/// </summary>
		public string[] MakeAttrStringStyle4( ItemDataInfo item)
		{
			return ItemCommonFunc.MakeAttrStringStyle4(this,item);
		}
		

		public string[] MakeAttrStringStyle3(ItemDataInfo item)
		{
			return ItemCommonFunc.MakeAttrStringStyle3(this, item);
		}

		/// <summary>
		/// The bracketed default color strings are forwarded as they stand. Callers may override
		/// either one independently.
		/// </summary>
		public string MakeAttrStringStyle2(ItemDataInfo item, string attrColor = "[FCE2B1]", string valColor = "[00FF36]")
		{
			return ItemCommonFunc.MakeAttrStringStyle2(this, item,attrColor,valColor);
		}

		/// <summary>
		/// The only style variant that formats this item alone, with no second item.
		/// </summary>
		public string[] MakeAttrStringStyle1()
		{
			return ItemCommonFunc.MakeAttrStringStyle1(this);
		}
		
		/// <summary>
		/// Null rather than an empty string when there is no config, unlike Description below.
		/// </summary>
		public string ItemName
		{
			get 
			{
				if (mItemConfig != null)
				{
					return mItemConfig.itemName;
				}
				return null;
			}
		}

		public string ItemIcon
		{
			get 
			{
				if (mItemConfig != null)
				{
					return mItemConfig.itemIcon;
				}
				return null;
			}
		}

		/// <summary>
		/// Quality, Category and SmallCategory are sbyte and read straight from the config with no
		/// category branching.
		/// </summary>
		public sbyte ItemQuality
		{
			get 
			{
				if (mItemConfig != null)
				{
					return mItemConfig.itemQuality;
				}
				return 0;
			}
		}

		public sbyte Category
		{
			get 
			{
				if (mItemConfig != null)
				{
					return mItemConfig.category;
				}
				return 0;
			}
		}

		public sbyte SmallCategory
		{
			get
			{
				if (mItemConfig != null)
				{
					return mItemConfig.smallCategory;
				}
				return 0;
			}
		}

		public int Price
		{
			get
			{
				if (mItemConfig != null)
				{
					return mItemConfig.price;
				}
				return 0;
			}
		}

		/// <summary>
		/// Example: config maxHP 100, with upgrade, strengthen and breakthrough bonuses of 20, 10
		/// and 5, gives 135 for a bingshu. The same numbers give an equip 130, because it has no
		/// breakthrough term. A jewel ignores the 100 and takes maxHP from its gem record, or 0 if
		/// none is found. Any other category returns the plain 100.
		/// </summary>
		public int MaxHP
		{
			get 
			{
				if (mItemConfig != null)
				{
					// The managers take the item by ref, and a class's `this` cannot be passed by
					// ref, so a local copy of the reference is used.
					ItemDataInfo itemdata = this;
					int value = itemdata.ItemConfig.maxHP;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						value += BingshuUpMgr.Instance.castMaxHP(ref itemdata);
						value += BingshuStrongMgr.Instance.castMaxHP(ref itemdata);
						value += BingshuTupoMgr.Instance.castMaxHP(ref itemdata);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						value += EquipUpMgr.Instance.castMaxHP(ref itemdata);
						value += EquipStrongMgr.Instance.castMaxHP(ref itemdata);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						value = 0;
						// The gem record is keyed by raw item ID and the equip level; a missing
						// record yields 0 rather than falling back to the config stat.
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.maxHP;
						} 
						return value;
					}
					return mItemConfig.maxHP;
				}
				return 0;
			}
		}

		/// <summary>
		/// Only bingshu items get a percent bonus, and only from the breakthrough manager. Equip
		/// items use the config percent with no bonus.
		/// </summary>
		public float MaxHpPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float Percent = itemData.mItemConfig.maxHpPercent;
						Percent += BingshuTupoMgr.Instance.castmaxHpPercent(ref itemData);
						return Percent;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.maxHpPercent;
						}
						return Percent;
					}
					return mItemConfig.maxHpPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Follows the same three-branch pattern as MaxHP: bingshu adds three manager bonuses,
		/// equip adds two, and jewel is replaced by its gem record.
		/// </summary>
		public int PAtk
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					int value = itemData.mItemConfig.pAtk;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						value += BingshuUpMgr.Instance.castPAtk(ref itemData);
						value += BingshuStrongMgr.Instance.castPAtk(ref itemData);
						value += BingshuTupoMgr.Instance.castPAtk(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						value += EquipUpMgr.Instance.castPAtk(ref itemData);
						value += EquipStrongMgr.Instance.castPAtk(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.pAtk;
						}
						return value;
					}
					return mItemConfig.pAtk;
				}
				return 0;
			}
		}

		public float PAtkPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float Percent = itemData.mItemConfig.pAtkPercent;
						Percent += BingshuTupoMgr.Instance.castpAtkPercent(ref itemData);
						return Percent;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.pAtkPercent;
						}
						return Percent;
					}
					return mItemConfig.pAtkPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Unlike the attack stats, a bingshu's physical defense is the bare config value. Only
		/// equip items add upgrade and strengthen bonuses here.
		/// </summary>
		public int PDef
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						return mItemConfig.pDef;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						int value = itemData.mItemConfig.pDef;
						value += EquipUpMgr.Instance.castPDef(ref itemData);
						value += EquipStrongMgr.Instance.castPDef(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						int value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.pDef;
						}
						return value;
					}
					return mItemConfig.pDef;
				}
				return 0;
			}
		}

		/// <summary>
		/// No manager bonuses for any category. Only jewels differ, taking the value from the gem
		/// record.
		/// </summary>
		public float PDefPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.pDefPercent;
						}
						return Percent;
					}
					return mItemConfig.pDefPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Mirrors PAtk, reading the magic attack fields instead.
		/// </summary>
		public int MAtk
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					int value = itemData.mItemConfig.mAtk;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						value += BingshuUpMgr.Instance.castMAtk(ref itemData);
						value += BingshuStrongMgr.Instance.castMAtk(ref itemData);
						value += BingshuTupoMgr.Instance.castMAtk(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						value += EquipUpMgr.Instance.castMAtk(ref itemData);
						value += EquipStrongMgr.Instance.castMAtk(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.mAtk;
						}
						return value;
					}
					return mItemConfig.mAtk;
				}
				return 0;
			}
		}

		/// <summary>
		/// Same shape as PAtkPercent: a breakthrough bonus for bingshu, a gem value for jewels, and
		/// the config value otherwise.
		/// </summary>
		public float MaTkPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (itemData.Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float Percent = itemData.mItemConfig.maTkPercent;
						Percent += BingshuTupoMgr.Instance.castmaTkPercent(ref itemData);
						return Percent;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.maTkPercent;
						}
						return Percent;
					}
					return mItemConfig.maTkPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Mirrors PDef: no bonus for bingshu, upgrade and strengthen bonuses for equip.
		/// </summary>
		public int MDef
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						return mItemConfig.mDef;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						int value = itemData.mItemConfig.mDef;
						value += EquipUpMgr.Instance.castMDef(ref itemData);
						value += EquipStrongMgr.Instance.castMDef(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						int value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.mDef;
						}
						return value;
					}
					return mItemConfig.mDef;
				}
				return 0;
			}
		}

		public float MDefPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.mDefPercent;
						}
						return Percent;
					}
					return mItemConfig.mDefPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Speed and the plain stats that follow (speed percent, damage rate and resist percents,
		/// attack speed, suck, bounce, heal, ignore) only switch between the config value and the
		/// jewel gem value.
		/// </summary>
		public int Speed
		{
			get 
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						int value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.speed;
						}
						return value;
					}
					return mItemConfig.speed;
				}
				return 0;
			}
		}

		public float SpeedPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.speedPercent;
						}
						return Percent;
					}
					return mItemConfig.speedPercent;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Both bingshu and equip add only the strengthen manager's bonus; there are no upgrade or
		/// breakthrough terms for crit rate.
		/// </summary>
		public float CRIRate
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.cRIRate;
						value += BingshuStrongMgr.Instance.castcRIRate(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						float value = itemData.mItemConfig.cRIRate;
						value += EquipStrongMgr.Instance.castcRIRate(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float CRIRate = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							CRIRate = desc.cRIRate;
						}
						return CRIRate;
					}
					return mItemConfig.cRIRate;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Same rule as CRIRate: a strengthen bonus for bingshu and equip, and the gem value for
		/// jewels.
		/// </summary>
		public float FreeCRIRate
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.freeCRIRate;
						value += BingshuStrongMgr.Instance.castfreeCRIRate(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						float value = itemData.mItemConfig.freeCRIRate;
						value += EquipStrongMgr.Instance.castfreeCRIRate(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float FreeCRIRate = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							FreeCRIRate = desc.freeCRIRate;
						}
						return FreeCRIRate;
					}
					return mItemConfig.freeCRIRate;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Only bingshu gets a strengthen bonus here. Equip items fall through to the plain config
		/// value.
		/// </summary>
		public float CRIDmgRate
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.cRIDmgRate;
						value += BingshuStrongMgr.Instance.castcRIDmgRate(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float CRIDmgRate = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							CRIDmgRate = desc.cRIDmgRate;
						}
						return CRIDmgRate;
					}
					return mItemConfig.cRIDmgRate;
				}
				return 0.0f;
			}
		}

		public float DmgRatePercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.dmgRatePercent;
						}
						return Percent;
					}
					return mItemConfig.dmgRatePercent;
				}
				return 0.0f;
			}
		}

		public float DmgResistRatePercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.dmgResistRatePercent;
						}
						return Percent;
					}
					return mItemConfig.dmgResistRatePercent;
				}
				return 0.0f;
			}
		}

		public int AtkSpeed
		{
			get 
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						int value = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							value = desc.atkSpeed;
						}
						return value;
					}
					return mItemConfig.atkSpeed;
				}
				return 0;
			}
		}

		public float AtkSpeedPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.atkSpeedPercent;
						}
						return Percent;
					}
					return mItemConfig.atkSpeedPercent;
				}
				return 0.0f;
			}
		}

		public float SuckPercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.suckPercent;
						}
						return Percent;
					}
					return mItemConfig.suckPercent;
				}
				return 0.0f;
			}
		}

		public float PBouncePercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.pBouncePercent;
						}
						return Percent;
					}
					return mItemConfig.pBouncePercent;
				}
				return 0.0f;
			}
		}

		public float MBouncePercent
		{
			get
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Percent = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Percent = desc.mBouncePercent;
						}
						return Percent;
					}
					return mItemConfig.mBouncePercent;
				}
				return 0.0f;
			}
		}

		public float Heal
		{
			get 
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float Heal = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							Heal = desc.heal;
						}
						return Heal;
					}
					return mItemConfig.heal;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Hit and Evade add strengthen bonuses for both bingshu and equip, like CRIRate.
		/// </summary>
		public float Hit
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (itemData.Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.hit;
						value += BingshuStrongMgr.Instance.casthit(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						float value = itemData.mItemConfig.hit;
						value += EquipStrongMgr.Instance.casthit(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float hit = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							hit = desc.hit;
						}
						return hit;
					}
					return mItemConfig.hit;
				}
				return 0.0f;
			}
		}

		public float Evade
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (itemData.Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.evade;
						value += BingshuStrongMgr.Instance.castevade(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
					{
						float value = itemData.mItemConfig.evade;
						value += EquipStrongMgr.Instance.castevade(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float evade = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							evade = desc.evade;
						}
						return evade;
					}
					return mItemConfig.evade;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Like CRIDmgRate, only bingshu gets a strengthen bonus; equip uses the config value.
		/// </summary>
		public float EvadeRecover
		{
			get 
			{
				if (mItemConfig != null)
				{
					ItemDataInfo itemData = this;
					if (itemData.Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
					{
						float value = itemData.mItemConfig.evadeRecover;
						value += BingshuStrongMgr.Instance.castevadeRecover(ref itemData);
						return value;
					}
					else if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float evadeRecover = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							evadeRecover = desc.evadeRecover;
						}
						return evadeRecover;
					}
					return mItemConfig.evadeRecover;
				}
				return 0.0f;
			}
		}

		public float Ignore
		{
			get 
			{
				if (mItemConfig != null)
				{
					if (Category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
					{
						float ignore = 0;
						Configs.gem desc = JewelMgr.Instance.TryGetGemDesc(this.mItemID, this.mEquipAtrr.mLevel);
						if (desc != null)
						{
							ignore = desc.ignore;
						}
						return ignore;
					}
					return mItemConfig.ignore;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// Read straight from the config; 0 when no config is assigned.
		/// </summary>
		public int SourceId
		{
			get 
			{
				if (mItemConfig != null)
				{
					return mItemConfig.sourceId;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns an empty string rather than null when there is no config, so callers can use it
		/// without a null check.
		/// </summary>
		public string Description
		{
			get
			{
				if (mItemConfig != null)
				{
					return mItemConfig.description;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Source of every config-derived getter above; null until assigned.
		/// </summary>
		private Configs.ItemDesc mItemConfig;
		public Configs.ItemDesc ItemConfig
		{
			get { return mItemConfig; }
			// A non-null config also copies its itemID into mItemID. Assigning null clears the
			// config but keeps the last ID.
			set { mItemConfig = value; if (value != null) { mItemID = value.itemID; } }
		}

		/// <summary>
		/// Per-instance 64-bit index, separate from the config item ID.
		/// </summary>
		private ulong m_Index;
		public ulong Index
		{
			get { return m_Index; }
			set { this.m_Index = value; }
		}

		/// <summary>
		/// Created eagerly so jewel lookups can read mLevel and CardJob can read mRoleID without a
		/// null check on a new item.
		/// </summary>
		private ItemDataInfo.EquipAttr mEquipAtrr = new EquipAttr();
		public ItemDataInfo.EquipAttr ItemEquipAttr
		{
			get { return mEquipAtrr; }
			set { mEquipAtrr = value; }
		}

		/// <summary>
		/// Starts at 1, so a freshly built item counts as a single unit. The setter accepts any
		/// value, with no bounds check.
		/// </summary>
		private int mCount = 1;
		public int Count
		{
			get
			{
				return mCount;
			}
			set
			{
				mCount = value;
			}
		}

		/// <summary>
		/// Per-instance levels and experience, each read and written through its own IntSwith
		/// wrapper. Level is constructed with 1 and the other three with 0, and jewel stat lookups
		/// use the level.
		/// </summary>
		public class EquipAttr
		{
			/// <summary>
			/// Card UID that CardJob resolves through CardMgr; 0 is treated as no owner.
			/// </summary>
			public int mRoleID;

			IntSwith LevelSwith = new IntSwith(1);
			public int mLevel
			{
				set { LevelSwith.Set(value); }
				get { return LevelSwith.Get(); }
			}

			IntSwith StarLevelSwith = new IntSwith(0);
			public int mStarLevel
			{
				set { StarLevelSwith.Set(value); }
				get { return StarLevelSwith.Get(); }
			}

			IntSwith RefineLevelSwith = new IntSwith(0);
			public int mRefineLevel
			{
				set { RefineLevelSwith.Set(value); }
				get { return RefineLevelSwith.Get(); }
			}

			IntSwith RefineExpSwith = new IntSwith(0);
			public int mRefineExp
			{
				set { RefineExpSwith.Set(value); }
				get { return RefineExpSwith.Get(); }
			}
		};

		/// <summary>
		/// -1 marks the job as not yet resolved.
		/// </summary>
		private int mCardJob = -1;
		public int CardJob
		{
			get 
			{ 
				// Resolves lazily and caches: the lookup runs only while the job is still -1 and a
				// role ID is set. If the card is not found, it stays -1 and is retried on the next
				// read. Once cached, changing mRoleID does not refresh it unless CardJob is set
				// back to -1.
				if (mCardJob == -1 && ItemEquipAttr.mRoleID != 0)
				{
					BaseAttr card = CardMgr.Instance.getCardByUID(ItemEquipAttr.mRoleID);
					if (card != null)
					{
						mCardJob = card.CardRecord.cardJob;
					}
				}
                return mCardJob; 
			}
			set { mCardJob = value; }
		}

		/// <summary>
		/// Integer formula with each term truncated separately. Example: MaxHP 300, PAtk 200, MAtk
		/// 160, PDef 50, MDef 40 gives 300/30 + 360/180 + 90/30 = 10 + 2 + 3 = 15. An attack sum
		/// below 180, or a defense sum below 30, adds nothing.
		/// </summary>
		public int GetPower()
		{
			int value = 0;
			// Reads the category-aware getters, so the upgrade, strengthen, breakthrough or gem
			// values all feed into the power.
			value = MaxHP / 30 +
					 (PAtk + MAtk) / 180 +
					 (PDef + MDef) / 30;
			return value;
		}

		/// <summary>
		/// Six zeroed slots by default. The setter replaces the reference as is, with no length
		/// check, so the array can end up any size.
		/// </summary>
		ulong []mItemArray = new ulong[6];
		public ulong[] ItemArray
		{
			get { return mItemArray; }
			set { mItemArray = value; }
		}
	}

}
