/*
 * Shows one guild in a guild list and reports clicks on its action button through a delegate
 * carrying the guild id. SetItem fills in the name, the level and an apply or cancel-apply label.
 * It also builds a member and requirement summary using the GuildLevel config row for the guild's
 * level.
 */
using UnityEngine;
using Configs;

public class createGuildItem : MonoBehaviour {

    public UILabel mName;
    public UISprite mLevelQuality;
    public UISprite mIcon;
    public UILabel mDesc;
    public GameObject mActionbutton;
    public UILabel mApplyLabel;
    public UILabel mLevel;
    public int mIndex;

    public delegate void DelegateOnActioinBtn(int index);
    public DelegateOnActioinBtn mDelegateOnActioinBtn;

	// Use this for initialization
	void Awake ()
    {
        // Subscribed with += so that any other onClick handler on the button is kept.
        UIEventListener.Get(mActionbutton).onClick += OnActioinBtn;
	}

    void OnActioinBtn(GameObject obj)
    {
        if (mDelegateOnActioinBtn != null)
        {
            mDelegateOnActioinBtn(mIndex);
        }


    }
	
	public void SetItem(MsgData_stGuildItemEx item)
    {
        Configs.GuildLevel record = CsvLoader.GetRecordGuildLevel(item.level);
        mIndex = item.guildid;
        mName.text = item.guildname;
        string  label = "申请";
        if(GuildDataMgr.Instance.InAppliyList(mIndex))
        {
            label = "取消申请";
        }
        mApplyLabel.text = label;
        mLevel.text = item.level.ToString();
        mDesc.text = string.Format("人数:{0}/{1}    需求等级:{2}    需求战力:{3}", item.member, record.maxmember, item.joinlevel, item.joinpower);
    }
}
