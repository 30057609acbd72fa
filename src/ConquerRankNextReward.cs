/*
 * Awake finds the rank labels and two reward slots by child path and wires input. Clicking the
 * backdrop sprite plays the hide tween, then closes the dialog. Pressing a reward slot opens an
 * item tip at the slot's position, and releasing it hides the tip. Each slot's object name is
 * parsed as the item ID, so whatever fills the slots must give them numeric names.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ConquerRankNextReward : PanelBase
{
    public GameObject m_BgSprite;
    public GameObject m_BG;
    public UILabel m_RankNum;
    public UILabel m_DestRankNum;
    public GameObject m_Reward0;
    public UISprite m_RewardIcon0;
    public UILabel m_RewardNum0;
    public GameObject m_Reward1;
    public UISprite m_RewardIcon1;
    public UILabel m_RewardNum1;

    void Awake()
    {
        Transform panelTransform = transform;
        m_BgSprite = panelTransform.FindChild("Sprite").gameObject;
        m_BG = panelTransform.FindChild("BG").gameObject;
        m_RankNum = panelTransform.FindChild("BG/LabelRank").GetComponent<UILabel>();
        m_DestRankNum = panelTransform.FindChild("BG/LabelNextRank").GetComponent<UILabel>();
        m_Reward0 = panelTransform.FindChild("BG/Center/Reward0").gameObject;
        m_RewardIcon0 = panelTransform.FindChild("BG/Center/Reward0/RewardIcon0").GetComponent<UISprite>();
        m_RewardNum0 = panelTransform.FindChild("BG/Center/Reward0/RewardNum0").GetComponent<UILabel>();
        m_Reward1 = panelTransform.FindChild("BG/Center/Reward1").gameObject;
        m_RewardIcon1 = panelTransform.FindChild("BG/Center/Reward1/RewardIcon1").GetComponent<UISprite>();
        m_RewardNum1 = panelTransform.FindChild("BG/Center/Reward1/RewardNum1").GetComponent<UILabel>();
        UIEventListener.Get(m_BgSprite).onClick = OnClickExit;
        UIEventListener.Get(m_Reward0).onPress = OnPressItem;
        UIEventListener.Get(m_Reward1).onPress = OnPressItem;
    }

    void OnEnable()
    {
        // Plays the show tween with no callback each time the dialog is enabled.
        TweenShowDialogAnim(m_BG, null);
    }

    #region Events

    void OnClickExit(GameObject obj)
    {
        TweenHideDialogAnim(m_BG, delegate { MainPanelMgr.Instance.HideDialog("ConquerRankNextReward", true); });
    }

    void OnPressItem(GameObject obj, bool state)
    {
        if (state)
        {
            // The name must be a plain integer, or int.Parse throws. A slot named "1001" shows the
            // tip for item 1001.
            int itemID = int.Parse(obj.name);
            var tip = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            tip.SetDetail(obj.transform.position, itemID);
        }
        else
        {
            // Releasing the press hides the tip the press opened.
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }
    #endregion

    public void Show()
    {
    }
}
