/*
 * Handles one recharge tier in a list. Awake caches its widgets and hooks its own click, and a
 * click starts a purchase of mRechargeID through DataAnalyser.Pay. A static flag then blocks
 * clicks on this and every other item for two seconds.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class RechargeItem : MonoBehaviour
{
    private UISprite background;             //底板

    public UISprite icon;                    //图标
    public UILabel name;                     //名称
    public UILabel desc;                     //描述
    public UILabel price;                    //价格
    public UISprite flag;                    //自选充值档位标记
    public UITexture effectTex;              //特效贴图

    /// <summary>
    /// Static, so it is shared by every RechargeItem. Enabling any item clears it, and so does
    /// Reset.
    /// </summary>
    public static bool mReset;

    public int mRechargeID = 1;

    private void Awake()
    {
        // The local gameObject hides the component property, which is why this.gameObject is used
        // below.
        GameObject gameObject = transform.FindChild("icon").gameObject;
        icon = gameObject.GetComponent<UISprite>();

        gameObject = transform.FindChild("name").gameObject;
        name = gameObject.GetComponent<UILabel>();

        gameObject = transform.FindChild("descBg/desc").gameObject;
        desc = gameObject.GetComponent<UILabel>();

        gameObject = transform.FindChild("price").gameObject;
        price = gameObject.GetComponent<UILabel>();

        gameObject = transform.FindChild("flag").gameObject;
        flag = gameObject.GetComponent<UISprite>();

        gameObject = transform.FindChild("Texture").gameObject;
        effectTex = gameObject.GetComponent<UITexture>();

        // += adds to any existing click handler on this object rather than replacing it.
        UIEventListener.Get(this.gameObject).onClick += OnItemBtnClick;
    }

    void OnEnable()
    {
        mReset = false; 
    }

    void OnItemBtnClick(GameObject gameobject)
    {
        if (mReset)
        {
            return;
        }
        mReset = true;
        // Invoke calls Reset by name after 2 seconds, which allows clicks again.
        Invoke("Reset", 2.0f);

        LogMgr.UnityLog("click");
        goBuy();
    }

    void Reset()
    {
        Debug.LogError(mReset);
        mReset = false;
    }

    public void goBuy()
    {
        Configs.Recharge recharge = RechargeMgr.Instance.GetRechargeByID(mRechargeID);

        LogMgr.UnityLog("充值USD:" + recharge.usdprice);

        DataAnalyser.instance.Pay(1, recharge.id);
    }
}
