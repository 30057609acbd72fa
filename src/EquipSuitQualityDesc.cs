/*
 * Turns one Configs.EquipQualityMaster record into display text with one line per stat bonus that
 * is not zero. MakeAttrString checks a fixed list of stats in the order written below. For each
 * nonzero stat it appends the attribute colour, the label from Localization.Get, " : ", the value
 * colour, the value and a newline. Flat stats are appended as raw numbers, and the others are
 * formatted by ItemDataInfo.Decimal2Pt. Assign mData before calling, since no other state is kept.
 */
using UnityEngine;
using RENNOTIA;

public class EquipSuitQualityDesc
{
	/// <summary>
	/// Record read by MakeAttrString and never written by this class.
	/// </summary>
	public Configs.EquipQualityMaster mData;
	//=========================================================
	public string  MakeAttrString(string attrColor="", string valColor="")
	{
		// Grown by repeated concatenation. It stays empty when every stat is 0, so a record with
		// no bonuses and a null record both give "".
		string contents = string.Empty;
		// The null check comes first so every later block can read mData fields without its own
		// null test.
		if(mData == null) {return contents;}
		
		// A stat equal to 0 produces no line at all, and lines come out in the order of these
		// blocks.
		if(mData.maxHP != 0)
		{
			// Both colours are inserted as given, with nothing appended after them. Their empty
			// defaults give uncoloured text.
			contents += attrColor;
			// Every label key is "Item_" plus the field name, so a new stat needs its own block
			// here with a key in the same pattern.
			contents += Localization.Get("Item_maxHP") + " : ";
			contents += valColor;			
			contents += "+";
			// Flat value appended as its plain string form. With maxHP = 120 and no colours, the
			// line is the label, " : +120" and a newline.
			contents += mData.maxHP;
			contents += "\n";
		}
		if(mData.maxHpPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_maxHpPercent") + " : ";
			contents += valColor;			
			// Percent-type values are passed through ItemDataInfo.Decimal2Pt, so the text shown is
			// whatever that method makes of the stored number.
			contents += ItemDataInfo.Decimal2Pt(mData.maxHpPercent);
			contents += "\n";
		}
		if(mData.pAtk != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pAtk") + " : ";
			contents += valColor;
			contents += "+";
			contents += mData.pAtk;
			contents += "\n";
		}
		if(mData.pAtkPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pAtkPercent") + " : ";
			contents += valColor;
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.pAtkPercent);
			contents += "\n";
		}
		if(mData.pDef != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pDef") + " : ";
			contents += valColor;
			contents += "+";
			contents += mData.pDef;
			contents += "\n";
		}
		if(mData.pDefPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pDefPercent") + " : ";
			contents += valColor;
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.pDefPercent);
			contents += "\n";
		}
		if(mData.mAtk != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_mAtk") + " : ";
			contents += valColor;
			contents += "+";
			contents += mData.mAtk;
			contents += "\n";
		}
		if(mData.maTkPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_maTkPercent") + " : ";
			contents += valColor;
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.maTkPercent);
			contents += "\n";
		}
		if(mData.mDef != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_mDef") + " : ";
			contents += valColor;
			contents += "+";
			contents += mData.mDef;
			contents += "\n";
		}
		if(mData.mDefPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_mDefPercent") + " : ";
			contents += valColor;
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.mDefPercent);
			contents += "\n";
		}
		if(mData.speed != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_speed") + " : ";			
			contents += valColor;			
			contents += "+";
			contents += mData.speed;
			contents += "\n";
		}
		if(mData.speedPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_speedPercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.speedPercent);
			contents += "\n";
		}
		// From here to the end, every stat is formatted by Decimal2Pt except atkSpeed, which is
		// appended raw like maxHP, pAtk, pDef, mAtk, mDef and speed.
		if(mData.cRIRate != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_cRIRate") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.cRIRate);
			contents += "\n";
		}
		if(mData.freeCRIRate != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_freeCRIRate") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.freeCRIRate);
			contents += "\n";
		}
		if(mData.cRIDmgRate != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_cRIDmgRate") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.cRIDmgRate);
			contents += "\n";
		}
		if(mData.dmgRatePercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_dmgRatePercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.dmgRatePercent);
			contents += "\n";
		}
		if(mData.dmgResistRatePercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_dmgResistRatePercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.dmgResistRatePercent);
			contents += "\n";
		}
		if(mData.atkSpeed != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_atkSpeed") + " : ";
			contents += valColor;			
			contents += "+";
			contents += mData.atkSpeed;
			contents += "\n";
		}
		if(mData.atkSpeedPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_atkSpeedPercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.atkSpeedPercent);
			contents += "\n";
		}
		if(mData.suckPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_suckPercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.suckPercent);
			contents += "\n";
		}
		if(mData.pBouncePercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pBouncePercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.pBouncePercent);
			contents += "\n";
		}
		if(mData.mBouncePercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_mBouncePercent") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.mBouncePercent);
			contents += "\n";
		}
		// heal, hit, evade, evadeRecover and ignore lack a Percent suffix yet still go through
		// Decimal2Pt, so the name does not tell which formatting a stat gets.
		if(mData.heal != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_heal") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.heal);
			contents += "\n";
		}
		if(mData.hit != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_hit") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.hit);
			contents += "\n";
		}
		if(mData.evade != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_evade") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.evade);
			contents += "\n";
		}
		if(mData.evadeRecover != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_evadeRecover") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.evadeRecover);
			contents += "\n";
		}
		if(mData.ignore != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_ignore") + " : ";
			contents += valColor;			
			contents += "+";
			contents += ItemDataInfo.Decimal2Pt(mData.ignore);
			contents += "\n";
		}
		// Each emitted line ends with "\n", so any non-empty result ends in a newline.
		return contents;
	}
}
