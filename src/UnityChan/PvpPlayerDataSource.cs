/*
 * Keeps the opponent data for a PvP fight in a lazily created singleton and turns viewed actor
 * data into per-hero attribute objects. ArenaMgr fills RobotPlayerDesc, ViewActorData,
 * IsRealPlayer and FightStart before loading the fight. CalculateAttr builds one PlayerAttr per
 * pet with a card record, attaching equipment matched by series number, the total support stars,
 * awakening buffs and harem info. It returns only the heroes placed in the first team. RandomWind,
 * in the same file, pushes a small Perlin-noise force along x into every spring bone each frame
 * while its GUI toggle is on.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using UnityEngine;
using System.Reflection;

public class PvpPlayerDataSource
{
    private int m_ChallengeTeamPower;
    private static PvpPlayerDataSource mInstance;
    /// <summary>
    /// Starts true; arena scene entry sets it to false.
    /// </summary>
    private bool m_FightStart = true;
    private bool m_IsRealPlayer;//是否是真实玩家
    private robot m_RobotPlayerDesc;
    private MsgData_sActorViewActorData m_ViewActorData;
    private string m_FinishTimeStr;
    private bool m_IsSoloBattle;
    private GONGCHENG_TYPE m_GongChengType;

    public int ChallengeTeamPower
    {
        get { return m_ChallengeTeamPower; }
        set { m_ChallengeTeamPower = value; }
    }

    public static PvpPlayerDataSource Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PvpPlayerDataSource();
            }
            return mInstance;
        }
    }


    public bool IsRealPlayer
    {
        get
        {
            return m_IsRealPlayer;
        }
        set
        {
            m_IsRealPlayer = value;
        }
    }

    public robot RobotPlayerDesc
    {
        get
        {
            return m_RobotPlayerDesc;
        }
        set
        {
            m_RobotPlayerDesc = value;
        }
    }

    public MsgData_sActorViewActorData ViewActorData
    {
        get
        {
            return m_ViewActorData;
        }
        set
        {
            m_ViewActorData = value;
        }
    }

    public bool FightStart
    {
        get
        {
            return m_FightStart;
        }
        set
        {
            m_FightStart = value;
        }
    }

    public string FinishTimeStr
    {
        get
        {
            return m_FinishTimeStr;
        }
        set
        {
            m_FinishTimeStr = value;
        }
    }

    public bool IsSoloBattle
    {
        get
        {
            return m_IsSoloBattle;
        }
        set
        {
            m_IsSoloBattle = value;
        }
    }

    public GONGCHENG_TYPE GongChengType
    {
        get
        {
            return m_GongChengType;
        }
        set
        {
            m_GongChengType = value;
        }
    }

    public enum GONGCHENG_TYPE
    {
        NORMAL = 0,
        SOLO = 1,
        LOL = 2,
        MW = 3
    };

    /// <summary>
    /// Returns an empty list for null data. Otherwise each pet with a card record gets a
    /// PlayerAttr, but only heroes with a first-team position appear in the result.
    /// </summary>
    public static List<PlayerAttr> CalculateAttr(MsgData_sActorViewActorData data)
    {
        List<PlayerAttr> listAllRobot = new List<PlayerAttr>();

        List<PlayerAttr> listAllRobotInFormation = new List<PlayerAttr>();

        if (data == null)
        {
            return listAllRobot;
        }
        for (int i = 0; i < data.pets.Count; i++)
        {
            int petid = data.pets[i].petid;
            MsgData_stPetData dataPet = data.pets[i];
            Configs.Card cardData = CsvLoader.GetRecordCard(dataPet.petid);
            
            // Pets without a card record are left out of both lists.
            if (cardData == null)
            {
                continue;
            }
            PlayerAttr playerAttr = new PlayerAttr(petid);
            playerAttr.SetLevel(dataPet.level);
            playerAttr.SetStarLevel(dataPet.star);
            playerAttr.TuPoLevel = dataPet.quality;
            playerAttr.setExp(dataPet.exp);
            playerAttr.setServerID(dataPet.petuid);
            
            // The three inborn skill levels are passed in a fixed order.
            int[] skillLevel = { dataPet.inbornskill1, dataPet.inbornskill2, dataPet.inbornskill3 };
            playerAttr.SetSkillLevelData(skillLevel);

            List<ItemDataInfo> itemDataInfoList = new List<ItemDataInfo>();

            for (int j = 0; j < (int)EquipBweizhiEnum.CNT; j++)
            {
                // Reads the pet's fields equip1 to equipN by reflection, where N is
                // EquipBweizhiEnum.CNT. A missing field leaves the value 0, which is then matched
                // like any other series value. The unboxing cast requires the field to be declared
                // ulong; any other type throws InvalidCastException.
                FieldInfo filedName = dataPet.GetType().GetField("equip" + (j + 1));
                ulong filedValue = 0;

                if (filedName != null)
                {
                    filedValue = (ulong)filedName.GetValue(dataPet);
                }

                // Every equipment entry whose series matches is added, so several entries with one
                // series all attach to this slot.
                for (int m = 0; m < data.equip.Count; m++)
                {
                    if (data.equip[m].series == filedValue)
                    {
                        int itemId = data.equip[m].id;
                        int mLevel = data.equip[m].level;
                        int mStarLevel = data.equip[m].strong;
                        int mRefineLevel = data.equip[m].dura;


                        ItemDataInfo itemDataInfo = new ItemDataInfo();
                        itemDataInfo.CardJob = cardData.cardJob;
                        itemDataInfo.ItemID = itemId;
                        itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(itemId);
                        if (itemDataInfo.ItemConfig != null)
                        {
                            // Equipment gets level and star, treasures also get refine level taken
                            // from dura, the BAOWA category gets only level, and any other
                            // category is still added with default attributes.
                            if (itemDataInfo.ItemConfig.category == (int)ITEM_CATEGORY.ITEM_CATEGORY_EQUIP)
                            {
                                itemDataInfo.ItemEquipAttr.mLevel = mLevel;
                                itemDataInfo.ItemEquipAttr.mStarLevel = mStarLevel;
                            }
                            else if (itemDataInfo.ItemConfig.category == (int)ITEM_CATEGORY.ITEM_CATEGORY_TREASURE)
                            {
                                itemDataInfo.ItemEquipAttr.mLevel = mLevel;
                                itemDataInfo.ItemEquipAttr.mStarLevel = mStarLevel;
                                itemDataInfo.ItemEquipAttr.mRefineLevel = mRefineLevel;
                            }
                            else if (itemDataInfo.ItemConfig.category == (int)ITEM_CATEGORY.ITEM_CATEGORY_BAOWA)
                            {
                                itemDataInfo.ItemEquipAttr.mLevel = mLevel;
                            }
                        }
                        itemDataInfoList.Add(itemDataInfo);

                    }
                }
            }
            ZhuZhanData dataZhuZhan = new ZhuZhanData();
            MsgData_sRetSkillJoinAtkList dataZhuZhanInfo = new MsgData_sRetSkillJoinAtkList();
            dataZhuZhanInfo.items = data.skillja;
            int iZhuZhanCurStar = 0;
            // The support star total is summed over the actor-wide skillja list, so every pet gets
            // the same total; stars 2, 3 and 1 give 6.
            for (int j = 0; j < dataZhuZhanInfo.items.Count; j++)
            {
                iZhuZhanCurStar += dataZhuZhanInfo.items[j].star;
            }
            playerAttr.WakeupLevel = dataPet.juexinglevel;
            playerAttr.WakeupPropPercentList = dataPet.juexingprop;
            

            List<int> buffList = new List<int>();
            // The four acquired-skill items are each turned into a buff id.
            buffList.Add(HeroWakeupMgr.GetBuffByItem(dataPet.acqskill1));
            buffList.Add(HeroWakeupMgr.GetBuffByItem(dataPet.acqskill2));
            buffList.Add(HeroWakeupMgr.GetBuffByItem(dataPet.acqskill3));
            buffList.Add(HeroWakeupMgr.GetBuffByItem(dataPet.acqskill4));
            playerAttr.SetWakeupBuffList(buffList);

            dataZhuZhanInfo.curstar = iZhuZhanCurStar;
            dataZhuZhan.initData(dataZhuZhanInfo);
            playerAttr.SetZhuZhan(dataZhuZhan);

            MsgData_sRetBeautyInfo_HideMemory dataHarem = new MsgData_sRetBeautyInfo_HideMemory();
            dataHarem.level = data.haremlevel;
            dataHarem.skillindex = (short)data.haremskill;
            for (int j = 0; j < data.harem.Count; j++)
            {
                dataHarem.beautyid.Add(data.harem[j].id);
            }
            playerAttr.SetGirlInfo(dataHarem);



            playerAttr.setAllEquipInfo(itemDataInfoList);
            listAllRobot.Add(playerAttr);
            byte[] iPosArr = getTeamPos(dataPet.teamlist);
            // Byte 0 holds the first-team position; 0 means the hero is kept for the full list but
            // not returned.
            if (iPosArr[0] < 1)
            {
                continue;
            }
            listAllRobotInFormation.Add(playerAttr);
        }

        for (int i = 0; i < listAllRobotInFormation.Count; i++)
        {
            // Each formation hero receives the full hero list, including heroes outside the
            // formation.
            listAllRobotInFormation[i].SetQingYuanHeroes(listAllRobot);
        }
        return listAllRobotInFormation;
    }

    /// <summary>
    /// Splits teamlist into four bytes: ~posArr[i] keeps only byte i, and the shift moves it down.
    /// For teamlist 0x00000302 this gives 2, 3, 0, 0.
    /// </summary>
    public static byte[] getTeamPos(int teamlist)
    {
        uint[] posArr = {
             0xFFFFFF00, 0xFFFF00FF, 0xFF00FFFF, 0x00FFFFFF
                 };
        byte[] iPosArr = new byte[4];
        for (int i = 0; i < 4; i++)
        {
            iPosArr[i] = (byte)((teamlist & ~posArr[i]) >> (i * 8));
        }

        // Logs the four positions on every call.
        LogMgr.UnityLog("team1pos:" + iPosArr[0] + " team2pos:" + iPosArr[1] + " team3pos:" + iPosArr[2] + " team4pos:" + iPosArr[3]);
        return iPosArr;
    }

}

namespace UnityChan
{
public class RandomWind : MonoBehaviour {

		SpringBone[] springBones;
		public bool isWindActive = true;

		// Use this for initialization
		void Start () {
				// The bone list is taken once from the SpringManager on the same object.
				springBones = GetComponent<SpringManager> ().springBones;
		}
	
		// Update is called once per frame
		void Update () {
				
				Vector3 windDirection = Vector3.zero;
				if (isWindActive) {
						// Perlin noise sampled along time, scaled to roughly 0 to 0.005, gives a
						// slowly varying push along x.
						windDirection = new Vector3 (Mathf.PerlinNoise (Time.time, 0.0f) * 0.005f, 0.0f, 0.0f); 
				}

				
				// Every bone gets the same vector; when wind is off this writes zero, which clears
				// any earlier force.
				for (int i = 0; i < springBones.Length; i++) {
						springBones [i].springForce = windDirection;
				}
		}

		void OnGUI () {
				// Draws the toggle as a 400 by 30 rectangle, 40 pixels above the bottom-left
				// corner of the screen.
				Rect background = new Rect (10, Screen.height - 40, 400, 30);
				isWindActive = GUI.Toggle (background, isWindActive, "Random Wind");
		} 

}
}
