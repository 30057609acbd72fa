/*
 * Gives typed access by id to rows of many CSV configuration tables. Each GetRecord method asks
 * CsvMgr.Instance.loadFile for the CsvTable of one named file, then calls the generic getRecord
 * with its own row type and the given id. When that yields null, it writes one error line through
 * RENNOTIA.LogMgr.UnityLog. A missing row never throws here; the null goes back to the caller, who
 * must check it. The methods share no state with each other, and each names its table with its own
 * string literal instead of reading the static name list.
 */
namespace Configs
{
	/// <summary>
	/// Every member is static, so callers reach the lookups through the class name. Each GetRecord
	/// method runs the same three steps: load the table, fetch the row, log on a miss. The methods
	/// do not depend on one another and can be called in any order.
	/// </summary>
	public class CsvLoader
	{
		/// <summary>
		/// Lists the CSV table names without the .csv extension, spelled and cased like the row
		/// types and the literals the lookups pass to loadFile. The array is public, static and not
		/// readonly, so every reader sees the same instance and any code can reassign it or edit an
		/// entry. Renaming a table means editing three separate strings: its entry here, the
		/// literal in its lookup and the file name inside its log text.
		/// </summary>
		public static string[] m_fileNameArray = {"Achieve", "Activity", "ActivityCycle", "ActivityOnOff", "AIBehaviorDesc", "AIEventDesc", "ArenaAward", "ArenaExchangeItem", "ArenaFanpai", "AudioDesc", "Awakenclear", "Awakendata", "Awakenlevel", "Awakenskill", "baguazhen", "baohutaozhuanghd", "BeautyTravelPrize", "bingshuSkill", "BingshuStrong", "BingshuTupo", "BingshuUp", "BiwuDayAward", "BuyTili", "Card", "CardBase", "CardBreakthrough", "CardBreakthroughSpecial", "CardRecast", "CardRelationship", "CardStarAttr", "CardUpgrade", "ChapterAward", "ChooseCard", "ConquerAward", "ConquerTheWorld", "Context", "CreatureDesc", "CreatureDescNum", "CreatureDisplayDesc", "Currency", "DailyTask", "DailyTaskActive", "DateTask", "dengluhuodong", "Depositpak", "DropBox", "DropGroup", "DropPackage", "Duobao", "DuobaoDayAward", "DuobaoFanpai", "DuobaoMianzhan", "DuobaoRate", "EquipCompose", "EquipJinjie", "EquipQualityMaster", "EquipStrong", "EquipStrongMaster", "EquipTupo", "EquipUp", "EquipUpMaster", "Expcard", "ExpChar", "FingerGuessing", "FunctionItemConfig", "Fund", "FundTotalPrize", "gem", "gemsuit", "GlobalConfigure", "GlobalUIConfigure", "GodCardBox", "GodCardBoxBrowseAward", "GodCardBoxRank", "GongChengZhan", "Guide", "Guild", "GuildDonate", "GuildFight", "GuildFightprize", "GuildFightReward", "GuildLevel", "Harem", "HaremExp", "HaremSkill", "Harem_prize", "heroPoints", "illegalChar", "InitDesc", "ItemDesc", "ItemExp", "ItemSource", "ItemSourceType", "jierhuoyue", "jierichongzhi", "jieridenglu", "jierizhekou", "JingNang", "JingNangGroup", "Jump", "juntuanskill", "kuangdong", "LeagueAward", "LeagueTime", "Levelprize", "LevelUpOpenNews", "Libao", "LoadingTipsDecs", "Lottery", "MainlandOverDesc", "MainTask", "MainUIConfig", "MapChapterAward", "MapDesc", "MapDescNum", "Message", "Nanmanruqin", "Notice", "OpenBoxAccDrop", "OpenBoxBroadcast", "OpenBoxDrop", "OperationalDesc", "OperationalSort", "PK", "PlayGroundStatue", "PointSets", "PointSetscourse", "PowerRank", "PowerRecoverDesc", "PreviewCard", "Push", "PvpCreatureDesc", "PvpWeekAward", "Recharge", "renwuhuodong", "RichangfubenChallenge", "RichangfubenRefresh", "robot", "robotsolo", "Rule", "SevenDay", "SevenDayEx", "sevendayLogin", "SignMonth", "SignWeek", "SingleRecharge", "skillBuff", "skillBuffEffect", "SkillCombine", "SkillComboDesc", "SkillDesc", "SkillElement", "skillitem", "SkillJoinAtkActive", "SkillJoinAtkStar", "skillpower", "SkillStarAchieve", "SkillUpgrade", "SkillUpgradeFightPower", "Store", "storeprice", "StoryTigger", "Stronger", "suit", "SystemScreenConfig", "task", "Teamboss", "TeamBossAI", "TeamBossUIPanel", "tipmsg", "treasure", "Turntable", "UniqueTaskDesc", "UnlockUIConfig", "VIP", "VipDiscount", "VIPEffect", "VipPrize", "Wangzhebaye", "WangzhebayeChallenge", "WbDailyReward", "WbDamageRank", "WeekPackage", "Wing", "Wingskill", "worldboss", "Yuanzheng", "YuanzhengBuff", "YuanzhengBuffRefresh", "Zhanchang", "zhaocaijinbao", "zhekouhuodong", "zhengzhantianxia"};
        
        /// <summary>根据id查找配置文件配置的记录项目(Achieve.csv)</summary>
        public static Achieve GetRecordAchieve(int id)
        {
            // The literal "Achieve" picks the table. It is a separate string from the array entry
            // and from the "Achieve.csv" inside the log text, so a rename has to touch all three.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Achieve" );
            
            // Passing Achieve as the type argument makes getRecord hand back an Achieve directly,
            // so neither this method nor its callers cast the row.
            Achieve record = a_Table.getRecord<Achieve>(id);
            
            // A lookup that finds nothing is reported only by this null. No exception is raised,
            // so control falls through to the log line and then to the return.
            if (record == null) 
            {
                // With id 42 the logged text reads " ERROR! 配置文件:Achieve.csv 中没有找到ID:42". The
                // leading space is part of the literal, and the int becomes decimal text through
                // string concatenation.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Achieve.csv 中没有找到ID:" + id );
            }
            
            // The same variable is returned on both paths, so after a miss the caller receives
            // null and must test it before touching any field of the Achieve row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Activity.csv)</summary>
        public static Activity GetRecordActivity(int id)
        {
            // The table is fetched through the singleton on every call instead of being kept in a
            // field, so this method holds no state between calls.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Activity" );
            
            Activity record = a_Table.getRecord<Activity>(id);
            
            // id is not range-checked here. Zero or a negative id goes to getRecord like any other
            // value and, if no row matches, ends as a logged null.
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Activity.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ActivityCycle.csv)</summary>
        public static ActivityCycle GetRecordActivityCycle(int id)
        {
            // Only the name "ActivityCycle" separates this table from the "Activity" table above.
            // The two literals have to stay distinct, or both methods would read the same file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ActivityCycle" );
            
            ActivityCycle record = a_Table.getRecord<ActivityCycle>(id);
            
            if (record == null) 
            {
                // Each miss writes its own line, so a caller that retries a bad id in a loop
                // produces one log entry per attempt, with nothing here to suppress repeats.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ActivityCycle.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ActivityOnOff.csv)</summary>
        public static ActivityOnOff GetRecordActivityOnOff(int id)
        {
            // "ActivityOnOff" is looked up on each call. This method adds no guard before or after
            // loadFile, so whatever that call returns is used directly on the next line.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ActivityOnOff" );
            
            ActivityOnOff record = a_Table.getRecord<ActivityOnOff>(id);
            
            if (record == null) 
            {
                // For id -1 the concatenation yields "ID:-1", so a negative id in the log shows
                // that the caller passed a negative value rather than a missing table.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ActivityOnOff.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(AIBehaviorDesc.csv)</summary>
        public static AIBehaviorDesc GetRecordAIBehaviorDesc(int id)
        {
            // The string handed to loadFile is "AIBehaviorDesc" with the same letter case as the
            // type name. It is kept exactly as the array entry spells it.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "AIBehaviorDesc" );
            
            // getRecord<AIBehaviorDesc> ties the row type to this table; calling it with another
            // type argument on this CsvTable would ask for a different kind of row from the same
            // file.
            AIBehaviorDesc record = a_Table.getRecord<AIBehaviorDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:AIBehaviorDesc.csv 中没有找到ID:" + id );
            }
            
            // A found record and a null miss both leave through this one return. The log call
            // above is the only difference between the two paths.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(AIEventDesc.csv)</summary>
        public static AIEventDesc GetRecordAIEventDesc(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "AIEventDesc" );
            
            // The id given by the caller is the only key used. There is no fallback to a default
            // row when the key is absent.
            AIEventDesc record = a_Table.getRecord<AIEventDesc>(id);
            
            if (record == null) 
            {
                // The file name inside this message is typed by hand rather than built from the
                // loadFile argument, so it names "AIEventDesc.csv" even if the literal above is
                // edited.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:AIEventDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ArenaAward.csv)</summary>
        public static ArenaAward GetRecordArenaAward(int id)
        {
            // The loaded CsvTable lives only in the local a_Table for the length of this call;
            // nothing here keeps a reference to it afterwards.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ArenaAward" );
            
            ArenaAward record = a_Table.getRecord<ArenaAward>(id);
            
            if (record == null) 
            {
                // A missing ArenaAward row is logged as an error, but execution continues
                // normally, so the severity word in the text is not backed by any thrown
                // exception.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ArenaAward.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ArenaExchangeItem.csv)</summary>
        public static ArenaExchangeItem GetRecordArenaExchangeItem(int id)
        {
            // Loading happens before the id is used at all, so even an id that can never exist
            // still causes a loadFile call for "ArenaExchangeItem".
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ArenaExchangeItem" );
            
            ArenaExchangeItem record = a_Table.getRecord<ArenaExchangeItem>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ArenaExchangeItem.csv 中没有找到ID:" + id );
            }
            
            // Callers get null for an unknown ArenaExchangeItem id. Code that chains a field
            // access onto this call without a check will fail at that access, not here.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ArenaFanpai.csv)</summary>
        public static ArenaFanpai GetRecordArenaFanpai(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ArenaFanpai" );
            
            // The generic argument ArenaFanpai fixes the static type of record, which is why the
            // null test on the next line compares a reference type against null.
            ArenaFanpai record = a_Table.getRecord<ArenaFanpai>(id);
            
            if (record == null) 
            {
                // Example: id 3001 missing gives " ERROR! 配置文件:ArenaFanpai.csv 中没有找到ID:3001" in
                // the log and a null return.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ArenaFanpai.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(AudioDesc.csv)</summary>
        public static AudioDesc GetRecordAudioDesc(int id)
        {
            // "AudioDesc" is passed as a constant, not taken from m_fileNameArray by index, so
            // reordering that array does not change which file this method reads.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "AudioDesc" );
            
            AudioDesc record = a_Table.getRecord<AudioDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:AudioDesc.csv 中没有找到ID:" + id );
            }
            
            // The caller decides what a null AudioDesc means. This method only reports the miss
            // and does not substitute any replacement value.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Awakenclear.csv)</summary>
        public static Awakenclear GetRecordAwakenclear(int id)
        {
            // The literal "Awakenclear" keeps its lower-case "c" and must match the array entry
            // letter for letter.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Awakenclear" );
            
            Awakenclear record = a_Table.getRecord<Awakenclear>(id);
            
            // Only a null result is treated as a miss. A row object that exists but holds empty or
            // zero fields passes this check and is returned without a log line.
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Awakenclear.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Awakendata.csv)</summary>
        public static Awakendata GetRecordAwakendata(int id)
        {
            // Like the neighbouring Awaken lookups, this one reads its own file, "Awakendata". The
            // methods do not pass tables between each other.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Awakendata" );
            
            Awakendata record = a_Table.getRecord<Awakendata>(id);
            
            if (record == null) 
            {
                // With id 0 the message ends in "ID:0", which separates a zero key sent by the
                // caller from a blank one.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Awakendata.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Awakenlevel.csv)</summary>
        public static Awakenlevel GetRecordAwakenlevel(int id)
        {
            // The table for "Awakenlevel" is requested anew on each call, so two calls with
            // different ids go through loadFile twice.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Awakenlevel" );
            
            Awakenlevel record = a_Table.getRecord<Awakenlevel>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Awakenlevel.csv 中没有找到ID:" + id );
            }
            
            // The returned Awakenlevel is whatever getRecord produced; this method neither copies
            // it nor changes it before handing it back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Awakenskill.csv)</summary>
        public static Awakenskill GetRecordAwakenskill(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Awakenskill" );
            
            // getRecord<Awakenskill>(id) is the only step that reads the id; loadFile above takes
            // just the file name.
            Awakenskill record = a_Table.getRecord<Awakenskill>(id);
            
            if (record == null) 
            {
                // Concatenating an int with a string calls its ToString, so id 12345 appears in
                // the log as "ID:12345".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Awakenskill.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(baguazhen.csv)</summary>
        public static baguazhen GetRecordbaguazhen(int id)
        {
            // "baguazhen" is all lower case here, in the array, in the type name and in the log
            // text. Keeping all four identical ties this method to one file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "baguazhen" );
            
            baguazhen record = a_Table.getRecord<baguazhen>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:baguazhen.csv 中没有找到ID:" + id );
            }
            
            // A null return after a miss is the only failure signal this method gives for
            // baguazhen, so callers must branch on it themselves.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(baohutaozhuanghd.csv)</summary>
        public static baohutaozhuanghd GetRecordbaohutaozhuanghd(int id)
        {
            // The literal "baohutaozhuanghd" is repeated in three places in this method and the
            // array, and none is derived from another.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "baohutaozhuanghd" );
            
            baohutaozhuanghd record = a_Table.getRecord<baohutaozhuanghd>(id);
            
            if (record == null) 
            {
                // A miss produces exactly one log call, placed before the return, so the log entry
                // always appears before the caller sees the null.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:baohutaozhuanghd.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BeautyTravelPrize.csv)</summary>
        public static BeautyTravelPrize GetRecordBeautyTravelPrize(int id)
        {
            // The whole table is asked for before one row is picked out of it. The method never
            // reads more than the single row keyed by id.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BeautyTravelPrize" );
            
            BeautyTravelPrize record = a_Table.getRecord<BeautyTravelPrize>(id);
            
            if (record == null) 
            {
                // For id 8 the text is " ERROR! 配置文件:BeautyTravelPrize.csv 中没有找到ID:8". It is built
                // by one concatenation at the moment of the miss.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BeautyTravelPrize.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(bingshuSkill.csv)</summary>
        public static bingshuSkill GetRecordbingshuSkill(int id)
        {
            // "bingshuSkill" starts with a lower-case letter, unlike "BingshuStrong" just below,
            // and each literal is kept as written so it reaches its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "bingshuSkill" );
            
            bingshuSkill record = a_Table.getRecord<bingshuSkill>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:bingshuSkill.csv 中没有找到ID:" + id );
            }
            
            // The bingshuSkill row comes back typed, so a caller can read its members directly
            // once it has ruled out null.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BingshuStrong.csv)</summary>
        public static BingshuStrong GetRecordBingshuStrong(int id)
        {
            // This method does not share a table with the other Bingshu lookups. It loads
            // "BingshuStrong" by name, independently of them.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BingshuStrong" );
            
            BingshuStrong record = a_Table.getRecord<BingshuStrong>(id);
            
            if (record == null) 
            {
                // There is no other branch: when record is not null the log call is skipped and
                // control goes straight to the return.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BingshuStrong.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BingshuTupo.csv)</summary>
        public static BingshuTupo GetRecordBingshuTupo(int id)
        {
            // Each call supplies the name "BingshuTupo" afresh. The method has no parameter for
            // choosing a different table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BingshuTupo" );
            
            BingshuTupo record = a_Table.getRecord<BingshuTupo>(id);
            
            if (record == null) 
            {
                // Negative, zero and large ids are all logged the same way. For id 2147483647 the
                // message ends in "ID:2147483647".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BingshuTupo.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BingshuUp.csv)</summary>
        public static BingshuUp GetRecordBingshuUp(int id)
        {
            // The file name is the only input loadFile receives here. Which rows exist depends
            // entirely on the contents of the table named "BingshuUp".
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BingshuUp" );
            
            BingshuUp record = a_Table.getRecord<BingshuUp>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BingshuUp.csv 中没有找到ID:" + id );
            }
            
            // Nothing after the if changes record, so the value returned is the one
            // getRecord<BingshuUp> gave.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BiwuDayAward.csv)</summary>
        public static BiwuDayAward GetRecordBiwuDayAward(int id)
        {
            // "BiwuDayAward" is passed as written. Changing its case in only one of the three
            // places would leave the literal, the array and the log text out of step.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BiwuDayAward" );
            
            BiwuDayAward record = a_Table.getRecord<BiwuDayAward>(id);
            
            if (record == null) 
            {
                // The log text names BiwuDayAward.csv so that a reader of the log can tell which
                // of the many tables missed.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BiwuDayAward.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(BuyTili.csv)</summary>
        public static BuyTili GetRecordBuyTili(int id)
        {
            // The lookup reads table "BuyTili" and then the row with key id; both steps run on
            // every call, whether or not the row exists.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "BuyTili" );
            
            BuyTili record = a_Table.getRecord<BuyTili>(id);
            
            if (record == null) 
            {
                // If id 5 is absent, the log shows "BuyTili.csv" and "ID:5" together, and the
                // caller gets null back.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:BuyTili.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Card.csv)</summary>
        public static Card GetRecordCard(int id)
        {
            // "Card" is a prefix of other table names such as CardBase and CardRecast, but
            // loadFile is given the whole literal, so only this table is read.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Card" );
            
            // Row type Card is supplied as the type argument. The compiler then requires the
            // receiving variable to be of type Card.
            Card record = a_Table.getRecord<Card>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Card.csv 中没有找到ID:" + id );
            }
            
            // Callers receive a Card or null; no other outcome is produced by this method's own
            // code.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardBase.csv)</summary>
        public static CardBase GetRecordCardBase(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardBase" );
            
            // The generic argument CardBase matches the literal above. Keeping the two in
            // agreement keeps the row type tied to the file it came from.
            CardBase record = a_Table.getRecord<CardBase>(id);
            
            if (record == null) 
            {
                // A missing CardBase id is logged as " ERROR! 配置文件:CardBase.csv 中没有找到ID:" followed
                // by the number, for example ID:101.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardBase.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardBreakthrough.csv)</summary>
        public static CardBreakthrough GetRecordCardBreakthrough(int id)
        {
            // The literal "CardBreakthrough" differs from "CardBreakthroughSpecial" only by the
            // suffix, so each method reads a different table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardBreakthrough" );
            
            CardBreakthrough record = a_Table.getRecord<CardBreakthrough>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardBreakthrough.csv 中没有找到ID:" + id );
            }
            
            // A failed CardBreakthrough lookup is not retried. The single getRecord result, null
            // or not, is what the caller gets.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardBreakthroughSpecial.csv)</summary>
        public static CardBreakthroughSpecial GetRecordCardBreakthroughSpecial(int id)
        {
            // Unlike CardBreakthrough, this method reads the "CardBreakthroughSpecial" table.
            // Nothing links the two lookups; a caller that wants both makes two calls.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardBreakthroughSpecial" );
            
            CardBreakthroughSpecial record = a_Table.getRecord<CardBreakthroughSpecial>(id);
            
            if (record == null) 
            {
                // Log text and loadFile literal must name the same table; here both say
                // CardBreakthroughSpecial, which is what makes the message point at the right
                // file.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardBreakthroughSpecial.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardRecast.csv)</summary>
        public static CardRecast GetRecordCardRecast(int id)
        {
            // This method takes an int key like most of its neighbours, so the call into getRecord
            // here is the int form, unlike the CardStarAttr lookup further down.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardRecast" );
            
            CardRecast record = a_Table.getRecord<CardRecast>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardRecast.csv 中没有找到ID:" + id );
            }
            
            // The CardRecast row is handed back as the same reference getRecord returned, so the
            // caller works with that object.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardRelationship.csv)</summary>
        public static CardRelationship GetRecordCardRelationship(int id)
        {
            // Loading is by file name only; the same "CardRelationship" table is requested
            // whatever the id.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardRelationship" );
            
            CardRelationship record = a_Table.getRecord<CardRelationship>(id);
            
            if (record == null) 
            {
                // One log line per miss. For id 77 it reads " ERROR! 配置文件:CardRelationship.csv
                // 中没有找到ID:77".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardRelationship.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardStarAttr.csv)</summary>
        public static CardStarAttr GetRecordCardStarAttr(string id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardStarAttr" );
            
            // Because id is a string, getRecord is called with a string key here. Text such as "5"
            // and "05" are different keys unless getRecord treats them alike.
            CardStarAttr record = a_Table.getRecord<CardStarAttr>(id);
            
            if (record == null) 
            {
                // When id is null, string concatenation treats it as empty, so the message ends in
                // "ID:" with nothing after it. A key "3_2" would appear as "ID:3_2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardStarAttr.csv 中没有找到ID:" + id );
            }
            
            // A missing CardStarAttr key yields null just as in the int-keyed lookups, so callers
            // branch on null in the same way.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CardUpgrade.csv)</summary>
        public static CardUpgrade GetRecordCardUpgrade(int id)
        {
            // Back to an int key: "CardUpgrade" is read and the row is chosen by number.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CardUpgrade" );
            
            CardUpgrade record = a_Table.getRecord<CardUpgrade>(id);
            
            if (record == null) 
            {
                // The message for a missing CardUpgrade row ends with the numeric id, for example
                // "ID:60" when id is 60.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CardUpgrade.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ChapterAward.csv)</summary>
        public static ChapterAward GetRecordChapterAward(int id)
        {
            // The literal "ChapterAward" is separate from "MapChapterAward" further down. The two
            // tables are read by different methods and share nothing here.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ChapterAward" );
            
            ChapterAward record = a_Table.getRecord<ChapterAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ChapterAward.csv 中没有找到ID:" + id );
            }
            
            // A null ChapterAward tells the caller only that getRecord found no row. This method
            // gives no other detail.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ChooseCard.csv)</summary>
        public static ChooseCard GetRecordChooseCard(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ChooseCard" );
            
            // getRecord<ChooseCard> returns a value of the declared type, so no runtime cast is
            // written in this method.
            ChooseCard record = a_Table.getRecord<ChooseCard>(id);
            
            if (record == null) 
            {
                // Example: id 9 missing writes " ERROR! 配置文件:ChooseCard.csv 中没有找到ID:9".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ChooseCard.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ConquerAward.csv)</summary>
        public static ConquerAward GetRecordConquerAward(int id)
        {
            // "ConquerAward" and "ConquerTheWorld" are separate tables. This method touches only
            // the first.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ConquerAward" );
            
            ConquerAward record = a_Table.getRecord<ConquerAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ConquerAward.csv 中没有找到ID:" + id );
            }
            
            // The ConquerAward result is returned whether or not the log line ran, so the log is a
            // side effect and not part of the result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ConquerTheWorld.csv)</summary>
        public static ConquerTheWorld GetRecordConquerTheWorld(int id)
        {
            // Each call re-obtains the table named "ConquerTheWorld" through CsvMgr.Instance and
            // keeps only a local reference.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ConquerTheWorld" );
            
            ConquerTheWorld record = a_Table.getRecord<ConquerTheWorld>(id);
            
            if (record == null) 
            {
                // With id 1 missing, the message reads " ERROR! 配置文件:ConquerTheWorld.csv
                // 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ConquerTheWorld.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Context.csv)</summary>
        public static Context GetRecordContext(int id)
        {
            // The literal is "Context", the same spelling as the row type; loadFile uses it as
            // given.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Context" );
            
            Context record = a_Table.getRecord<Context>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Context.csv 中没有找到ID:" + id );
            }
            
            // Like every other int lookup here, a miss returns null. Callers of GetRecordContext
            // need the same null check as the rest.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CreatureDesc.csv)</summary>
        public static CreatureDesc GetRecordCreatureDesc(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CreatureDesc" );
            
            // The type argument CreatureDesc is what lets this line assign the result straight to
            // a CreatureDesc variable.
            CreatureDesc record = a_Table.getRecord<CreatureDesc>(id);
            
            if (record == null) 
            {
                // A missing CreatureDesc id such as 50001 yields " ERROR! 配置文件:CreatureDesc.csv
                // 中没有找到ID:50001" and a null return.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CreatureDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CreatureDescNum.csv)</summary>
        public static CreatureDescNum GetRecordCreatureDescNum(int id)
        {
            // "CreatureDescNum" is its own table, read separately from "CreatureDesc"; the two
            // lookups are not combined anywhere in this class.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CreatureDescNum" );
            
            CreatureDescNum record = a_Table.getRecord<CreatureDescNum>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CreatureDescNum.csv 中没有找到ID:" + id );
            }
            
            // A caller that needs both CreatureDesc and CreatureDescNum rows makes two calls and
            // checks each result for null.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(CreatureDisplayDesc.csv)</summary>
        public static CreatureDisplayDesc GetRecordCreatureDisplayDesc(int id)
        {
            // "CreatureDisplayDesc" goes through the same CsvMgr.Instance.loadFile entry point as
            // every other table in this class.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "CreatureDisplayDesc" );
            
            CreatureDisplayDesc record = a_Table.getRecord<CreatureDisplayDesc>(id);
            
            if (record == null) 
            {
                // The log text names "CreatureDisplayDesc.csv" in full, so a miss here is not
                // confused with the other Creature tables.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:CreatureDisplayDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Currency.csv)</summary>
        public static Currency GetRecordCurrency(int id)
        {
            // The literal "Currency" names the file to load; no path or extension is added in this
            // method.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Currency" );
            
            Currency record = a_Table.getRecord<Currency>(id);
            
            if (record == null) 
            {
                // For id 2 the message is " ERROR! 配置文件:Currency.csv 中没有找到ID:2", then null is
                // returned.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Currency.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DailyTask.csv)</summary>
        public static DailyTask GetRecordDailyTask(int id)
        {
            // "DailyTask" is loaded by exact name; "DailyTaskActive" below is a different string
            // and a different table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DailyTask" );
            
            DailyTask record = a_Table.getRecord<DailyTask>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DailyTask.csv 中没有找到ID:" + id );
            }
            
            // A null DailyTask goes back to the caller unchanged, with the log line as the only
            // trace of the miss.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DailyTaskActive.csv)</summary>
        public static DailyTaskActive GetRecordDailyTaskActive(int id)
        {
            // This method loads "DailyTaskActive" independently; it does not reuse the table
            // fetched by GetRecordDailyTask.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DailyTaskActive" );
            
            DailyTaskActive record = a_Table.getRecord<DailyTaskActive>(id);
            
            if (record == null) 
            {
                // An id of -5 is logged as "ID:-5". No sign or range check takes place before the
                // lookup.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DailyTaskActive.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DateTask.csv)</summary>
        public static DateTask GetRecordDateTask(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DateTask" );
            
            // getRecord is asked for a DateTask row under the given id; the table it searches is
            // the one loaded on the line above.
            DateTask record = a_Table.getRecord<DateTask>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DateTask.csv 中没有找到ID:" + id );
            }
            
            // The DateTask reference, or null, is returned as is, and the caller owns the decision
            // about a missing row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(dengluhuodong.csv)</summary>
        public static dengluhuodong GetRecorddengluhuodong(int id)
        {
            // "dengluhuodong" is lower case throughout: the literal, the type and the log text all
            // keep that spelling.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "dengluhuodong" );
            
            dengluhuodong record = a_Table.getRecord<dengluhuodong>(id);
            
            if (record == null) 
            {
                // For id 4 the text reads " ERROR! 配置文件:dengluhuodong.csv 中没有找到ID:4".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:dengluhuodong.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Depositpak.csv)</summary>
        public static Depositpak GetRecordDepositpak(int id)
        {
            // The literal "Depositpak" is passed unchanged, and the file name in the message below
            // repeats it by hand.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Depositpak" );
            
            Depositpak record = a_Table.getRecord<Depositpak>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Depositpak.csv 中没有找到ID:" + id );
            }
            
            // When id is absent from Depositpak the method still returns normally, with null as
            // the value.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DropBox.csv)</summary>
        public static DropBox GetRecordDropBox(int id)
        {
            // "DropBox", "DropGroup" and "DropPackage" are three separate tables, each loaded by
            // its own method; this one reads only DropBox.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DropBox" );
            
            DropBox record = a_Table.getRecord<DropBox>(id);
            
            if (record == null) 
            {
                // A missing DropBox id such as 900 produces " ERROR! 配置文件:DropBox.csv
                // 中没有找到ID:900".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DropBox.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DropGroup.csv)</summary>
        public static DropGroup GetRecordDropGroup(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DropGroup" );
            
            // The generic call picks out the DropGroup row whose key equals id. Rows with other
            // keys are never visited by this method's code.
            DropGroup record = a_Table.getRecord<DropGroup>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DropGroup.csv 中没有找到ID:" + id );
            }
            
            // The caller gets the DropGroup row itself, or null when getRecord found nothing for
            // that id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DropPackage.csv)</summary>
        public static DropPackage GetRecordDropPackage(int id)
        {
            // "DropPackage" is requested on each call. No lookup result is remembered by this
            // method from one call to the next.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DropPackage" );
            
            DropPackage record = a_Table.getRecord<DropPackage>(id);
            
            if (record == null) 
            {
                // Example: a missing id 12 logs " ERROR! 配置文件:DropPackage.csv 中没有找到ID:12".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DropPackage.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Duobao.csv)</summary>
        public static Duobao GetRecordDuobao(int id)
        {
            // "Duobao" prefixes four other table names, but loadFile receives the bare word, so
            // only the Duobao file is read here.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Duobao" );
            
            Duobao record = a_Table.getRecord<Duobao>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Duobao.csv 中没有找到ID:" + id );
            }
            
            // A null Duobao means no row matched; the method does not tell an absent table apart
            // from an absent row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DuobaoDayAward.csv)</summary>
        public static DuobaoDayAward GetRecordDuobaoDayAward(int id)
        {
            // Like the other Duobao lookups, "DuobaoDayAward" is loaded by its full name, with no
            // shared prefix logic.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DuobaoDayAward" );
            
            DuobaoDayAward record = a_Table.getRecord<DuobaoDayAward>(id);
            
            if (record == null) 
            {
                // An id of 7 missing writes " ERROR! 配置文件:DuobaoDayAward.csv 中没有找到ID:7" before
                // returning null.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DuobaoDayAward.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DuobaoFanpai.csv)</summary>
        public static DuobaoFanpai GetRecordDuobaoFanpai(int id)
        {
            // The literal "DuobaoFanpai" must stay identical to the array entry and the log text
            // for the three to describe the same file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DuobaoFanpai" );
            
            DuobaoFanpai record = a_Table.getRecord<DuobaoFanpai>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DuobaoFanpai.csv 中没有找到ID:" + id );
            }
            
            // On a miss the caller sees null and the log holds the DuobaoFanpai file name with the
            // id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DuobaoMianzhan.csv)</summary>
        public static DuobaoMianzhan GetRecordDuobaoMianzhan(int id)
        {
            // "DuobaoMianzhan" is loaded fresh, and its CsvTable reference is dropped when the
            // method returns.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DuobaoMianzhan" );
            
            DuobaoMianzhan record = a_Table.getRecord<DuobaoMianzhan>(id);
            
            if (record == null) 
            {
                // With id 0 the message ends "ID:0", so a default-valued int passed in by mistake
                // can be seen in the log.
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DuobaoMianzhan.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(DuobaoRate.csv)</summary>
        public static DuobaoRate GetRecordDuobaoRate(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "DuobaoRate" );
            
            // Keying is by the int id only; getRecord<DuobaoRate> gets no other filter or fallback
            // argument.
            DuobaoRate record = a_Table.getRecord<DuobaoRate>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:DuobaoRate.csv 中没有找到ID:" + id );
            }
            
            // DuobaoRate, or null on a miss, is the single output. No out parameters or flags
            // report success separately.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipCompose.csv)</summary>
        public static EquipCompose GetRecordEquipCompose(int id)
        {
            // "EquipCompose" starts a run of Equip tables; each of them is loaded by its own
            // literal in its own method.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipCompose" );
            
            EquipCompose record = a_Table.getRecord<EquipCompose>(id);
            
            if (record == null) 
            {
                // Example: missing id 31 logs " ERROR! 配置文件:EquipCompose.csv 中没有找到ID:31".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipCompose.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipJinjie.csv)</summary>
        public static EquipJinjie GetRecordEquipJinjie(int id)
        {
            // The table "EquipJinjie" is loaded before id is looked at, so the load happens even
            // for ids that will miss.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipJinjie" );
            
            EquipJinjie record = a_Table.getRecord<EquipJinjie>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipJinjie.csv 中没有找到ID:" + id );
            }
            
            // A missing EquipJinjie row comes back as null, and the log line above has already
            // recorded which id failed.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipQualityMaster.csv)</summary>
        public static EquipQualityMaster GetRecordEquipQualityMaster(int id)
        {
            // "EquipQualityMaster" is passed as one literal; the method does not build it from
            // "Equip" plus a suffix.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipQualityMaster" );
            
            EquipQualityMaster record = a_Table.getRecord<EquipQualityMaster>(id);
            
            if (record == null) 
            {
                // The text names EquipQualityMaster.csv; for id 6 it ends "ID:6".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipQualityMaster.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipStrong.csv)</summary>
        public static EquipStrong GetRecordEquipStrong(int id)
        {
            // "EquipStrong" and "EquipStrongMaster" are different literals, so each method reaches
            // its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipStrong" );
            
            EquipStrong record = a_Table.getRecord<EquipStrong>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipStrong.csv 中没有找到ID:" + id );
            }
            
            // After a miss the returned value is null, and a caller reading a field of the
            // EquipStrong row without a check would fail at that read.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipStrongMaster.csv)</summary>
        public static EquipStrongMaster GetRecordEquipStrongMaster(int id)
        {
            // This lookup reads "EquipStrongMaster" only; it does not consult EquipStrong even
            // though the names overlap.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipStrongMaster" );
            
            EquipStrongMaster record = a_Table.getRecord<EquipStrongMaster>(id);
            
            if (record == null) 
            {
                // Example: id 20 missing yields " ERROR! 配置文件:EquipStrongMaster.csv 中没有找到ID:20".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipStrongMaster.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipTupo.csv)</summary>
        public static EquipTupo GetRecordEquipTupo(int id)
        {
            // "EquipTupo" is loaded on each call. Two lookups for the same id each go through
            // loadFile again.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipTupo" );
            
            EquipTupo record = a_Table.getRecord<EquipTupo>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipTupo.csv 中没有找到ID:" + id );
            }
            
            // The EquipTupo reference is passed back unchanged, so whatever getRecord handed out
            // is what the caller holds.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipUp.csv)</summary>
        public static EquipUp GetRecordEquipUp(int id)
        {
            // "EquipUp" is a prefix of "EquipUpMaster", but the exact literal keeps the two
            // lookups on separate files.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipUp" );
            
            EquipUp record = a_Table.getRecord<EquipUp>(id);
            
            if (record == null) 
            {
                // For id 99 missing, the log shows " ERROR! 配置文件:EquipUp.csv 中没有找到ID:99".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipUp.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(EquipUpMaster.csv)</summary>
        public static EquipUpMaster GetRecordEquipUpMaster(int id)
        {
            // The literal "EquipUpMaster" names the table. The method would read a different file
            // only if this string were edited.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "EquipUpMaster" );
            
            EquipUpMaster record = a_Table.getRecord<EquipUpMaster>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:EquipUpMaster.csv 中没有找到ID:" + id );
            }
            
            // Null after a miss, or the EquipUpMaster row: these are the only two results.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Expcard.csv)</summary>
        public static Expcard GetRecordExpcard(int id)
        {
            // "Expcard" with a lower-case "c" is its own table, distinct from "ExpChar" below.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Expcard" );
            
            Expcard record = a_Table.getRecord<Expcard>(id);
            
            if (record == null) 
            {
                // A missing Expcard id such as 3 logs " ERROR! 配置文件:Expcard.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Expcard.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ExpChar.csv)</summary>
        public static ExpChar GetRecordExpChar(int id)
        {
            // "ExpChar" keeps its capital "C"; the literal, type and log text all spell it the
            // same way.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ExpChar" );
            
            ExpChar record = a_Table.getRecord<ExpChar>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ExpChar.csv 中没有找到ID:" + id );
            }
            
            // The ExpChar result is handed back directly, and callers must treat null as a missing
            // row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(FingerGuessing.csv)</summary>
        public static FingerGuessing GetRecordFingerGuessing(int id)
        {
            CsvTable a_Table =CsvMgr.Instance.loadFile( "FingerGuessing" );
            
            // getRecord<FingerGuessing> receives the caller's id untouched. The method applies no
            // offset or mapping first.
            FingerGuessing record = a_Table.getRecord<FingerGuessing>(id);
            
            if (record == null) 
            {
                // Example: id 2 not found logs " ERROR! 配置文件:FingerGuessing.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:FingerGuessing.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(FunctionItemConfig.csv)</summary>
        public static FunctionItemConfig GetRecordFunctionItemConfig(int id)
        {
            // "FunctionItemConfig" is fetched by name via the singleton; the method has no way to
            // choose another table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "FunctionItemConfig" );
            
            FunctionItemConfig record = a_Table.getRecord<FunctionItemConfig>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:FunctionItemConfig.csv 中没有找到ID:" + id );
            }
            
            // A null FunctionItemConfig leaves the caller to decide what a missing row means.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Fund.csv)</summary>
        public static Fund GetRecordFund(int id)
        {
            // "Fund" is a prefix of "FundTotalPrize", but loadFile gets only the short literal
            // here, so the two tables stay apart.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Fund" );
            
            Fund record = a_Table.getRecord<Fund>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message is " ERROR! 配置文件:Fund.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Fund.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(FundTotalPrize.csv)</summary>
        public static FundTotalPrize GetRecordFundTotalPrize(int id)
        {
            // "FundTotalPrize" is loaded on its own. It is not derived from the Fund table loaded
            // by the method above.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "FundTotalPrize" );
            
            FundTotalPrize record = a_Table.getRecord<FundTotalPrize>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:FundTotalPrize.csv 中没有找到ID:" + id );
            }
            
            // The FundTotalPrize row or null is returned, and the log already holds the id on a
            // miss.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(gem.csv)</summary>
        public static gem GetRecordgem(int id)
        {
            // The literal "gem" is all lower case, the same as its row type. "gemsuit" below is a
            // separate table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "gem" );
            
            gem record = a_Table.getRecord<gem>(id);
            
            if (record == null) 
            {
                // Example: missing id 40 logs " ERROR! 配置文件:gem.csv 中没有找到ID:40".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:gem.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(gemsuit.csv)</summary>
        public static gemsuit GetRecordgemsuit(int id)
        {
            // "gemsuit" is loaded by its own lower-case literal and has no link to the gem table
            // in this code.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "gemsuit" );
            
            gemsuit record = a_Table.getRecord<gemsuit>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:gemsuit.csv 中没有找到ID:" + id );
            }
            
            // A null gemsuit returned to the caller is the only sign, apart from the log, that the
            // id was absent.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GlobalConfigure.csv)</summary>
        public static GlobalConfigure GetRecordGlobalConfigure(int id)
        {
            // "GlobalConfigure" is fetched on each call, so a caller reading many entries pays one
            // loadFile call per lookup.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GlobalConfigure" );
            
            GlobalConfigure record = a_Table.getRecord<GlobalConfigure>(id);
            
            if (record == null) 
            {
                // For id 1001 missing the message reads " ERROR! 配置文件:GlobalConfigure.csv
                // 中没有找到ID:1001".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GlobalConfigure.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GlobalUIConfigure.csv)</summary>
        public static GlobalUIConfigure GetRecordGlobalUIConfigure(int id)
        {
            // "GlobalUIConfigure" is a separate literal from "GlobalConfigure". Mixing them up
            // would read the other file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GlobalUIConfigure" );
            
            GlobalUIConfigure record = a_Table.getRecord<GlobalUIConfigure>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GlobalUIConfigure.csv 中没有找到ID:" + id );
            }
            
            // The GlobalUIConfigure row, or null, goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GodCardBox.csv)</summary>
        public static GodCardBox GetRecordGodCardBox(int id)
        {
            // "GodCardBox" prefixes two other table names; the exact literal keeps this method on
            // its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GodCardBox" );
            
            GodCardBox record = a_Table.getRecord<GodCardBox>(id);
            
            if (record == null) 
            {
                // Example: id 15 missing logs " ERROR! 配置文件:GodCardBox.csv 中没有找到ID:15".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GodCardBox.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GodCardBoxBrowseAward.csv)</summary>
        public static GodCardBoxBrowseAward GetRecordGodCardBoxBrowseAward(int id)
        {
            // "GodCardBoxBrowseAward" is loaded independently of the GodCardBox table above.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GodCardBoxBrowseAward" );
            
            GodCardBoxBrowseAward record = a_Table.getRecord<GodCardBoxBrowseAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GodCardBoxBrowseAward.csv 中没有找到ID:" + id );
            }
            
            // A missing GodCardBoxBrowseAward id returns null after one log line.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GodCardBoxRank.csv)</summary>
        public static GodCardBoxRank GetRecordGodCardBoxRank(int id)
        {
            // "GodCardBoxRank" is loaded by name on every call, with no reference kept afterwards.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GodCardBoxRank" );
            
            GodCardBoxRank record = a_Table.getRecord<GodCardBoxRank>(id);
            
            if (record == null) 
            {
                // For id 3 the message is " ERROR! 配置文件:GodCardBoxRank.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GodCardBoxRank.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GongChengZhan.csv)</summary>
        public static GongChengZhan GetRecordGongChengZhan(int id)
        {
            // The literal "GongChengZhan" keeps its internal capitals exactly as the array entry
            // does.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GongChengZhan" );
            
            GongChengZhan record = a_Table.getRecord<GongChengZhan>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GongChengZhan.csv 中没有找到ID:" + id );
            }
            
            // The GongChengZhan result is returned unchanged, null included.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Guide.csv)</summary>
        public static Guide GetRecordGuide(int id)
        {
            // "Guide" and "Guild" differ by one letter, so a typo in this literal would silently
            // read the other table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Guide" );
            
            Guide record = a_Table.getRecord<Guide>(id);
            
            if (record == null) 
            {
                // Example: missing id 101 logs " ERROR! 配置文件:Guide.csv 中没有找到ID:101".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Guide.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Guild.csv)</summary>
        public static Guild GetRecordGuild(int id)
        {
            // "Guild" is the bare table name; the Guild-prefixed tables below are each loaded by
            // their own methods.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Guild" );
            
            Guild record = a_Table.getRecord<Guild>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Guild.csv 中没有找到ID:" + id );
            }
            
            // A null Guild row means getRecord found no match for id, and the caller must handle
            // it.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GuildDonate.csv)</summary>
        public static GuildDonate GetRecordGuildDonate(int id)
        {
            // "GuildDonate" is loaded by name alone; the id plays no part in which file is read.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GuildDonate" );
            
            GuildDonate record = a_Table.getRecord<GuildDonate>(id);
            
            if (record == null) 
            {
                // For id 2 missing the text reads " ERROR! 配置文件:GuildDonate.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GuildDonate.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GuildFight.csv)</summary>
        public static GuildFight GetRecordGuildFight(int id)
        {
            // "GuildFight" prefixes two other names; loadFile gets the exact literal, so only this
            // file is read.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GuildFight" );
            
            GuildFight record = a_Table.getRecord<GuildFight>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GuildFight.csv 中没有找到ID:" + id );
            }
            
            // The GuildFight row or null is the result; nothing else is reported to the caller.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GuildFightprize.csv)</summary>
        public static GuildFightprize GetRecordGuildFightprize(int id)
        {
            // "GuildFightprize" has a lower-case "p", unlike "GuildFightReward" below, and each
            // literal keeps its own case.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GuildFightprize" );
            
            GuildFightprize record = a_Table.getRecord<GuildFightprize>(id);
            
            if (record == null) 
            {
                // Example: id 10 missing logs " ERROR! 配置文件:GuildFightprize.csv 中没有找到ID:10".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GuildFightprize.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GuildFightReward.csv)</summary>
        public static GuildFightReward GetRecordGuildFightReward(int id)
        {
            // "GuildFightReward" is a different table from "GuildFightprize"; the two methods read
            // separate files.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GuildFightReward" );
            
            GuildFightReward record = a_Table.getRecord<GuildFightReward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GuildFightReward.csv 中没有找到ID:" + id );
            }
            
            // A null GuildFightReward goes back to the caller, who must check it before use.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(GuildLevel.csv)</summary>
        public static GuildLevel GetRecordGuildLevel(int id)
        {
            // "GuildLevel" is loaded on each call. Looking up levels one after another means one
            // loadFile call per level.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "GuildLevel" );
            
            GuildLevel record = a_Table.getRecord<GuildLevel>(id);
            
            if (record == null) 
            {
                // For id 5 the text is " ERROR! 配置文件:GuildLevel.csv 中没有找到ID:5".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:GuildLevel.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Harem.csv)</summary>
        public static Harem GetRecordHarem(int id)
        {
            // "Harem" prefixes several table names; this method loads only the one named exactly
            // "Harem".
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Harem" );
            
            Harem record = a_Table.getRecord<Harem>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Harem.csv 中没有找到ID:" + id );
            }
            
            // The Harem row or null is returned, and a miss has already been logged with its id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(HaremExp.csv)</summary>
        public static HaremExp GetRecordHaremExp(int id)
        {
            // "HaremExp" is looked up by its own literal, not through the Harem table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "HaremExp" );
            
            HaremExp record = a_Table.getRecord<HaremExp>(id);
            
            if (record == null) 
            {
                // Example: missing id 30 logs " ERROR! 配置文件:HaremExp.csv 中没有找到ID:30".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:HaremExp.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(HaremSkill.csv)</summary>
        public static HaremSkill GetRecordHaremSkill(int id)
        {
            // The literal "HaremSkill" names the table; nothing here ties it to the other Harem
            // lookups.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "HaremSkill" );
            
            HaremSkill record = a_Table.getRecord<HaremSkill>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:HaremSkill.csv 中没有找到ID:" + id );
            }
            
            // A null HaremSkill tells the caller the id was not found.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Harem_prize.csv)</summary>
        public static Harem_prize GetRecordHarem_prize(int id)
        {
            // "Harem_prize" includes an underscore and a lower-case "p". The literal, array entry,
            // type name and log text all keep that form.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Harem_prize" );
            
            Harem_prize record = a_Table.getRecord<Harem_prize>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message reads " ERROR! 配置文件:Harem_prize.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Harem_prize.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(heroPoints.csv)</summary>
        public static heroPoints GetRecordheroPoints(int id)
        {
            // "heroPoints" starts lower case; the literal matches the row type letter for letter.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "heroPoints" );
            
            heroPoints record = a_Table.getRecord<heroPoints>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:heroPoints.csv 中没有找到ID:" + id );
            }
            
            // The heroPoints row or null is handed back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(illegalChar.csv)</summary>
        public static illegalChar GetRecordillegalChar(int id)
        {
            // "illegalChar" is loaded like every other table here, keyed by an int id.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "illegalChar" );
            
            illegalChar record = a_Table.getRecord<illegalChar>(id);
            
            if (record == null) 
            {
                // Example: id 300 missing logs " ERROR! 配置文件:illegalChar.csv 中没有找到ID:300".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:illegalChar.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(InitDesc.csv)</summary>
        public static InitDesc GetRecordInitDesc(int id)
        {
            // "InitDesc" is loaded each call; the CsvTable is held only in the local variable.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "InitDesc" );
            
            InitDesc record = a_Table.getRecord<InitDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:InitDesc.csv 中没有找到ID:" + id );
            }
            
            // A null InitDesc is returned to the caller after the miss is logged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ItemDesc.csv)</summary>
        public static ItemDesc GetRecordItemDesc(int id)
        {
            // "ItemDesc" is one of four Item tables, each read through its own method and literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ItemDesc" );
            
            ItemDesc record = a_Table.getRecord<ItemDesc>(id);
            
            if (record == null) 
            {
                // For id 10001 missing the message is " ERROR! 配置文件:ItemDesc.csv 中没有找到ID:10001".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ItemDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ItemExp.csv)</summary>
        public static ItemExp GetRecordItemExp(int id)
        {
            // "ItemExp" is loaded independently of ItemDesc, even for the same id.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ItemExp" );
            
            ItemExp record = a_Table.getRecord<ItemExp>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ItemExp.csv 中没有找到ID:" + id );
            }
            
            // The ItemExp row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ItemSource.csv)</summary>
        public static ItemSource GetRecordItemSource(int id)
        {
            // "ItemSource" is a prefix of "ItemSourceType", but the exact literal keeps the two
            // apart.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ItemSource" );
            
            ItemSource record = a_Table.getRecord<ItemSource>(id);
            
            if (record == null) 
            {
                // Example: missing id 8 logs " ERROR! 配置文件:ItemSource.csv 中没有找到ID:8".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ItemSource.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(ItemSourceType.csv)</summary>
        public static ItemSourceType GetRecordItemSourceType(int id)
        {
            // "ItemSourceType" is read by its full name, separately from ItemSource.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "ItemSourceType" );
            
            ItemSourceType record = a_Table.getRecord<ItemSourceType>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:ItemSourceType.csv 中没有找到ID:" + id );
            }
            
            // A null ItemSourceType leaves the caller to handle the missing row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(jierhuoyue.csv)</summary>
        public static jierhuoyue GetRecordjierhuoyue(int id)
        {
            // "jierhuoyue" is lower case; its spelling must be kept exactly, since it differs from
            // the "jieri" tables that follow.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "jierhuoyue" );
            
            jierhuoyue record = a_Table.getRecord<jierhuoyue>(id);
            
            if (record == null) 
            {
                // For id 6 missing the text reads " ERROR! 配置文件:jierhuoyue.csv 中没有找到ID:6".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:jierhuoyue.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(jierichongzhi.csv)</summary>
        public static jierichongzhi GetRecordjierichongzhi(int id)
        {
            // "jierichongzhi" is loaded by its own literal; the jieri-prefixed tables do not share
            // a load.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "jierichongzhi" );
            
            jierichongzhi record = a_Table.getRecord<jierichongzhi>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:jierichongzhi.csv 中没有找到ID:" + id );
            }
            
            // The jierichongzhi row or null goes back to the caller.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(jieridenglu.csv)</summary>
        public static jieridenglu GetRecordjieridenglu(int id)
        {
            // "jieridenglu" names its own file, separate from the other jieri lookups.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "jieridenglu" );
            
            jieridenglu record = a_Table.getRecord<jieridenglu>(id);
            
            if (record == null) 
            {
                // Example: id 2 missing logs " ERROR! 配置文件:jieridenglu.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:jieridenglu.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(jierizhekou.csv)</summary>
        public static jierizhekou GetRecordjierizhekou(int id)
        {
            // "jierizhekou" is loaded each call and held only in a_Table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "jierizhekou" );
            
            jierizhekou record = a_Table.getRecord<jierizhekou>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:jierizhekou.csv 中没有找到ID:" + id );
            }
            
            // A null jierizhekou means no row matched the id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(JingNang.csv)</summary>
        public static JingNang GetRecordJingNang(int id)
        {
            // "JingNang" is a prefix of "JingNangGroup"; this literal reads only the shorter-named
            // table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "JingNang" );
            
            JingNang record = a_Table.getRecord<JingNang>(id);
            
            if (record == null) 
            {
                // For id 4 missing the message is " ERROR! 配置文件:JingNang.csv 中没有找到ID:4".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:JingNang.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(JingNangGroup.csv)</summary>
        public static JingNangGroup GetRecordJingNangGroup(int id)
        {
            // "JingNangGroup" is loaded on its own, not through JingNang.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "JingNangGroup" );
            
            JingNangGroup record = a_Table.getRecord<JingNangGroup>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:JingNangGroup.csv 中没有找到ID:" + id );
            }
            
            // The JingNangGroup row or null is returned as is.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Jump.csv)</summary>
        public static Jump GetRecordJump(int id)
        {
            // The literal "Jump" is short but exact; loadFile receives it unchanged.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Jump" );
            
            Jump record = a_Table.getRecord<Jump>(id);
            
            if (record == null) 
            {
                // Example: id 17 missing logs " ERROR! 配置文件:Jump.csv 中没有找到ID:17".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Jump.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(juntuanskill.csv)</summary>
        public static juntuanskill GetRecordjuntuanskill(int id)
        {
            // "juntuanskill" is entirely lower case, matching its type and array entry.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "juntuanskill" );
            
            juntuanskill record = a_Table.getRecord<juntuanskill>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:juntuanskill.csv 中没有找到ID:" + id );
            }
            
            // A null juntuanskill goes back to the caller after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(kuangdong.csv)</summary>
        public static kuangdong GetRecordkuangdong(int id)
        {
            // "kuangdong" is loaded by name; the id is only used on the next line.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "kuangdong" );
            
            kuangdong record = a_Table.getRecord<kuangdong>(id);
            
            if (record == null) 
            {
                // For id 1 the message reads " ERROR! 配置文件:kuangdong.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:kuangdong.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(LeagueAward.csv)</summary>
        public static LeagueAward GetRecordLeagueAward(int id)
        {
            // "LeagueAward" and "LeagueTime" are separate tables; each method reads one.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "LeagueAward" );
            
            LeagueAward record = a_Table.getRecord<LeagueAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:LeagueAward.csv 中没有找到ID:" + id );
            }
            
            // The LeagueAward row or null is the whole result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(LeagueTime.csv)</summary>
        public static LeagueTime GetRecordLeagueTime(int id)
        {
            // "LeagueTime" is loaded fresh each call, independent of LeagueAward.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "LeagueTime" );
            
            LeagueTime record = a_Table.getRecord<LeagueTime>(id);
            
            if (record == null) 
            {
                // Example: missing id 3 logs " ERROR! 配置文件:LeagueTime.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:LeagueTime.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Levelprize.csv)</summary>
        public static Levelprize GetRecordLevelprize(int id)
        {
            // "Levelprize" with a lower-case "p" differs from "LevelUpOpenNews" and is read on its
            // own.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Levelprize" );
            
            Levelprize record = a_Table.getRecord<Levelprize>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Levelprize.csv 中没有找到ID:" + id );
            }
            
            // A null Levelprize means the id had no row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(LevelUpOpenNews.csv)</summary>
        public static LevelUpOpenNews GetRecordLevelUpOpenNews(int id)
        {
            // "LevelUpOpenNews" is loaded by its full literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "LevelUpOpenNews" );
            
            LevelUpOpenNews record = a_Table.getRecord<LevelUpOpenNews>(id);
            
            if (record == null) 
            {
                // For id 25 missing the text is " ERROR! 配置文件:LevelUpOpenNews.csv 中没有找到ID:25".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:LevelUpOpenNews.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Libao.csv)</summary>
        public static Libao GetRecordLibao(int id)
        {
            // "Libao" is loaded on each call and not kept beyond it.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Libao" );
            
            Libao record = a_Table.getRecord<Libao>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Libao.csv 中没有找到ID:" + id );
            }
            
            // The Libao row or null goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(LoadingTipsDecs.csv)</summary>
        public static LoadingTipsDecs GetRecordLoadingTipsDecs(int id)
        {
            // The literal "LoadingTipsDecs" is spelled as the array entry and row type spell it,
            // and must stay that way to reach the same file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "LoadingTipsDecs" );
            
            LoadingTipsDecs record = a_Table.getRecord<LoadingTipsDecs>(id);
            
            if (record == null) 
            {
                // Example: id 11 missing logs " ERROR! 配置文件:LoadingTipsDecs.csv 中没有找到ID:11".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:LoadingTipsDecs.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Lottery.csv)</summary>
        public static Lottery GetRecordLottery(int id)
        {
            // "Lottery" is loaded by name with no other argument.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Lottery" );
            
            Lottery record = a_Table.getRecord<Lottery>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Lottery.csv 中没有找到ID:" + id );
            }
            
            // A null Lottery is returned after logging, and the caller decides what follows.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MainlandOverDesc.csv)</summary>
        public static MainlandOverDesc GetRecordMainlandOverDesc(int id)
        {
            // "MainlandOverDesc" is read through the same singleton entry point as the rest.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MainlandOverDesc" );
            
            MainlandOverDesc record = a_Table.getRecord<MainlandOverDesc>(id);
            
            if (record == null) 
            {
                // For id 2 missing the message reads " ERROR! 配置文件:MainlandOverDesc.csv
                // 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MainlandOverDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MainTask.csv)</summary>
        public static MainTask GetRecordMainTask(int id)
        {
            // "MainTask" and "MainUIConfig" share a prefix but are separate literals and files.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MainTask" );
            
            MainTask record = a_Table.getRecord<MainTask>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MainTask.csv 中没有找到ID:" + id );
            }
            
            // The MainTask row or null is handed back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MainUIConfig.csv)</summary>
        public static MainUIConfig GetRecordMainUIConfig(int id)
        {
            // "MainUIConfig" is loaded independently of MainTask.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MainUIConfig" );
            
            MainUIConfig record = a_Table.getRecord<MainUIConfig>(id);
            
            if (record == null) 
            {
                // Example: missing id 9 logs " ERROR! 配置文件:MainUIConfig.csv 中没有找到ID:9".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MainUIConfig.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MapChapterAward.csv)</summary>
        public static MapChapterAward GetRecordMapChapterAward(int id)
        {
            // "MapChapterAward" is distinct from "ChapterAward" above; this method reads the
            // Map-prefixed file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MapChapterAward" );
            
            MapChapterAward record = a_Table.getRecord<MapChapterAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MapChapterAward.csv 中没有找到ID:" + id );
            }
            
            // A null MapChapterAward means no matching row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MapDesc.csv)</summary>
        public static MapDesc GetRecordMapDesc(int id)
        {
            // "MapDesc" is a prefix of "MapDescNum"; the exact literal keeps this lookup on
            // MapDesc alone.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MapDesc" );
            
            MapDesc record = a_Table.getRecord<MapDesc>(id);
            
            if (record == null) 
            {
                // For id 10101 missing the text is " ERROR! 配置文件:MapDesc.csv 中没有找到ID:10101".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MapDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(MapDescNum.csv)</summary>
        public static MapDescNum GetRecordMapDescNum(int id)
        {
            // "MapDescNum" is read separately from MapDesc, with its own load.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "MapDescNum" );
            
            MapDescNum record = a_Table.getRecord<MapDescNum>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:MapDescNum.csv 中没有找到ID:" + id );
            }
            
            // The MapDescNum row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Message.csv)</summary>
        public static Message GetRecordMessage(int id)
        {
            // "Message" is loaded by exact name on each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Message" );
            
            Message record = a_Table.getRecord<Message>(id);
            
            if (record == null) 
            {
                // Example: id 500 missing logs " ERROR! 配置文件:Message.csv 中没有找到ID:500".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Message.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Nanmanruqin.csv)</summary>
        public static Nanmanruqin GetRecordNanmanruqin(int id)
        {
            // "Nanmanruqin" is loaded by its literal; the id does not affect which file is read.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Nanmanruqin" );
            
            Nanmanruqin record = a_Table.getRecord<Nanmanruqin>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Nanmanruqin.csv 中没有找到ID:" + id );
            }
            
            // A null Nanmanruqin goes back to the caller.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Notice.csv)</summary>
        public static Notice GetRecordNotice(int id)
        {
            // "Notice" is fetched through the singleton each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Notice" );
            
            Notice record = a_Table.getRecord<Notice>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message reads " ERROR! 配置文件:Notice.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Notice.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(OpenBoxAccDrop.csv)</summary>
        public static OpenBoxAccDrop GetRecordOpenBoxAccDrop(int id)
        {
            // "OpenBoxAccDrop", "OpenBoxBroadcast" and "OpenBoxDrop" are three tables; this one
            // loads the first.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "OpenBoxAccDrop" );
            
            OpenBoxAccDrop record = a_Table.getRecord<OpenBoxAccDrop>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:OpenBoxAccDrop.csv 中没有找到ID:" + id );
            }
            
            // The OpenBoxAccDrop row or null is the result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(OpenBoxBroadcast.csv)</summary>
        public static OpenBoxBroadcast GetRecordOpenBoxBroadcast(int id)
        {
            // "OpenBoxBroadcast" is read on its own, separate from the drop tables.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "OpenBoxBroadcast" );
            
            OpenBoxBroadcast record = a_Table.getRecord<OpenBoxBroadcast>(id);
            
            if (record == null) 
            {
                // Example: missing id 14 logs " ERROR! 配置文件:OpenBoxBroadcast.csv 中没有找到ID:14".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:OpenBoxBroadcast.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(OpenBoxDrop.csv)</summary>
        public static OpenBoxDrop GetRecordOpenBoxDrop(int id)
        {
            // "OpenBoxDrop" is loaded by exact name; it is not "OpenBoxAccDrop".
            CsvTable a_Table =CsvMgr.Instance.loadFile( "OpenBoxDrop" );
            
            OpenBoxDrop record = a_Table.getRecord<OpenBoxDrop>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:OpenBoxDrop.csv 中没有找到ID:" + id );
            }
            
            // A null OpenBoxDrop means getRecord found no row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(OperationalDesc.csv)</summary>
        public static OperationalDesc GetRecordOperationalDesc(int id)
        {
            // "OperationalDesc" and "OperationalSort" are separate literals, loaded by separate
            // methods.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "OperationalDesc" );
            
            OperationalDesc record = a_Table.getRecord<OperationalDesc>(id);
            
            if (record == null) 
            {
                // For id 7 missing the text is " ERROR! 配置文件:OperationalDesc.csv 中没有找到ID:7".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:OperationalDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(OperationalSort.csv)</summary>
        public static OperationalSort GetRecordOperationalSort(int id)
        {
            // "OperationalSort" is read independently of OperationalDesc.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "OperationalSort" );
            
            OperationalSort record = a_Table.getRecord<OperationalSort>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:OperationalSort.csv 中没有找到ID:" + id );
            }
            
            // The OperationalSort row or null is returned as is.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PK.csv)</summary>
        public static PK GetRecordPK(int id)
        {
            // The literal "PK" selects the table; it is passed to loadFile unchanged.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PK" );
            
            PK record = a_Table.getRecord<PK>(id);
            
            if (record == null) 
            {
                // Example: id 1 missing logs " ERROR! 配置文件:PK.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PK.csv 中没有找到ID:" + id );
            }
            
            // Null comes back on a miss, so callers check the result before use.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PlayGroundStatue.csv)</summary>
        public static PlayGroundStatue GetRecordPlayGroundStatue(int id)
        {
            // "PlayGroundStatue" keeps its internal capitals as written in the array.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PlayGroundStatue" );
            
            PlayGroundStatue record = a_Table.getRecord<PlayGroundStatue>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PlayGroundStatue.csv 中没有找到ID:" + id );
            }
            
            // A null PlayGroundStatue returns to the caller after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PointSets.csv)</summary>
        public static PointSets GetRecordPointSets(int id)
        {
            // "PointSets" is a prefix of "PointSetscourse"; the exact literal keeps the two apart.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PointSets" );
            
            PointSets record = a_Table.getRecord<PointSets>(id);
            
            if (record == null) 
            {
                // For id 3 missing the message reads " ERROR! 配置文件:PointSets.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PointSets.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PointSetscourse.csv)</summary>
        public static PointSetscourse GetRecordPointSetscourse(int id)
        {
            // "PointSetscourse" is loaded by its full name, separately from PointSets.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PointSetscourse" );
            
            PointSetscourse record = a_Table.getRecord<PointSetscourse>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PointSetscourse.csv 中没有找到ID:" + id );
            }
            
            // The PointSetscourse row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PowerRank.csv)</summary>
        public static PowerRank GetRecordPowerRank(int id)
        {
            // "PowerRank" and "PowerRecoverDesc" are different tables read by different methods.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PowerRank" );
            
            PowerRank record = a_Table.getRecord<PowerRank>(id);
            
            if (record == null) 
            {
                // Example: missing id 100 logs " ERROR! 配置文件:PowerRank.csv 中没有找到ID:100".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PowerRank.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PowerRecoverDesc.csv)</summary>
        public static PowerRecoverDesc GetRecordPowerRecoverDesc(int id)
        {
            // "PowerRecoverDesc" is loaded on each call and kept only locally.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PowerRecoverDesc" );
            
            PowerRecoverDesc record = a_Table.getRecord<PowerRecoverDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PowerRecoverDesc.csv 中没有找到ID:" + id );
            }
            
            // A null PowerRecoverDesc means no row for the id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PreviewCard.csv)</summary>
        public static PreviewCard GetRecordPreviewCard(int id)
        {
            // "PreviewCard" is loaded by exact name.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PreviewCard" );
            
            PreviewCard record = a_Table.getRecord<PreviewCard>(id);
            
            if (record == null) 
            {
                // For id 8 missing the message is " ERROR! 配置文件:PreviewCard.csv 中没有找到ID:8".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PreviewCard.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Push.csv)</summary>
        public static Push GetRecordPush(int id)
        {
            // "Push" is loaded fresh each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Push" );
            
            Push record = a_Table.getRecord<Push>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Push.csv 中没有找到ID:" + id );
            }
            
            // The Push row or null goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PvpCreatureDesc.csv)</summary>
        public static PvpCreatureDesc GetRecordPvpCreatureDesc(int id)
        {
            // "PvpCreatureDesc" is separate from "CreatureDesc"; this method reads the
            // Pvp-prefixed file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PvpCreatureDesc" );
            
            PvpCreatureDesc record = a_Table.getRecord<PvpCreatureDesc>(id);
            
            if (record == null) 
            {
                // Example: id 20001 missing logs " ERROR! 配置文件:PvpCreatureDesc.csv 中没有找到ID:20001".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PvpCreatureDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(PvpWeekAward.csv)</summary>
        public static PvpWeekAward GetRecordPvpWeekAward(int id)
        {
            // "PvpWeekAward" is loaded independently of the other Pvp table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "PvpWeekAward" );
            
            PvpWeekAward record = a_Table.getRecord<PvpWeekAward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:PvpWeekAward.csv 中没有找到ID:" + id );
            }
            
            // A null PvpWeekAward is returned after the miss is logged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Recharge.csv)</summary>
        public static Recharge GetRecordRecharge(int id)
        {
            // "Recharge" and "SingleRecharge" are separate files; this literal reads only
            // Recharge.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Recharge" );
            
            Recharge record = a_Table.getRecord<Recharge>(id);
            
            if (record == null) 
            {
                // For id 6 missing the text reads " ERROR! 配置文件:Recharge.csv 中没有找到ID:6".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Recharge.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(renwuhuodong.csv)</summary>
        public static renwuhuodong GetRecordrenwuhuodong(int id)
        {
            // "renwuhuodong" is all lower case, matching its type.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "renwuhuodong" );
            
            renwuhuodong record = a_Table.getRecord<renwuhuodong>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:renwuhuodong.csv 中没有找到ID:" + id );
            }
            
            // The renwuhuodong row or null is handed back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(RichangfubenChallenge.csv)</summary>
        public static RichangfubenChallenge GetRecordRichangfubenChallenge(int id)
        {
            // "RichangfubenChallenge" and "RichangfubenRefresh" share a prefix but are separate
            // literals and loads.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "RichangfubenChallenge" );
            
            RichangfubenChallenge record = a_Table.getRecord<RichangfubenChallenge>(id);
            
            if (record == null) 
            {
                // Example: missing id 2 logs " ERROR! 配置文件:RichangfubenChallenge.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:RichangfubenChallenge.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(RichangfubenRefresh.csv)</summary>
        public static RichangfubenRefresh GetRecordRichangfubenRefresh(int id)
        {
            // "RichangfubenRefresh" is read on its own, not through the Challenge table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "RichangfubenRefresh" );
            
            RichangfubenRefresh record = a_Table.getRecord<RichangfubenRefresh>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:RichangfubenRefresh.csv 中没有找到ID:" + id );
            }
            
            // A null RichangfubenRefresh means the id was absent.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(robot.csv)</summary>
        public static robot GetRecordrobot(int id)
        {
            // "robot" is a prefix of "robotsolo"; this exact literal reads only the robot table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "robot" );
            
            robot record = a_Table.getRecord<robot>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message is " ERROR! 配置文件:robot.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:robot.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(robotsolo.csv)</summary>
        public static robotsolo GetRecordrobotsolo(int id)
        {
            // "robotsolo" is loaded separately from robot.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "robotsolo" );
            
            robotsolo record = a_Table.getRecord<robotsolo>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:robotsolo.csv 中没有找到ID:" + id );
            }
            
            // The robotsolo row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Rule.csv)</summary>
        public static Rule GetRecordRule(int id)
        {
            // "Rule" is loaded by exact name each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Rule" );
            
            Rule record = a_Table.getRecord<Rule>(id);
            
            if (record == null) 
            {
                // Example: id 4 missing logs " ERROR! 配置文件:Rule.csv 中没有找到ID:4".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Rule.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SevenDay.csv)</summary>
        public static SevenDay GetRecordSevenDay(int id)
        {
            // "SevenDay", "SevenDayEx" and "sevendayLogin" differ in suffix and case; each literal
            // reads its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SevenDay" );
            
            SevenDay record = a_Table.getRecord<SevenDay>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SevenDay.csv 中没有找到ID:" + id );
            }
            
            // A null SevenDay goes back to the caller after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SevenDayEx.csv)</summary>
        public static SevenDayEx GetRecordSevenDayEx(int id)
        {
            // "SevenDayEx" is read independently of SevenDay.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SevenDayEx" );
            
            SevenDayEx record = a_Table.getRecord<SevenDayEx>(id);
            
            if (record == null) 
            {
                // For id 3 missing the text reads " ERROR! 配置文件:SevenDayEx.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SevenDayEx.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(sevendayLogin.csv)</summary>
        public static sevendayLogin GetRecordsevendayLogin(int id)
        {
            // "sevendayLogin" uses lower-case "s" and "d", unlike "SevenDay", and is kept exactly
            // as spelled.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "sevendayLogin" );
            
            sevendayLogin record = a_Table.getRecord<sevendayLogin>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:sevendayLogin.csv 中没有找到ID:" + id );
            }
            
            // The sevendayLogin row or null is the result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SignMonth.csv)</summary>
        public static SignMonth GetRecordSignMonth(int id)
        {
            // "SignMonth" and "SignWeek" are separate tables, each with its own method.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SignMonth" );
            
            SignMonth record = a_Table.getRecord<SignMonth>(id);
            
            if (record == null) 
            {
                // Example: missing id 31 logs " ERROR! 配置文件:SignMonth.csv 中没有找到ID:31".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SignMonth.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SignWeek.csv)</summary>
        public static SignWeek GetRecordSignWeek(int id)
        {
            // "SignWeek" is loaded on its own each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SignWeek" );
            
            SignWeek record = a_Table.getRecord<SignWeek>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SignWeek.csv 中没有找到ID:" + id );
            }
            
            // A null SignWeek means no row matched.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SingleRecharge.csv)</summary>
        public static SingleRecharge GetRecordSingleRecharge(int id)
        {
            // "SingleRecharge" is distinct from "Recharge" and is read by this method only.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SingleRecharge" );
            
            SingleRecharge record = a_Table.getRecord<SingleRecharge>(id);
            
            if (record == null) 
            {
                // For id 2 missing the message is " ERROR! 配置文件:SingleRecharge.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SingleRecharge.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(skillBuff.csv)</summary>
        public static skillBuff GetRecordskillBuff(int id)
        {
            // "skillBuff" is a prefix of "skillBuffEffect"; the exact literal reads only
            // skillBuff.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "skillBuff" );
            
            skillBuff record = a_Table.getRecord<skillBuff>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:skillBuff.csv 中没有找到ID:" + id );
            }
            
            // The skillBuff row or null goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(skillBuffEffect.csv)</summary>
        public static skillBuffEffect GetRecordskillBuffEffect(int id)
        {
            // "skillBuffEffect" is loaded separately from skillBuff.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "skillBuffEffect" );
            
            skillBuffEffect record = a_Table.getRecord<skillBuffEffect>(id);
            
            if (record == null) 
            {
                // Example: id 900 missing logs " ERROR! 配置文件:skillBuffEffect.csv 中没有找到ID:900".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:skillBuffEffect.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillCombine.csv)</summary>
        public static SkillCombine GetRecordSkillCombine(int id)
        {
            // "SkillCombine" is one of many Skill tables, each read by its own literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillCombine" );
            
            SkillCombine record = a_Table.getRecord<SkillCombine>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillCombine.csv 中没有找到ID:" + id );
            }
            
            // A null SkillCombine is returned after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillComboDesc.csv)</summary>
        public static SkillComboDesc GetRecordSkillComboDesc(int id)
        {
            // "SkillComboDesc" is loaded independently of SkillCombine despite the similar name.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillComboDesc" );
            
            SkillComboDesc record = a_Table.getRecord<SkillComboDesc>(id);
            
            if (record == null) 
            {
                // For id 12 missing the text is " ERROR! 配置文件:SkillComboDesc.csv 中没有找到ID:12".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillComboDesc.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillDesc.csv)</summary>
        public static SkillDesc GetRecordSkillDesc(int id)
        {
            // "SkillDesc" is loaded by its exact name on each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillDesc" );
            
            SkillDesc record = a_Table.getRecord<SkillDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillDesc.csv 中没有找到ID:" + id );
            }
            
            // The SkillDesc row or null is handed back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillElement.csv)</summary>
        public static SkillElement GetRecordSkillElement(int id)
        {
            // "SkillElement" is read on its own.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillElement" );
            
            SkillElement record = a_Table.getRecord<SkillElement>(id);
            
            if (record == null) 
            {
                // Example: missing id 5 logs " ERROR! 配置文件:SkillElement.csv 中没有找到ID:5".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillElement.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(skillitem.csv)</summary>
        public static skillitem GetRecordskillitem(int id)
        {
            // "skillitem" is lower case throughout, separate from the capitalised Skill tables.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "skillitem" );
            
            skillitem record = a_Table.getRecord<skillitem>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:skillitem.csv 中没有找到ID:" + id );
            }
            
            // A null skillitem means no row for the id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillJoinAtkActive.csv)</summary>
        public static SkillJoinAtkActive GetRecordSkillJoinAtkActive(int id)
        {
            // "SkillJoinAtkActive" and "SkillJoinAtkStar" share a prefix but are loaded
            // separately.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillJoinAtkActive" );
            
            SkillJoinAtkActive record = a_Table.getRecord<SkillJoinAtkActive>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message reads " ERROR! 配置文件:SkillJoinAtkActive.csv
                // 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillJoinAtkActive.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillJoinAtkStar.csv)</summary>
        public static SkillJoinAtkStar GetRecordSkillJoinAtkStar(int id)
        {
            // "SkillJoinAtkStar" is loaded by its full literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillJoinAtkStar" );
            
            SkillJoinAtkStar record = a_Table.getRecord<SkillJoinAtkStar>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillJoinAtkStar.csv 中没有找到ID:" + id );
            }
            
            // The SkillJoinAtkStar row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(skillpower.csv)</summary>
        public static skillpower GetRecordskillpower(int id)
        {
            // "skillpower" is lower case and read independently of the Skill tables.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "skillpower" );
            
            skillpower record = a_Table.getRecord<skillpower>(id);
            
            if (record == null) 
            {
                // Example: id 30 missing logs " ERROR! 配置文件:skillpower.csv 中没有找到ID:30".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:skillpower.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillStarAchieve.csv)</summary>
        public static SkillStarAchieve GetRecordSkillStarAchieve(int id)
        {
            // "SkillStarAchieve" is loaded by exact name; it is unrelated here to the Achieve
            // table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillStarAchieve" );
            
            SkillStarAchieve record = a_Table.getRecord<SkillStarAchieve>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillStarAchieve.csv 中没有找到ID:" + id );
            }
            
            // A null SkillStarAchieve goes back after the miss is logged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillUpgrade.csv)</summary>
        public static SkillUpgrade GetRecordSkillUpgrade(int id)
        {
            // "SkillUpgrade" is a prefix of "SkillUpgradeFightPower"; this literal reads only
            // SkillUpgrade.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillUpgrade" );
            
            SkillUpgrade record = a_Table.getRecord<SkillUpgrade>(id);
            
            if (record == null) 
            {
                // For id 2 missing the text is " ERROR! 配置文件:SkillUpgrade.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillUpgrade.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SkillUpgradeFightPower.csv)</summary>
        public static SkillUpgradeFightPower GetRecordSkillUpgradeFightPower(int id)
        {
            // "SkillUpgradeFightPower" is loaded separately from SkillUpgrade.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SkillUpgradeFightPower" );
            
            SkillUpgradeFightPower record = a_Table.getRecord<SkillUpgradeFightPower>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SkillUpgradeFightPower.csv 中没有找到ID:" + id );
            }
            
            // The SkillUpgradeFightPower row or null is returned.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Store.csv)</summary>
        public static Store GetRecordStore(int id)
        {
            // "Store" and "storeprice" differ in case and suffix; each literal reaches its own
            // file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Store" );
            
            Store record = a_Table.getRecord<Store>(id);
            
            if (record == null) 
            {
                // Example: missing id 1001 logs " ERROR! 配置文件:Store.csv 中没有找到ID:1001".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Store.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(storeprice.csv)</summary>
        public static storeprice GetRecordstoreprice(int id)
        {
            // "storeprice" is lower case and read independently of Store.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "storeprice" );
            
            storeprice record = a_Table.getRecord<storeprice>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:storeprice.csv 中没有找到ID:" + id );
            }
            
            // A null storeprice means no row matched.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(StoryTigger.csv)</summary>
        public static StoryTigger GetRecordStoryTigger(int id)
        {
            // "StoryTigger" is spelled exactly as the array entry and row type spell it; any
            // change must touch all of them.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "StoryTigger" );
            
            StoryTigger record = a_Table.getRecord<StoryTigger>(id);
            
            if (record == null) 
            {
                // For id 6 missing the message reads " ERROR! 配置文件:StoryTigger.csv 中没有找到ID:6".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:StoryTigger.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Stronger.csv)</summary>
        public static Stronger GetRecordStronger(int id)
        {
            // "Stronger" is loaded by exact name each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Stronger" );
            
            Stronger record = a_Table.getRecord<Stronger>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Stronger.csv 中没有找到ID:" + id );
            }
            
            // The Stronger row or null is handed back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(suit.csv)</summary>
        public static suit GetRecordsuit(int id)
        {
            // "suit" is lower case and separate from "gemsuit"; this literal reads only suit.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "suit" );
            
            suit record = a_Table.getRecord<suit>(id);
            
            if (record == null) 
            {
                // Example: id 3 missing logs " ERROR! 配置文件:suit.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:suit.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(SystemScreenConfig.csv)</summary>
        public static SystemScreenConfig GetRecordSystemScreenConfig(int id)
        {
            // "SystemScreenConfig" is loaded through the same entry point as the rest.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "SystemScreenConfig" );
            
            SystemScreenConfig record = a_Table.getRecord<SystemScreenConfig>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:SystemScreenConfig.csv 中没有找到ID:" + id );
            }
            
            // A null SystemScreenConfig returns after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(task.csv)</summary>
        public static task GetRecordtask(int id)
        {
            // "task" is lower case, separate from "DailyTask" and "MainTask".
            CsvTable a_Table =CsvMgr.Instance.loadFile( "task" );
            
            task record = a_Table.getRecord<task>(id);
            
            if (record == null) 
            {
                // For id 10 missing the text is " ERROR! 配置文件:task.csv 中没有找到ID:10".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:task.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Teamboss.csv)</summary>
        public static Teamboss GetRecordTeamboss(int id)
        {
            // "Teamboss" uses a lower-case "b", unlike "TeamBossAI" and "TeamBossUIPanel", and
            // reads its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Teamboss" );
            
            Teamboss record = a_Table.getRecord<Teamboss>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Teamboss.csv 中没有找到ID:" + id );
            }
            
            // The Teamboss row or null is the result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(TeamBossAI.csv)</summary>
        public static TeamBossAI GetRecordTeamBossAI(int id)
        {
            // "TeamBossAI" is loaded separately from Teamboss despite the shared root.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "TeamBossAI" );
            
            TeamBossAI record = a_Table.getRecord<TeamBossAI>(id);
            
            if (record == null) 
            {
                // Example: missing id 2 logs " ERROR! 配置文件:TeamBossAI.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:TeamBossAI.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(TeamBossUIPanel.csv)</summary>
        public static TeamBossUIPanel GetRecordTeamBossUIPanel(int id)
        {
            // "TeamBossUIPanel" is read by its own full literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "TeamBossUIPanel" );
            
            TeamBossUIPanel record = a_Table.getRecord<TeamBossUIPanel>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:TeamBossUIPanel.csv 中没有找到ID:" + id );
            }
            
            // A null TeamBossUIPanel means no row for the id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(tipmsg.csv)</summary>
        public static tipmsg GetRecordtipmsg(int id)
        {
            // "tipmsg" is lower case and loaded by exact name.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "tipmsg" );
            
            tipmsg record = a_Table.getRecord<tipmsg>(id);
            
            if (record == null) 
            {
                // For id 404 missing the message reads " ERROR! 配置文件:tipmsg.csv 中没有找到ID:404".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:tipmsg.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(treasure.csv)</summary>
        public static treasure GetRecordtreasure(int id)
        {
            // "treasure" is loaded fresh each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "treasure" );
            
            treasure record = a_Table.getRecord<treasure>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:treasure.csv 中没有找到ID:" + id );
            }
            
            // The treasure row or null goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Turntable.csv)</summary>
        public static Turntable GetRecordTurntable(int id)
        {
            // "Turntable" is read by its exact literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Turntable" );
            
            Turntable record = a_Table.getRecord<Turntable>(id);
            
            if (record == null) 
            {
                // Example: id 8 missing logs " ERROR! 配置文件:Turntable.csv 中没有找到ID:8".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Turntable.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(UniqueTaskDesc.csv)</summary>
        public static UniqueTaskDesc GetRecordUniqueTaskDesc(int id)
        {
            // "UniqueTaskDesc" is loaded independently of the other task tables.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "UniqueTaskDesc" );
            
            UniqueTaskDesc record = a_Table.getRecord<UniqueTaskDesc>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:UniqueTaskDesc.csv 中没有找到ID:" + id );
            }
            
            // A null UniqueTaskDesc is returned after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(UnlockUIConfig.csv)</summary>
        public static UnlockUIConfig GetRecordUnlockUIConfig(int id)
        {
            // "UnlockUIConfig" is loaded by name; the id only matters on the next line.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "UnlockUIConfig" );
            
            UnlockUIConfig record = a_Table.getRecord<UnlockUIConfig>(id);
            
            if (record == null) 
            {
                // For id 15 missing the text is " ERROR! 配置文件:UnlockUIConfig.csv 中没有找到ID:15".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:UnlockUIConfig.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(VIP.csv)</summary>
        public static VIP GetRecordVIP(int id)
        {
            // "VIP" in capitals differs from "VipDiscount" and "VipPrize" but matches "VIPEffect";
            // each literal keeps its own case.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "VIP" );
            
            VIP record = a_Table.getRecord<VIP>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:VIP.csv 中没有找到ID:" + id );
            }
            
            // The VIP row or null is handed back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(VipDiscount.csv)</summary>
        public static VipDiscount GetRecordVipDiscount(int id)
        {
            // "VipDiscount" uses mixed case and is read separately from VIP.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "VipDiscount" );
            
            VipDiscount record = a_Table.getRecord<VipDiscount>(id);
            
            if (record == null) 
            {
                // Example: missing id 3 logs " ERROR! 配置文件:VipDiscount.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:VipDiscount.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(VIPEffect.csv)</summary>
        public static VIPEffect GetRecordVIPEffect(int id)
        {
            // "VIPEffect" keeps the capitals of VIP and loads its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "VIPEffect" );
            
            VIPEffect record = a_Table.getRecord<VIPEffect>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:VIPEffect.csv 中没有找到ID:" + id );
            }
            
            // A null VIPEffect means no matching row.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(VipPrize.csv)</summary>
        public static VipPrize GetRecordVipPrize(int id)
        {
            // "VipPrize" is loaded by its exact mixed-case literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "VipPrize" );
            
            VipPrize record = a_Table.getRecord<VipPrize>(id);
            
            if (record == null) 
            {
                // For id 12 missing the message is " ERROR! 配置文件:VipPrize.csv 中没有找到ID:12".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:VipPrize.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Wangzhebaye.csv)</summary>
        public static Wangzhebaye GetRecordWangzhebaye(int id)
        {
            // "Wangzhebaye" is a prefix of "WangzhebayeChallenge"; this literal reads only the
            // shorter-named table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Wangzhebaye" );
            
            Wangzhebaye record = a_Table.getRecord<Wangzhebaye>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Wangzhebaye.csv 中没有找到ID:" + id );
            }
            
            // The Wangzhebaye row or null is returned unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(WangzhebayeChallenge.csv)</summary>
        public static WangzhebayeChallenge GetRecordWangzhebayeChallenge(int id)
        {
            // "WangzhebayeChallenge" is loaded separately from Wangzhebaye.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "WangzhebayeChallenge" );
            
            WangzhebayeChallenge record = a_Table.getRecord<WangzhebayeChallenge>(id);
            
            if (record == null) 
            {
                // Example: id 4 missing logs " ERROR! 配置文件:WangzhebayeChallenge.csv 中没有找到ID:4".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:WangzhebayeChallenge.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(WbDailyReward.csv)</summary>
        public static WbDailyReward GetRecordWbDailyReward(int id)
        {
            // "WbDailyReward" and "WbDamageRank" share the Wb prefix but are separate loads.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "WbDailyReward" );
            
            WbDailyReward record = a_Table.getRecord<WbDailyReward>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:WbDailyReward.csv 中没有找到ID:" + id );
            }
            
            // A null WbDailyReward goes back after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(WbDamageRank.csv)</summary>
        public static WbDamageRank GetRecordWbDamageRank(int id)
        {
            // "WbDamageRank" is read by its own literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "WbDamageRank" );
            
            WbDamageRank record = a_Table.getRecord<WbDamageRank>(id);
            
            if (record == null) 
            {
                // For id 1 missing the text reads " ERROR! 配置文件:WbDamageRank.csv 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:WbDamageRank.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(WeekPackage.csv)</summary>
        public static WeekPackage GetRecordWeekPackage(int id)
        {
            // "WeekPackage" is loaded by exact name on each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "WeekPackage" );
            
            WeekPackage record = a_Table.getRecord<WeekPackage>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:WeekPackage.csv 中没有找到ID:" + id );
            }
            
            // The WeekPackage row or null is the result.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Wing.csv)</summary>
        public static Wing GetRecordWing(int id)
        {
            // "Wing" is a prefix of "Wingskill"; the exact literal keeps this lookup on Wing.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Wing" );
            
            Wing record = a_Table.getRecord<Wing>(id);
            
            if (record == null) 
            {
                // Example: missing id 5 logs " ERROR! 配置文件:Wing.csv 中没有找到ID:5".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Wing.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Wingskill.csv)</summary>
        public static Wingskill GetRecordWingskill(int id)
        {
            // "Wingskill" is read separately from Wing.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Wingskill" );
            
            Wingskill record = a_Table.getRecord<Wingskill>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Wingskill.csv 中没有找到ID:" + id );
            }
            
            // A null Wingskill means no row for that id.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(worldboss.csv)</summary>
        public static worldboss GetRecordworldboss(int id)
        {
            // "worldboss" is lower case and loaded by its exact literal.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "worldboss" );
            
            worldboss record = a_Table.getRecord<worldboss>(id);
            
            if (record == null) 
            {
                // For id 2 missing the message is " ERROR! 配置文件:worldboss.csv 中没有找到ID:2".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:worldboss.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Yuanzheng.csv)</summary>
        public static Yuanzheng GetRecordYuanzheng(int id)
        {
            // "Yuanzheng" prefixes two other tables; this literal reads only the base table.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Yuanzheng" );
            
            Yuanzheng record = a_Table.getRecord<Yuanzheng>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Yuanzheng.csv 中没有找到ID:" + id );
            }
            
            // The Yuanzheng row or null is handed back.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(YuanzhengBuff.csv)</summary>
        public static YuanzhengBuff GetRecordYuanzhengBuff(int id)
        {
            // "YuanzhengBuff" is a prefix of "YuanzhengBuffRefresh"; each exact literal keeps the
            // files apart.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "YuanzhengBuff" );
            
            YuanzhengBuff record = a_Table.getRecord<YuanzhengBuff>(id);
            
            if (record == null) 
            {
                // Example: id 6 missing logs " ERROR! 配置文件:YuanzhengBuff.csv 中没有找到ID:6".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:YuanzhengBuff.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(YuanzhengBuffRefresh.csv)</summary>
        public static YuanzhengBuffRefresh GetRecordYuanzhengBuffRefresh(int id)
        {
            // "YuanzhengBuffRefresh" is loaded on its own each call.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "YuanzhengBuffRefresh" );
            
            YuanzhengBuffRefresh record = a_Table.getRecord<YuanzhengBuffRefresh>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:YuanzhengBuffRefresh.csv 中没有找到ID:" + id );
            }
            
            // A null YuanzhengBuffRefresh is returned after logging.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(Zhanchang.csv)</summary>
        public static Zhanchang GetRecordZhanchang(int id)
        {
            // "Zhanchang" is loaded by exact name.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "Zhanchang" );
            
            Zhanchang record = a_Table.getRecord<Zhanchang>(id);
            
            if (record == null) 
            {
                // For id 3 missing the text reads " ERROR! 配置文件:Zhanchang.csv 中没有找到ID:3".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:Zhanchang.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(zhaocaijinbao.csv)</summary>
        public static zhaocaijinbao GetRecordzhaocaijinbao(int id)
        {
            // "zhaocaijinbao" is lower case throughout and loads its own file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "zhaocaijinbao" );
            
            zhaocaijinbao record = a_Table.getRecord<zhaocaijinbao>(id);
            
            if (record == null) 
            {
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:zhaocaijinbao.csv 中没有找到ID:" + id );
            }
            
            // The zhaocaijinbao row or null goes back unchanged.
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(zhekouhuodong.csv)</summary>
        public static zhekouhuodong GetRecordzhekouhuodong(int id)
        {
            // "zhekouhuodong" is separate from "jierizhekou"; this literal reads only its own
            // file.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "zhekouhuodong" );
            
            zhekouhuodong record = a_Table.getRecord<zhekouhuodong>(id);
            
            if (record == null) 
            {
                // Example: missing id 9 logs " ERROR! 配置文件:zhekouhuodong.csv 中没有找到ID:9".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:zhekouhuodong.csv 中没有找到ID:" + id );
            }
            
            return record;
        }
        /// <summary>根据id查找配置文件配置的记录项目(zhengzhantianxia.csv)</summary>
        public static zhengzhantianxia GetRecordzhengzhantianxia(int id)
        {
            // "zhengzhantianxia" is loaded by its exact lower-case literal, the same spelling as
            // its array entry.
            CsvTable a_Table =CsvMgr.Instance.loadFile( "zhengzhantianxia" );
            
            zhengzhantianxia record = a_Table.getRecord<zhengzhantianxia>(id);
            
            if (record == null) 
            {
                // For id 1 missing the message reads " ERROR! 配置文件:zhengzhantianxia.csv
                // 中没有找到ID:1".
                RENNOTIA.LogMgr.UnityLog(" ERROR! 配置文件:zhengzhantianxia.csv 中没有找到ID:" + id );
            }
            
            // As in every lookup above, null here means a miss that has already been logged, and
            // the caller must check for it.
            return record;
        }
		
	}
}
