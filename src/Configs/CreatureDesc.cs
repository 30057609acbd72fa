/*
 * Holds one serializable record keyed by ID, with names, type and team codes, four normal attack
 * ids, four-slot special skill arrays, speed and timing floats, a dropID and a numericID. Two
 * nested enums define named values, but the element and trapType fields are sbyte, not enum-typed,
 * so reading them as enums takes a cast. CopyData clones the record with separate arrays.
 */
using UnityEngine;
using System;

namespace Configs
{
	[System.Serializable]
	public class CreatureDesc
	{
		/// <summary>
		/// Values 0 to 3 fit in the sbyte element field. For example, (ElementEnum)element gives
		/// THUNDER when element is 2, and a value outside 0 to 3 still casts, to an unnamed member.
		/// </summary>
		public enum  ElementEnum{
			ICE = 0,
			FIRE = 1,
			THUNDER = 2,
			WIND = 3
		}
		/// <summary>
		/// Only 0 and 1 are named. Because trapType is an sbyte, (TrapTypeEnum)1 gives KILLPLAYER.
		/// </summary>
		public enum  TrapTypeEnum{
			COMMON = 0,
			KILLPLAYER = 1
		}
		public int ID;
		public string RoleName;
		public string Remark;
		public int ctype;
		public int Team;
		public sbyte element;
		public sbyte isCameraAction;
		public sbyte bodyType;
		public float viewDist;
		public int normalAttID1;
		public int normalAttID2;
		public int normalAttID3;
		public int normalAttID4;
		/// <summary>
		/// SpecialSkillNum is a separate int next to the two four-slot arrays. CopyData copies it
		/// as-is and copies all four slots of each array whatever its value.
		/// </summary>
		public int SpecialSkillNum;
		public int[] SpecialSkillDescSkillID = new int[4];
		public int[] SpecialSkillDescRatio = new int[4];
		public int monsterGiftsSkill;
		public float battleSpeed;
		public int attackSpeed;
		public float behitMoveBase;
		public float behitBackBase;
		public float behitFlyBase;
		public int dropID;
		public float startTime;
		public sbyte trapType;
		public float workTime;
		public float repeatTime;
		public float sleepTime;
		public int qiJueBuff;
		public int qijue;
		public int numericID;
		public sbyte matching;
		public int nvalue;
		public CreatureDesc ()
		{}
		
		public CreatureDesc CopyData (){
			CreatureDesc model = new CreatureDesc ();
			model.ID = this.ID;
			model.RoleName = this.RoleName;
			model.Remark = this.Remark;
			model.ctype = this.ctype;
			model.Team = this.Team;
			model.element = this.element;
			model.isCameraAction = this.isCameraAction;
			model.bodyType = this.bodyType;
			model.viewDist = this.viewDist;
			model.normalAttID1 = this.normalAttID1;
			model.normalAttID2 = this.normalAttID2;
			model.normalAttID3 = this.normalAttID3;
			model.normalAttID4 = this.normalAttID4;
			model.SpecialSkillNum = this.SpecialSkillNum;
			// Both arrays are copied slot by slot into the clone's own four-slot arrays, so
			// editing one instance's array elements does not change the other's.
			for(int i = 0; i < SpecialSkillDescSkillID.Length; i++)
			model.SpecialSkillDescSkillID[i] = this.SpecialSkillDescSkillID[i];
			for(int i = 0; i < SpecialSkillDescRatio.Length; i++)
			model.SpecialSkillDescRatio[i] = this.SpecialSkillDescRatio[i];
			model.monsterGiftsSkill = this.monsterGiftsSkill;
			model.battleSpeed = this.battleSpeed;
			model.attackSpeed = this.attackSpeed;
			model.behitMoveBase = this.behitMoveBase;
			model.behitBackBase = this.behitBackBase;
			model.behitFlyBase = this.behitFlyBase;
			model.dropID = this.dropID;
			model.startTime = this.startTime;
			model.trapType = this.trapType;
			model.workTime = this.workTime;
			model.repeatTime = this.repeatTime;
			model.sleepTime = this.sleepTime;
			model.qiJueBuff = this.qiJueBuff;
			model.qijue = this.qijue;
			model.numericID = this.numericID;
			model.matching = this.matching;
			model.nvalue = this.nvalue;
			return model;
		}
	}
}
