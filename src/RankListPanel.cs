/*
 * Shared parts of the ranking lists: BaseRankChild is the base of a ranking row and shows its rank
 * either as a numbered sprite or as a label, and RankButton is a tab that forwards clicks to a
 * RankListPanel and highlights itself when its type is the selected one.
 */
using Configs;
using UnityEngine;


public class BaseRankChild : MonoBehaviour
{
    public UISprite RankNumSprite { get; set; }
    private UILabel RankNumLabel;
    public virtual void Awake()
    {
        RankNumSprite = transform.FindChild("RankNumIcon").GetComponent<UISprite>();
        RankNumLabel = transform.FindChild("Label_RankNum").GetComponent<UILabel>();
    }

    public void ShowRankNum(int index)
    {
        // Ranks up to 3 use the sprite PHB_Icon_0 plus the rank, e.g. 2 gives PHB_Icon_02, and
        // clear the label; higher ranks hide the sprite and print the number.
        if (index <= 3)
        {
            RankNumSprite.gameObject.SetActive(true);
            string iconName = "PHB_Icon_0" + index;
            RankNumSprite.spriteName = iconName;
            CommonTools.SetText(RankNumLabel, string.Empty);
        }
        else
        {
            RankNumSprite.gameObject.SetActive(false);
            CommonTools.SetText(RankNumLabel, index);
        }
    }
}

public class RankButton : MonoBehaviour
{
    UIButton mBtn;
    RankListPanel mParent;
    RankType mRankType;
    public GameObject ActiveBg;
    public UILabel mLabel;
    Color activeColor = new Color(1, 1, 1);//白色
    Color disableColor = new Color(0.6784314f, 0.79607844f, 0.99607843f);//蓝色
    void Start()
    {
        ActiveBg = transform.FindChild("ActiveSprite").gameObject;
        mLabel = transform.FindChild("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// OnClick forwards through mParent, so this has to run before the first click.
    /// </summary>
    public void SetBtnType(RankListPanel parent, RankType mBtnType)
    {
        mParent = parent;
        mRankType = mBtnType;
    }

    void OnClick()
    {
        mParent.OnRankBtnClick(mRankType);
    }

    public void SetSelectActiveStatus(RankType type)
    {
        // Highlighted only when the given type equals this button's type: background shown and
        // white text, otherwise hidden and blue.
        bool active = mRankType == type ? true : false;
        ActiveBg.gameObject.SetActive(active);
        mLabel.color = active ? activeColor : disableColor;
    }
}
