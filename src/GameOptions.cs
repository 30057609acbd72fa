/*
 * Options dialog whose tabbed pages live in m_Items and are switched by the buttons in ItemBtns.
 * Show plays the open tween and, once it ends, shows the page named by the static m_CurrentType,
 * so the last tab persists between openings. With the static ShowCurreny flag set, the tab
 * buttons' rendering is turned off. OnExit tweens out, hides all pages, clears ShowCurreny and
 * closes the dialog.
 */
using RENNOTIA;
using UnityEngine;
using Configs;
public class GameOptions:PanelBase
{
    public GameObject m_SmallBG;
    public GameObject[] ItemBtns;
    public OptionItem[] m_Items;
    public enum OPTIONTYPE
    {
        INFO,
        CURRENCY,
        Settings
    }
    public static OPTIONTYPE m_CurrentType;
    public static bool ShowCurreny;

    void Start()
    {
        for (int i = 0; i < ItemBtns.Length; i++)
        {
            UIEventListener.Get(ItemBtns[i]).onClick = OnClickToggle;
        }
    }
    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        if (ShowCurreny)
        {
            for (int i = 0; i < ItemBtns.Length; i++)
            {
                CommonTools.SetRenderActive(ItemBtns[i].transform, false);
            }
        }
        else
        {
            for (int i = 0; i < ItemBtns.Length; i++)
            {
                CommonTools.SetRenderActive(ItemBtns[i].transform, true);
            }
        }
        TweenShowDialogAnim(m_SmallBG,()=>{
            ShowOption(m_CurrentType);
        });
    }
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
    }

    void OnClickToggle(GameObject obj)
    {
        // A button name matching none of the three falls back to INFO; clicking the tab already
        // shown does nothing.
        OPTIONTYPE type = OPTIONTYPE.INFO;
        if (obj.name.Equals("Info"))
        {
            type = OPTIONTYPE.INFO;
        }
        else if (obj.name.Equals("Currency"))
        {
            type = OPTIONTYPE.CURRENCY;
        }
        else if (obj.name.Equals("Settings"))
        {
            type = OPTIONTYPE.Settings;
        }
        if (type == m_CurrentType)
            return;
        ShowOption(type);
    }
    void ShowOption(OPTIONTYPE type)
    {
        m_CurrentType = type;
        for (int i = 0; i < m_Items.Length; i++)
        {
            CommonTools.SetRenderActive(m_Items[i].transform, false);
            m_Items[i].Hide();
        }
        // m_Items is indexed by the enum value, so its order must be INFO, CURRENCY, Settings (0,
        // 1, 2).
        CommonTools.SetRenderActive(m_Items[(int)m_CurrentType].transform, true);
        m_Items[(int)m_CurrentType].Show();
    }
    public void OnExit()
    {
        TweenHideDialogAnim(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            CommonTools.SetRenderActive(m_Items[i].transform, false);
            m_Items[i].Hide();
        }
        // Reset here so a later opening shows the tab buttons unless the flag is set again.
        ShowCurreny = false;
        MainPanelMgr.Instance.HideDialog("GameOptions");
    }
}
