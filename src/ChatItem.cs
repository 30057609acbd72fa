/*
 * Fills one chat row. SetItem writes the colored sender name into a tip label and shows a VIP
 * badge only when nVip equals 1. It then hands the message body to a child ChatItemEx, which lays
 * out text and emoticons, and positions the name and badge against the head icon. Awake must run
 * first, because it finds every child widget by path and attaches a click handler that only logs
 * to the name label, icon and badge.
 */
using Configs;
using UnityEngine;

public class ChatItem : MonoBehaviour
{
    private UISprite background;

    private UILabel tipLabel = null;
    private UILabel contentLabel = null;
    private UILabel contentEmotion = null;

    private UIFont fontLabel = null;
    private UIFont fontEmotion = null;

    private ChatItemEx citem = null;
    private UISprite icon = null;
    private UISprite vip = null;

    /// <summary>
    /// Each child is found by a fixed path under Container. If any path is missing, FindChild
    /// returns null and reading gameObject from it throws. The fonts are read from the labels that
    /// were just found, so they must be fetched last.
    /// </summary>
    private void Awake()
    {
        GameObject gameObject = base.transform.FindChild("Container/Background").gameObject as GameObject;
        this.background = (gameObject.GetComponent<UISprite>() as UISprite);

        GameObject go1 = base.transform.FindChild("Container/ContentLabel").gameObject as GameObject;
        this.contentLabel = (go1.GetComponent<UILabel>() as UILabel);

        GameObject go3 = base.transform.FindChild("Container/ContentEmotion").gameObject as GameObject;
        this.contentEmotion = (go3.GetComponent<UILabel>() as UILabel);

        {
            GameObject go2 = base.transform.FindChild("Container/TipLabel").gameObject as GameObject;
            this.tipLabel = (go2.GetComponent<UILabel>() as UILabel);
            UIEventListener.Get(go2.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClick);  
        }       

        GameObject go4 = base.transform.FindChild("Container/ChatItem").gameObject as GameObject;
        this.citem = (go4.GetComponent<ChatItemEx>() as ChatItemEx);

        {
            GameObject go5 = base.transform.FindChild("Container/icon").gameObject as GameObject;
            this.icon = (go5.GetComponent<UISprite>() as UISprite);
            UIEventListener.Get(icon.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClick);
        }

        {
            GameObject go6 = base.transform.FindChild("Container/vip").gameObject as GameObject;
            this.vip = (go6.GetComponent<UISprite>() as UISprite);
            UIEventListener.Get(vip.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClick);
        }
        

        this.fontLabel = this.contentLabel.bitmapFont;
        this.fontEmotion = this.contentEmotion.bitmapFont;
    }

    private void OnClick(GameObject gameobject)
    {
        RENNOTIA.LogMgr.UnityLog("click");
    }
        
    /// <summary>
    /// With the badge shown and a left pivot, the badge sits at the icon's x and the name starts
    /// right after it: an icon at x 40 and a 20-pixel badge put the name at 60. With any other
    /// pivot, the name takes the icon's x and the badge moves left of it by the name label's width.
    /// Without the badge, only the name moves, to the icon's x.
    /// </summary>
    private void ResizeName()
    {
        bool bShow = this.vip.gameObject.activeSelf;
        if (bShow == true)
        {
            Vector3 t = this.tipLabel.transform.localPosition;
            Vector3 v = this.vip.transform.localPosition;
            Vector3 iv = this.icon.transform.localPosition;
            v.x = iv.x;

            if (this.citem.itemPivot == UIWidget.Pivot.Left)
            {
                Vector3 v32 = this.icon.transform.localPosition;
                v.x = v32.x;
                t.x = v.x + this.vip.width;
            }
            else
            {
                
                Vector3 v32 = this.icon.transform.localPosition;
                t.x = v32.x;
                v.x = t.x - this.tipLabel.width;
            }
         

            this.tipLabel.transform.localPosition = t;
            this.vip.transform.localPosition = v;
        }
        else
        {
            Vector3 v = this.tipLabel.transform.localPosition;
            v.x = this.icon.transform.localPosition.x;
            this.tipLabel.transform.localPosition = v;
        }
    }
    /// <summary>
    /// The name gets two leading spaces and an NGUI color tag closed by [-]. Setting citem.text
    /// rebuilds the body layout. ResizeName must run last, because it reads the badge's active
    /// state set just above.
    /// </summary>
    public void SetItem(string name, string strContent, int nVip)
    {
        this.tipLabel.text = "  " + "[61ffd8]" + name + "[-]";
        this.vip.gameObject.SetActive(nVip == 1);
        this.citem.text = strContent;
        ResizeName();
    }
}
