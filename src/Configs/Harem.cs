/*
 * Holds one partner row of configuration: integer stats, asset and text strings, material cost
 * fields and three fixed-size arrays, all public so a serializer can fill them. CopyData is the
 * only behaviour. It builds a new instance through the empty constructor, assigns every scalar and
 * copies the arrays element by element. Callers can then change the copy without touching the
 * loaded row.
 */
using System;
namespace Configs
{
	[System.Serializable]
	public class Harem
	{
	    /// <summary>
		/// desc : 伙伴表ID
		/// </summary>
		public int femeID;
		public string name;
		public string pic;
		public string model;
		public int quality;
		public int mapid;
		public int phy_atk;
		public int hp;
		public int phy_def;
		public int mgc_def;
	    /// <summary>
		/// desc : 材料道具ID
		/// </summary>
		public int material_id;
	    /// <summary>
		/// desc : 材料道具数量
		/// </summary>
		public int material_num;
	    /// <summary>
		/// desc : 道具伙伴ID
		/// </summary>
		public int itemFemeID;
	    /// <summary>
		/// desc : 伙伴等级
		/// </summary>
		public int haremlevel;
	    /// <summary>
		/// desc : 伙伴传播出处
		/// </summary>
		public string haremSource;
	    /// <summary>
		/// desc : 跳转界面
		/// </summary>
		public string gotopage;
		/// <summary>
		/// Starts with four slots, so every new instance, including the one CopyData creates,
		/// already owns a four-slot array before the copy loop fills it.
		/// </summary>
		public int[] haremSound = new int[4];
		public int haremLoveSound;
		public string nudemodel;
		public string haremWord;
		public int haremSkill;
		public int haremSkillLevel;
		public string haremSkillWord;
		public int mgc_atk;
		/// <summary>
		/// Sound and word each start with three slots, which caps how many entries CopyData can
		/// write into a new instance.
		/// </summary>
		public int[] Sound = new int[3];
		public string[] word = new string[3];
	    /// <summary>
		/// desc : 飘窗特效
		/// </summary>
		public string IconEffect;
	    /// <summary>
		/// desc : 等级提升时特效
		/// </summary>
		public string LevelUpEffect;
	    /// <summary>
		/// desc : 分化路径
		/// </summary>
		public string RankIcon;
	    /// <summary>
		/// desc : 头像路径
		/// </summary>
		public string HeadIcon;
	    /// <summary>
		/// desc : 爱情卡音效id
		/// </summary>
		public int LoveSound;

		public Harem() {}
		/// <summary>
		/// The loops run to the source array's Length but write into the copy's arrays, which the
		/// field initializers size at 4, 3 and 3. A source array longer than that throws
		/// IndexOutOfRangeException, a shorter one leaves trailing zeros or nulls, and a null one
		/// throws NullReferenceException. Example: haremSound {5,6,7,8} is copied into a separate
		/// array, so setting the original's first slot to 9 leaves the copy's first slot at 5.
		/// </summary>
		public Harem CopyData(){
			Harem vo = new Harem();
			vo.femeID = this.femeID;
			vo.name = this.name;
			vo.pic = this.pic;
			vo.model = this.model;
			vo.quality = this.quality;
			vo.mapid = this.mapid;
			vo.phy_atk = this.phy_atk;
			vo.hp = this.hp;
			vo.phy_def = this.phy_def;
			vo.mgc_def = this.mgc_def;
			vo.material_id = this.material_id;
			vo.material_num = this.material_num;
			vo.itemFemeID = this.itemFemeID;
			vo.haremlevel = this.haremlevel;
			vo.haremSource = this.haremSource;
			vo.gotopage = this.gotopage;
			vo.haremLoveSound = this.haremLoveSound;
			vo.nudemodel = this.nudemodel;
			vo.haremWord = this.haremWord;
			vo.haremSkill = this.haremSkill;
			vo.haremSkillLevel = this.haremSkillLevel;
			vo.haremSkillWord = this.haremSkillWord;
			vo.mgc_atk = this.mgc_atk;
			vo.IconEffect = this.IconEffect;
			vo.LevelUpEffect = this.LevelUpEffect;
			vo.RankIcon = this.RankIcon;
			vo.HeadIcon = this.HeadIcon;
			vo.LoveSound = this.LoveSound;
			for(int i = 0; i < haremSound.Length; i++){
				vo.haremSound[i] = this.haremSound[i];
			}
			for(int i = 0; i < Sound.Length; i++){
				vo.Sound[i] = this.Sound[i];
			}
			for(int i = 0; i < word.Length; i++){
				vo.word[i] = this.word[i];
			}
			return vo;
		}
	}
}
