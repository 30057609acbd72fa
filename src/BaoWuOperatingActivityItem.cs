/*
 * A row widget for one Baowu activity task that forwards its two button clicks to callbacks,
 * passing itself so the owner can read the row's indices and goto target.
 */
using UnityEngine;

public class BaowuOperatingActivityItem : MonoBehaviour
{
    public UISprite mIcon;
    public UISprite mIconname;
    public UILabel mDesc;
    public GameObject mNoFinish;
    public GameObject mFinish;
    public GameObject mGetAward;
    public GameObject mBtnGoto;
    public UILabel mCount;

    public int mSubIndex;
    public int mIndex;
    public string mStrPanelGoto;

    public DelegateCallBack mCallbackBtnGoto;
    public DelegateCallBack mCallbackGetAward;

    void Awake()
    {
        // Wiring happens once in Awake, so the callback fields can be replaced later without
        // registering again; a click with no callback set does nothing.
        UIEventListener.Get(mBtnGoto).onClick = OnBtnGoto;
        UIEventListener.Get(mGetAward).onClick = OnGetAward;
    }

    //--------------------------------------------------
    public void OnBtnGoto(GameObject obj)
    {
        if (mCallbackBtnGoto != null)
            mCallbackBtnGoto(this);

    }
    public void OnGetAward(GameObject obj)
    {
        if (mCallbackGetAward != null)
            mCallbackGetAward(this);

    }

    #region delegate

    public delegate void DelegateCallBack(BaowuOperatingActivityItem item);

    #endregion
}
