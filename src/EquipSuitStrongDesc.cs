/*
 * Builds the stat-bonus text for one Configs.EquipStrongMaster record, one line per stat whose
 * value is not 0. MakeAttrString reads the record's fields in a fixed sequence. For each nonzero
 * field it appends attrColor, a label from Localization.Get, " : ", valColor, the value and a
 * newline. Raw numbers are used for the flat stats, and ItemDataInfo.Decimal2Pt output for the
 * rest. The only state is mData, which must be set before the call.
 */
using UnityEngine;
using RENNOTIA;

public class EquipSuitStrongDesc
{
	/// <summary>
	/// Set by the caller before MakeAttrString. This class only reads it, and a null value yields
	/// empty text.
	/// </summary>
	public Configs.EquipStrongMaster mData;
	//=========================================================
	public string  MakeAttrString(string attrColor="", string valColor="")
	{
		// Result text. With a null record, or with every stat at 0, nothing is appended and "" is
		// returned.
		string contents = string.Empty;
		// Guarding first lets every block below read mData without its own null test.
		if(mData == null) {return contents;}

		// Zero means no bonus, so the whole line, label included, is left out. The lines that
		// remain keep the order of these blocks.
		if(mData.maxHP != 0)
		{
			// The colour strings go in front of the label and the value with nothing closing them.
			// Leaving both at "" gives plain text.
			contents += attrColor;
			// Label keys follow "Item_" plus the field name, so a stat added later needs a block
			// of its own with a key in that pattern.
			contents += Localization.Get("Item_maxHP") + " : ";
			contents += valColor;			
			contents += "+";
			// Flat stats are appended directly. pAtk = 35 with empty colours yields the label, " :
			// +35" and a line break.
			contents += mData.maxHP;
			contents += "\n";
		}
		if(mData.maxHpPercent != 0)
		{
			contents += attrColor;
			contents += Localization.Get("Item_maxHpPercent") + " : ";
			contents += valColor;			
			// The shown text for this and the other formatted stats is whatever
			// ItemDataInfo.Decimal2Pt returns for the stored value.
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
		// All stats from here on pass through Decimal2Pt except atkSpeed, which is printed raw
		// like the flat stats above.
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
			// atkSpeed goes in as a raw number even though atkSpeedPercent beside it is formatted.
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
		// heal, hit, evade, evadeRecover and ignore carry no Percent suffix but are formatted like
		// the percent stats, so check the block rather than the name.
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
		// Every line added ends in "\n", so a non-empty result always carries a trailing line
		// break.
		return contents;
	}
}
