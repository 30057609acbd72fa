/*
 * Links a group id to a five-slot int array. CopyData allocates a new array for the copy and
 * copies each element into it.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class JingNangGroup
	{
		public int groupid;
		public int[] dragonBallType = new int[5];

		public JingNangGroup() {}
		public JingNangGroup CopyData(){
			JingNangGroup vo = new JingNangGroup();
			vo.groupid = this.groupid;
			for(int i = 0; i < dragonBallType.Length; i++){
				vo.dragonBallType[i] = this.dragonBallType[i];
			}
			return vo;
		}
	}
}
