/*
 * Holds the player's recharge state in one shared instance, which the first Instance access
 * creates and fills with every Recharge record from the "Recharge" table, keyed by record id. Bit
 * fields record first-purchase status per item and bag status per VIP level. The hint methods
 * combine this state with daily-task, VIP-table and main-role data to decide whether to show a red
 * dot.
 */
using UnityEngine;
using Configs;
using System.Collections.Generic;


public class RechargeMgr
{
    static RechargeMgr s_instance = null;
    /// <summary>
    /// 使用的比特位来进行判断，如果充值无限制类型的item（比如：月卡、钻石），使用index位置的1表示不是首次,0表示仍是首次
    /// </summary>
    public int tp1_notfirst = 0;

    public int yueke1 = 0;

    public int yueke2 = 0;

    public int yueke3 = 0;

    /// <summary>
    /// 0:尚未达到含有奖励的充值上限 1:已经达到了含有奖励的充值上限，但是没有领取充值奖励
    /// 2:已经到达含有奖励的充值上限，已经领取充值奖励
    /// </summary>
    public sbyte tp2 = 0;

    /// <summary>
    /// 是否可以领取
    /// </summary>
    public sbyte cangettp2 = 0;

    /// <summary>
    /// 用来限制某个物品可以领取的最多的次数，下标为RECHARGE的id，该值为当前已经领取的次数
    /// </summary>
    public int gettp2count = 0;
    private Dictionary<int, Recharge> mData = new Dictionary<int, Recharge>();

    public uint vipbag = 0;
    public int flag = 0;

    public static RechargeMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                // Assigned before Init runs, so a call back into Instance during Init gets this
                // same object instead of creating another.
                s_instance = new RechargeMgr();
                s_instance.Init();
            }
            return s_instance;
        }
    }

    public void Init()
    {
        CsvTable table = CsvMgr.Instance.getTable("Recharge");
        foreach (int key in table.mIntMap.Keys)
        {
            Recharge item = CsvLoader.GetRecordRecharge(key);
            if (item != null)
            {
                mData[key] = item;
            }
        }
    }

    public Recharge GetRechargeByUIIndex(int index)
    {
        int count = Count();
        // Record ids must run from 1 to Count without gaps, because the indexer throws for a key
        // that is absent.
        for (int i = 1; i <= count; i++)
        {
            Recharge rechargData = mData[i];
            if (rechargData == null)
                continue;
            if (rechargData.order == index)
                return rechargData;
        }
        return null;
    }

    /// <summary>
    /// 月卡充值后副本的日常任务的提示
    /// </summary>
    public bool MonthCardHint()
    {
        int putuid = CsvMgr.GetGlobalConfig().monthcardputuId;
        int pzhizunid = CsvMgr.GetGlobalConfig().monthcardpzhizunId;
        int pzhongshenid = CsvMgr.GetGlobalConfig().monthcardpZhongShenId;
        DailyTask putu = CsvLoader.GetRecordDailyTask(putuid);
        DailyTask pzhizun = CsvLoader.GetRecordDailyTask(pzhizunid);
        DailyTask pzhongshen = CsvLoader.GetRecordDailyTask(pzhongshenid);

        bool ptPaward = DailyTaskMgr.Instance.GetAward(putu.id);
        bool ptPflag = DailyTaskMgr.Instance.GetFlag(putu.id);

        bool zzPaward = DailyTaskMgr.Instance.GetAward(pzhizun.id);
        bool zzPflag = DailyTaskMgr.Instance.GetFlag(pzhizun.id);

        bool zsPaward = DailyTaskMgr.Instance.GetAward(pzhongshen.id);
        bool zsPflag = DailyTaskMgr.Instance.GetFlag(pzhongshen.id);

        // The result is true as soon as any of the three tasks has its flag set while its award is
        // still unclaimed.
        if (ptPflag && (ptPaward == false))
        {
            return true;
        }
        {
            bool b = zzPflag && (zzPaward == false);
            if (b)
            {
                return true;
            }
        }
        if (zsPflag && (zsPaward == false))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断主界面的VIP提示
    /// </summary>
    public bool ISMainUIVipHint()
    {
        // Checks VIP levels 0 through the main role's level, inclusive; ISVipHint rejects any
        // level above the VIP level, so only reachable levels count.
        for (int i = 0; i <= RENNOTIA.MainRole.Instance.level; i++)
        {
            bool ishint = ISVipHint(i);
            if (ishint)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 每一个级别的VIP 限时优惠是否满足，如果满足，提示红点
    /// </summary>
    public bool ISVipHint(int level)
    {
        if (level > RENNOTIA.MainRole.Instance.viplevel)
            return false;
        // A level shows a hint only when its bag bit is unset, a VIP record exists, and yuanbao is
        // at least its discount.
        bool ishint = Instance.ISVipBag(level);
        if (ishint == false)
        {
            VIP vip = CsvLoader.GetRecordVIP(level);
            if (vip == null)
                return false;
            if (vip.discount > RENNOTIA.MainRole.Instance.yuanbao)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public Recharge GetRechargeByID(int index)
    {
        // Throws for an id that is not in the table, while GetRechargeByUIIndex returns null when
        // nothing matches.
        return mData[index];
    }

    /// <summary>
    /// 是否第一次
    /// </summary>
    public bool IsSC(int id)
    {
        // Bits count from id 1. For id 3 the bit is bit 2, so with tp1_notfirst = 4 the bit is set
        // and the result is false.
        return (tp1_notfirst >> (id - 1) & 1) == 0;
    }

    public int Count()
    {
        return mData.Count;
    }

    /// <summary>
    /// 是否有奖励
    /// </summary>
    public bool GetChouChongReward()
    {
        return RENNOTIA.MainRole.Instance.isReserved4Status(1);
    }

    public bool ISVipBag(int id)
    {
        // Unlike IsSC, bit index equals id, so vipbag = 5 marks levels 0 and 2.
        return ((vipbag >> id) & 1u) == 1u;
    }

}
