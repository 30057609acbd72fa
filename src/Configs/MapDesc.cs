/*
 * Holds one map row: identity, cost and prerequisite ids, scene and picture names, sbyte code
 * fields, task and experience fields, two five-slot arrays, and lighting and camera settings. Five
 * nested int-backed enums are declared alongside it. CopyData is the only method. It assigns each
 * field in declaration order and copies npcId and door slot by slot into the copy's own arrays, so
 * a caller can alter the copy freely.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class MapDesc
	{
	    /// <summary>
	    /// Each enum here is backed by int, while mapSystem, TimeSystem, functionSystem, TaskSystem
	    /// and elementSystem are sbyte. Comparing such a field with an enum member therefore needs
	    /// an explicit cast, for example (FunctionSystemEnum)functionSystem.
	    /// </summary>
	    public enum ElementSystemEnum : int
	    {
	    ICE = 0,    FLAME = 1,    THUNDER = 2,    WIND = 3,    }
	    public enum FunctionSystemEnum : int
	    {
	    /// <summary>
	    /// COMPETE and PLAYGROUND both equal 12, which C# permits. A value of 12 compares equal to
	    /// either member, and ToString on it may return either name. No member takes the value 25.
	    /// </summary>
	    COMMON = 0,    CREAM = 1,    ARENA = 2,    WANGZHEBAYE = 3,    SPECIAL = 4,    DAILY = 5,    RTARENA = 6,    NANMAN = 7,    BATTLEFIELD = 8,    TEAMBOSS = 9,    DUOBAO = 10,    BATTLESOLO = 11,    PLAYGROUND = 12,    WORLDBOSS = 13,    COMMONBATTLE = 14,    CONQUERTHEWORLD = 15,    GUILDBOSS = 16,    KUANGDONG = 17,    TREASURE = 18,    MO = 19,    LG = 20,    LR = 21,    GF = 22,    MO3 = 23,    RT3 = 24,
	    /// <summary>
	    /// COMPETE is the main city's code (PLAYGROUND), where CompeteMgr's duel is asked for;
	    /// TASK_INHOUSE, with no code among the ones above, the maps where, as on TREASURE maps, every goal
	    /// counts as done once all heroes have died.
	    /// </summary>
	    COMPETE = 12,    TASK_INHOUSE = 26,    }
	    public enum MapSystemEnum : int
	    {
	    SNOWGROUND = 0,    GRASSGROUND = 1,    MUDGROUND = 2,    DESERTGROUND = 3,    INDOORGROUND = 4,    BOAT = 5,    }
	    public enum TaskSystemEnum : int
	    {
	    COMMON = 0,    ESCORT = 1,    DEFEND = 2,    CATCH = 3,    GUARD = 4,    FIGHT = 5,    }
	    public enum TimeSystemEnum : int
	    {
	    /// <summary>
	    /// DAYTIME 0 and NIGHTTIME 1 carry the same numbers as the two values listed in the
	    /// TimeSystem field's comment.
	    /// </summary>
	    DAYTIME = 0,    NIGHTTIME = 1,    }

		public int iD;
		public string name;
		public int energyCost;
		public int frontId1;
		public int frontId2;
		public int mapNumber;
		public int mapLevel;
		public string sceneName;
		/// <summary>
		/// This field is sbyte, so its stored codes must fit between -128 and 127; the same holds
		/// for the other sbyte fields below.
		/// </summary>
		public sbyte mapSystem;
		public int monsterId;
	    /// <summary>
		/// desc : 0=Fence，1=aura
		/// </summary>
		public int CheckZoneObj;
	    /// <summary>
		/// desc : 0:昼、1:夜
		/// </summary>
		public sbyte TimeSystem;
	    /// <summary>
		/// desc : 0：日常冒险，1：巨人，2：竞技场，3：王者争霸
		/// </summary>
		public sbyte functionSystem;
		public int StarLevel;
		public string chapterName;
		public string mapPicture;
	    /// <summary>
		/// desc : 配表配的是图片的名称，
		/// </summary>
		public string chapPicture;
		public int coordinateX;
		public int coordinateY;
		public int type;
		public int chapter;
		public int section;
		public int XiaoguaiExp;
		public int BossExp;
		public int itemMoneyid;
	    /// <summary>
		/// desc : 玩家进入副本出现的描述
		/// </summary>
		public string missionDescription;
		public int mainTaskId;
		public int taskId1;
		public int taskId2;
		public sbyte TaskSystem;
		public sbyte elementSystem;
		/// <summary>
		/// npcId and door start with five slots each. CopyData fills the copy's arrays by index up
		/// to the source lengths, so source arrays must not exceed five entries.
		/// </summary>
		public int[] npcId = new int[5];
		public int[] door = new int[5];
		public int heroCountLimite;
		public int clientChapter;
		public string taskDes;
	    /// <summary>
		/// desc : 1为开目标，2为开限时
		/// </summary>
		public int specialType;
		public int mapType;
		public string lightHero_color;
		public float lightHero_intensity;
		public string lightMonster_color;
		public float lightMonster_intensity;
		public float camera_FOV;
		public float camera_initDis;
		public float camera_Dis;
		public float camera_Hight;
		public float camera_ROTangle;
		public float camera_ROTangleX;
		public int minTime;
		public string quitDes;
		public int scalenDes;

		public MapDesc() {}
		/// <summary>
		/// The arrays are copied between taskId2-related scalars and heroCountLimite, keeping the
		/// copy in field order. Strings are shared as references and cannot be changed through
		/// either instance.
		/// </summary>
		public MapDesc CopyData(){
			MapDesc vo = new MapDesc();
			vo.iD = this.iD;
			vo.name = this.name;
			vo.energyCost = this.energyCost;
			vo.frontId1 = this.frontId1;
			vo.frontId2 = this.frontId2;
			vo.mapNumber = this.mapNumber;
			vo.mapLevel = this.mapLevel;
			vo.sceneName = this.sceneName;
			vo.mapSystem = this.mapSystem;
			vo.monsterId = this.monsterId;
			vo.CheckZoneObj = this.CheckZoneObj;
			vo.TimeSystem = this.TimeSystem;
			vo.functionSystem = this.functionSystem;
			vo.StarLevel = this.StarLevel;
			vo.chapterName = this.chapterName;
			vo.mapPicture = this.mapPicture;
			vo.chapPicture = this.chapPicture;
			vo.coordinateX = this.coordinateX;
			vo.coordinateY = this.coordinateY;
			vo.type = this.type;
			vo.chapter = this.chapter;
			vo.section = this.section;
			vo.XiaoguaiExp = this.XiaoguaiExp;
			vo.BossExp = this.BossExp;
			vo.itemMoneyid = this.itemMoneyid;
			vo.missionDescription = this.missionDescription;
			vo.mainTaskId = this.mainTaskId;
			vo.taskId1 = this.taskId1;
			vo.taskId2 = this.taskId2;
			vo.TaskSystem = this.TaskSystem;
			vo.elementSystem = this.elementSystem;
			for(int i = 0; i < npcId.Length; i++){
				vo.npcId[i] = this.npcId[i];
			}
			for(int i = 0; i < door.Length; i++){
				vo.door[i] = this.door[i];
			}
			vo.heroCountLimite = this.heroCountLimite;
			vo.clientChapter = this.clientChapter;
			vo.taskDes = this.taskDes;
			vo.specialType = this.specialType;
			vo.mapType = this.mapType;
			vo.lightHero_color = this.lightHero_color;
			vo.lightHero_intensity = this.lightHero_intensity;
			vo.lightMonster_color = this.lightMonster_color;
			vo.lightMonster_intensity = this.lightMonster_intensity;
			vo.camera_FOV = this.camera_FOV;
			vo.camera_initDis = this.camera_initDis;
			vo.camera_Dis = this.camera_Dis;
			vo.camera_Hight = this.camera_Hight;
			vo.camera_ROTangle = this.camera_ROTangle;
			vo.camera_ROTangleX = this.camera_ROTangleX;
			vo.minTime = this.minTime;
			vo.quitDes = this.quitDes;
			vo.scalenDes = this.scalenDes;
			return vo;
		}
	}
}
