/*
 * Acts as one row of the guild member list: it holds the row's widgets and forwards a click on its
 * icon to mDelegateOnActioinBtn with mIndex, which the member panel sets to the member's actor id.
 */
using UnityEngine;


public class GuildInfoItem : MonoBehaviour
{

    public UILabel mName;
    public UISprite mLevelQuality;
    public UISprite mIcon;
    public UILabel mDesc;
    public UILabel mLevel;
    public UISprite mPos;

    public UIButton m_ButtonChallenge;

    public int mIndex;

    public delegate void DelegateOnActioinBtn(int index);
    public DelegateOnActioinBtn mDelegateOnActioinBtn;

    void Awake()
    {
        UIEventListener.Get(mIcon.gameObject).onClick = OnActioinBtn;

    }

    void OnActioinBtn(GameObject obj)
    {
        if (mDelegateOnActioinBtn != null)
        {
            mDelegateOnActioinBtn(mIndex);
        }
    }
}
