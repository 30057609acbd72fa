/*
 * Produces the bonus description for one Configs.EquipUpMaster record as text, one line for each
 * stat that is not 0. MakeAttrString checks the fields in the fixed order below. For each nonzero
 * field it appends attrColor, the Localization.Get label, " : ", valColor, the value and a
 * newline. Flat stats are written as raw numbers and the remaining ones via
 * ItemDataInfo.Decimal2Pt. mData is the only state and has to be assigned before the call.
 */
using UnityEngine;
using RENNOTIA;

public class EquipSuitUpDesc
{
	/// <summary>
	/// Only read here. Leaving it null makes MakeAttrString return an empty string.
	/// </summary>
	public Configs.EquipUpMaster mData;
	//=========================================================
	public string  MakeAttrString(string attrColor="", string valColor="")
	{
		// Starts empty and grows by concatenation. If no stat is nonzero, it is returned unchanged
		// as "".
		string contents = string.Empty;
		// Returning here keeps all the blocks below from dereferencing a null record.
		if(mData == null) {return contents;}
		
		// A stat at 0 contributes no line, so the number of lines equals the number of nonzero
		// stats, in block order.
		if(mData.maxHP != 0)
		{
			// Colours are prefixed as passed, with no closing text after them. The empty defaults
			// leave the line plain.
			contents += attrColor;
			// Each key is "Item_" joined to the field name, so any new stat needs its own block
			// with a key built the same way.
			contents += Localization.Get("Item_maxHP") + " : ";
			contents += valColor;			
			contents += "+";
			// The value's plain string form is appended. maxHP = 500 with no colours gives the
			// label, " : +500" and a newline.
			contents += mData.maxHP;
			contents += "\n";
		}
		if(mData.maxHpPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_maxHpPercent") + " : ";
			contents += valColor;			
			// For this and every Decimal2Pt block, the shown value is whatever
			// ItemDataInfo.Decimal2Pt makes of the stored number.
			contents += ItemDataInfo.Decimal2Pt(mData.maxHpPercent);
			contents += "\n";
		}
		if(mData.pAtk != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_pAtk") + " : ";
			contents += valColor;
			contents += "+";
			// Flat stats get the "+" from the line above and then their raw number, so a value of
			// -5 would print as "+" followed by "-5".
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
		// Everything below is formatted by Decimal2Pt except atkSpeed, which is written raw in the
		// same way as maxHP, pAtk, pDef, mAtk, mDef and speed.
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
			// Raw number here, while atkSpeedPercent in the next block is formatted.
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
		// evade, like heal, hit, evadeRecover and ignore, has no Percent suffix but is still
		// formatted, so the field name does not decide the formatting.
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
		// Since each line ends in "\n", a non-empty result finishes with a line break.
		return contents;
	}
	
}
