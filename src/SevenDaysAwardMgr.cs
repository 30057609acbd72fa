/*
 * Tracks the server's seven-day event state in two messages, a base one and an "Ex" one, and
 * answers UI questions about it: the current event day, whether the extended cycle has begun,
 * whether per-day buy, daily and pay rewards are flagged, and whether a hint marker should show.
 * The flag getters read one bit per day from the message fields. The hint methods combine those
 * bits with CSV records from Configs.CsvLoader, VIP level, yuanbao and recharge totals from
 * MainRole, and achievement state from AchieveMgr. Both hint methods return false while
 * mSevernDayList is null, and their Ex branches also read mSevernDayListEx.
 */
using RENNOTIA;

public class SevenDaysAwardMgr
{
	private static SevenDaysAwardMgr sInstance;

	/// <summary>
	/// Created on first access and shared afterwards.
	/// </summary>
	public static SevenDaysAwardMgr Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new SevenDaysAwardMgr();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Base event state; while null, the getters return their defaults (day 1, flags false).
	/// </summary>
	public MsgData_sSevenDayResult mSevernDayList;

	/// <summary>
	/// Extended-cycle state, read by the Ex getters and by the Ex branches of the hint methods.
	/// </summary>
	public MsgData_sSevenDayResult mSevernDayListEx;

	public void ChongZhiYuanbao(int yuanbao)
	{
		if (mSevernDayListEx == null)
		{
			return;
		}
	}

	public int GetToDay()
	{
		// Day 1 is the fallback when no event data has arrived.
		int result = 1;
		if (mSevernDayList == null)
		{
			return result;
		}
		result = mSevernDayList.today;
		return result;
	}

	public bool IsSevenDayEx()
	{
		// The extended cycle counts as active from day SevenexStart - 1; with SevenexStart = 8
		// this is true from today = 7 onward.
		if (GetToDay() < CsvMgr.GetGlobalConfig().SevenexStart - 1)
		{
			return false;
		}
		return true;
	}

	public int GetCurrSevenDayEx(int curr)
	{
		// Maps curr into the current seven-day block of the extended cycle: with SevenexStart = 8
		// and today = 16, num = 9, 9 / 7 = 1, so the result is 7 + curr + 7, giving 15 for curr =
		// 1.
		int num = GetToDay() - (CsvMgr.GetGlobalConfig().SevenexStart - 1);
		num /= 7;
		num = num * 7 + curr;
		return num + (CsvMgr.GetGlobalConfig().SevenexStart - 1);
	}

	public string GetCh(int day)
	{
		// Maps 0 to 6 to a day label; any other value gets the label for 0.
		switch (day)
		{
		case 0:
			return "一";
		case 1:
			return "二";
		case 2:
			return "三";
		case 3:
			return "四";
		case 4:
			return "五";
		case 5:
			return "六";
		case 6:
			return "七";
		default:
			return "一";
		}
	}

	public bool GetBuy(int day)
	{
		if (mSevernDayList == null)
		{
			return false;
		}
		// day is a zero-based bit index: buyFlag = 5 (binary 101) gives true for days 0 and 2. The
		// other five flag getters read their fields the same way.
		if ((mSevernDayList.buyFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool GetDayAward(int day)
	{
		if (mSevernDayList == null)
		{
			return false;
		}
		if ((mSevernDayList.dayFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool GetPayAward(int day)
	{
		if (mSevernDayList == null)
		{
			return false;
		}
		if ((mSevernDayList.payFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool GetBuyEx(int day)
	{
		if (mSevernDayListEx == null)
		{
			return false;
		}
		if ((mSevernDayListEx.buyFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool GetDayAwardEx(int day)
	{
		if (mSevernDayListEx == null)
		{
			return false;
		}
		if ((mSevernDayListEx.dayFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool GetPayAwardEx(int day)
	{
		if (mSevernDayListEx == null)
		{
			return false;
		}
		if ((mSevernDayListEx.payFlag >> day & 1) > 0)
		{
			return true;
		}
		return false;
	}

	public bool IsInHudongDay()
	{
		int today = 0;
		if (Instance.mSevernDayList != null)
		{
			today = Instance.mSevernDayList.today;
		}
		else
		{
			return false;
		}
		// True while today < sevendayTimeout: with a timeout of 7, today = 6 gives 0 and true,
		// while today = 7 gives -1 and false.
		if (CsvMgr.GetGlobalConfig().sevendayTimeout - today - 1 < 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// day is one-based, so the flags are read at day - 1. Four slots are checked in order, and
	/// continue means a slot has nothing to show. The first slot that falls through returns true.
	/// </summary>
	public bool ShowHintSpriteByDay(int day)
	{
		if (Instance.mSevernDayList == null)
		{
			return false;
		}
		if (Instance.IsSevenDayEx())
		{
			// Looks up the record for this day's position within the current extended block.
			Configs.SevenDayEx recordSevenDayEx = Configs.CsvLoader.GetRecordSevenDayEx(GetCurrSevenDayEx(day));
			if (recordSevenDayEx == null)
			{
				return false;
			}
			if (Instance.mSevernDayList.today < Instance.GetCurrSevenDayEx(day - 1))
			{
				return false;
			}
			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					int recharged = 0;
					// A day with no entry in dailyrechange counts as zero recharge.
					if (Instance.mSevernDayListEx.dailyrechange.Count > day - 1)
					{
						recharged = (int)Instance.mSevernDayListEx.dailyrechange[day - 1];
					}
					// The slot stays quiet once the daily reward is claimed and the pay reward is
					// either claimed or not yet earned (recharge below paycnt).
					if (Instance.GetDayAwardEx(day - 1) && (Instance.GetPayAwardEx(day - 1) || recharged < recordSevenDayEx.paycnt))
					{
						continue;
					}
				}
				else
				{
					// The two achievement slots have no extended-cycle counterpart and never show
					// a hint here.
					if (i == 1)
					{
						continue;
					}
					if (i == 2)
					{
						continue;
					}
					if (i == 3)
					{
						// A purchase hint needs the item unbought, VIP level at least buyviplimit
						// and yuanbao at least buyprice.
						if (Instance.GetBuyEx(day - 1))
						{
							continue;
						}
						if (recordSevenDayEx.buyviplimit > MainRole.Instance.viplevel)
						{
							continue;
						}
						if (recordSevenDayEx.buyprice > MainRole.Instance.yuanbao)
						{
							continue;
						}
					}
				}
				return true;
			}
		}
		else
		{
			// Days later than today + 1 are locked and show nothing.
			if (Instance.mSevernDayList.today + 1 < day)
			{
				return false;
			}
			Configs.SevenDay recordSevenDay = Configs.CsvLoader.GetRecordSevenDay(day);
			if (recordSevenDay == null)
			{
				return false;
			}
			for (int j = 0; j < 4; j++)
			{
				if (j == 0)
				{
					// The base cycle compares the lifetime totalrechargecount, not a per-day
					// amount, with paycnt.
					if (Instance.GetDayAward(day - 1) && (Instance.GetPayAward(day - 1) || MainRole.Instance.totalrechargecount < recordSevenDay.paycnt))
					{
						continue;
					}
				}
				else if (j == 1)
				{
					System.Collections.Generic.List<AchieveData> showActivityAchieveList = AchieveMgr.Instance.GetShowActivityAchieveList(recordSevenDay.achieveGroup[0]);
					if (showActivityAchieveList == null)
					{
						continue;
					}
					// This stays true only if the scan breaks on an achievement that is reached
					// but unclaimed; otherwise the last index sets it false. An empty list skips
					// the loop and leaves it true, so that slot shows a hint.
					bool hasUnclaimed = true;
					for (int k = 0; k < showActivityAchieveList.Count; k++)
					{
						bool award = AchieveMgr.Instance.GetAward(showActivityAchieveList[k].id);
						bool reached = AchieveMgr.Instance.GetFlag(showActivityAchieveList[k].id);
						if (!award && reached)
						{
							break;
						}
						if (k == showActivityAchieveList.Count - 1)
						{
							hasUnclaimed = false;
						}
					}
					if (!hasUnclaimed)
					{
						continue;
					}
				}
				else if (j == 2)
				{
					// Runs the same scan for the second achievement group.
					System.Collections.Generic.List<AchieveData> showActivityAchieveList2 = AchieveMgr.Instance.GetShowActivityAchieveList(recordSevenDay.achieveGroup[1]);
					if (showActivityAchieveList2 == null)
					{
						continue;
					}
					bool hasUnclaimed = true;
					for (int l = 0; l < showActivityAchieveList2.Count; l++)
					{
						bool award = AchieveMgr.Instance.GetAward(showActivityAchieveList2[l].id);
						bool reached = AchieveMgr.Instance.GetFlag(showActivityAchieveList2[l].id);
						if (!award && reached)
						{
							break;
						}
						if (l == showActivityAchieveList2.Count - 1)
						{
							hasUnclaimed = false;
						}
					}
					if (!hasUnclaimed)
					{
						continue;
					}
				}
				else if (j == 3)
				{
					if (Instance.GetBuy(day - 1))
					{
						continue;
					}
					if (recordSevenDay.buyviplimit > MainRole.Instance.viplevel)
					{
						continue;
					}
					if (recordSevenDay.buyprice > MainRole.Instance.yuanbao)
					{
						continue;
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports whether any day has a hint, using the same four slot rules as ShowHintSpriteByDay. A
	/// missing record returns false at once and stops the scan of later days.
	/// </summary>
	public bool ShowHintSprite()
	{
		if (Instance.mSevernDayList == null)
		{
			return false;
		}
		if (Instance.IsSevenDayEx())
		{
			for (int i = 0; i < 7; i++)
			{
				Configs.SevenDayEx recordSevenDayEx = Configs.CsvLoader.GetRecordSevenDayEx(GetCurrSevenDayEx(i + 1));
				if (recordSevenDayEx == null)
				{
					return false;
				}
				// Skips days of the extended block that have not been reached yet.
				if (Instance.mSevernDayList.today < Instance.GetCurrSevenDayEx(i))
				{
					continue;
				}
				for (int j = 0; j < 4; j++)
				{
					if (j == 0)
					{
						int recharged = 0;
						if (Instance.mSevernDayListEx.dailyrechange.Count > i)
						{
							recharged = (int)Instance.mSevernDayListEx.dailyrechange[i];
						}
						if (Instance.GetDayAwardEx(i) && (Instance.GetPayAwardEx(i) || recharged < recordSevenDayEx.paycnt))
						{
							continue;
						}
					}
					else
					{
						if (j == 1)
						{
							continue;
						}
						if (j == 2)
						{
							continue;
						}
						if (j == 3)
						{
							if (Instance.GetBuyEx(i))
							{
								continue;
							}
							// Slot 3 is the last slot, so break here has the same effect as
							// continue.
							if (recordSevenDayEx.buyviplimit > MainRole.Instance.viplevel)
							{
								break;
							}
							if (recordSevenDayEx.buyprice > MainRole.Instance.yuanbao)
							{
								break;
							}
						}
					}
					return true;
				}
			}
		}
		else
		{
			int today = Instance.mSevernDayList.today;
			// Includes today itself: k is the zero-based flag index and k + 1 is the record id.
			for (int k = 0; k < today + 1; k++)
			{
				Configs.SevenDay recordSevenDay = Configs.CsvLoader.GetRecordSevenDay(k + 1);
				if (recordSevenDay == null)
				{
					return false;
				}
				for (int l = 0; l < 4; l++)
				{
					if (l == 0)
					{
						if (Instance.GetDayAward(k) && (Instance.GetPayAward(k) || MainRole.Instance.totalrechargecount < recordSevenDay.paycnt))
						{
							continue;
						}
					}
					else if (l == 1)
					{
						System.Collections.Generic.List<AchieveData> showActivityAchieveList = AchieveMgr.Instance.GetShowActivityAchieveList(recordSevenDay.achieveGroup[0]);
						if (showActivityAchieveList == null)
						{
							continue;
						}
						bool hasUnclaimed = true;
						for (int m = 0; m < showActivityAchieveList.Count; m++)
						{
							bool award = AchieveMgr.Instance.GetAward(showActivityAchieveList[m].id);
							bool reached = AchieveMgr.Instance.GetFlag(showActivityAchieveList[m].id);
							if (!award && reached)
							{
								break;
							}
							if (m == showActivityAchieveList.Count - 1)
							{
								hasUnclaimed = false;
							}
						}
						if (!hasUnclaimed)
						{
							continue;
						}
					}
					else if (l == 2)
					{
						System.Collections.Generic.List<AchieveData> showActivityAchieveList2 = AchieveMgr.Instance.GetShowActivityAchieveList(recordSevenDay.achieveGroup[1]);
						if (showActivityAchieveList2 == null)
						{
							continue;
						}
						bool hasUnclaimed = true;
						for (int n = 0; n < showActivityAchieveList2.Count; n++)
						{
							bool award = AchieveMgr.Instance.GetAward(showActivityAchieveList2[n].id);
							bool reached = AchieveMgr.Instance.GetFlag(showActivityAchieveList2[n].id);
							if (!award && reached)
							{
								break;
							}
							if (n == showActivityAchieveList2.Count - 1)
							{
								hasUnclaimed = false;
							}
						}
						if (!hasUnclaimed)
						{
							continue;
						}
					}
					else if (l == 3)
					{
						if (Instance.GetBuy(k))
						{
							continue;
						}
						if (Configs.CsvLoader.GetRecordSevenDay(k + 1).buyviplimit > MainRole.Instance.viplevel)
						{
							break;
						}
						if (recordSevenDay.buyprice > MainRole.Instance.yuanbao)
						{
							break;
						}
					}
					return true;
				}
			}
		}
		// No slot on any checked day had anything to show.
		return false;
	}
}
