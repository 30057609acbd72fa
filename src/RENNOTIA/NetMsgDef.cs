namespace RENNOTIA
{
	/// <summary>
	/// Holds the wire codes for client-server messages. Each message is identified by a system byte
	/// (the constants below) plus a per-system code (one of the nested enums). Both sides must
	/// agree on every number, so renumbering any entry changes which handler the other side runs.
	/// </summary>
	public class NetMsgDef
	{
		/// <summary>
		/// System ids are const bytes, so they are baked into every caller at compile time.
		/// Changing one needs a rebuild of all code that uses it, not just this file.
		/// </summary>
		public const byte DefaultEntitySystem = 0;//默认存在实体系统
		public const byte MoveSystem = 1;//移动系统
		public const byte PropertySystem = 2;//属性系统
		public const byte ObserverSystem = 3;//观察者系统
		public const byte BuffSystem = 4;//Buff系统
		public const byte SkillSystem = 5;//技能系统
		public const byte QuestSystem = 6;//任务系统
		public const byte EquipSystem = 7;//装备系统
		public const byte BagSystem = 8;//背包系统
		public const byte ChatSystem = 9;//聊天系统
		public const byte GuildSystem = 10;//行会系统
		/// <summary>
		/// Ids are not contiguous: 11, 14, 38 and 39 are skipped here. Code that sizes a table by
		/// the highest id, or loops over a range, must allow for these holes.
		/// </summary>
		public const byte StoreSystem = 12;//商店系统
		public const byte DealSystem = 13;//交易系统
		public const byte LootSystem = 15;//掉落系统
		public const byte TeamSystem = 16;//队伍系统
		public const byte PracticeSystem = 17;//切磋系统
		public const byte MeditationSystem = 18;//打坐
		public const byte MountsSystem = 19;//坐骑系统
		public const byte FubenSystem = 20;//副本系统
		public const byte Interaction = 21;//交互系统
		public const byte MsgSystem = 22;//消息系统
		public const byte DeportSystem = 23;//保管栏系统
		public const byte PkSystem = 24;//PK系统
		public const byte FriendSystem = 25;//好友系统
		public const byte MiscSystem = 26;//杂项
		public const byte ConsignmentSystem = 27;//寄售系统
		public const byte AchieveSystem = 28;//成就系统
		public const byte ChallengeSystem = 29;//挑战系统
		public const byte EffectSystem = 30;//特效系统
		public const byte BrotherSystem = 31;//八拜之交系统
		public const byte CampSystem = 32;//阵营系统
		public const byte GemSystem = 33;//宝石系统
		public const byte PetSystem = 34;//宠物系统
		public const byte VehicleSystem = 35;//飞行器系统
		public const byte DmkjSystem = 36;//点卯科举
		public const byte TeacherSystem = 37;//师徒系统
		public const byte HomeSystem = 40;//家园系统
		public const byte MailSystem = 41;//邮件系统
		public const byte PrayGodSystem = 42;//祈神系统
		public const byte LotterySystem = 43;//天宫寻宝系统
		public const byte VIPSystem = 44;//VIP系统
		public const byte PVPSystem = 45;//玩家对战系统
		public const byte GuideSystem = 46;//引导系统
		public const byte FishSystem = 47;//钓鱼系统
		public const byte OperationActivitySystem = 48;//运营活动系统
		public const byte SkillJoinAtkSystem = 49;//合击技系统
		public const byte MineralWarSystem = 50;//矿产战系统
		public const byte BeautySystem = 51;//美女系统

		/// <summary>
		/// Ids from here on are 129 and above, past the signed 8-bit range. They fit only because
		/// the field is an unsigned byte, and they become negative if ever read as sbyte.
		/// </summary>
		public const byte ScriptMiscSystem = 129;//断线重连的时间确认
		public const byte HomeRobSystem = 130;//家园抢夺/夺宝系统
		public const byte ScriptTestSystem = 136;//脚本测试
		public const byte AcupointSystem = 137;//穴位系统
		public const byte ActivitySystem = 142;//周常活动系统
		public const byte HaremSystem = 144;//后宫系统

		/// <summary>
		/// Every nested enum mixes two code spaces. Names starting with "c" are codes the client
		/// sends and names starting with "s" are codes the server sends, and both restart at 0x01.
		/// A value only has meaning together with its direction and its system byte.
		/// </summary>
		public enum enAchieveSystem
		{
			/// <summary>
			/// cGetAchieveData and sGetAchieveData share the value 0x01, so the enum treats them as
			/// equal. One switch cannot hold both as case labels (the compiler rejects duplicate
			/// constants), and ToString on 0x01 may return either name.
			/// </summary>
			cGetAchieveData = 0x01,//获取成就数据
			cGetAchieveAward = 0x02,//领取可以领取的成就奖励
			sGetAchieveData = 0x01,//所有成就
			sGetAchieveAward = 0x02,//领取成就奖励
			sAchieveUpdate = 0x03,//成就初始数据
		}

		/// <summary>
		/// The underlying type is int while the wire code is a byte. Sending needs a cast to byte
		/// and receiving needs a cast back. All codes here stay at or below 0x4A, so the narrowing
		/// loses nothing.
		/// </summary>
		public enum enActivitySystem
		{
			cActivityPartake = 0x01,		// 请求参加活动
			cPaLouDekaron = 0x02,		// 挑战玩家
			cPaLouSweep = 0x03,		// 通天塔扫荡
			cPaLouAward = 0x04,		// 领取当前奖励
			cPaLouEnterNext = 0x05,		// 进入下一层
			cPaLouExitFuBen = 0x06,		// 离开副本
			cPaLouFastSweep = 0x07,		// 快速扫荡
			cPaLouCancelSweep = 0x08,		// 取消扫荡
			cPaLouSweepEnd = 0x09,       //当快速扫荡的时候选择返回，发包通知结束扫荡
			cReqWorldBossInfo = 0x0A,	//获取世界BOSS信息
			cReqWorldBossBattle = 0x0B,	//请求对世界BOSS发起挑战
			cReqWorldBossInspire = 0x0C,	//请求对世界BOSS鼓舞
			cReqWorldBossAward = 0x0D,	//请求世界BOSS领取奖励
			cReqWorldBossRankingList = 0x0E,	//请求世界BOSS排行榜
			/// <summary>
			/// Declaration order is not numeric order here: 0x10 comes before 0x0F. Any table or
			/// array indexed in declaration order would not match the wire values, so look codes up
			/// by value.
			/// </summary>
			cReqWorldBossCurRanking = 0x10,//请求世界BOSS当前排名
			cReqWorldBossLastRankingList = 0x0F,//请求世界BOSS上轮排行榜
			cReqBossInvadeAcceptAttack = 0x11,  //BOSS入侵：请求开始攻打BOSS
			cReqBossInvadeAttack = 0x12,  //BOSS入侵：请求攻打BOSS并更新世界BOSS排名
			cReqBossInvadeGetAward = 0x13,  //BOSS入侵：请求领取BOSS入侵的奖励
			cReqBossInvadeGetList = 0x14,  //BOSS入侵：请求获取当前所有的BOSS信息及其劫匪战绩排名
			cReqBossInviteFriend = 0x15,  //弹劾贼皇：请求邀请好友帮助
			cReqGetInviteFriendList = 0x16,  //弹劾贼皇：请求玩家的好友列表数据
			cReqGetWildBossInfo = 0x17,//请求获取野外BOSS情况
			cReqGetGuardTotemInfo = 0x18,//请求获取守护图腾情况
			cReqGuardTotemStart = 0x19,  //守护图腾：请求开始
			cReqZhengzhantianxiaData = 0x1A,// 随机副本：请求副本数据
			cReqZhengzhantianxia = 0x1B,// 随机副本：挑战
			cReqWangzhebayeData = 0x1C,// 精英副本：请求副本数据
			cReqWangzhebaye = 0x1D,// 精英副本：挑战
			cReqWangzhebayeChallengeList = 0x1E,// 精英副本：请求挑战列表
			cReqWangzhebayeBuyTimes = 0x1F,// 精英副本：购买次数
			cReqWangzhebayeRefresh = 0x20,// 精英副本：刷新挑战列表
			cReqWangzhebayeRefreshMsg = 0x21,// 精英副本：刷新挑战列表消耗信息
			cReqRichangfubenData = 0x22,// 日常副本：请求副本数据
			cReqRichangfuben = 0x23,// 日常副本：挑战
			cReqRichangfubenChallengeList = 0x24,// 日常副本：请求挑战列表
			cReqRichangfubenRefresh = 0x25,// 日常副本：刷新挑战列表
			cReqYuanZhengData = 0x26,// 远征：请求副本数据
			cReqYuanZhengChallenge = 0x27,// 远征：挑战
			cReqYuanZhengGetAward = 0x28,// 远征：领取奖励
			cReqYuanZhengFinish = 0x29,// 远征：退出副本
			cReqYuanZhengReset = 0x2A,// 远征：重置当前副本
			cReqYuanZhengBuffRefresh = 0x2B,// 远征：刷新buff
			cReqBaguazhenData = 0x2C,// 天下第一：请求副本数据
			cReqBaguazhenChallenge = 0x2D,// 天下第一：挑战
			cReqNanmanruqinData = 0x2E,// 南蛮入侵：请求副本数据
			cReqNanmanruqinChallenge = 0x2F,// 南蛮入侵：挑战
			cReqNanmanruqinAward = 0x30,// 南蛮入侵：领取奖励
			cReqZhanchangData = 0x31,// 占场：请求副本数据
			cReqZhanchangChallenge = 0x32,// 占场：挑战
			cReqZhanchangFinish = 0x33,// 占场：退出副本
			cReqRealTimePK1v1Data = 0x34,	//请求1v1跨服对战匹配数据
			cReqRealTimePK1v1Challenge = 0x35,	//请求1v1跨服对战匹配
			cReqCancelRealTimePK1v1Challenge = 0x36,	//请求取消1v1跨服对战匹配
			cReqTeamBossData = 0x37,// 组队BOSS：请求副本数据
			cReqTeamBossChallenge = 0x38,// 组队BOSS：挑战
			cReqCancelTeamBossChallenge = 0x39,// 组队BOSS：取消挑战
			cReqSevenDayInfo = 0x3A,	//请求7天乐信息
			cReqTakeSevenDayAward = 0x3B,	//请求领取7天乐奖励信息
			cReqTakeSevenDayPay = 0x3C,	//请求购买7天乐充值奖励信息
			cReqTakeSevenDayBuy = 0x3D,	//请求购买7天乐半价奖励信息
			cReqRealTimePK1v1Ready = 0x3E,	//请求1v1跨服对战匹配确定进入
		    /// <summary>
		    /// From this point the request and reply numbers drift apart (for example
		    /// cReqRealTimePK1v1Ready is 0x3E and its reply sRealTimePK1v1Ready is 0x41). A reply's
		    /// code cannot be worked out from its request's code.
		    /// </summary>
		    cReqRealTimePKRotFinish = 0x3F,	//请求1v1跨服对战结束
			/// <summary>
			/// Uses the uppercase 0X prefix, which C# reads the same as 0x. 0X40 is 64.
			/// </summary>
			cReqSevenDayInfoEX = 0X40,	//请求超值7天乐信息
			cReqTakeSevenDayAwardEX = 0X41,	//请求领取超值7天乐奖励信息
			cReqTakeSevenDayPayEX = 0X42,	//请求购买超值7天乐充值奖励信息
			cReqTakeSevenDayBuyEX = 0X43,	//请求购买超值7天乐半价奖励信息
			cReqNanmanruqinbuytime = 0x44,// 南蛮入侵：购买次数
			cReqRealTimePK1v1DataMoba = 0x45,	//请求MOBA1v1跨服对战匹配数据
			cReqRealTimePK1v1ChallengeMoba = 0x46,	//请求MOBA1v1跨服对战匹配
			cReqCancelRealTimePK1v1ChallengeMoba = 0x47,	//请求取消MOBA1v1跨服对战匹配
			cReqRealTimePK1v1ReadyMoba = 0x48,	//请求MOBA1v1跨服对战匹配确定进入
		    cReqRealTimePKRotFinishMoba = 0x49,	//请求MOBA1v1跨服对战结束
		    /// <summary>
		    /// Both the request and its reply are 0x4A. They are kept apart only by direction, not
		    /// by the number.
		    /// </summary>
		    cReqPvpScoreRankInfo = 0x4A,//异次元空间：请求当前信息
			/// <summary>
			/// The server codes start again at 0x01. The same number in the client list above is a
			/// different message.
			/// </summary>
			sActivityOpenList = 0x01,//当前活动开启列表
			sUpdateActivityState = 0x02,//更新活动状态
			sActivityTimesList = 0x03,//玩家当前活动的参加次数列表
			sActivityTimesUpdate = 0x04,//通知客户端玩家活动的参加次数发生变化
			sPaLouUpdateState = 0x05,		// 更新唯一的一个通天塔状态
			sPaLouAward = 0x06,		// 获取当前奖励
			sWorldBossInfo = 0x07,	//世界BOSS信息
			sWorldBossInspire = 0x08,	//世界BOSS鼓舞
			sWorldBossAward = 0x09,	//世界BOSS领取奖励
			sWorldBossRankingList = 0x0A,  //世界BOSS排行榜
			sWorldBossLastRankingList = 0x0B,  //世界BOSS上一轮排行榜
			sWorldBossCurRanking = 0x0C,	  //世界BOSS当前排名
			sWorldBossCreate = 0x0D,	  //世界BOSS出现
			sWorldBossDeath = 0x0E,	  //世界BOSS死亡
			sBossInvadeStart = 0x0F,	  //BOSS入侵出现
			sBossInvadeAcceptAttack = 0x10, //BOSS入侵：返回正在进入战斗状态
			sBossInvadeAttack = 0x11,	  //BOSS入侵：通知玩家BOSS已经兑换为NPC了
			sBossInvadeGetAward = 0x12,	  //BOSS入侵：返回本次攻占的奖励
			sBossInvadeList = 0x13,	  //BOSS入侵：返回当前出现的所有BOSS信息和战绩排名
			sBossDeath = 0x14,	  //BOSS死亡
			sBossTimeOut = 0x15,	  //BOSS超时
			sBossFriendInvite = 0x16,	    //弹劾贼皇：通知被邀请的玩家提示
			sInviteFriendList = 0x17,	    //邀请好友列表
			sWildBossInfo = 0x18,	    //返回野外BOSS信息
			sWildBossUpdate = 0x19,	    //通知野外BOSS信息更新
			sGuardTotemInfo = 0x1A,	    //返回守护图腾信息
			sGuardTotemStart = 0x1B,   //守护图腾：返回守卫图腾开始战斗
			sGuardTotemResult = 0x1C,  //守护图腾：返回守卫战斗结束
			sGuardTotemIndexPass = 0x1D,  //守护图腾：某个阶段结束
			sGuardTotemIndexStart = 0x1E,  //守护图腾：某个阶段开始
			sZhengzhantianxiaData = 0x1F,// 随机副本：返回数据
			sZhengzhantianxiaChallengeResult = 0x20,// 随机副本：挑战结果
			sWangzhebayeData = 0x21,// 精英副本：返回数据
			sWangzhebayeChallengeList = 0x22,// 精英副本：随机挑战列表
			sWangzhebayeChallengeResult = 0x23,// 精英副本：挑战结果
			sWangzhebayeBuyTimes = 0x24,// 精英副本：购买次数
			sWangzhebayeRefresh = 0x25,// 精英副本：刷新挑战列表
			sWangzhebayeRefreshMsg = 0x26,// 精英副本：刷新挑战列表消耗信息
			sRichangfubenData = 0x27,// 日常副本：返回副本数据
			sRichangfubenChallengeList = 0x28,// 日常副本：随机挑战列表
			sRichangfubenChallengeResult = 0x29,// 日常副本：挑战结果
			sRichangfubenRefresh = 0x2A,// 日常副本：刷新挑战列表
			sYuanZhengData = 0x2B,// 远征：返回数据
			sYuanZhengChallenge = 0x2C,// 远征：返回挑战结果
			sYuanZhengGetAward = 0x2D,// 远征：返回领取奖励结果
			sYuanZhengFinish = 0x2E,// 远征：结束结果
			sYuanZhengBuffRefresh = 0x2F,// 远征：刷新buff
			sRealTimePK1v1TargetInfo = 0x30,	//返回1v1跨服对战匹配中
			sBaguazhenData = 0x31,// 天下第一：返回数据
			sBaguazhenChallenge = 0x32,// 天下第一：返回挑战结果
			sNanmanruqinData = 0x33,// 南蛮入侵：返回数据
			sNanmanruqinChallenge = 0x34,// 南蛮入侵：返回挑战结果
			sNanmanruqinAward = 0x35,// 南蛮入侵：返回领取奖励结果
			sZhanchangData = 0x36,// 占场：返回数据
			sZhanchangChallenge = 0x37,// 占场：返回挑战结果
			sZhanchangFinish = 0x38,// 占场：返回结束结果
			sRealTimePK1v1Data = 0x39,	//返回1v1跨服对战排位积分和段位
			sRealTimePK1v1Finish = 0x3A,	//返回1v1跨服对战开始或结束
			sTeamBossData = 0x3B,// 组队BOSS：返回数据
			sTeamBossFinish = 0x3C,// 组队BOSS：返回结束结果
			sSevenDayResult = 0x3D,	//7天乐信息
			sTakeSevenDayAwardResult = 0x3E,	//返回领取7天乐奖励的结果
			sTakeSevenDayPayResult = 0x3F,	//返回购买7天乐充值奖励的结果
			sTakeSevenDayBuyResult = 0x40,	//返回购买7天乐半价奖励的结果
			sRealTimePK1v1Ready = 0x41,	//返回1v1跨服对战匹配确定进入
			sSevenDayResultEX = 0x42,	//超值7天乐信息
			sTakeSevenDayAwardResultEX = 0x43,	//返回领取超值7天乐奖励的结果
			sTakeSevenDayPayResultEX = 0x44,	//返回购买超值7天乐充值奖励的结果
			sTakeSevenDayBuyResultEX = 0x45,	//返回购买超值7天乐半价奖励的结果
			sRealTimePK1v1TargetInfoMoba = 0x46,	//返回MOBA1v1跨服对战匹配中
			sRealTimePK1v1DataMoba = 0x47,	//返回MOBA1v1跨服对战信息
			sRealTimePK1v1FinishMoba = 0x48,	//返回MOBA1v1跨服对战开始或结束
			sRealTimePK1v1ReadyMoba = 0x49,	//返回MOBA1v1跨服对战匹配确定进入
			sRetPvpScoreRankInfo = 0x4A,						//异次元空间：当前信息
		}

		/// <summary>
		/// Client codes and server codes run on separate numbering. For example 0x01 is cDelItem
		/// when sent and sDelItem when received, and 0x02 is cSellItem when sent but sAddItem when
		/// received.
		/// </summary>
		public enum enBagSystem
		{
			cDelItem = 0x01,		// 丢弃物品
			cSellItem = 0x02,		// 卖出物品
			cQueryItem = 0x03,		// 获得物品的都信息
			cGetBagEnlargeFee = 0x04,		// 请求背包扩充金额
			cEnlargeBag = 0x05,		// 请求扩充背包
			cBagSplit = 0x06,		// 拆分
			cBagMerge = 0x07,		// 合并
			cUseItem = 0x08,		// 使用物品
			cReqEquipUpLevel = 0x09,		// 使用装备升级石
			cReqEquipStren = 0x0A,		// 使用装备强化
			cReqEquipSoul = 0x0B,		// 镶嵌装备灵魂石
			cReqUnEquipSoul = 0x0C,		// 卸载装备灵魂石
			cReqLeftFreeRandPropCnt = 0x0D,		// 请求剩余免费随机属性次数
			cReqRandProp = 0x0E,		// 使用装备潜能水晶
			cSaveRandProp = 0x0F,		// 保存随机属性
			cLootBoxItem = 0x10,		// 开宝箱
			cLootAllBoxItem = 0x11,		// 全部开宝箱
			cActiveBagList = 0x12,		// 获取限时背包列表
			cGetActiveBagItem = 0x13,		// 获取限时背包的东西
			cReqItemColGroupList = 0x14,		// 物品收集套装列表
			/// <summary>
			/// The value sits between other request codes, and 0x16 and up follow it. Do not treat
			/// it as the upper bound when checking whether a bag request code is in range.
			/// </summary>
			cMaxBagCodeID = 0x15,		// 最大背包协议 
			cResolveItem = 0x16,		// 分解物品
			cEquipCompose = 0x17,		// 装备合成
			cReqStoneRefine = 0x18,		// 请求宝石精炼 
			cReqStoneRefineOneKey = 0x19,		// 请求宝石精炼一键 
			cReqStoneUpgrade = 0x1A,		// 请求宝石升级
			cReqReqStoneNpc = 0x1B,     //请求宝石皇帝好感度数据
			cReqReqStoneGuess = 0x1C,     //请求宝石皇帝猜拳

			/// <summary>
			/// The server numbering restarts at 0x01. Look these codes up by value together with
			/// direction, not by position in the enum.
			/// </summary>
			sDelItem = 0x01,		// 删除物品
			sAddItem = 0x02,		// 增加物品
			sItemCountChange = 0x03,		// 物品数量改变
			sInitBagItem = 0x04,		// 初始化物品
			sSendBagEnlargeFee = 0x05,		// 扩充背包消费值
			sNotifyItemProcessConsume = 0x06,		// 要求玩家确认提示消耗消息
			sSendItemConfig = 0x07,		// 发送物品配置表
			sNotifyItemProcessResult = 0x08,		// 操作结果
			sItemInfoChange = 0x09,		// 物品信息变化
			sUseItemResult = 0x0A,		// 通知使用物品返回消息
			sSendActiveBag = 0x0B,		// 发送只在指定时间激活的背包
			sUpdateActiveBag = 0x0C,		// 更新限时背包
			sBagGetNewEquip = 0x0D,		// 为聊天发送得到装备的信息 
			sItemTimeUp = 0x0E,		// 物体时间到期
			sSendMultiParamConsume = 0x0F,		// 多参数的消耗
			sBagGetNewItem = 0x10,		// 为聊天发送得到物品信息
			sEquipUpLevelSucc = 0x11,		// 装备升级成功
			sEquipStrenSucc = 0x12,		// 装备攻击强化成功
			sEquipSoulSucc = 0x13,		// 装备镶嵌灵魂石成功
			sUnequipSoulSucc = 0x14,		// 装备卸载灵魂石成功
			sEquipRandPropSucc = 0x15,		// 使用潜能水晶成功
			sSaveRandPropSucc = 0x16,		// 保存随机属性成功
			sLeftFreeRandPropCount = 0x17,		// 剩余免费随机属性次数
			sItemColGroupList = 0x18,		// 物品收集套装列表
			sBoxOpened = 0x19,		// 宝箱新获得物品通知
			sSellItem = 0x1A,		// 出售物品
			sEquipCompose = 0x1B,		// 装备合成
			sStoneRefineRuslut = 0x1C,		// 宝石精炼结果
			sStoneRefineOneKeyResult = 0x1D,		// 宝石精炼一键结果
			sStoneUpgradeReuslt = 0x1E,		// 宝石升级结果
			sStoneNpc = 0x1F,       //宝石皇帝好感度信息
			sStoneGuessResult = 0x20,     //宝石皇帝猜拳结果
			sBagItemUpdate = 0x21,                      //背包格发生变化
		}

		/// <summary>
		/// Request codes here run from 0x01 to 0x0f and reply codes from 0x01 to 0x10. The replies
		/// carry one extra push code (sRetBeautyWarResult), so from 0x05 on a reply is offset from
		/// its request.
		/// </summary>
		public enum enBeautySystem
		{
			cReqBeautyInfo = 0x01,	// 请求美女信息
			cBeautyUpgrade = 0x02,	// 美女升级
			cReqBeautyBeChallenger = 0x03,	// 请求被挑战者信息
			cReqBeautyBeChallengeNotes = 0x04,	// 请求被挑战者记录
			cReqBeautyTarChallenger = 0x05,	// 请求挑战
			cBeautyChallengeResult = 0x06,	// 挑战结果
			cBeautySkillUp = 0x07,	// 美女技能升级
			cSelectBeauty=0x08,     //选择美女
			cAddBeautyExp = 0x09,   //增加美女经验
			cReqBeautyTravelInfo = 0x0a,	// 请求当前美女出游数据
			cReqBeautyRobList = 0x0b,	// 请求抢夺美女列表
			cSelectBeautyTravel = 0x0c,   //选择任务
			cGetTravelPrize = 0x0d,   //收取奖励
			cGetBeautyRobPrize = 0x0e,   //抢夺或掠夺
			cSetBeautyRobTeamInfo = 0x0f,   //设置防守队伍
			sRetBeautyInfo = 0x01,	// 美女信息
			sBeautyUpgradeResult = 0x02,	// 美女升级结果
			sRetBeautyBeChallengerInfo = 0x03,	// 返回被挑战者信息
			sRetBeautyBeChallengNotes = 0x04,	// 被挑战记录
			sRetBeautyWarResult = 0x05,	// 返回对方战斗结果
			sRetBeautyChallengResult = 0x06,	// 返回我的战斗结果
			sRetBeautySkillUp = 0x07,	// 返回技能升级结果
			sRetBeautyStates = 0x08,	// 美女状态
			sAddNewBeauty = 0x09,	// 增加新美女
			sRetAddBeautyExp= 0x0A,	//返回增加美女经验
			sRetBeautyTravelInfo = 0x0b,	// 返回当前美女出游数据
			sBeautyRobList = 0x0c,	// 返回抢夺美女列表
			sSelectBeautyTravelResult = 0x0d,	//选择任务结果
			sRetTravelPrizeResult = 0x0e,	//收取奖励结果
			sRetBeautyRobPrize = 0x0f,	//抢夺或掠夺结果
			sRetSetBeautyRobTeamInfo = 0x10,	//设置防守队伍结果
		}

		public enum enBrotherSystem
		{
			/// <summary>
			/// Only server codes are listed. No client request code exists for this system in this
			/// enum.
			/// </summary>
			sBrotherInfo = 0x01,								// 兄弟信息
			sChangeName = 0x02,								// 改名
			sBrotherCall = 0x03,								// 召唤兄弟
			sBrotherCallResult = 0x04,							// 召唤兄弟返回
			sLeftBrother = 0x05,							// 离开兄弟
			sAddBrotherResult = 0x06,                       //添加兄弟状态发生变化
		}

		/// <summary>
		/// Only server pushes are listed. The client never sends a BuffSystem message through these
		/// codes.
		/// </summary>
		public enum enBuffSystem
		{
			sAddBuff = 0x01,//+BUFF
			sDelBuff = 0x02,//-BUFF
			sDelBuffType = 0x03,//-BUFF type
			sTakeEffect = 0x04,//BUFF生效
		}

		/// <summary>
		/// The codes stay paired only up to 0x05. sCampBossCreate is a server push inserted at
		/// 0x06, so every later reply is one higher than the request it answers
		/// (cReqCampExchangeMedal 0x06 -&gt; sCampExchangeMedal 0x07).
		/// </summary>
		public enum enCampSystem
		{
			cReqJoinCamp = 0x01,		// 请求加入阵营
			cReqChangeCamp = 0x02,		// 请求转换阵营
			cReqCampInfo = 0x03,		// 请求阵营信息
			cReqCampInspire = 0x04,		// 请求国策加成
			cReqCampBoss = 0x05,		// 请求国战boss
			cReqCampExchangeMedal = 0x06,		// 请求兑换勋章
			cReqEnterCampFB = 0x07,		// 请求进入国战副本
			cReqEnterCampBossFB = 0x08,		// 请求进入国战Boss副本
			cReqGetStoneAward = 0x09,		// 请求领取宝石奖励
			cReqGetMineData = 0x0A,		// 请求矿藏数据
			cReqGetMineAward = 0x0B,		// 请求领取矿藏奖励
			cReqMineAwardState = 0x0C,		// 请求墨家矿藏奖励状态

			sJoinCamp = 0x01,		// 加入阵营
			sChangeCamp = 0x02,		// 转换阵营
			sCampInfo = 0x03,		// 国战信息
			sCampInspire = 0x04,		// 国策加成
			sCampBoss = 0x05,		// 国战boss
			sCampBossCreate = 0x06,		// 国战boss生成
			sCampExchangeMedal = 0x07,		// 兑换勋章
			sEnterCampFB = 0x08,		// 进入国战副本
			sEnterCampBossFB = 0x09,		// 进入国战Boss副本
			sKilledEnvoy = 0x0A,		// 击杀国使
			sEnvoyLogin = 0x0B,		// 拿到国使
			sGetStoneAward = 0x0C,		// 返回宝石奖励
			sGetMineData = 0x0D,		// 返回矿藏数据
			sMineDataUpdate = 0x0E,		// 矿藏数据更新
			sMineMedalUpdate = 0x0F,		// 战功数据同步
			sMineStateUpdate = 0x10,		// 墨家采矿，获得矿车
			sMineAwardState = 0x11,		// 返回墨家矿藏奖励状态
		}

		public enum enChallengeSystem
		{

			cGetCanChallenge = 0x01,		// 获得可挑战的玩家信息
			cMyChallengeData = 0x02,		// 获得我的各个信息
			cGetAllChallenge = 0x03,		// 获得全部可挑战的玩家信息
			cChallenge = 0x04,		// 挑战

			/// <summary>
			/// Reply numbers match request numbers for 0x01-0x04. 0x05 and 0x06 are extra
			/// server-only messages.
			/// </summary>
			sSendCanChallenge = 0x01,		// 发送可以挑战的玩家信息
			sMyChallengeData = 0x02,		// 发送我的挑战数据
			sGetAllChallenge = 0x03,		// 发送全部可挑战的玩家信息
			sSendChallengeResult = 0x04,		// 发送挑战结果
			sChallenge = 0x05,		// 挑战
			sRestTime = 0x06,		// 上次挑战时间
		}

		/// <summary>
		/// Chat replies are shifted against requests from 0x03 on, because sSendTipmsg takes 0x03.
		/// For example cPrivateChat is 0x04 but sPrivateChat is 0x05.
		/// </summary>
		public enum enChatSystem
		{
			cSendChat = 0x01,		// 发送聊天
			cSendVoiceChat = 0x02,		// 发送语音聊天
			cSendShareLink = 0x03,		// 发起分享
			cPrivateChat = 0x04,		// 私聊
			cVoicePrivateChat = 0x05,		// 语音私聊
			cGmBroadCast = 0x06,		// 广播
			cSendVipSmile = 0x07,        //发送VIP表情
            cUserFeedBack = 0x08,       //用户反馈

			sSendChat = 0x01,		// 发送聊天
			sSendVoiceChat = 0x02,		// 发送语音聊天
			sSendTipmsg = 0x03,		// 发送系统提示
			sSendShareLink = 0x04,		// 分享链接
			sPrivateChat = 0x05,		// 私聊
			sNonPlayerChatNear = 0x06,		// 非玩家聊天附近
			sGmBroadCast = 0x07,		// 广播
			sSendVipSmile = 0x08,        //发送VIP表情
			sSendTipmsgEx = 0x09,      //发送带类型的提示
			sUserFeedBackResult = 0x0A, //用户反馈结果
		}

		public enum enConsignmentSystem
		{
			cGetMyConsiItem = 0x01,		// 获得我寄售的物品
			cSearchConsiItem = 0x02,		// 搜索寄售物品
			cAddSellItem = 0x03,		// 添加寄售物品
			cCancelSell = 0x04,		// 取消卖售该物品
			cBuyConsiItem = 0x05,		// 购买寄售物品
			cCalcFee = 0x06,		// 计算费用
			sSendMyConsiItem = 0x01,		// 发送我寄售的物品
			sSearchConsiItem = 0x02,		// 寄售物品搜索结果
			sAddSellItem = 0x03,		// 添加寄售物品返回
			sCancelSell = 0x04,		// 取消寄售物品返回
			sBuyConsiItem = 0x05,		// 购买寄售物品返回
			sCalcFee = 0x06,		// 计算费用返回
			sSelledItem = 0x07,		// 有玩家看中了你的货物
		}

		public enum enDealSystem
		{
			cRequestDeal = 0x01,		// 发起交易
			cReplyDeal = 0x02,		// 回复交易请求
			cAddDealItem = 0x03,		// 交易区增删物品
			cChangeDealCoin = 0x04,		// 改变交易区金币
			cLockDeal = 0x05,		// 锁定交易区
			cCancelDeal = 0x06,		// 取消交易
			cConfimDeal = 0x07,		// 确认交易
			sDealRequest = 0x01,		// 交易请求
			sDealRefused = 0x02,		// 拒绝交易
			sStartDeal = 0x03,		// 开始交易
			sAddDealItemRet = 0x04,		// 增减交易物品返回
			sTargetAddDealItem = 0x05,		// 交易对方增减交易物品
			sChangeDealCoinRet = 0x06,		// 交易金币变更返回
			sTargetChgDealCoin = 0x07,		// 交易对方变更金币
			sLockDeal = 0x08,		// 锁定交易
			sDealCanceled = 0x09,		// 交易取消
			sDealNotLocked = 0x0A,		// 交易未锁定
			sDealComplete = 0x0B,		// 交易完成
		}

		/// <summary>
		/// This enum belongs to system byte 0 (DefaultEntitySystem). Login and heartbeat codes live
		/// here, so both sides have to agree on this table before any other system can be used.
		/// </summary>
		public enum enDefaultEntitySystem
		{
			cLoginGame = 0x01,		// 登陆游戏
			/// <summary>
			/// Request 0x02 is answered by sHeartbeat 0x0a, not by 0x02. Matching a reply by equal
			/// number would pick sEntityAppear instead.
			/// </summary>
			cHeartbeat = 0x02,		// 心跳
			cSetTargetEntity = 0x03,		// 选择实体对象
			cSetMousePos = 0x04,		// 设置怪物位置
			cNpcTalk = 0x05,		// 对话
			cReqEnterScene = 0x06,		// 请求进入场景
			cMessageBox = 0x07,		// 消息框返回
			/// <summary>
			/// This is paired with sTestHeartBeatAck 0x2a. The time from sending to receiving the
			/// ack is the latency being measured.
			/// </summary>
			cTestHeartBeat = 0x08,      //客户端网速检测，测量网络延迟
			cDiaAction = 0x09,		//对话动作
			/// <summary>
			/// Codes from 0x0a upward are in lowercase hex and later lines switch to uppercase.
			/// Only the case of the letters differs, not the value.
			/// </summary>
			cRequestGoBack = 0x0a,		// 请求返回复活点
			cAppKeepAlive = 0x0b,       //app 保活， 只由app发出的，手动跳转URL的时候发出的程序保活
            cReqTouchMonster = 0x0c,	// 点击怪
            cReqGetLineInfo = 0x0d,	// 请求线路信息
            cReqChangeLine = 0x0e,	// 请求切换线路
            cReqTakeRecharge = 0x0f,	// 请求领取充值
            cReqTiliRecoveryTime = 0x10,	// 请求体恢复时间
            cReqHuoliRecoveryTime = 0x11,	// 请求活力恢复时间
            cDamageValidate = 0x12,	// 伤害校验
            cSwitchCard = 0x13,		// 切卡
			cReqRSFTRecoveryTime = 0x14,	// 请求战局副本次数回复时间
			cLangVersion = 0x15, //发送语言版本

			/// <summary>
			/// The server list is much longer than the client list (0x01-0x34 against 0x01-0x15).
			/// Most of these are unsolicited pushes about the scene rather than replies.
			/// </summary>
			sUserLogin = 0x01,		// user登陆成功返回角色和场景信息
			sEntityAppear = 0x02,		// 实体出现
			sCreateMainActor = 0x03,		// 创建角色
			sOtherActorAppear = 0x04,		// 普通角色出现
			sEntityDisappear = 0x05,		// 实体消失
			sEntityPropertyChange = 0x06,		// 属性变更
			sMainactorPropertyChange = 0x07,		// 主角属性变更
			sResetMainActorPos = 0x08,		// 客户端主角移动出错,矫正
			sOtherEntityMove = 0x09,		// 其他实体移动
			sHeartbeat = 0x0a,		// 服务端心跳回应
			sNpcTalk = 0x0b,		// 玩家Npc对话
			sOpenDlg = 0x0c,		// 弹出对话框
			sEnterScene = 0x0d,		// 进入新场景需要更新的数据
			sActorTransport = 0x0e,		// 角色传送
			sOtherEntityRun = 0x0f,		// 其他实体奔跑
			sStartSpellSkill = 0x10,		// 开始释放技能
			sAddEffect = 0x11,		// 播放特效
			sSkillHit = 0x12,		// 技能击中目标
			sWarGuildList = 0x13,		// 参加行会战的列表
			sMessageBox = 0x14,		// 消息框
			sEntityJump = 0x15,		// 跳跃
			sOperatorResult = 0x16,		// 动作优先级返回
			sTurnAround = 0x17,		// 转动方向
			sNearAttack = 0x18,		// 普通攻击
			sInstatnceMove = 0x19,		// 差值位移
			sRapidMove = 0x1a,		// 快速移动
			sReuse = 0x1b,		// 技能冷却
			sAddSceneEffect = 0x1c,		// 场景特效
			sNPCQuestState = 0x1d,		// NPC任务状态
			sLostTarget = 0x1e,		// 丢失对象
			sEntityDeath = 0x1f,		// 实体死亡
			sGather = 0x20,		// 采集
			sUpdateActorNameClr = 0x21,	// 更新角色名字颜色
			sConsecutiveKillCDChanged = 0x22,		// 使用道具
			sDelEffect = 0x23,		// 删除特效
			sChangeShowName = 0x24,		// 改变角色名字和行会名字
			sSceneAreaAttri = 0x25,		// 场景区域属性
			sScreenShake = 0x26,		// 角色所在场景抖动广播
			sBabyPropChange = 0x27,		// 助战者属性变更
			sBabyPosChange = 0x28,		// 助战者位置变更
			sChangeAttackType = 0x29,	// 修改实体的攻击类型
            sTestHeartBeatAck = 0x2a,   //客户端网速检测，ack结果，测量网络延迟
			sBeatFly = 0x2b,            //被技能击飞
			sStartTransmit = 0x2c,		// 水晶瞬移开始
			sGetLineInfo = 0x2d,		// 请求线路信息
			sSynLineCount = 0x2e,		// 刷新线路人数
			sSynPKRelation = 0x2f,		// PK关系
			sTiliRecoveryTime = 0x30,	// 体恢复时间
			sHuoliRecoveryTime = 0x31,	// 活力恢复时间
			sSwitchCard = 0x32,			// 切卡
            sRSFTRecoveryTime = 0x33,	// 战局副本次数回复时间
			sRechargeRet = 0x34,		// 充值状态
		}

		public enum enDeportSystem
		{
			/// <summary>
			/// Request and reply codes do not line up here. For example cDeportItemDepot2Bag is
			/// 0x03 while 0x03 from the server is sDeportDelItem.
			/// </summary>
			cDeportGetItems = 0x01,// 获得保管栏物品
			cDeportItemBag2Deport = 0x02,//背包物品移动到保管栏
			cDeportItemDepot2Bag = 0x03,//保管栏移动到背包
			cDeportGetRentInfo = 0x04,//获得出租的信息
			cDepotRomove = 0x05,//移除出租
			/// <summary>
			/// 0x06 is also the value of sDeportItemCountChange. Whether it is read as this name
			/// depends only on the direction of the message.
			/// </summary>
			cMaxDepotCodeID = 0x06,// 最大保管栏协议ID 

			sDeportSendItems = 0x01,// 获得保管栏物品返回
			sDeportAddItem = 0x02,//背包物品增加到保管栏
			sDeportDelItem = 0x03,//背包物品移动到保管栏
			sDeportSetRentTime = 0x04,//设置保管栏出租时间
			sDeportSendRentList = 0x05,//返回保管栏该玩家的出租列表
			sDeportItemCountChange = 0x06,//改变物品个数
		}

		public enum enDmkjSystem
		{
			cDmkjRefresh = 0x01,// 刷新
			cDmkjDm = 0x02, // 点卯
			cDmkjIndex = 0x03,// 页面第一次显示
			cDmkjStore = 0x04,// 存粮
			cDmkjMjAward = 0x05,// 秘境抽奖
			cDmkjMoveToBag = 0x06,// 官职页面一键放到背包

			sDmkjRefresh = 0x01,// 刷新
			sDmkjDm = 0x02,// 点卯
			sDmkjMj = 0x03,// 秘境
			sDmkjStore = 0x04,// 存粮
			sDmkjMjAward = 0x05,// 秘境抽奖
			sDmkjLog = 0x06,// 点卯记录
			sDmkjOnTime = 0x07,// 点卯到准点了
			sDmkjConf = 0x08,// 发送点卯配置文件
			sDmkjMoveToBag = 0x09,// 官职页面一键放到背包
		}

		/// <summary>
		/// The two take-off requests (by guid 0x02 and by position 0x03) are both answered by the
		/// single reply sTakeOffEquip 0x02. After that, reply numbers shift down by one.
		/// </summary>
		public enum enEquipSystem
		{
			cTakeOnEquip = 0x01,		// 穿上装备
			cTakeOffEquipWithGuid = 0x02,		// 脱下物品
			cTakeOffEquipWithPos = 0x03,		// 脱下物品
			cGetEquipList = 0x04,       //获取装备信息
			cGetOtherEquip = 0x05,      //查看其他人的装备
			/// <summary>
			/// This shares 0x06 with sDelEquip. The name only decides the meaning when the
			/// direction is known.
			/// </summary>
			cMaxEquipCodeID = 0x06,		// 最大装备协议 

			sTakeOnEquip = 0x01,		// 穿上装备
			sTakeOffEquip = 0x02,		// 脱下物品
			sGetEquipList = 0x03,		// 获取装备信息
			sEquipDuaChage = 0x04,		// 装备耐久属性改变 
			sGetOtherEqip = 0x05,		// 查看其他人装备 
			sDelEquip = 0x06,           //删除装备
            sViewOfflineUser = 0x07,    //查看离线角色
		}

		public enum enFishSystem
		{
			cReqGetFishInfo = 0x01,	// 请求获取钓鱼信息
			cReqEnterFishFuBen = 0x02,	// 请求进入钓鱼副本
			cReqFishingStart = 0x03,	// 请求开始钓鱼
			cReqTakeFishHook = 0x04,	// 请求领取鱼饵
			cReqBuyFishHook = 0x05,	// 请求购买鱼饵
			cReqGetFishMsg = 0x06,	// 请求获取钓鱼消息
			sGetFishInfo = 0x01,	// 返回钓鱼信息
			sFishingStart = 0x02,// 返回开始钓鱼
			sTakeFishHook = 0x03,	// 返回领取钓鱼
			sBuyFishHook = 0x04,	// 返回购买鱼饵
			sGetFishMsg = 0x05,	// 返回获取钓鱼消息
			sBroadFishMsg = 0x06, // 广播钓鱼消息
		}

		/// <summary>
		/// From 0x05 on, reply codes do not follow request codes. Several replies
		/// (sFriendPropUpdate, sFriendLevelUp) are pushes with no request.
		/// </summary>
		public enum enFriendSystem
		{
			cReqFriendList = 0x01,	// 请求好友列表
			cReqAddFriend = 0x02,	// 请求增加好友
			cReqAddFriendAsk = 0x03,	// 请求添加好友返回
			cReqDelFriend = 0x04,	// 请求删除好友
			cReqFriendZhuHe = 0x05,	// 赠送祝福
			cReqFriendInfo = 0x06,	// 好友信息
			cReqFriendRecommend = 0x07,	// 推荐好友
			cReqGiveAsPhysical = 0x08,	// 赠送耐力
			cReqGiveAsPhysicalAsk = 0x09,	// 赠送耐力返回
			cReqFriendPresentOnkey = 0x0a,	// 请求赠送礼品
			cReqFriendGetPresentOnkey = 0x0b,	// 请求领取礼品
			sFriendList = 0x01,	// 好友列表
			sAddFriend = 0x02,	// 增加好友
			sAddFriendAsk = 0x03,	// 添加好友请求
			sDelFriend = 0x04,	// 删除好友
			sFriendPropUpdate = 0x05,	// 属性更新
			sFriendZhuHe = 0x06,	// 好友祝贺
			sFriendLevelUp = 0x07,	// 玩家密友升级
			sFriendInfo = 0x08,	// 好友信息
			sFriendRecommend = 0x09,	// 推荐好友
			sGiveAsPhysical = 0x0a,	// 赠送耐力
			sRefuseAdd = 0x0b,	// 拒绝加好友
			sGetTiliResult = 0x0c,	// 领取耐力返回
			sFriendPresentOnkeyRet = 0x0d,	// 同意赠送礼品
			sFrendGetPresentOnkeyRet = 0x0e,	// 同意领取礼品
			sAddFriendFail = 0x0f,	// 添加好友失败
		}

		/// <summary>
		/// This is the largest request space besides Activity and Guild: client codes 0x01-0x2d and
		/// server codes 0x01-0x2a. Look up each reply by name, because the numbers are not paired.
		/// </summary>
		public enum enFubenSystem
		{
			cGetDayCount = 0x01,		// 请求今日副本信息
			cGetAllTeam = 0x02,		// 请求队伍信息
			cCreateFubenTeam = 0x03,		// 创建队伍
			cIsReady = 0x04,		// 成员准备
			cFubenTeamView = 0x05,		// 队伍观察
			cSetMaxCount = 0x06,		// 设置最大人数
			cEnterFuben = 0x07,		// 请求进入副本
			cAddTeam = 0x08,		// 添加成员
			cReqQuitFuben = 0x09,		// 请求退出副本
			cExitFuben = 0x0a,		// 退出副本
			cGetFuBenAward = 0x0b,		// 请求获取副本信息
			cReqFuBenPassData = 0x0c,		// 请求副本通关奖励
			cReqHeroToSignUp = 0x0d,		// 请求发起报名
			cReqCancelHeroToSignUp = 0x0e,		// 请求取消报名
			cReqOnceAgain = 0x0f,		// 请求副本重来
			cReqFBSweep = 0x10,		// 请求副本扫荡
			cReqFBDailyData = 0x11,		// 请求副本每日数据
			cReqGetChapterInfo = 0x12,		// 请求章节评价奖励信息
			cReqTakeChapterAward = 0x13,		// 请求领取章节评价奖励
			cReqFinishFuben = 0x14,		// 请求结束副本
			cReqCompleteFubenTarget = 0x15,		// 请求将副本目标设置为完成
			cGetFuBenAwardInfo = 0x16,		// 请求副本奖励信息
			cResetFubenTimes = 0x17,		// 重置副本次数
			cGetWorldBoss = 0x18,		// 获得世界BOSS列表 
			cFightWorldBoss = 0x19,		// 战斗
			cGetWBaward = 0x1a,		// 请求副本领取奖励
			cFBCompleteScore = 0x1b,		// 副本视图信息协议
			cReqBushidoSweep = 0x1c,		// 请求武道场副本扫荡
			cReqBushidoState = 0x1d,		// 请求武道场状态
			cReqBushidoReset = 0x1e,		// 请求武道场重置 
			cReqGetBushidoRankPrize = 0x1f,//请求奖励或者商店
			cReqGetBushidoTeamInfo = 0x20,//请求组队信息
			cBushidoTeamSet = 0x21,//请求设置组队信息
			cReqGetBushidoPassPrize = 0x22,//请求领取武道场阶段通过奖励
			cReqJiaoyan = 0x23,//请求玩家比武
			cReqGetBaoXiangAward = 0x24,//请求领取宝箱奖励
			cReqFubenPowerInfo = 0x25,//请求战力胜负信息
			cReqJoinDaTing = 0x26,//请求进入大厅
			cReqGetTeamBossInfo = 0x27,//请求组队BOSS信息
			cReqCreatRoom = 0x28,//创建房间
			cReqEnterRoom = 0x29,//请求进入房间
			cReqLeaveRoom = 0x2a,//请求离开房间
			cReqStartFight = 0x2b,//请求开始战斗
			cReqTeamBossFuhuo = 0x2c,//请求复活点复活
			cReqBuyTeamBossCount = 0x2d,//请求购买组队BOSS次数

			sSendDayCount = 0x01,		// 发送今日副本信息
			sSendAllTeam = 0x02,		// 发送所有队伍信息
			sCreateFubenTeam = 0x03,		// 创建队伍
			sCreateFubenBroadCast = 0x04,		// 创建队伍广播
			sMemberIsReady = 0x05,		// 队员准备
			sFubenTeamView = 0x06,		// 副本队伍信息
			sFubenRestTime = 0x07,		// 副本剩余时间
			sExitFuben = 0x08,		// 退出副本发送
			sSynFuBenResult = 0x09,		// 副本结果
			sGetAwardResult = 0x0a,		// 获取奖励
			sFuBenPassData = 0x0b,		// 副本通关数据
			sSynToSignUpInfo = 0x0c,		// 副本队伍报名信息
			sFBDailyData = 0x0d,		// 副本每日数据
			sGetChapterInfo = 0x0e,		// 返回章节评价奖励信息
			sTakeChapterAward = 0x0f,		// 返回章节奖励领取结果信息
			sGetFuBenAwardInfo = 0x10,		// 副本通关奖励信息
			sResetFubenTimes = 0x11,		// 同步副本次数
			sFBSweep = 0x12,	//副本结果
			sGetWorldBoss = 0x13,		// 获得世界BOSS列表 
			sFightWorldBoss = 0x14,		// 战斗
			sGetWBaward = 0x15,		// 请求副本领取奖励
			sRetBushidoSweepResult = 0x16,		// 返回武道场扫荡结果 
			sRetBushidoState = 0x17,		// 返回武道场状态 
			sRetBushidoReset = 0x18,		// 返回武道场重置结果 
			sRetBushidoRankPrize = 0x19,		// 返回奖励或者商店 
			sRetBushidoTeamInfo = 0x1a,		// 返回武道场组队信息
			sRetBushidoTeamSetResult = 0x1b,	//返回设置组队信息结果
			sRetBushidoPassPrizeResult = 0x1c,		// 返回领取武道场阶段通过奖励 
			sSynJiaoyanResult = 0x1d,		// 玩家比武结果 
			sGetBaoXiangAward = 0x1e,	//返回宝箱数据
			sRetFubenPowerInfo = 0x1f,		// 战力比对 
			sJoinDaTing = 0x20,		// 返回进入大厅 
			sGetTeamBossInfo = 0x21,		// 返回组队BOSS信息 
			sCreatRoom = 0x22,		// 返回创建房间
			sEnterRoom = 0x23,		// 返回进入房间
		    sLeaveRoom = 0x24,		// 返回离开房间
			sOtherEnterRoom = 0x25,		// 通知其他成员进入房间
			sOtherLeaveRoom = 0x26,		// 通知其他成员离开房间于
			sChangeLeader = 0x27,	// 通知队长变更
			sStartFight = 0x28,		// 返回开始战斗 
			sTeamBossFuhuo = 0x29,		// 返回复活点复活结果 
			sBuyTeamBossCount = 0x2a,		// 返回购买组队BOSS次数
		}

		/// <summary>
		/// Several server codes below (0x06-0x0b) have no descriptive comment. Their meaning rests
		/// on the name alone.
		/// </summary>
		public enum enGemSystem
		{
			cGemExpTransform = 0x01,// 宝石经验转换熔炼
			cEquipGemItem = 0x02,// 装备物品上宝石
			cRideGemItem = 0x03,// 骑乘物品上宝石
			cUnEquipGemItem = 0x04,// 卸下宝石
			cGemBeset = 0x05,// 将宝石物品镶嵌到宝石槽口
			cRemoveGemBeset = 0x06,// 移除物品上镶嵌的宝石到背包
			cDestroyGemItem = 0x07,// 摧毁宝石物品
			cQueryGemInfo = 0x08,// 查询对方的宝石信息
			cObserveGem = 0x09,// 点击背包中宝石查看
			cUserXPSkill = 0x0a,// 释放宝石技能

			sGemSlotOpened = 0x01,// 宝石槽开启
			sAddGem = 0x02,// 背包增加宝石
			sRemoveGem = 0x03,// 背包移除宝石
			/// <summary>
			/// 0x04 from the server is a property change, while 0x04 from the client is
			/// cUnEquipGemItem.
			/// </summary>
			sGemPropChanged = 0x04,// 宝石属性变化
			sEquipGemSucc = 0x05,// 成功为装备安装宝石
			sUnEquipGemSucc = 0x06,
			sInitGemInfo = 0x07,
			sRideSucc = 0x08,
			sBesetem = 0x09,
			sRemoveGemBeset = 0x0a,
			sObserveGemItem = 0x0b,
			sGemTimeUp = 0x0c,// 宝石物品时间到期
			sGemSuitXPValChanged = 0x0d,// 宝石套装技能
			sAutoEquipSuit = 0x0e,// 宝石套装自动装备
		}

		public enum enGuideSystem
		{
			cReqGuideRecord = 0x01,	// 请求引导记录
			cReqFinishGuide = 0x02,	// 请求完成引导
			sGuideRecordAck = 0x01,	// 回应引导记录
			sRemoveFinishedGuide = 0x02,	// 移除已经完成的引导
		}

		/// <summary>
		/// Guild codes reach 0x4c on the client side and 0x48 on the server side. Both stay far
		/// below 256, so a single byte is enough.
		/// </summary>
		public enum enGuildSystem
		{
			cCreateGuild = 0x01,		// 创建公会
			cGetGuildList = 0x02,		// 获得行会列表
			cGetGuildMember = 0x03,		// 获得行会成员
			cJoinApply = 0x04,		// 请求加入公会
			cJoinApplyResult = 0x05,		// 请求加入公会操作结果，审批
			cLeftGuild = 0x06,		// 离开公会
			cDeleteMember = 0x07,		// 删除成员
			cChangeGuildPos = 0x08,		// 更改公会位置
			cGuildDisband = 0x09,		// 公会解散
			/// <summary>
			/// The name is a client request code (0x0a), even though its comment describes a server
			/// push. Go by which list the code sits in: the c-prefix makes it client-to-server.
			/// </summary>
			cGuildInfo = 0x0a,		// 公会个人信息服务器推送消息结构
			cGuildView = 0x0b,		// 公会信息服务器推送消息结构
			cModifyNotice = 0x0c,		// 修改公会公告
			cModifyJoinCondition = 0x0d,		// 修改加入条件
			cInviteJoin = 0x0e,		// 邀请加入
			cInviteJoinResult = 0x0f,		// 邀请加入结果
			cUpLevelInfo = 0x10,		// 请求公会升级消耗
			cGetGuildSkill = 0x11,		// 请求获取公会技能信息
			cReqLearnGuildSkill = 0x12,		// 请求学习帮派技能
			cReqDonate = 0x13,		// 请求捐献
			cReqGuildLevelUp = 0x14,		// 请求公会升级
			cReqCreateBoss = 0x15,		// 请求创建BOSS
			cReqEnterBossFB = 0x16,		// 请求进入BOSS副本
			cReqGuildBossInfo = 0x17,		// 请求公会boss信息
			cGuildDartInfo = 0x18,		// 公会美人情报
			cGuildRefresh = 0x19,		// 公会刷新
			cDoRefresh = 0x1a,		// 玩家进行刷新
			cCreateBoss = 0x1b,      //公会创建BOSS协议
			cBossAddScore = 0x1c,    //玩家对公会BOSS打伤害请求
			cGetBossInfo = 0x1d,    //请求当前BOSS生命值
			cGetBossScoreRank = 0x1e,      //玩家请求查看公会BOSS伤害排行
			cGetGuildQustenNum = 0x1f,    //请求获取帮派任务的数量
			cGetGuildEventRecout = 0x20,  //请求获取帮派事件记录
			cFindGuildByName = 0x21,    //请求根据帮派名查找帮派
			cJoinApplyMsgList = 0x22,    //请求查看申请帮派消息
			cAbdicate = 0x23,    //帮主禅让帮派
			cGetWelfare = 0x24,    //领取帮派福利
			cUpgrade = 0x25,    //帮派升级
			cAddfr = 0x26,    //帮派增加保护时间
			cCallRequest = 0x27,    //储君归国
			cCallResult = 0x28,    //储君归国回应
			cDeclareWar = 0x29,    //宣战
			cWarList = 0x2a,    //宣战列表
			cWarHistory = 0x2b,    //战报
			cUseGuildBoss = 0x2c,    //发布行会BOSS
			cGetGuildAllianceList = 0x2d,        //请求获取帮派联盟列表
			cReqAddGuildAlliance = 0x2e,        //请求添加帮派联盟
			cReqAddGuildAllianceAsk = 0x2f,        //请求添加帮派联盟返回
			cDelGuildAlliance = 0x30,          //请求删除帮派联盟
			cGetGuildWarInfo = 0x31,          //请求国战情况
			cReqGuildWar = 0x32, //请求参加国战中副本
			cReqSetHuFa = 0x33, //设置帮派特殊头衔人名
			cReqTakeFirstCaptureAward = 0x34, //请求领取首占
			cReqTakeKingFashion = 0x35, //请求领取时装
			cReqGetGuildEventList = 0x36, //请求获取帮派事件列表
			cReqGetGuildAppList = 0x37, //请求查看申请列表
			cReqFastJoin = 0x38, //快速加入
			cReqSetting = 0x39, //请求设置
			cReqGBGuwu = 0x3a,	//请求国宝鼓舞
			cReqGBBossAward = 0x3b,//请求领取国宝Boss奖励 
			cReqGBBossAwardInfo = 0x3c,//请求国宝Boss伤害奖励信息
			cReqGuildWarBaseInfo = 0x3d, //请求国战副本依赖数据
			cReqGuildTroopsInfo = 0x3e, //请求国战副本部队数据
			cReqGuildWarSignUpList = 0x3f, //请求查看国战报名列表
			cGuildWarSignUp = 0x40, //国战报名
			cGuildWarBid = 0x41, //国战竞价
			cGuildFoodExchange = 0x42, //军粮兑换金币
			cReqMyGuildMemberList = 0x43, //请求我方公会成员
			cReqTarGuildMemberList = 0x44, //请求敌方公会成员
			cReqGuildChallengeTar = 0x45, //约战
			cGuildChallengeResult = 0x46, //约战结果
			cGetGuildWarPrize = 0x47, //领取奖励
			cReqGuildClearCD = 0x48, //约战 清除CD
			cGuildWarKickoutMember = 0x49, //踢掉非法人员
			cReqGuildSkillInfo = 0x4a,//家族军工商务技能信息
			cGuildSkillUpgrade = 0x4b,//家族军工商务技能升级
			cGuildWarScoreAward = 0x4c,	//国战积分奖励

			/// <summary>
			/// The server numbering restarts at 0x01 and is unrelated to the request numbering
			/// above. For example sGuildInfo is 0x04 while cGuildInfo is 0x0a.
			/// </summary>
			sCreateGuild = 0x01,		// 创建行会结果
			sNewGuild = 0x02,		// 增加新行会
			sGuildList = 0x03,		// 向请求者返回行会列表
			sGuildInfo = 0x04,		// 行会个人信息
			sGuildView = 0x05,		// 行会敌对数据
			sModifyNotice = 0x06,		// 修改行会公告
			sModifyJoinCondition = 0x07,		// 修改行会加入条件
			sGuildMember = 0x08,		// 返回宗族中所有成员数据
			sGuildAddMember = 0x09,		// 增加宗族中的成员
			sGuildDeleteMember = 0x0a,		// 删除宗族中的成员
			sGuildChangePos = 0x0b,		// 玩家在宗族中的位置发生了变化
			sJoinApply = 0x0c,		// 返回申请加入结果
			sOtherApply = 0x0d,		// 接收申请返回玩家的申请数据
			sApplyResult = 0x0e,		// 宗族审批申请的结果
			sDeleteApply = 0x0f,		// 删除掉一个申请列表
			sGuildDisband = 0x10,		// 宗族解散
			sAbdicate = 0x11,		// 宗族信息
			sGetWelfare = 0x12,		// 领取福利返回
			sLeaderChange = 0x13,    //通知客户端变为族长，收到对应协议
			sNoticeInviteJoin = 0x14,    //邀请加入通知
			sUpdateGuildInfo = 0x15,    //有帮派信息更新
			sMemberPropUpdate = 0x16,    //帮派成员属性更新
			sMemberGXUpdate = 0x17,    //帮派成员贡献更新
			sBoomUpdate = 0x18,    //帮派繁荣度更新
			sLevelUpdate = 0x19,    //帮派等级更新
			sReturnDeleteGuild = 0x1a, //取消删除帮派申请
			sAddGuildSkill = 0x1b, //返回增加帮派技能结果
			sDonate = 0x1c, //返回捐献结果
			sGuildBossInfo = 0x1d, //返回帮派BOSS信息
			sEnterBossFB = 0x1e,//返回进入帮派Boss副本协议
			sUpdateGuildGold = 0x1f,//副本中更新帮派金钱
            sGuildAllianceList = 0x20,         //帮派联盟列表返回
			sGuildAllianceReqList = 0x21,         //帮派联盟请求列表
			sReqAddGuildAlliance = 0x22,         //添加帮派联盟返回
			sAddGuildAllianceAsk = 0x23,         //添加帮派联盟请求
            sAddGuildAlliance = 0x24,          //添加帮派联盟成功
            sDelGuildAlliance = 0x25,          //删除帮派联盟
            sGuildWarInfo = 0x26,          //国战情况 
			sAddWarGuild = 0x27, //国战添加参战帮派
			sGuildWarCapture = 0x28,//国战领地状态变化
			sGuildWarStart = 0x29, //国战开始
			sGuildWarEnd = 0x2a, //国战结束
			sHuFaUpdate = 0x2b, //更新帮派特殊头衔
			sGetGuildEventList = 0x2c,
			sAddGuildEvent = 0x2d,
			sResetKingGuild = 0x2e, //重置皇城所有副本
			sGetGuildAppList = 0x2f, //查看申请列表
			sFastJoin = 0x30, //快速加入
			sSetting = 0x31, //设置
			sGuildKick = 0x32, //踢掉非法人员
			sGBGuwu = 0x33,		//国宝鼓舞
			sGBBossAward = 0x34,		//国宝Boss奖励
			sGBBossAwardInfo = 0x35,		//国宝Boss伤害奖励信息
			sRetGuildWarBaseInfo = 0x36, //国战副本依赖数据
			sRetGuildTroopsInfo = 0x37, //国战部队信息
			sRetGuildWarSignUpList = 0x38, //国战报名列表
			sGuildWarSignUpResult = 0x39, //国战报名结果
			sGuildWarBidResult = 0x3a, //国战竞价结果
			sGuildFoodExchangeReuslt = 0x3b, //军粮兑换金币
			sRetMyGuildMemberList = 0x3c, //我方公会成员列表
			sRetTarGuildMemberList = 0x3d, //敌方公会成员列表
			sRetGuildChallengeTar = 0x3e, //约战
			sRetGuildChallengeResult = 0x3f, //国战约战结果
			sGetGuildWarPrizeResult = 0x40, //领取奖励
			sRetGuildClearCD = 0x41, //约战 清除CD
			sUpdateGuildFood = 0x42, //更新军粮数据
			sGuildWarClosingAccount = 0x43, //通知发送奖励到个人服
			sRetGuildWarKickoutMember = 0x44, //踢掉非法人员
			sGuildWarScore = 0x45,	//国战积分奖励
			sRetGuildSkillInfo = 0x46,  //家族军工商务技能信息
			sRetGuildSkillUpgrade = 0x47,  //家族军工商务技能升级
			sRetGuildWarScoreAward = 0x48,  //国战积分奖励
		}

		/// <summary>
		/// HaremSystem's system id is 144, above 127. See the note on the unsigned system byte.
		/// </summary>
		public enum enHaremSystem
		{
			cGetHaremList = 0x01,       //获取后宫列表信息
			cMakeHaremLove = 0x02,       //亲密度操作
			cReqBeChallengerHarem = 0x03,       //请求被挑战者后宫信息
			cReqBeChallengNotes = 0x04,       //请求被挑战战报
			cReqHaremWar = 0x05,       //请求挑战后宫
			cChallengHaremResult = 0x06,       //挑战后宫结果
			cSelectHarem = 0x07,       //选择上阵后宫成员


			sHaremList = 0x01,       //获取后宫列表信息
			sMakeHaremLoveRet = 0x02,       //亲密度操作结果
			sNewHarem = 0x03,       //NPC死亡
			sBeChallengerHaremInfo = 0x04,       //返回被挑战者后宫信息
			sRetBeChallengNotes = 0x05,       //返回被挑战战报
			sHaremWarResult = 0x06,       //返回对方战斗结果
			sRetChallengResult = 0x07,       //返回挑战后宫结果
			sHaremStates = 0x08,       //更新后宫成员状态
		}

		/// <summary>
		/// HomeRobSystem uses system id 130 (unsigned byte, above 127).
		/// </summary>
		public enum enHomeRobSystem
		{
			cReqHomeRobTarget = 0x01,     //玩家请求抢夺匹配对象
			cReqHomeRobLeftCount = 0x02,     //请求每日抢夺次数
			cReqHomeRob = 0x03,     //请求抢夺
			cReqDuoBaoTarget = 0x04,     //请求匹配夺宝对手
			cReqDuoBao = 0x05,     //请求夺宝
			cReqDuoBaoData = 0x06,     //请求为获得战令信息
			cReqDuoBaoBuyNotWarItem = 0x07,     //购买战令
			cReqDuoBaoComposeItem = 0x08,     //合成战令
			cReqDuoBaoSweep = 0x09,     //夺宝扫荡
			cReqDuoBaoFinish = 0x0A,     //结束战斗
			cReqDuoBaoBattleList = 0x0B,	//请求战斗列表信息
			cReqDouBaoJifenAward = 0x0C,	//请求领取积分奖励

			sReqHomeRobTargetAck = 0x01,     //通知玩家匹配对象
			sHomeRobTargetMatchError = 0x02,     //匹配抢劫对象失败
			sHomeRobLeftCount = 0x03,     //返回次数
			/// <summary>
			/// A reply sent instead of a combat start when the target cannot be robbed. A client
			/// waiting for sHomeRobCombatReady must also handle this code and
			/// sHomeRobTargetMatchError.
			/// </summary>
			sHomeRobRivalInvalid = 0x04,     //抢劫对方雇佣兵数量为0
			sHomeRobCombatReady = 0x05,     //可以战斗，发送战斗数据
			sHomeRobResult = 0x06,     //抢夺结果
			sDuoBaoTarget = 0x07,     //返回匹配数据
			sDuoBaoResult = 0x08,     //夺宝结果
			sDuoBaoData = 0x09,     //击杀数据
			sDuoBaoNotWarItem = 0x0A,     //购买战令返回
			sDuoBaoComposeItem = 0x0b,     //合成战令返回
			sDuoBaoStartResult = 0x0c,     //开始夺宝结果
			sDuoBaoBattleList = 0x0d,	//拉取战斗列表信息
			sDouBaoJifenAward = 0x0e,	//积分奖励
		}

		public enum enHomeSystem
		{
			cReqHomeItems = 0x01,    	// 获取家园上的建筑
			cReqUpLevelItem = 0x02,    	// 家园升级建筑
			cReqUplevelTech = 0x03,    	// 家园科技升级
			cReqFinishTask = 0x04,    	// 家园完成任务
			cReqExchgRes = 0x05,    	// 家园兑换资源
			cReqBuyRes = 0x06,    		// 家园购买资源
			cReqResStrongProtect = 0x07,    // 资源防抢
			cReqDestroyItem = 0x08,    	//请求放弃资源点

			sGetHomeItemsAck = 0x01,    // 获取家园建筑返回
			sAddHomeTask = 0x02,    // 家园增加任务
			/// <summary>
			/// Written as 0x3 rather than 0x03. The value is the same: 3.
			/// </summary>
			sHomeResBuyLeftCountChange = 0x3,    // 家园购买资源次数变更
			sHomeEffectChange = 0x04,    // 家园效果变更
			sHomeExchgResSucc = 0x05,    // 家园兑换资源完成
			sDestroyHomeItem = 0x06,    	//家园放弃资源点返回结果
			sBuildingTaskFinished = 0x07,    // 家园任务建造完
			sMaxJobCountChanged = 0x08,    // 家园最大雇佣兵数量变化
			sPrisonerSlotCountChanged = 0x09,    // 家园俘虏最大数量变化
			sGetPrisoner = 0x0A,    // 家园抓获俘虏
			sPrisonerExpired = 0x0b,    // 家园俘虏战死
			sRobRivalRefreshCD = 0x0c,    	// 家园抢夺对象刷新时间
			sResStrongProtectLeftTime = 0x0d,    // 资源防抢剩余时间
		}

		public enum enLootSystem
		{
			cLootItem = 0x01,		// 拾取物品
			cLootMoney = 0x02,		// 拾取金钱
			cLootAll = 0x03,		// 拾取全部
			cQueryDropBag = 0x04,		// 拾取物状态
			cRollItem = 0x05,		// roll物品返回
			cStartRollItem = 0x06,		// 战利品模式roll点
			cCaptinAssignedItem = 0x07,		// 战利品模式队长指定
			cCloseDropBag = 0x08,		// 关闭掉落物
			sAddDropBag = 0x01,		// 增加掉落包
			sDeleteDropBag = 0x02,		// 删除掉落包
			sDeleteDropBagMoney = 0x03,		// 删除掉落包的钱
			sDeleteDropBagItem = 0x04,		// 删除掉落包的某个物品
			sSendDropBagInfo = 0x05,		// 发送掉落包的信息
			sDeleteQuestItem = 0x06,		// 删除掉任务物品
			sDropBagStateChange = 0x07,		// 掉落包状态改变
			sDropItemStateChange = 0x08,		// 物品状态改变
			sOpenLootDialog = 0x09,		// 打开战利品对话框
		}

		public enum enLotterySystem
		{
			cReqLottery = 0x01,	// 天宫寻宝
			cReqPointsExchange = 0x02,	// 请求积分兑换
			cReqGetLotteryMsgList = 0x03,	// 获取天宫寻宝消息记录
			cReqGetData = 0x04,	// 请求幸运宝箱数据
			cReqOpenBox = 0x05,	//消耗积分领取
			sLotteryResult = 0x01,			// 天宫寻宝结果
			sPointsExchangeResult = 0x02,	// 奖励兑换结果
			sBroadCastLottery = 0x03,	// 天宫寻宝广播
			sLotteryMsgList = 0x04,	// 天宫寻宝获取消息记录
			sLotteryData = 0x05,	// 返回幸运宝箱数据
			sOpenBoxResult = 0x06,    //开启后的领取结果
		}

		/// <summary>
		/// cReqSendPrivateMail 0x05 is answered by sSendPrivateMailRet 0x06, because 0x05 from the
		/// server is sTotalCount.
		/// </summary>
		public enum enMailSystem
		{
			cReqMailPage = 0x01,	// 请求邮件列表
			cReqMailBody = 0x02,	// 请求邮件内容
			cReqDeleteMail = 0x03,	// 请求删除邮件
			cReqGetItem = 0x04,	// 请求获取邮件附件
			cReqSendPrivateMail = 0x05,
			sMailPage = 0x01,	// 返回邮件列表
			sMailBody = 0x02,	// 返回邮件内容
			sDeleteMail = 0x03,	// 返回删除邮件结果
			sGetItem = 0x04,	// 返回获取邮件附件
			sTotalCount = 0x05,	// 返回邮件总数
			sSendPrivateMailRet = 0x06,	//返回发送私人邮件结果
		}

		/// <summary>
		/// The only system where the one request and the one reply share both value and meaning
		/// (0x01 toggles the auto-battle state).
		/// </summary>
		public enum enMeditationSystem
		{
			cStatusAutoBattle = 0x01,// 客户端发来打坐自动战斗状态切换
			sStatusAutoBattle = 0x01,// 服务器告知打坐自动切换状态
		}

		public enum enMineralWarSystem
		{
			cReqMineralWarcraft = 0x01,// 请求矿产战信息
			cReqMineralChallengeTar = 0x02,//请求挑战对手
			cMineralChallengeResult = 0x03,//挑战结果
			cMineralIsHold = 0x04,//是否占矿成功
			cMineralAddTime = 0x05,//请求延长时间
			cMineralTeamSet = 0x06,	//请求设置队伍
			cReqMineralWarcraftSelf = 0x07,// 请求矿产战自己信息
			sRetMineralWarInfo = 0x01,// 返回矿产战信息
			sMineralIsCanChallenge = 0x02,    //可以挑战目标
			sRetMineralChallengeResult = 0x03,    //挑战结果
			sRetMineralHoldResult = 0x04,    //是否占矿成功
			sRetMineralAddTime = 0x05,    //返回延长时间
			sMineralSetResult = 0x06,	//设置队伍结果
			sRetMineralWarInfoSelf = 0x07,	//返回自己的数据
		}

		public enum enMiscSystem
		{
			cGetActorInfo = 0x01,  		  // 获得角色信息
			cFcmExitGame = 0x02,  		  // FCM切换退出
			cPersonalitySign = 0x03,      // 个性签名
			cReqRankingPage = 0x04,       // 请求排行榜
			cReqActorViewData = 0x05,     // 请求玩家快照数据
			cReqActorViewDataByName = 0x06,     // 请求玩家快照ByName
			cGetServerTime = 0x07,        // 请求服务器时间
			cGetYuanbaoPlant = 0x08,      // 当前战局元宝种植数
			cPlantYb = 0x09,              // 种植元宝
			cGainYb = 0x0a,               // 收获元宝果实
			cReqActorRelive = 0x0b,		  // 请求复活
			cReqMonsterPos = 0x0c,		  // 请求怪物坐标
			cReqFeedback = 0x0d,          // 玩家发送反馈
			cReqGetBaoWuHDInfo = 0x0e,	  // 请求宠物缘分信息
			cReqGetBaoWuHD = 0x0f,        // 请求宠物缘分方案
			cReqBaowuHDFinshTask = 0x10,  // 请求宠物缘分完成任务
			cReqBaowuHDBuyPoint = 0x11,  // 请求宠物缘分购买次数
			cReqStatueInfo = 0x12,        // 请求铜像信息	

			sSendActorInfo = 0x01,		  // 发送角色信息
			sWriteFcmInfo = 0x02,         // 玩家FCM状态
			sFcm3Hour = 0x03,             // 3小时信息广播
			sFcmLogin = 0x04,             // FCM通知所有人
			sRankingUpdate = 0x05,        // 更新所有排行榜
			sRankingPage = 0x06,          // 排行榜返回
			sActorViewData = 0x07,        // 玩家快照数据
			sActorViewDataSimple = 0x08,        // 玩家快照数据，简易版
			sSendServerTime = 0x09,       // 发送服务器时间
			sStartPictureGuild = 0x0a,    //开启图片引导
			sSendAreaBuffData = 0x0b,     //区域buff数据
			sCountDown = 0x0c,            // 倒计时
			sCreateScoreRecorder = 0x0d,  // 创建计分板
			sSetScoreRecorderItems = 0x0e,// 设置计分板数据
			sDeleteScoreRecorder = 0x0f,  // 删除计分板
			sSendYuanbaoPlant = 0x10,     // 返回种植元宝数
			sAddSlave = 0x11,             // 添加女奴配置文件协议
			sRemoveSlave = 0x12,          // 剔除女奴配置文件协议
			sScrEffect = 0x13,    		  // 场景特效
			sScrEffectCode = 0x14,   	  // 场景表现特效代码
			sActorRelive = 0x15,		  // 返回玩家复活
			sMonsterPos = 0x16,			  // 怪物坐标
			sNewDay = 0x17,				  // 同步刷新时间
			sResetData = 0x18,            // 重置数据
			sFeedback = 0x19,             // 玩家发送反馈
			sGetBaoWuHDInfo = 0x1A,		// 返回宠物缘分信息
			sGetBaoWuHD = 0x1B,          // 返回请求宠物缘分方案
			sBaowuHDFinshTask = 0x1C,    // 返回请求宠物缘分完成任务
			sBaowuHDBuyPoint = 0x1D,    // 返回请求宠物缘分购买次数
			sRetStatueInfo = 0x1E,			// 请求铜像信息	
		}

		public enum enMoveSystem
		{
			cMove = 0x01,// 移动
			cMoveStop = 0x02,// 停止移动
			cRun = 0x03,// 跑
			cJump = 0x04,// 跳跃
			cTurnAround = 0x05,// 转身
			sEntityMove = 0x01,// 实体移动
			sEntityStop = 0x02,// 实体停止
			sEntityResetPos = 0x03,// 实体重置位置
		}

		/// <summary>
		/// cReadMsg and sAddMsg are both 0x01 but mean different things. The meaning depends on
		/// direction.
		/// </summary>
		public enum enMsgSystem
		{
			cReadMsg = 0x01,// 阅读消息
			sAddMsg = 0x01,// 增加消息
			sDeleteMsg = 0x02,// 删除消息
		}

		public enum enOperationActivitySystem
		{
			cReqLevelPrizeMsg = 0x01,		// 请求升级领奖配置信息
			cReqGetLevelPrizeMsg = 0x02,		// 请求领取升级奖励
			cReqFundLevelList = 0x03,		// 请求所有可领取等级
			cReqGetFundRestore = 0x04,		// 请求领取等级资金
			cReqBuyFund = 0x05,		//请求购买等级资金
			cReqRechargeList = 0x06,		// 请求充值配置和百分比返回
			cReqGetRecharge = 0x07,		// 请求领取充值
			cReqGetFirstRechargePrize = 0x08,    //请求领取首冲奖励
			/// <summary>
			/// Declared out of numeric order: 0x0A comes before 0x09. Code that relies on the order
			/// of declaration (such as Enum.GetValues sorted by value against the source order)
			/// will see these two swapped.
			/// </summary>
			cReqGetSevendayLoginPrize = 0x0A,		// 请求领取每日登陆奖励
			cReqGetSevendayLoginList = 0x09,		//请求领取每日登陆列表
			cReqExchangeCDKeyGift = 0x0B,		// 请求领取充值
			cReqSingleRechargeInfo = 0x0C,		// 请求单笔充值档位信息
			cReqGetSingleRechargePrize = 0x0D,		// 请求领取单笔充值信息
			cReqPowerRank = 0x0E,		// 请求冲级排行
			cReqGetPowerRankPrize = 0x0F,		// 请求领取冲级奖励
			cReqTotalFundInfo = 0x10,		// 请求累计基金信息
			cReqGetTotalFundPrize = 0x11,		// 请求领取累计基金信息
			cReqVipPrizeInfo = 0x12,		// 请求充值返利信息
			cReqGetVipPrize = 0x13,		// 请求领取VIP奖励
			cReqYuanbaoReturnInfo = 0x14,		// 请求元宝返还基本信息
			cReqGetYuanbaoReturnPrize = 0x15,		// 请求领取元宝返还奖励
			cReqGodCardBoxInfo = 0x16,	// 请求神牌宝箱信息
			cGodCardBoxOpen = 0x17,  // 神牌宝箱开宝箱
			cGetGodCardPrize = 0x18,	// 领取神牌奖励
			cGetGodCardRankPrize = 0x19,	// 领取神牌排行榜奖励
			cReqDianJiangTaiInfo = 0x1A,	//请求点将台当前进度
			cReqDianJiangReq = 0x1B,	//请求点将台抽奖
			cReqDianJiangProgressReward = 0x1C,	//请求点将台领取进度奖励
			cReqBuyDianJiangGift = 0x1D,	//请求购买点将台超值大礼包
			cReqZCJBInfo = 0x1E,	//采集活动： 请求采集蚂蚱任务信息
			cReqZCJBAward = 0x1F,	//采集活动： 请求采集蚂蚱任务奖励
			cReqTongYongLogin = 0x20,	//请求活动通用登录领取画面信息
			cReqGetTongYongLoginReward = 0x21,	//请求领取活动通用登录领取
			cReqTongYongTask = 0x22,	//请求活动通用活跃任务画面信息
			cReqGetTongYongTaskReward = 0x23,	//请求领取活动通用活跃任务奖励
			cReqTongYongItem = 0x24,	//请求活动通用超值礼包信息	
			cReqBuyTongYongItem = 0x25,	//请求购买活动通用超值礼包	
			cReqJieRiLogin = 0x26,	//请求活动节日登录领取画面信息
			cReqGetJieRiLoginReward = 0x27,	//请求领取活动节日登录领取
			cReqJieRiTask = 0x28,	//请求活动节日活跃任务画面信息
			cReqGetJieRiTaskReward = 0x29,	//请求领取活动节日活跃任务奖励
			cReqJieRiItem = 0x2A,	//请求活动节日超值礼包信息	
			cReqBuyJieRiItem = 0x2B,	//请求购买活动节日超值礼包
			cReqJieRiRecharge = 0x2C,	//请求活动节日充值信息
			cReqGetJieRiRechargeReward = 0x2D,	//请求领取节日充值奖励	
			cReqGetTurnTableInfo = 0x2E,//请求转盘信息
			cReqGetTurnTable = 0x2F,//请求领转盘
			cReqActivityOnOffCfg = 0x30,	//请求拉取运营活动开关配置文件
			cReqActivityDataCfg = 0x31,//请求拉取运行活动的配置信息
			cReqDailyRechargeInfo = 0x32,	//请求每日充值信息
			cReqGetDailyRechargePrize = 0x33,	//请求领取每日充值奖励

			sLevelPrizeList = 0x01,		// 升级领取配置多条信息
			sRetLevelPrizeMsg = 0x02,		// 升级领取配置多条单条信息
			sRetFundLevelList = 0x03,		// 返回当前等级可领取资金的等级列表
			sRetGetFundResult = 0x04,		// 返回领取等级资金结果
			sRetRechargeList = 0x05,		// 返回每日充值的配置和档位
			sRetGetRechargePrize = 0x06,		// 返回领取充值结果
			sFirstRechargeResult = 0x07,        //返回首冲领奖结果
			/// <summary>
			/// The same swap on the server side: 0x09 is listed before 0x08.
			/// </summary>
			sRetSevendayLoginPrize = 0x09,		// 返回领取7天登陆结果
			sRetSevendayLoginList = 0x08,		// 返回领取7天登陆列表
			sRetCDKeyGift = 0x0A,		// 返回领取CDKEY兑换结果
			sRetSingleRechargeInfo = 0x0B,		// 返回单笔充值档位和开关状态
			sRetSingleRechargePrize = 0x0C,	// 返回领取单笔充值信息结果
			sRetPowerRank = 0x0D,		// 返回冲级排行
			sRetPowerRankPrize = 0x0E,		// 返回冲级排行领取结果
			sRetTotalFundInfo = 0x0F,		// 返回累计基金信息
			sRetTotalFundPrize = 0x10,		// 返回领取累计基金信息结果
			sRetVipPrizeInfo = 0x11,		// 返回充值返利信息
			sRetVipPrizeGetState = 0x12,		// 返回领取VIP的具体等级状态
			sRetGetVipPrize = 0x13,		// 返回领取充值返利结果
			sRetYuanbaoReturnInfo = 0x14,		// 返回元宝返还信息
			sRetGetYuanbaoReturnPrize = 0x15,		// 返回领取元宝返还结果
			sRetGodCardBoxInfo = 0x16,	// 返回神牌宝箱信息
			sRetGodCardBoxOpen = 0x17,	// 返回神牌宝箱开宝箱状态
			sRetGetGodCardPrize = 0x18,	   // 返回领取神牌结果
			sRetGetGodCardRankPrize = 0x19, // 返回领取神牌排行榜结果
			sRetDianJiangTaiInfo = 0x1A,	//返回点将台数据
			sRetDianJiangResult = 0x1B,	//返回点将台收取结果
			sRetDianJiangProgressReward = 0x1C,	//返回点将台领取积分进度结果
			sRetBuyDianJiangGift = 0x1D,	//返回点将台购买结果
			sZCJBInfo = 0x1E,	//采集活动： 返回采集蚂蚱任务信息
			sZCJBAward = 0x1F,	//采集活动： 返回采集蚂蚱任务奖励结果
			sRetTongYongLogin = 0x20,	//返回活动通用登录领取画面信息
			sRetGetTongYongLoginReward = 0x21,	//返回领取活动通用登录领取
			sRetTongYongTask = 0x22,	//返回活动通用活跃任务画面信息
			sRetGetTongYongTaskReward = 0x23,	//返回领取活动通用活跃任务奖励
			sRetTongYongItem = 0x24,	//返回活动通用超值礼包信息
			sRetBuyTongYongItem = 0x25,	//返回购买活动通用超值礼包	
			sRetJieRiLogin = 0x26,	//返回活动节日登录领取画面信息
			sRetGetJieRiLoginReward = 0x27,	//返回领取活动节日登录领取
			sRetJieRiTask = 0x28,	//返回活动节日活跃任务画面信息
			sRetGetJieRiTaskReward = 0x29,	//返回领取活动节日活跃任务奖励
			sRetJieRiItem = 0x2A,		//返回活动节日超值礼包信息
			sRetBuyJieRiItem = 0x2B,	//返回购买活动节日超值礼包	
			sRetJieRiRecharge = 0x2C,	//返回活动节日充值信息
			sRetGetJieRiRechargeReward = 0x2D,	//返回领取节日充值奖励	
			sGetTurnTableInfo = 0x2E,	//返回转盘信息
			sGetTurnTable = 0x2F,	//返回领取转盘
			sRetActivityOnOffCfg = 0x30,	//返回运营活动开关配置
			sRetGodCardBoxCfg = 0x31,	//返回神牌宝箱配置
			sRetpointSetCfg = 0x32,	//返回领取连续登陆足迹点配置
			sRetSingleRechargeCfg = 0x33,	//返回单笔充值配置
			sRetTotalRechargeCfg = 0x34,	//返回累计充值配置
			sRetDengluPrizeCfg = 0x35,	//返回连续登陆奖励配置
			sRetTongyongTaskCfg = 0x36,	//返回通用活跃任务配置
			sRetDailyTotalRechargeCfg = 0x37,//返回每日充值配置
            sRetDailyRechargeInfo = 0x38,	//返回每日充值信息
			sRetDailyRechargeGetPrizeResult = 0x39,	//返回领取每日充值信息
		}

		/// <summary>
		/// Requests 0x0D-0x17 line up with replies only from 0x11 on. For example
		/// cReqLiansaiJuesairesult 0x10 has no reply of the same number: 0x10 from the server is
		/// sLiansaiJuesaiInfo.
		/// </summary>
		public enum enPVPSystem//玩家对战系统
		{
			cReqSkyLadderChallengeList = 0x01,		// 拉取天梯pk被挑战数据
			cReqSkyLadderDekaron = 0x02,		// 挑战玩家
			cReqSkyLadderGetBattleList = 0x03, // 查看战报
			cReqSkyLadderGetWinPoint = 0x04,	// 请求胜局点数
			cReqSkyLadderRankList = 0x05,		// 请求排行榜数据
			cReqSkyLadderBuyTimes = 0x06,		// 请求购买异次元挑战次数
			cReqSkyLadderExchangeItemList = 0x07, // 请求兑换列表
			cReqSkyLadderExchangeItem = 0x08,		// 请求兑换物品
			cReqSkyLadderFinish = 0x09,			// 请求结束战斗
			cReqSkyLadderCDErase = 0x0A,		//请求异次元空间挑战CD消除
			cReqSkyLadderBattleState = 0x0B,		// 请求玩家对战状态
			cReqActivityIsOpen = 0x0C,		// 请求开服乱斗开启状态
			cReqGetLiansaistep1 = 0x0D,		// 请求海选赛结果
			cReqLiansaiSignIn = 0x0E,		// 请求决赛签到
			cReqLiansaiJuesaiInfo = 0x0F,		// 请求决赛结果
			cReqLiansaiJuesairesult = 0x10,		// 请求决赛对战结果
			cReqLiansaiJuesaiCanFight = 0x11,		// 请求决赛可挑战列表
			cReqLiansaiJuesaiJincai = 0x12,		// 请求决赛选手竞猜
			cReqLiansaiJuesaiRoomInfo = 0x13,		// 请求决赛房间信息
			cReqLiansaiMobaiInfo = 0x14,		// 请求膜拜信息
			cReqLiansaiMobai = 0x15,		// 请求膜拜
			cReqLiansaiWinActor = 0x16,		// 请求膜拜
			cReqSkyLadderjifenAward = 0x17,		// 请求异次元空间积分宝箱奖励

			sSkyLadderDekaron = 0x01,		// 挑战返回
			sSkyLadderRankList = 0x02,		// 天梯排行数据
			sSkyLadderChallengeList = 0x03,	//被挑战列表
			sSkyLadderBattleList = 0x04,		// 返回战报列表
			sSkyLadderBattleState = 0x05,		// 返回玩家战斗状态
			sSkyLadderRankChange = 0x06,		// 返回排行榜变化
			sSkyLadderResult = 0x07,		// 天梯结果
			sSkyLadderTopRank = 0x08,		// 更新最高
			sSkyLadderBuyTimes = 0x09,		// 购买次数
			sSkyLadderExchangeItem = 0x0A,	// 兑换返回
			sSkyLadderExchangeItemList = 0x0B,	// 兑换列表
			sSkyLadderSelfRankChange = 0x0C,		// 玩家自己排名变化
			sSkyLadderCDErase = 0x0D,		//返回异次元空间挑战CD消除
			sActivityIsOpen = 0x0E,		// 返回开服乱斗开启状态
			sGetLiansaistep1 = 0x0F,		// 返回海选赛结果
			sLiansaiJuesaiInfo = 0x10,		// 返回决赛结果
			sLiansaiJuesaiCanFight = 0x11,		// 返回决赛可挑战列表
			sLiansaiJuesaiJincai = 0x12,		// 返回决赛选手竞猜
			sLiansaiJuesaiRoomInfo = 0x13,		// 返回决赛房间信息
			sLiansaiMobaiInfo = 0x14,		// 返回膜拜信息
			sLiansaiMobai = 0x15,		// 返回膜拜
			sLiansaiWinActor = 0x16,		// 返回膜拜
			sSkyLadderjifenAward = 0x17,		// 返回异次元空间积分宝箱奖励
		}

		/// <summary>
		/// The 0X and 0x prefixes are mixed in this enum. Both read as the same hex values, so a
		/// search for a code must match either case.
		/// </summary>
		public enum enPetSystem//宠物系统
		{
			cPetGetList = 0X01,	//宠物列表
			cPetCallUp = 0X02,	//召唤宠物
			cPetCallBack = 0X03,	//召回宠物
			cPetDelete = 0X04,	//抛弃宠物
			cPetQualityUp = 0X05,	//宠物培养
			cPetSLLevelUp = 0X06,	//宠物升级
			cPetSwallow = 0X07,	//宠物吞噬
			cPetSkillLevelUp = 0X08,	//宠物技能升级
			cPetSkillReplace = 0X09,	//宠物技能替换
			cPetAptitudeUp = 0X0A,	//更换成长
			cReqPetLearnSkill = 0X0B,  //宠物学习新技能
			cReqPetLevelUp = 0X0C,  //宠物提升等级
			cReqUnLockPetTactical = 0X0D,//宠物兵法栏位解锁
			cReqEnablePetTactical = 0X0E,//宠物兵法栏位激活
			cReqPetTacticalLevelUp = 0X0F,//宠物兵法栏位升级
			cReqPetTacticalEvolve = 0X10,//宠物兵法栏位进阶
			cReqSwapHole = 0X11,//宠物兵法栏位交换
			cReqChangeBattleIdx = 0X12,//更改战斗宠物位置
			cReqAptRand = 0X13,//请求宠物洗髓（搅拌、试炼）
			cReqAptRandSave = 0X14,//请求宠物洗髓保存
			cPetUpStar = 0X15,//宠物升星
			cPetItemUpLevel = 0X16,//宠物装备升级
			cPetItemStrength = 0X17,//宠物装备强化
			cPetItemChange = 0X18,//宠物装备交换
			cSelectFirstPet = 0X19,//首次进入选择宠物
			cPetChangeTeam = 0X1A,//更换队伍
			cPetItemUpLevelAll = 0X1B,//宠物装备一键升级
			cPetItemChangeAll = 0X1C,//宠物装备一键更换
			cPetItemJinjie = 0X1D,	//请求宠物装备进阶
			cPetItemTupo = 0X1E,	//请求宠物装备突破
			cPetItemCompose = 0X1F,	//请求宠物装备合成
			cPetUseExpItem = 0X20,	//请求使用宠物道具加经验
			cPetGet = 0X21,	//宠物收取功能
			cPetTupo = 0X22,	//宠物升级
			cPetBingshuStrength = 0X23,	//兵书升级
			cPetBingshuJinglian = 0X24,	//兵书进阶
			cPetBingshuTupo = 0X25,	//兵书提升品质
			cPetSkillUpgrade = 0X26,  //宠物技能栏位提升
			cPetBingshuLianhua = 0X27, //兵书分解
			cPetLianhua = 0X28,	//宠物分解
			cChangehun = 0x29,    //宠物魂魄炼化
			cJuexing = 0x2a,    //获取对应宠物的觉醒数据
			cPetDoJuexing = 0x2b,   //请求宠物觉醒
			cReqPetSmriti = 0x2c,    //宠物记忆传承
			cReqPetChangeItem = 0x2d,   //请求宠物换图
			cReqPetWingUpLevel = 0x2e,	//请求宠物翅膀升级
			cReqPetWingSkill = 0x2f,	//请求宠物翅膀技能升级
			cReqPetWingReSkill = 0x30,	//请求宠物翅膀技能重置
			sPetSendList = 0X01,	//发送宠物列表
			sPetAdd = 0X02,	//抓取宠物
			sPetCallUp = 0X03,	//召唤宠物
			sPetCallBack = 0X04,	//召回宠物
			sPetDelete = 0X05,	//丢弃宠物
			sPetSkillUp = 0X06,	//宠物技能升级
			sPetSkillReplace = 0X07,	//宠物技能替换
			sPetSLLevelUp = 0X08,	//宠物升级
			sPetQualityUp = 0X09,	//宠物培养
			sPetSwallow = 0X0A,	//宠物吞噬
			sPetAddExp = 0X0B,	//宠物增加经验
			sPetAptitudeUp = 0X0C,	//更换成长
			sPetTacticalList = 0X0D,  //发送宠物兵法栏位信息列表
			sUnLockPetTactical = 0X0E,//宠物兵法栏位解锁结果
			sEnablePetTactical = 0X0F,//宠物兵法栏位激活结果
			sPetTacticalLevelUp = 0X10,//宠物兵法栏位升级结果
			sPetTacticalEvolve = 0X11,//宠物兵法栏位进阶结果
			sSwapHole = 0X12,//宠物交换位置
			sChangeBattleIdx = 0X13,//更改当前正在战斗的宠物位置
			sSynBattleCDTime = 0X14,//同步战斗宠物的CD时间
			sSynReviveTime = 0X15,//同步复活时间
			sAptRand = 0X16,//宠物洗髓（搅拌、试炼）
			sAptRandSave = 0X17,//宠物洗髓保存
			/// <summary>
			/// The name and its comment describe different actions. Match handlers to the code
			/// 0X18, not to the text.
			/// </summary>
			sPetUpStar = 0X18,//宠物升级技能
			sPetItemUpLevel = 0X19,//宠物装备升级
			sPetItemStrength = 0X1A,//宠物强化
			sPetItemChange = 0X1B,//宠物装备交换
			sSelectFirstPet = 0X1C,//选择首次参战宠物
			sPetChangeTeam = 0X1D,//更换队伍
			sPetItemUpLevelAll = 0X1E,//装备全部升级
			sPetItemChangeAll = 0X1F,//宠物装备一键全部
			sPetItemJinjie = 0X20,//宠物装备进阶
			sPetItemTupo = 0X21,//宠物装备突破
			sPetUseExpItem = 0X22,	//使用宠物经验道具
			sPetTupo = 0X23,	//宠物升级
			sPetBingshuStrength = 0X24,	//兵书升级
			sPetBingshuJinglian = 0X25,	//兵书进阶
			sPetBingshuTupo = 0X26,	//兵书提升品质
			sPetSkillUpgrade = 0X27,  //宠物技能栏位提升
			sPetBingshuLianhua = 0X28, //兵书分解
			sPetLianhua = 0X29,	//宠物分解
			sChangeHun = 0x2a,    //宠物魂魄炼化
			sJuexing = 0x2b,    //宠物觉醒成功
			sPetDoJuexing = 0x2c,   //请求宠物觉醒
			sPetSmriti = 0x2d,   //宠物记忆传承结果
			sPetChangeItem = 0x2e,   //请求宠物换图结果
			sPetDataUpdate = 0x2f,	//宠物数据更新
			sPetWingUpLevel = 0x30,	//请求宠物翅膀升级
			sPetWingSkill = 0x31,	//请求宠物翅膀技能升级
			sPetWingReSkill = 0x32,	//请求宠物翅膀技能重置
		}

		/// <summary>
		/// Request and reply numbers match only for 0x03. 0x01 and 0x02 mean different actions in
		/// each direction.
		/// </summary>
		public enum enPkSystem
		{
			cInviteMatch = 0x01,		// PK
			cInvitePkResult = 0x02,		// 同意参加PK
			cSetFreePkMode = 0x03,		// 修改PK模式
			sSendInvite = 0x01,		// 发送PK请求
			sStartMatch = 0x02,		// 开始PK
			sSetFreePkMode = 0x03,		// 修改PK模式
		}

		public enum enPracticeSystem
		{
			cStartDefaultPractice = 0x01,// 默认切磋
			cInvitePractice = 0x02,// 邀请切磋
			cInvitePracticeResult = 0x03,// 切磋答复
			cPracticeList = 0x04,// 请求切磋列表
			sPracticeStateChange = 0x01,// 切磋状态改变
			sInvitePractice = 0x02,// 收到切磋邀请
			sPracticeList = 0x03,// 返回切磋列表
		}

		/// <summary>
		/// Many server codes here (0x02-0x09, 0x0E-0x10) have no descriptive comment. The name is
		/// the only guide.
		/// </summary>
		public enum enPrayGodSystem
		{
			cReqGetShouLingList = 0x01,	// 请求获取守灵列表
			cReqPrayGod = 0x02,	// 玩家祈神
			cReqSellAllShouLing = 0x03,
			cReqLootAllShouLing = 0x04,// 拾取全部形象，一键拾取时向客户端发起
			cReqCompoundShouLing = 0x05,// 请求合成守灵
			cReqCompoundShouLingAuto = 0x06,// 自动合成守灵
			cReqExpandShouLingBagSlot = 0x07,// 扩充守灵背包
			cReqLockShouLing = 0x08,// 请求锁定守灵
			cReqExchgShouLing = 0x09,// 请求兑换守灵
			cReqDiscardShouLing = 0x0A,// 丢弃守灵
			cReqSellShouLing = 0x0B,// 出售守灵
			cReqEquipShouLing = 0x0C,// 装备守灵
			cReqUnEquipShouLing = 0x0D,// 卸下守灵
			cReqOpenEquipSlot = 0x0E,// 就没有守灵装备槽

			sSendShouLingList = 0x01,// 发送守灵列表数据
			sAddShouLing = 0x02,
			sRemoveShouLing = 0x03,
			sShouLingExpUpdate = 0x04,
			sPriestUpdate = 0x05,
			sLootAllShouLingAck = 0x06,
			sHonerCountUpdate = 0x07,
			sSellAllShouLingAck = 0x08,
			sExpandShouLingBagSlot = 0x09,
			sLockShouLingAck = 0x0A,// 返回锁定结果
			sEquipShouLing = 0x0B,// 装备守灵
			sUnEquipShouLing = 0x0C,// 卸下守灵
			sPrayGodFreeCntChanged = 0x0D,// 祈神次数
			sMoveShouLingPos = 0x0E,
			sExchgShouLingSucc = 0x0F,
			sOpenEquipSlotAck = 0x10,
		}

		public enum enQuestSystem
		{
			cQueryQuestInfo = 0x01,// 请求任务属性信息
			cGiveupQuest = 0x02,// 放弃已有任务
			cReqAcceptQuest = 0x03,// 请求接取任务
			cReqFinishQuest = 0x04,// 请求完成任务
			sQueryQuestInfoAck = 0x01,// 返回任务属性信息
			sNewQuest = 0x02,// 添加新任务
			sFinishQuest = 0x03,// 完成任务
			sGiveUpQuest = 0x04,// 放弃任务
			sAcceptList = 0x05,// 可接任务列表
			sNoticeNpc = 0x06,// 通知NPC任务更新
			sTimeOut = 0x07,
			sSetTargetValue = 0x08,// 设置任务目标
			sAddAcceptList = 0x09,   //添加可接取问题、
			sEntrustOpt = 0x0a,//委托任务操作
		}

		/// <summary>
		/// This enum is used with ScriptMiscSystem, system id 129 (unsigned byte, above 127).
		/// </summary>
		public enum enScriptMiscSystem
		{
			cReqActiveVIP = 0x01,// VIP升级激活
			cReqBuyTiliTimes = 0x02,// 购买体力次数
			cReqBuyTili = 0x03,// 购买体力
			cReqBuyHuoliTimes = 0x04,// 购买活力次数
			cReqBuyHuoli = 0x05,// 购买活力次数
			cReqBuyGoldTimes = 0x06,// 购买铜钱次数
			cReqBuyGold = 0x07,// 购买铜钱
			cReqLivenessList = 0x08,// 请求活跃度列表
			cReqGetLivenessAward = 0x09,// 请求领取活跃度奖励
			cReqSignInfo = 0x0A,//请求签到信息
			cReqSign = 0x0B,//请求签到
			cReqGotSignAward = 0x0C,//请求领取签到奖励
			cReqUpLevelAwardResult = 0x0D,//请求升级领奖结果
			cReqGetUpLevelAward = 0x0E,//请求领取升级奖励
			cReqRechargeAwardResult = 0x0F,//请求充值结果
			cReqGetRechargeAward = 0x10,//请求领取充值奖励
			cReqGetGetFirstRechargeAward = 0x11,//请求领取首冲奖励
			cReqGetJuBaoPenInfo = 0x12,//请求聚宝盆信息
			cReqJuBaoPenJuBao = 0x13,//请求聚宝
			cReqFeastInfo = 0x14,//请求盛宴信息
			cReqFeastTake = 0x15,//请求领取盛宴奖励
			cReqGetVipBagInfo = 0x16,//请求VIP礼包信息
			cReqTakeVipLevelBag = 0x17,//请求VIP升级礼包
			cReqTakeVipBag = 0x18,//请求领取VIP每日礼包
			cReqDialogue = 0x19,//剧情点击（对话和动画）
			cReqDialogueExecScript = 0x1A,//剧情点击之后叫服务器执行脚本
			cReqCreateFriendMonster = 0x1B,//创建友方NPC
			cReqCreateEnemyMonster = 0x1C,//创建敌方NPC
			cReqFirstAddRes = 0x1D,//请求首次添加家园资源
			cReqWelfareData = 0x1E,//请求领取排名福利
			cReqMovetoMainlandPoint = 0x1f, //请求进入本服
			cReqAnswer = 0x20,//请求答题
			cReqGetAnswerInfo = 0x21,	//请求每日答题信息
			cReqGetAnswerAward = 0x22,	//请求领取每日答题奖励
			cReqGetEveryDayActivityInfo = 0x23,	//请求活动信息
			cReqGetEveryDayActivityAward = 0x24,	//请求领取活动信息
			cReqDayAwardYuanBaoStatus = 0x25,	//请求领取每日福利元宝状态
			cReqGetDayAwardYuanBao = 0x26,	//请求领取每日福利元宝
			cReqGetSystemNotice = 0x27,	//请求拉取公告
			cReqHummerEggEnter = 0x28,	//请求砸金蛋进入活动
			cReqHummerEggStart = 0x29,	//请求开始砸金蛋
			cReqHummerEggEnd = 0x2A,	//请求结束砸金蛋
			cReqHummerEggInfo = 0x2B,	//请求砸金蛋信息
			cReqGiveFlower = 0x2C,	//请求赠送鲜花
			cReqGetDartInfo = 0x2D,	//请求公会美人情报信息
			cReqAcceptDart = 0x2E,	//请求接用美人情报任务
			cReqFinishDart = 0x2F,	//请求通知本次美人情报任务完成（剧情NPC使用）
			cReqGoToDartCar = 0x30,	//请求通知客户端要传送走（剧情NPC使用）
			cReqUseNewbieCard = 0x31,	//使用新手体验卡
			cReqNewbieInfo = 0x32,	//请求新手体验卡信息
			cReqOnLineAwardInfo = 0x33,	//请求在线大礼包信息
			cReqTakeOnLineAward = 0x34,	//请求领取在线大礼包信息
			cReqGuildWelfareInfo = 0x35,	//请求家族福利信息
			cReqTakeGuildWelfare = 0x36,	//请求领取家族福利
			cReqTakeGuildWarAward = 0x37,	//请求家族国战日奖励
			cReqTakeGuildWarFirstCapAward = 0x38,	//请求家族国战首占奖励
			cReqTakeGuildWarDurCapAward = 0x39,	//请求家族国战占领奖励
			cReqRechargeInfo = 0x3A,	//请求充值信息
			cReqTakeRechargeDailyAward = 0x3B,	//请求领取月卡每日奖励
			cReqJinNangList = 0x3c, //请求锦囊列表
			cReqUpdateJinNang = 0x3d,//请求升级锦囊
			cReqDragonBallJinjie = 0x3e, //请求升级技能 
			cReqGetHuoyueAward = 0x3f,//请求领取活跃礼包奖励
			cReqReceiveTask = 0x40, //请求领取悬赏任务
			cReqBuyRSFTTimes = 0x41, //请求购买战局副本次数
			cReqBuyRSFT = 0x42, //请求购买战局副本道具
			cReqGetEveryDateActivityInfo = 0x43,	//请求新活动信息
			cReqGetEveryDateActivityAward = 0x44,	//请求领取新活动信息

			sLivenessListAck = 0x01,// 同步活跃信息。登录发送
			sLivenessInfoUpdate = 0x02,// 活跃值改变后通知客户端
			sLivenessAwardUpdate = 0x03,// 活跃度奖励领取更新
			sSignInfo = 0x04,// 签到信息，登录发送
			sSignResult = 0x05,// 签到后结果
			sShowSignUI = 0x06,// 显示签到界面
			sBuyTiliTimes = 0x07,// 购买体力次数
			sBuyTili = 0x08,// 购买体力
			sBuyHuoliTimes = 0x09,// 购买活力次数
			sBuyHuoli = 0x0A,// 购买活力次数
			sBuyGoldTimes = 0x0B,// 购买铜钱次数
			sBuyGold = 0x0C,// 购买铜钱
			sUpLevelAwardResult = 0x0D,// 领取升级奖励
			sRechargeAwardResult = 0x0E,// 领取充值奖励
			sGetJuBaoPenInfo = 0x0F,// 返回聚宝盆
			sJuBaoPenJuBao = 0x10,// 返回聚宝
			sJuBaoMsgList = 0x11,// 返回聚宝盛在一览
			sJuBaoMsgBroadCast = 0x12,//返回聚宝盛宴广播归来信息
			sFeastInfo = 0x13,// 返回聚宝盆
			sFeastTake = 0x14,// 返回聚宝
			sFeastState = 0x15,// 返回聚宝
			sVipBagInfo = 0x16,// 返回VIP礼包信息
			sVipBagResult = 0x17,// 返回领取VIP礼包结果
			sDialogue = 0x18,// 返回剧情对话结果
			sFirstAddRes = 0x19,// 返回首次添加家园资源结果
			sReqWelfareDataAck = 0x1A,// 返回排行福利数据
			sRechargeSuccess = 0x1B,//返回充值成功
			sAnswerStart = 0x1C,//每日答题：开始
			sSynSubject = 0x1D,//每日答题：同步新的题目
			sAnswer = 0x1E,//每日答题：答题
			sAnswerResult = 0x1F,//每日答题：返回答题结果
			sAnswerEnd = 0x20,//每日答题：结束
			sAnswerRanking = 0x21,//每日答题：同步排行
			sGetAnswerInfo = 0x22,	//返回每日答题信息
			sGetAnswerAward = 0x23,	//返回领取每日答题奖励
			sGetEveryDayActivityInfo = 0x24,	//返回活动信息
			/// <summary>
			/// The comment starts with three slashes, so tooling may pick it up as an XML doc
			/// comment. The value is still 0x25.
			/// </summary>
			sGetEveryDayActivityAward = 0x25,	///返回领取活动信息结果
			sEveryDayActivityUpdate = 0x26, //活动进度发生变化了
			sDayAwardYuanBaoStatus = 0x27,	//返回领取每日福利元宝状态
			sSystemNotice = 0x28, //返回全部系统公告
			sUpdateSystemNotice = 0x29, //更新单条系统公告
			sHummerEggStart = 0x2A,	//砸金蛋活动开始
			sHummerEggEnd = 0x2B,	//砸金蛋活动结束
			sHummerEggAward = 0x2C,	//砸金蛋活动结算
			sHummerEggInfo = 0x2D,	//返回砸金蛋活动信息
			sGiveFlower = 0x2E,	//公会鲜花赠送广播
			sDartInfo = 0x2F,	//公会美人情报任务信息
			sFinishDart = 0x30,	//公会美人情报任务完成
			sUseNewbieCard = 0x31,	//使用新手体验卡
			sUsedNewbieCardList = 0x32,	//使用新手体验卡
			sOnLineAwardInfo = 0x33,	//请求在线大礼包信息
			sGuildWelfareInfo = 0x34,	//家族福利信息
			sGuildWarAwardInfo = 0x35,	//家族国战奖励信息
			sRechargeInfo = 0x36,   //充值信息
			sTakeMonthDailyAwardResult = 0x37,	//返回领取每日福利奖励结果
			sTakeFirstRechargeAwardResult = 0x38,	//返回领取首冲福利奖励结果
			sJinNangList = 0x39,	//锦囊信息
			sUpdateJinNang = 0x3A,	//更新锦囊
			sDragonBallJinjie = 0x3B,//技能升级
			sGetHuoyueAward = 0x3C, //领取活跃礼包
			sReceiveTaskResult = 0x3d, //领取悬赏任务返回
			sBuyRSFTTimes = 0x3e,	//购买战局副本次数
			sBuyRSFT = 0x3f, //购买战局副本道具
			sGetEveryDateActivityInfo = 0x40,	//返回每日新活动信息
			sGetEveryDateActivityAward = 0x41,	//返回领取活动信息结果
			sEveryDateActivityUpdate = 0x42, //活动进度发生变化了
		}

		/// <summary>
		/// Used with ScriptTestSystem, system id 136. Request and reply are both 0x01.
		/// </summary>
		public enum enScriptTestSystem
		{
			cReqScriptTestPacket = 0x01,      // 请求发送脚本协议
			sScriptTestPacketAck = 0x01,      // 回应脚本协议
		}

		public enum enSkillJoinAtkSystem
		{
			cReqSkillJoinAtkList = 0x01,	// 请求技能合击列表
			cReqActiveSkillJA = 0x02,	// 请求激活技能合击
			cReqSkillJAStarUp = 0x03,	// 请求技能合击升星
			cReqSkillJAStarActive = 0x04,	// 请求技能合击升星激活
			cReqSetSkillJA = 0x05,	// 请求技能合击设置使用
			sRetSKillJoinAtkList = 0x01,	// 发送技能合击列表
			sActiveSkillJAResult = 0x02,	// 返回激活技能合击结果
			sRetSkillJAStarUp = 0x03,	// 返回技能合击提升星级
			sSkillJAUpgrade = 0x04,	// 技能合击升级
			sRetSkillJAActive = 0x05,	// 返回技能合击升星激活结果
			sRetSetSkillJA = 0x06,	// 返回技能合击设置
		}

		public enum enSkillSystem
		{
			cGetSkill = 0x01,// 获得技能
			cUseSkill = 0x02,// 使用技能
			cTrainSkill = 0x03,// 技能学习升级
			cGetCd = 0x04,// 获得冷却CD
			cSetDefaultSkill = 0x05,// 设置默认技能
			cNearAttack = 0x06,// 普通攻击
			cStartSing = 0x07,		// 开始吟唱技能
			cStartGather = 0x08,		// 开始采集
			cEndGather = 0x09,		// 结束采集
			cSetSkillOpen = 0x0a,	// 请求设置技能栏开关
			/// <summary>
			/// The value 0x0b matches no server skill message of the same meaning: 0x0b from the
			/// server is sStartSingSpell.
			/// </summary>
			cMaxSkillCodeCount = 0x0b,// 技能 

			sGetSkillList = 0x01,// 发送技能列表
			sTrainSkillResult = 0x02,// 技能升级结果
			sSendSkillCd = 0x03,// 发送技能冷却CD
			sAttackByActor = 0x04,// 反伤攻击
			sSelfDamageOther = 0x05,// 扣血
			sTargetAbsort = 0x06,// 对方气血被吸收
			sSetSkillOpen = 0x07,	//技能栏开关
			sForgetSkill = 0x08, //移除技能
			sSetSkillCdTime = 0x09,//全频技能设置CD
			sSkillResult = 0x0a,		// 技能结果
			sStartSingSpell = 0x0b,  // 开始吟唱
			sEndSingSpell = 0x0c,  // 吟唱终止
			sSkillOpFailed = 0x0d,  // 技能操作结果
			sGatherResult = 0x0e,		// 采集结果
			sGatherInterrupt = 0x0f,		// 采集中断
		}

		public enum enStoreSystem
		{
			cBuyStoreItem = 0x01,// 购买
			cReqExchgItem = 0x02,// 兑换物品
			cReqStoreItemList = 0x03,// 获得物品列表
			cChangeBroadcastFlag = 0x04,// 变更广播设置
			cGetStoreRank = 0x05,// 获得商城排行榜
			cQueryYuanBaoCount = 0x06,// 查询元宝数量
			cWithdrawYuanBao = 0x07,// 提取个人的元宝
			cGetDynamicStoreData = 0x08,// 获得商城动态数据
			cReqGiveItemToOther = 0x09,//请求赠送物品
			cReqWeekDayInfo = 0x0a, //请求周常信息
			cReqBuyWeekDayItem = 0x0b, //请求购买周常物品
			/// <summary>
			/// These two names use a lowercase "creq" prefix, unlike the other "cReq" names. They
			/// are still client-to-server codes (0x0c and 0x0d).
			/// </summary>
			creqGetRandShopInfo = 0x0c, //请求获取随机补偿数据
			creqBuyRandShopItem = 0x0d, //请求购买随机商城物品

			sSendStoreItemList = 0x01,// 发送商城物品列表
			sSendBuyStoreItem = 0x02,// 购买商城物品的结果
			sSendStoreRank = 0x03,// 商城排行榜
			sSendStoreBroadcastFlag = 0x04,// 商城广播标识
			sSendStoreItemUpdate = 0x05,// 商城物品数量更新
			sSendYuanBaoCount = 0x06,// 发送个人元宝数量
			sSendDynamicStoreData = 0x07,// 发送商城动态数据
			sBroadLebelRefresh = 0x08,// 玩家角色信息改变，广播刷新标签
			sBroadMerchanCountChange = 0x09,// 广播商人人数变化
			sGiveItemToOtherResult = 0x0A,//返回赠送物品结果
			sSendWeekDayInfo = 0x0B, //请购买周常返回
			sSendBuyWeekDayItem = 0x0C,//返回购买周常物品结果
			sGetRandShopInfo = 0x0D, //返回随机商店信息
			sBuyRandShopItem = 0x0e, //返回购买随机商店物品
		}

		public enum enTeacherSystem
		{
			/// <summary>
			/// Per its comment, the time parameter of this request chooses between searching for
			/// masters and searching for pupils.
			/// </summary>
			cSearchMastersOrPupils = 0x01,      //查找可拜师可授徒的玩家，time参数指定拜师/授徒
			cTeacherSysOpt = 0x02,              //玩家操作拜师授徒
			cLoadTeacherInfo = 0x03,            //玩家登陆加载数据
			cExchangeBonus = 0x04,            //玩家申请转换师徒值
			cExtendPupilSlot = 0x05,            //请求扩充徒弟数量


			sSendSearchResult = 0x01,      //发送查询到的可拜师可授徒列表
			sSendTeacherOptResult = 0x02,  //发送申请拜师授徒的结果
			sLoadTeacherList = 0x03,      //加载玩家师徒数据
			sUpdateBonus = 0x04,           //刷新师傅可分配师徒值的数量
			sExtendPupilSlot = 0x05,            //扩充徒弟数量结果

		}

		public enum enTeamSystem
		{
			cReqCreateTeam = 0x01,		// 请求创建组队
			cReqLeaveTeam = 0x02,		// 请求离开队伍
			cReqApplyJoinTeam = 0x03,		// 请求加入队伍
			cReqExpelTeamMember = 0x04,		// 请求踢除成员
			cReqEnterTeamFuben = 0x05,		// 请求进入组队副本
			cReplyEnterFuBen = 0x06,		// 答复进入副本请求
			cReqGetTeamInfoByIndex = 0x07,//请求组队列表队伍信息
			cReqSetTeamInfoByTeamBoss = 0x08,//设置组队信息

			sCreateTeam = 0x01,		// 创建组队
			sAddTeamMember = 0x02,		// 增加队员
			sDelTeamMember = 0x03,		// 删除队员
			sEnterTeamFuben = 0x04,		// 发送进入副本
			sReplyEnterFuBen = 0x05,		// 答复进入副本请求
			sMemberPropChange = 0x06,		// 队友属性改变
			sGetTeamInfoByIndex = 0x07,	//组队列表队伍信息
			sSetTeamInfoByTeamBoss = 0x08,	//设置组队信息返回
		}

		/// <summary>
		/// Only server pushes exist here. The client never sends a VIPSystem message through these
		/// codes.
		/// </summary>
		public enum enVIPSystem
		{
			// 每当VIP到期时间重设之后发送给客户端小心VIP等级变化和VIP到期有所区分
			sVIPExpireTimeChanged = 0x01,
			// VIP已到期
			sVIPExpired = 0x02,
			// VIP即将到期提醒，本协议仅仅在VIP到期时间重设发起之前1天以内发送
			sVIPLeftTimeRemind = 0x03,
		}

		/// <summary>
		/// cOnBoard and sOnBoard are both 0x01. sOnLand and sNextPoint are server-only pushes that
		/// follow the boarding.
		/// </summary>
		public enum enVehicleSystem
		{
			cOnBoard = 0x01,			// 上飞行器
			sOnBoard = 0x01,			// 上飞行器
			sOnLand = 0x02,			// 下飞行器
			sNextPoint = 0x03,		// 下一个点
		}

	}
}
