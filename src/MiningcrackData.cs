/*
 * Holds the state one mining session shares, as a singleton created on first read of Instance: the
 * target role, the mine index, the chosen kuangdong row, the battle-result flags and the latest
 * self-hold reply from the server. The constructor subscribes to GE_MSG_GET_SELF_HOLDRESULT, so
 * the reply to GetMineralWarcraftSeftData replaces mMineralWarcraftSeftData when it arrives. Other
 * helpers read the kuangdong and VIPEffect tables to check the level gate and to work out how many
 * hold slots the player's VIP level unlocks. The remaining helpers turn the held mines into team
 * positions and card resource ids.
 */
using System.Collections.Generic;
using System.Linq;
using RENNOTIA;
using Configs;

public class MiningcrackData
{
    /// <summary>
    /// Instance creates this on its first read, with no locking, and every later read returns the
    /// same object.
    /// </summary>
    static MiningcrackData instance;

    public static MiningcrackData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MiningcrackData();
            }

            return instance;
        }

    }

    /// <summary>
    /// SelectMinecrackMsgBox sends roleID, cast to uint, together with mKuangDongData.Id when the
    /// player confirms, so both must be set before that dialog's confirm button is pressed.
    /// </summary>
    public int roleID;
    public int mMiningIndex;
    public Configs.kuangdong mKuangDongData;
    public string TempKuangDongRoleName;
    public bool IsBattleWin;
    public bool WaitToShowMsgBox;

    public MsgData_sRetMineralWarcraftSeft mMineralWarcraftSeftData = new MsgData_sRetMineralWarcraftSeft();

    public List<int> mFireTeam = new List<int>();
    public List<int> mBeAtkTeam = new List<int>();

    public MiningcrackData()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, OnMineralWarcarftSelfMsg);
    }

    /// <summary>
    /// Only the scalar fields and the chosen row are reset here. mFireTeam, mBeAtkTeam and the last
    /// server reply keep their contents.
    /// </summary>
    public void CleanUpAllData()
    {
        roleID = 0;
        mMiningIndex = 0;
        mKuangDongData = null;
        IsBattleWin = false;
        WaitToShowMsgBox = false;
        TempKuangDongRoleName = string.Empty;
    }

    /// <summary>
    /// WaitToShowMsgBox is raised only on a win and is cleared on a loss.
    /// </summary>
    public void OnBattleResult(bool isWin)
    {
        IsBattleWin = isWin;
        WaitToShowMsgBox = isWin;
    }

    public bool IsOpend()
    {
        return true;
    }

    /// <summary>
    /// strParam uses the "Type_Page_seatID" form that MyMinecrackSingleBtn builds, and only the
    /// first segment is read. The first kuangdong row of that type decides the result. If no row
    /// matches, the method returns true, and a first segment that is not a number makes int.Parse
    /// throw.
    /// </summary>
    public bool IsKuangDongUnLockByLevel(string strParam)
    {
        bool flag = true;
        string[] spValue = strParam.Split('_');
        int t = int.Parse(spValue[0]);
        CsvTable table = CsvMgr.Instance.loadFile("kuangdong");
        int level = MainRole.Instance.level;
        for (int i = 0; i < table.mList.Count; i++)
        {
            Configs.kuangdong mineAreaData = table.mList[i] as Configs.kuangdong;
            if (mineAreaData.Type == t)
            {
                // For example, with TypeLevel 30 and the player at level 25, a tip naming level 30
                // is shown and the method returns false.
                if (mineAreaData.TypeLevel > level)
                {
                    Tips.SetTipsText(string.Format("该矿区需要达到{0}级开放占领", mineAreaData.TypeLevel), string.Empty);
                    flag = false;
                }

                break;
            }
        }

        return flag;
    }

    public void GetMineralWarcraftSeftData()
    {
        NetLogicGame.Instance.SendGetMineralWarcraftSeftData();
    }

    private void OnMineralWarcarftSelfMsg(GameEvent ge, EventParameter ep)
    {
        mMineralWarcraftSeftData = ep.msgParameter as MsgData_sRetMineralWarcraftSeft;
    }

    /// <summary>
    /// Collects the distinct pos1–pos3 values of all held mines in the order they are first seen.
    /// For example, items (5,7,0) and (7,9,0) give [5,7,0,9].
    /// </summary>
    public List<byte> GetFireTeamGroup()
    {
        List<byte> teamGroup = new List<byte>();
        for (int i = 0; i < mMineralWarcraftSeftData.items.Count; i++)
        {
            MsgData_sMineralInfo mineData = mMineralWarcraftSeftData.items[i];
            if (!teamGroup.Contains(mineData.pos1))
            {
                teamGroup.Add(mineData.pos1);
            }

            if (!teamGroup.Contains(mineData.pos2))
            {
                teamGroup.Add(mineData.pos2);
            }

            if (!teamGroup.Contains(mineData.pos3))
            {
                teamGroup.Add(mineData.pos3);
            }
        }

        return teamGroup;
    }

    public void SaveFireTeamGroup(List<byte> fireGroup)
    {
        // The list is cleared first so that repeated saves do not build on each other.
        this.mFireTeam.Clear();
        fireGroup.ApplyAllItem(C =>
        {
            // First throws InvalidOperationException if no card in CardList has this ServerID.
            this.mFireTeam.Add(CardMgr.Instance.CardList.First(P => P.ServerID == C).ResID);
        });
    }

    /// <summary>
    /// The allowed slot count starts at 1 and rises with VIP level. For example, if slot 2 unlocks
    /// at VIP 3 and slot 3 at VIP 6, a VIP 5 player gets 2, and one held mine leaves a slot free
    /// when holdnum and warnum are both positive.
    /// </summary>
    public bool IsEmptyKuangDong(MsgData_sRetMineralWarcraftSeft data)
    {
        int maxCan = 1;
        int vipLevel = MainRole.Instance.viplevel;
        if(vipLevel >= GetKuangDongVipUnLockLevel(2))
        {
            maxCan = 2;
        }
        if (vipLevel >= GetKuangDongVipUnLockLevel(3))
        {
            maxCan = 3;
        }

        Dictionary<uint, MsgData_sMineralInfo> mineCrackDataDic = new Dictionary<uint, MsgData_sMineralInfo>();
        // The same mine index can appear more than once, so mines are counted by distinct index.
        data.items.ApplyAllItem(C =>
        {
            if (!mineCrackDataDic.ContainsKey(C.index))
            {
                mineCrackDataDic[C.index] = C;
            }
        });

        return mineCrackDataDic.Count < maxCan && data.holdnum > 0 && data.warnum > 0;
    }

    /// <summary>
    /// Returns the smallest VIPEffect id whose param1_11 equals pos, or 100 if no row matches.
    /// Callers compare that id against the player's VIP level.
    /// </summary>
    public int GetKuangDongVipUnLockLevel(int pos)
    {
        int minLevel = 100;
        CsvTable table = CsvMgr.Instance.loadFile("VIPEffect");
        table.mList.ApplyAllItem(C =>
        {
            VIPEffect data = C as VIPEffect;
            if (data.param1_11 == pos)
            {
                if (data.id < minLevel)
                {
                    minLevel = data.id;
                }
            }
        });

        return minLevel;
    }
}
