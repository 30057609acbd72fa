/*
 * Shows the equipment screen for the card selected in EquipDataMgr. On enable it fills in the
 * card's name, star value and camp icon, plays a scale-in tween on ScaleContainer, and requests
 * the shared top bar 0.1 s later. Toggles switch between sub panels by an index read from the
 * toggle's name. Leaving plays the scale-out tween and then deactivates the panel.
 */
using UnityEngine;

using Configs;
using RENNOTIA;

public class EquipSuitPanel : PanelBase
{

    /// <summary>
    /// m_toggles and m_SubPanels are parallel arrays: OnToggleStateChange uses one index for both,
    /// so m_SubPanels needs at least as many entries as m_toggles.
    /// </summary>
    public UIToggle[] m_toggles = null;
    public GameObject[] m_SubPanels = null;
    public UILabel mCardName = null;
    public UISliderEx mCardStar = null;
    public UISprite mCountry = null;
    public UISprite mElement = null;
    private CommonTopBar m_CommonTopBar = null;
    public GameObject mBackground = null;
    public override void OnReturnPrePanel(bool hasEffect)
    {
        // m_CommonTopBar is only set by DelayShowTopBar, 0.1 s after enable, so returning sooner
        // than that finds it null.
        if (m_CommonTopBar != null)
            m_CommonTopBar.Hide(true);
        // When no previous panel can be restored, the card info panel is shown instead.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
        }
    }


    private void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
        GuidDataMgr.SendMsgToGuideMgr("EquipSuitPanel");
    }

    //WindowMgr Interface
    public override string getPanelName()
    {
        return "装备大师";
    }

    public void OnToggleStateChange(GameObject obj)
    {
        int index = 0;
        // The first two characters of the toggle's name give the index, so "01Tab" turns on toggle
        // 1 and its sub panel. If those characters are not a number, nothing changes.
        if (int.TryParse(obj.name.Substring(0, 2), out index))
        {
            for (int i = 0; i < this.m_toggles.Length; ++i)
            {
                this.m_toggles[i].value = (i == index);
                this.m_SubPanels[i].SetActive(i == index);
            }
        }
    }
    public void StartTweenScale()
    {
        InitData();
        this.StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }
    void OnWindowShowFinish(GameObject obj)
    {

    }
    //初始化界面数据
    public void InitData()
    {
        int cardItemId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cardProperty = CardMgr.Instance.getCard(cardItemId);
        this.mCardName.text = cardProperty.CardRecord.name;
        this.mCardStar.CurValue = cardProperty.StarLevel;
        // Camps 1 to 4 each set an icon; any other value leaves the previous sprite in place.
        switch (cardProperty.CardRecord.cardCamp)
        {
            case 1:
                mCountry.spriteName = "WJ_wgg_icon";
                break;
            case 2:
                mCountry.spriteName = "WJ_sg_icon";
                break;
            case 3:
                mCountry.spriteName = "WJ_wg_icon";
                break;
            case 4:
                mCountry.spriteName = "WJ_qx_icon";
                break;
        }
    }
    void OnHideFinish(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }
    void Awake()
    {
    }
    void OnEnable()
    {
        Invoke("DelayShowTopBar", 0.1f);
        StartTweenScale();
    }
    void OnDisable()
    {

    }

    //界面退出
    public void OnReturn(GameObject obj)
    {
        // Once the tween ends, OnHideFinish deactivates the object, which in turn runs OnDisable.
        StartTweenScaleHide(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
