/*
 * Holds one item row: identity and display strings, sbyte category codes, a price, and a long run
 * of flat and percentage stat modifiers, followed by source, description and suit links. Every
 * field is a scalar or a string, so CopyData, the only method, copies by plain assignment. The
 * result can be changed without affecting the loaded row.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class ItemDesc
	{
	    /// <summary>
		/// desc : 道具ID
		/// </summary>
		public int itemID;
	    /// <summary>
		/// desc : 名字
		/// </summary>
		public string itemName;
	    /// <summary>
		/// desc : 表情资源ID
		/// </summary>
		public string itemIcon;
	    /// <summary>
		/// desc : 道具品质
		/// </summary>
		public sbyte itemQuality;
	    /// <summary>
		/// desc : 类型
		/// </summary>
		public sbyte category;
	    /// <summary>
		/// desc : 小分类
		/// </summary>
		public sbyte smallCategory;
	    /// <summary>
		/// desc : 售价
		/// </summary>
		public int price;
	    /// <summary>
		/// desc : 获得物品的向上取整数
		/// </summary>
		public float stackLimit;
		/// <summary>
		/// Several stats pair an int flat value with a float percentage that follows it. cRIRate
		/// through dmgRatePercent and dmgResistRatePercent, and suckPercent through ignore, are
		/// float only, with no int partner.
		/// </summary>
		public int maxHP;
		public float maxHpPercent;
		public int pAtk;
		public float pAtkPercent;
		public int pDef;
		public float pDefPercent;
		public int mAtk;
		public float maTkPercent;
		public int mDef;
		public float mDefPercent;
		public int speed;
		public float speedPercent;
		public float cRIRate;
		public float freeCRIRate;
		public float cRIDmgRate;
		public float dmgRatePercent;
		public float dmgResistRatePercent;
		public int atkSpeed;
		public float atkSpeedPercent;
		public float suckPercent;
		public float pBouncePercent;
		public float mBouncePercent;
		public float heal;
		public float hit;
		public float evade;
		public float evadeRecover;
		public float ignore;
	    /// <summary>
		/// desc : 物品来源
		/// </summary>
		public int sourceId;
	    /// <summary>
		/// desc : 物品描述
		/// </summary>
		public string description;
	    /// <summary>
		/// desc : 套装ID
		/// </summary>
		public int suitid;

		public ItemDesc() {}
		/// <summary>
		/// itemQuality, category and smallCategory are sbyte on both sides, so they copy without
		/// conversion, and their values always lie between -128 and 127.
		/// </summary>
		public ItemDesc CopyData(){
			ItemDesc vo = new ItemDesc();
			vo.itemID = this.itemID;
			vo.itemName = this.itemName;
			vo.itemIcon = this.itemIcon;
			vo.itemQuality = this.itemQuality;
			vo.category = this.category;
			vo.smallCategory = this.smallCategory;
			vo.price = this.price;
			vo.stackLimit = this.stackLimit;
			vo.maxHP = this.maxHP;
			vo.maxHpPercent = this.maxHpPercent;
			vo.pAtk = this.pAtk;
			vo.pAtkPercent = this.pAtkPercent;
			vo.pDef = this.pDef;
			vo.pDefPercent = this.pDefPercent;
			vo.mAtk = this.mAtk;
			vo.maTkPercent = this.maTkPercent;
			vo.mDef = this.mDef;
			vo.mDefPercent = this.mDefPercent;
			vo.speed = this.speed;
			vo.speedPercent = this.speedPercent;
			vo.cRIRate = this.cRIRate;
			vo.freeCRIRate = this.freeCRIRate;
			vo.cRIDmgRate = this.cRIDmgRate;
			vo.dmgRatePercent = this.dmgRatePercent;
			vo.dmgResistRatePercent = this.dmgResistRatePercent;
			vo.atkSpeed = this.atkSpeed;
			vo.atkSpeedPercent = this.atkSpeedPercent;
			vo.suckPercent = this.suckPercent;
			vo.pBouncePercent = this.pBouncePercent;
			vo.mBouncePercent = this.mBouncePercent;
			vo.heal = this.heal;
			vo.hit = this.hit;
			vo.evade = this.evade;
			vo.evadeRecover = this.evadeRecover;
			vo.ignore = this.ignore;
			vo.sourceId = this.sourceId;
			vo.description = this.description;
			vo.suitid = this.suitid;
			return vo;
		}
	}
}
