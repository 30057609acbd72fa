/*
 * Holds the labels, sprites and buttons of the BuyDaoji purchase view, which TipsMoneyBuy fills in
 * and wires up.
 */
using UnityEngine;

public class TipsMoneyBuyDaoji : BaseUITransformShow {

    public UILabel mContent1;
    public UILabel mYuanbao;
    public UISprite mQuality;
    public UISprite mIcon;
    public UILabel mName;
    public UILabel mDesc;

    public GameObject OkBtn;
    public GameObject Ok5Btn;
    public GameObject CancelBtn;

    /// <summary>
    /// Assigns each callback as its button's only click handler, replacing any earlier one.
    /// TipsMoneyBuy calls this once, when it creates the view.
    /// </summary>
    public void SetBtnClickCallBack(UIEventListener.VoidDelegate okBtnCallBack, UIEventListener.VoidDelegate ok5BtnCallBack, UIEventListener.VoidDelegate cancelCallBack)
    {
        UIEventListener.Get(OkBtn).onClick = okBtnCallBack;
        UIEventListener.Get(Ok5Btn).onClick = ok5BtnCallBack;
        UIEventListener.Get(CancelBtn).onClick = cancelCallBack;
    }
}
