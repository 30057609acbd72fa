/*
 * A selectable button for one mining-area level. Init binds the level and a click callback. A
 * click fires the callback only while the highlight sprite is hidden. UpdateSelectStatus shows
 * that sprite only when the given level matches this button's level.
 */
using UnityEngine;

public class MiningAreaBtn : MonoBehaviour
{
    /// <summary>
    /// 返回点击对象
    /// </summary>
    /// <param name="btn"></param>
    public delegate void ClickBtnCallBack(MiningAreaBtn btn);

    public UISprite mActiveSprite;
    public MiningAreaLevel mLevelType;
    ClickBtnCallBack ClickCallBack;
    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickSelf;
    }

    public void Init(MiningAreaLevel levelType, ClickBtnCallBack clickCallBack)
    {
        mLevelType = levelType;
        ClickCallBack = clickCallBack;
    }

    /// <summary>
    /// 自己被点击时
    /// </summary>
    /// <param name="go"></param>
    public void OnClickSelf(GameObject go)
    {
        // The active sprite also serves as the selected flag, so clicking the level that is
        // already selected does nothing.
        if (ClickCallBack != null && !mActiveSprite.gameObject.activeSelf)
        {
            ClickCallBack(this);
        }
    }

    /// <summary>
    /// 刷新选择状态
    /// </summary>
    /// <param name="selectLevel"></param>
    public void UpdateSelectStatus(MiningAreaLevel selectLevel)
    {
        mActiveSprite.gameObject.SetActive(selectLevel == mLevelType);
    }
}
