using System;
namespace Configs
{
	[System.Serializable]
	public class MainlandOverDesc
	{
	    /// <summary>
	    /// Values match the mainlandOverType codes: 0 default, 1 time limit, 2 specific creature.
	    /// </summary>
	    public enum MainlandOverTypeEnum : int
	    {
	    /// <summary>DEFAULT</summary>
	    DEFAULT = 0,

	    /// <summary>TIME</summary>
	    TIME = 1,

	    /// <summary>CREATURE</summary>
	    CREATURE = 2,    }

	    /// <summary>
		/// desc : 关卡ID
		/// </summary>
		public int mapID;
	    /// <summary>
		/// desc : 通关方式;0=默认;1=时间限制;2=指定生物;
		/// </summary>
		public sbyte mainlandOverType;
	    /// <summary>
		/// desc : 0-无；1-传入对应时间（秒s）；2-传入npcID
		/// </summary>
		public sbyte arg1;

		public MainlandOverDesc() {}
		/// <summary>
		/// Flat copy of the three fields.
		/// </summary>
		public MainlandOverDesc CopyData(){
			MainlandOverDesc vo = new MainlandOverDesc();
			vo.mapID = this.mapID;
			vo.mainlandOverType = this.mainlandOverType;
			vo.arg1 = this.arg1;
			return vo;
		}
	}
}
