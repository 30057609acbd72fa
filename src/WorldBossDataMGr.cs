/*
 * Lazily created singleton holding world-boss state: the latest server snapshot (honor,
 * participation times, claimed-reward bits), boss HP values pushed onto the boss actor when a
 * world-boss map finishes loading, and a running total of damage dealt to the boss. The
 * constructor subscribes to the events that feed this state, so the first access to Instance is
 * what starts listening. Claim state is a bit mask in the snapshot, read by IsDailyTaskGeted and
 * set by SetDailyTaskActiveGet.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class WorldBossDataMGr
{

    static WorldBossDataMGr instance;

    public long MaxBossHp;


    public long TempBossHp;


    public MsgData_sGetWorldBoss mNetData;

    public bool IsDoubleAtkAdd;

    public IntSwith DamageInt = new IntSwith ();

    public WorldBossDataMGr ()
    {

        CoreEntry.gEventMgr.AddListener ( GameEvent.GE_DAMAGE_CHANGE, OnDamageChuange );
        CoreEntry.gEventMgr.AddListener ( GameEvent.GE_EVENT_AFTER_ALL_LOADED_OF_SCENE, OnActorBaseLoadComplete );
        CoreEntry.gEventMgr.AddListener ( GameEvent.GE_MSG_WORDBOSS_INFO, OnGetWordBossReq );
        CoreEntry.gEventMgr.AddListener ( GameEvent.GE_CLEANUP_USER_DATA, CleanUpData );


    }


    public static WorldBossDataMGr Instance
    {
        get
        {
            if ( instance == null )
            {
                instance = new WorldBossDataMGr ();
            }
            return instance;
        }
    }

    void CleanUpData ( GameEvent ev, EventParameter param )
    {
        mNetData = null;

    }

    public void GetWorldBossData ()
    {

        NetLogicGame.Instance.SendGetWordBossInfo ();
    }

    void OnGetWordBossReq ( GameEvent ge, EventParameter paream )
    {

        DataEvent ( paream );

        // DataEvent must run first because it compares the stored snapshot's times with the
        // incoming one, and this assignment replaces the old value.
        this.mNetData = paream.msgParameter as MsgData_sGetWorldBoss;
       
    }

    #region 数据统计
    private void DataEvent ( EventParameter param )
    {
        MsgData_sGetWorldBoss data = param.msgParameter as MsgData_sGetWorldBoss;
        // Nothing is reported for the first snapshot, since there is no earlier count to compare.
        if ( ( mNetData == null ) || ( data == null ) )
            return;
        if ( mNetData.times != data.times )
        {
            Dictionary<string, string> eventData = new Dictionary<string, string> { };
            eventData["actorId"] = MainRole.Instance.actorid.ToString ();
            eventData["参加次数"] = data.times.ToString ();
            eventData["更改时间"] = MainRole.Instance.GetServerCurTime ().ToString ( "yyyy-MM-dd HH:mm:ss" );
            DataAnalyser.instance.OnEvent ( "魔神再现参加次数", eventData );
        }       
    }
    #endregion
     


    public void OnWorldBossFire ( bool isDoubleAtkAdd )
    {
        // Starts a new fight: zeroing the damage total makes both slider values count only this
        // fight.
        DamageInt.Set ( 0 );
        IsDoubleAtkAdd = isDoubleAtkAdd;
    }

    void OnActorBaseLoadComplete ( GameEvent mge, EventParameter param )
    {
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc ( MainRole.Instance.mapid );

        if ( mapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.WORLDBOSS )
            return;

        ActorBase actor = CoreEntry.gGameMgr.GetBossActorBase ();
        if ( actor != null )
        {
            // The stored long HP values are cast to int for the actor and its health bar.
            actor.curHp = ( int ) TempBossHp;
            actor.CardAttr.MaxHP = ( int ) MaxBossHp;

            MonsterHeath mh = actor.GetComponent<MonsterHeath> ();

            mh.ResetHp ( ( int ) MaxBossHp, ( int ) TempBossHp );

        }

        
    }

    public float GetNewBossSliderValue ()
    {
        // Remaining fraction after this fight's damage, e.g. TempBossHp 800, damage 200 and
        // MaxBossHp 1000 give 0.6.
        float ret = (float)( TempBossHp -  DamageInt.Get ()) / (float)MaxBossHp;

        return ret;
    }

    public string GetBossSliderDistanceValue ()
    {

        float ret = (float)DamageInt.Get () / (float)MaxBossHp;

        ret *= 100;

        // NaN comes from 0/0, with no damage and MaxBossHp still zero, and is shown as 0.00%;
        // damage 250 of 1000 gives "25.00%".
        if ( float.IsNaN ( ret ) )
            ret = 0;

        return string.Format ( "{0}%", ret.ToString ( "0.00" ) );
    }

    void OnDamageChuange ( GameEvent ge, EventParameter param )
    {
        if ( SkillTargetSelector.IsBoss ( param.objParameter as ActorBase ) )
        {
            // intParameter2 carries the damage amount; hits on non-boss actors are ignored.
            DamageInt.Set ( DamageInt.Get () + param.intParameter2 );
        }
    }

    #region 魔神再现 活跃度奖励

    public bool IsGetAward ()
    {
        if ( mNetData == null )
            return false;

        bool ret = false;

        CsvTable mTable = CsvMgr.Instance.loadFile ( "WbDailyReward" );

        // Scans every reward row; a single row that the level allows, that is unclaimed and that
        // honor has reached is enough for true.
        mTable.mList.ApplyAllItem ( C =>
        {

            WbDailyReward data = C as WbDailyReward;

            if ( MainRole.Instance.level >= data.level && !IsDailyTaskGeted ( data.id ) && mNetData.honor >= data.accruedhonor )
            {
                ret = true;
            }


        }
        );

        


        return ret;
    }

    /// <summary>
    /// 领取了为真
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsDailyTaskGeted ( int id )
    {
        // Bit number id of awarddata is the claimed flag, e.g. awarddata 5 (binary 101) gives true
        // for id 2 and false for id 1.
        if ( ( ( ( uint ) 1 ) & ( mNetData.awarddata >> id ) ) > 0 )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 领取 活跃奖励，已领取的会主动 加上去。
    /// </summary>
    /// <param name="id"></param>
    public void SetDailyTaskActiveGet ( int id )
    {

        // Adding 1 << id only while the bit is clear is the same as setting it, e.g. 5 with id 1
        // becomes 7; an already set bit is left alone.
        if ( ( mNetData.awarddata >> id ) % 2 != 1 )
            mNetData.awarddata += ( ( uint ) 1 << id );

    }

    #endregion
}
