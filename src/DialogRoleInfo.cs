/*
 * Shows the player's profile popup: VIP level, name, level, fight power, experience bar and the
 * current and maximum values of tili and huoli. OnEnable fills the labels and subscribes to role
 * property events. It also starts a once-per-second countdown and asks the server for recovery
 * times. RoleData keeps those countdowns in static second counters. OnTimeUpdate decrements them
 * and formats them into the four timer labels. OnDisable unsubscribes and stops the countdown;
 * clicking the panel hides it.
 */
using UnityEngine;
using RENNOTIA;

/// <summary>
/// The counters are static, so their values persist while the panel is closed. OnTimeUpdate only
/// decrements them and never lets them drop below zero.
/// </summary>
public class RoleData
{
    static public int tili_singlelefttime = 0;//恢复单个体力
    static public int tili_totallefttime = 0;//恢复体力到最大
    static public int huoli_singlelefttime = 0;//恢复单个活力
    static public int huoli_totallefttime = 0;//恢复活力到最大
}
public class RoleInfo : MonoBehaviour 
{
    public UILabel mVip;
    public UISprite mIcon;
    public UILabel mName;
    public UILabel mLevel;
    public UILabel mEquipTopLevel;
    public UILabel mWujiangTopLevel;
	public UISlider mExp;
	public UILabel mExpLabel;
	public UILabel mZhanLiLabel;
	public UILabel mGongxun;
	public UILabel mTili;
	public UILabel mLaili;
	public UILabel mTilitperSecRecover;
	public UILabel mLailitperSecRecover;
	public UILabel mTilitperConRecover;
	public UILabel mLailitperConRecover;
	public UILabel mActorid;
	void Start () 
	{
        // Any click on the panel object closes it via onReturn.
        UIEventListener.Get(this.gameObject).onClick += onReturn;
	}
	void OnEnable()
	{
        // Sex value 1 selects one avatar; every other value selects the other.
        if (RENNOTIA.CardMgr.Instance.GetSex() == 1)
        {
            mIcon.spriteName = "ZY_tx1";
        }else{
            mIcon.spriteName = "ZY_tx2";
        }

		mVip.text = MainRole.Instance.viplevel.ToString();
		mName.text = MainRole.Instance.name;
		mZhanLiLabel.text = (RENNOTIA.CardMgr.Instance.getFightPower()).ToString();
        mEquipTopLevel.text = MainRole.Instance.level.ToString();
        mWujiangTopLevel.text = MainRole.Instance.level.ToString();
        mLevel.text = MainRole.Instance.level.ToString();
		CsvTable csv = CsvMgr.Instance.loadFile("ExpChar");
		// The ExpChar record for the current level gives the experience needed to advance.
		Configs.ExpChar expchar = csv.getRecord<Configs.ExpChar>(MainRole.Instance.level);
		mExpLabel.text = string.Format("{0}/{1}",MainRole.Instance.exp,expchar.Exp);
		// This skips the division when the requirement is zero. For example, 150 of 600 experience
		// gives a slider value of 0.25.
		if(expchar.Exp != 0)
		{
			mExp.value = (float)MainRole.Instance.exp/(float)expchar.Exp;
		}
		mTili.text = MainRole.Instance.tili.ToString() + "/" + MainRole.Instance.tili_max;
		mLaili.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max;
		mActorid.text = string.Format("(ID:{0})",MainRole.Instance.actorid.ToString());
		// Placeholders shown until the first tick writes real countdowns.
		mTilitperSecRecover.text = "00:00:00";
		mLailitperSecRecover.text = "00:00:00";

		// A single delayed call; OnTimeUpdate reschedules itself, which forms a one-second loop.
		Invoke("OnTimeUpdate", 1.0f);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);

        NetLogicGame.Instance.sendReqTiliRecoveryTime();
        NetLogicGame.Instance.sendReqHuoliRecoveryTime();
	}

	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);
		// Ends the self-rescheduling chain; the next OnEnable starts a new one.
		CancelInvoke("OnTimeUpdate");
	}

	/// <summary>
	/// Only the tili and huoli labels refresh on this event; the other fields stay as OnEnable set
	/// them.
	/// </summary>
	public void OnEventMainRoleProperty(GameEvent ge, EventParameter paramter)
	{
		mTili.text = MainRole.Instance.tili.ToString() + "/" + MainRole.Instance.tili_max;
		mLaili.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max;
	}

	public void onReturn(GameObject obj)
	{
		onOk();
	}
	
	public void onOk()
	{
		this.gameObject.SetActive(false);
	}

    public void onTieQuan()
    {
        TipsBuyMgr.Inistance.goVipPanel();
    }

	public void OnTimeUpdate()
	{
		// Counters stop at zero and are never decremented below it.
		if(RoleData.tili_singlelefttime > 0)
		{
			RoleData.tili_singlelefttime--;
		}
		if(RoleData.huoli_singlelefttime > 0)
		{
			RoleData.huoli_singlelefttime--;
		}
		mTilitperSecRecover.text =  RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(RoleData.tili_singlelefttime).ToString("HH:mm:ss");
		mLailitperSecRecover.text = RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(RoleData.huoli_singlelefttime).ToString("HH:mm:ss");
		
		string tili_str = string.Empty;
		string huoli_str = string.Empty;
		if(RoleData.tili_totallefttime > 0)
			RoleData.tili_totallefttime--;
		if(RoleData.huoli_totallefttime > 0)
			RoleData.huoli_totallefttime--;
		
		// At zero or below the full-state text replaces the countdown.
		if(RoleData.tili_totallefttime <= 0)
		{
			tili_str = "已满";
		}
		else
		{
			tili_str = RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(RoleData.tili_totallefttime).ToString("HH:mm:ss");
		}
		
		if(RoleData.huoli_totallefttime <= 0)
		{
			huoli_str = "已满";
		}
		else
		{
			huoli_str =  RENNOTIA.ChoukaWnd.GetDateTimeBySeconds(RoleData.huoli_totallefttime).ToString("HH:mm:ss");
		}
		
		mTilitperConRecover.text =tili_str;
		mLailitperConRecover.text = huoli_str;
		// Reschedules the next tick, keeping the loop alive until CancelInvoke runs.
		Invoke("OnTimeUpdate", 1.0f);
	}
}
