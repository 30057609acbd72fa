/*
 * Holds one world boss row: a name, challenge interval and count settings, two growth factors each
 * for hp, pa and ma, default hp, pa and ma values, a map id and a role name. CopyData returns a
 * new instance with all seventeen values assigned from this one; since every field is a value type
 * or a string, the copy is fully independent.
 */
using System;
namespace Configs
{
    [System.Serializable]
    public class worldboss
    {
        /* ID */
		public int Id;
		
		/* Boss名字 */
		public string Name;
		
		/* 挑战间隔 */
		public int ChallengeInterval;
		
		/* 重置挑战间隔 */
		public int ResetChallengeInterval;
		
		/* 满挑战次数 */
		public int FullChallenge;
		
		/* 满挑战次数伤害加倍 */
		public int FullChallengeHurtDouble;
		
		/* hpgrowvalue1 */
		public float hpgrowvalue1;
		
		/* hpgrowvalue2 */
		public float hpgrowvalue2;
		
		/* pagrowvalue1 */
		public float pagrowvalue1;
		
		/* pagrowvalue2 */
		public float pagrowvalue2;
		
		/* magrowvalue1 */
		public float magrowvalue1;
		
		/* magrowvalue2 */
		public float magrowvalue2;
		
		/* defaulthp */
		public int defaulthp;
		
		/* defaultpa */
		public int defaultpa;
		
		/* defaultma */
		public int defaultma;
		
		/* 地图ID */
		public int mapid;
		
		/* 角色ID */
		public string RoleName;
		
		public worldboss() {}
		/// <summary>
		/// The growth factors are floats while the defaults are ints, and each is copied as is,
		/// with no conversion between them.
		/// </summary>
		public worldboss CopyData()
		{
		    worldboss result = new worldboss();
		    result.Id = this.Id;
		    result.Name = this.Name;
		    result.ChallengeInterval = this.ChallengeInterval;
		    result.ResetChallengeInterval = this.ResetChallengeInterval;
		    result.FullChallenge = this.FullChallenge;
		    result.FullChallengeHurtDouble = this.FullChallengeHurtDouble;
		    result.hpgrowvalue1 = this.hpgrowvalue1;
		    result.hpgrowvalue2 = this.hpgrowvalue2;
		    result.pagrowvalue1 = this.pagrowvalue1;
		    result.pagrowvalue2 = this.pagrowvalue2;
		    result.magrowvalue1 = this.magrowvalue1;
		    result.magrowvalue2 = this.magrowvalue2;
		    result.defaulthp = this.defaulthp;
		    result.defaultpa = this.defaultpa;
		    result.defaultma = this.defaultma;
		    result.mapid = this.mapid;
		    result.RoleName = this.RoleName;
		    return result;
		}
    }
}
