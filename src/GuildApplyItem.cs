/*
 * A list row that passes clicks on its action button to the assigned DelegateOnActioinBtn, with
 * the row's mIndex. When no delegate is assigned, the click does nothing.
 */
using UnityEngine;

public class GuildApplyItem : MonoBehaviour
{
    public UILabel mName;
    public UISprite mLevelQuality;
    public UISprite mIcon;
    public UILabel mDesc;
    public GameObject mActionbutton;
    public UILabel mLevel;
    public int mIndex;
    public DelegateOnActioinBtn mDelegateOnActioinBtn;
    public delegate void DelegateOnActioinBtn(int index);

    void Awake()
    {
        UIEventListener.Get(mActionbutton.gameObject).onClick = this.OnActioinBtn;
    }

    private void OnActioinBtn(GameObject obj)
    {
        if (mDelegateOnActioinBtn != null)
        {
            mDelegateOnActioinBtn(mIndex);
        }
    }
}
