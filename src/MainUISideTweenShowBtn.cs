/*
 * Toggle button for one side's group. Its IsShow flag is persisted in PlayerPrefs per area and per
 * actor, and decides in Init whether the side opens or collapses. Each click flips the state
 * through the side's show and hide calls and rotates the arrow. UpdateTipsActive lights a marker
 * when any button in the side shows its hint object.
 */
using RENNOTIA;
using UnityEngine;

public class MainUISideTweenShowBtn : MonoBehaviour
{
    public MainUIAreaType mTargetType;

    public MainUISide mMainUISide;

    public GameObject mTipsObj;

    public GameObject RotatorTips;

    /// <summary>
    /// The key combines the enum name, "ShowStatus" and the actor id, so each character keeps its
    /// own state.
    /// </summary>
    private string TempSaveKey
    {
        get { return mTargetType + "ShowStatus" + MainRole.Instance.actorid; }
    }

    public bool IsShow
    {
        get
        {
            // Defaults to 0, so a side stays collapsed until it is opened once.
            return PlayerPrefs.GetInt(TempSaveKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(TempSaveKey, value == false ? 0 : 1);
        }
    }

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickSelf;
    }

    #region UpdateHit

    public void UpdateTipsActive()
    {
        bool isActive = false;

        mMainUISide.BtnItemGroup.ApplyAllItem(C =>
        {
            // Once any button's hint is active, isActive stays true.
            if (C.mHitObj.activeSelf)
            {
                isActive = true;
            }
        });
        mTipsObj.SetActive(isActive);
    }

    #endregion

    public void Init()
    {
        if (IsShow)
        {
            mMainUISide.TweenShowBtnGroup(true);
        }
        else
        {
            mMainUISide.TweenHideBtnGroup();
        }
        SetTipsObjRotation(IsShow, true);
    }

    private void OnClickSelf(GameObject go)
    {
        // The flag is not written here; the side's calls with isSaveStatus true store it.
        bool isShow = !IsShow;
        SetTipsObjRotation(isShow, true);

        if (isShow)
        {
            mMainUISide.TweenShowBtnGroup(true, true);
        }
        else
        {
            mMainUISide.TweenHideBtnGroup(true);
        }
    }

    private void SetTipsObjRotation(bool isShow, bool isAnim)
    {
        float AnimTime = isAnim == false ? 0 : mMainUISide.AnimTime;
        // The arrow turns to 180 degrees when open and 0 when closed; Init animates this as well.
        TweenRotation.Begin(RotatorTips, AnimTime, Quaternion.Euler(new Vector3(0, 0, isShow == false ? 0 : 180)));
    }
}
