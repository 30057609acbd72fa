/*
 * Holds one main-screen entry: area and index positions, name, atlas, icon and word strings,
 * trigger settings, effect names, move values and a three-slot float array. CopyData assigns each
 * scalar and copies npcPosition into a fresh array, so the copy can be edited without altering the
 * original.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class MainUIConfig
	{
		public int id;
		public int area;
		public int PositionIndex;
		public int FunIndex;
		public string name;
		public string Iconatlas;
		public string Icon;
		public string Word;
		public int IsTrigger;
		public int TriggerType;
		public int TriggerValue;
		public string Effect;
		public int GuideToMainUI;
		public int Move;
		public string ResidentEffect;
		/// <summary>
		/// needMoveTo and needMove are sbyte, so their values lie between -128 and 127.
		/// </summary>
		public sbyte needMoveTo;
		public sbyte needMove;
		public float[] npcPosition = new float[3];

		public MainUIConfig() {}
		public MainUIConfig CopyData(){
			MainUIConfig vo = new MainUIConfig();
			vo.id = this.id;
			vo.area = this.area;
			vo.PositionIndex = this.PositionIndex;
			vo.FunIndex = this.FunIndex;
			vo.name = this.name;
			vo.Iconatlas = this.Iconatlas;
			vo.Icon = this.Icon;
			vo.Word = this.Word;
			vo.IsTrigger = this.IsTrigger;
			vo.TriggerType = this.TriggerType;
			vo.TriggerValue = this.TriggerValue;
			vo.Effect = this.Effect;
			vo.GuideToMainUI = this.GuideToMainUI;
			vo.Move = this.Move;
			vo.ResidentEffect = this.ResidentEffect;
			vo.needMoveTo = this.needMoveTo;
			vo.needMove = this.needMove;
			for(int i = 0; i < npcPosition.Length; i++){
				vo.npcPosition[i] = this.npcPosition[i];
			}
			return vo;
		}
	}
}
