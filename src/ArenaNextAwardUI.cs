/*
 * Dialog that scales its small background in when enabled and scales it out on return, then asks
 * MainPanelMgr to hide it. Pressing either of two item icons shows an item tip while held and
 * hides the tip on release.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class ArenaNextAwardUI : PanelBase
{
    public GameObject   m_SmallBG;
    public UILabel      m_LabelRank;
    public UILabel      m_LabelNextRank;

    public UISprite     m_SpriteIcon0;
    public UISprite     m_SpriteQuality0;
    public UILabel      m_LabelItemNum0;
    public UILabel      m_LabelName0;

    public UISprite     m_SpriteIcon1;
    public UISprite     m_SpriteQuality1;
    public UILabel      m_LabelItemNum1;
    public UILabel      m_LabelName1;

    void Start()
    {
    	UIEventListener.Get(m_SpriteQuality0.gameObject).onPress = OnItemPress;
        UIEventListener.Get(m_SpriteQuality1.gameObject).onPress = OnItemPress;
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {
        
    }
    
    public void OnRenturnClick()
    {
    	StartTweenScaleHide(m_SmallBG,OnHideFinish);
    }
        
    void OnHideFinish(GameObject obj)
    {
        // Hiding waits for the end of the scale-out tween, so the animation plays before the
        // dialog goes away.
        MainPanelMgr.Instance.HideDialog("ArenaNextAwardUI",true);
    }
    
    void OnItemPress(GameObject obj,bool state)
    {
    	// The pressed object's name must be a decimal item id, because int.Parse throws
    	// FormatException otherwise. The name is parsed on release as well as on press.
    	int itemid = int.Parse(obj.name);
    	if (state) {
            
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips",true);
            tips.SetDetail(obj.transform.position, itemid);
    	}else{            
    	    MainPanelMgr.Instance.HideDialog("ItemTips",true);
    	}
    }
    
}
