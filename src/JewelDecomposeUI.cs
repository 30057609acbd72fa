/*
 * A dialog for breaking down jewels by quality, with one toggle per quality tier. Each toggle
 * click rebuilds a preview: it totals the soul value of every matching jewel in the bag and keeps
 * their item ids. The decompose button then packs the toggle states into a bit mask, sends it in a
 * one-key refine request, closes the dialog and hands the kept ids to the registered callback.
 * Opening and closing run the base panel's scale tweens on the small background.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class JewelDecomposeUI : PanelBase
{
    public GameObject m_SmallBG;
    public UIToggle[] m_Toggles;
    public UILabel m_LabelNumber;
    public UIButton m_ButtonDecompose;

    public delegate void DecomposeCallback(List<int> jewelList);
    private DecomposeCallback m_DecomposeCallback;

    /// <summary>
    /// Toggle index i maps to bit 1 &lt;&lt; (i + 1), so bit 0 is never used; checking toggles 0
    /// and 2 gives 2 | 8 = 10.
    /// </summary>
    private int[] m_BitArr = new int[] { 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5 };
    /// <summary>
    /// Filled only by OnToggleClick, with one entry per matching jewel, so the same item id can
    /// appear more than once.
    /// </summary>
    private List<int> m_DecomposeIDs = new List<int>();

	// Use this for initialization
    protected void Start()
    {
        UIEventListener.Get(m_ButtonDecompose.gameObject).onClick = OnDecomposeClick;
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            UIEventListener.Get(m_Toggles[i].gameObject).onClick = OnToggleClick;
        }
    }

    public DecomposeCallback JewelCompCallback
    {
        set
        {
            m_DecomposeCallback = value;
        }

        get
        {
            return m_DecomposeCallback;
        }
    }

    /// <summary>
    /// A toggle's quality is its GameObject name parsed as an int plus 2, so a toggle named "1"
    /// selects quality 3. Jewels with a non-zero mRoleID are skipped. The soul value comes from the
    /// gem description for that item id at the jewel's own level.
    /// </summary>
    private void OnToggleClick(GameObject obj)
    {
        List<int> qualityes = new List<int>();
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            if (m_Toggles[i].value)
            {              
                qualityes.Add(int.Parse(m_Toggles[i].gameObject.name) + 2);
            }
        }
        m_DecomposeIDs.Clear();
        int sum = 0;
        List<ItemDataInfo> jewels = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_JEWEL);
        for (int i = 0; i < jewels.Count; ++i)
        {
            if (jewels[i].ItemEquipAttr.mRoleID != 0)
            {
                continue;
            }
            if (qualityes.Contains(jewels[i].ItemConfig.itemQuality))
            {
                Configs.gem gem = JewelMgr.Instance.TryGetGemDesc(jewels[i].ItemConfig.itemID, jewels[i].ItemEquipAttr.mLevel);
                sum += gem.soul;
                m_DecomposeIDs.Add(jewels[i].ItemConfig.itemID);
            }
        }
        m_LabelNumber.text = sum.ToString();
    }

    /// <summary>
    /// The mask is rebuilt from the current toggle states, but the ids passed to the callback are
    /// the ones gathered by the last toggle click.
    /// </summary>
    private void OnDecomposeClick(GameObject obj)
    {
        int value = 0;
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            if (m_Toggles[i].value)
            {
               value = value | m_BitArr[i];
            }
        }
        NetLogicGame.Instance.sendStoneRefineOnekey(value);
        MainPanelMgr.Instance.HideDialog("JewelDecomposeUI", true);
        if (m_DecomposeCallback != null)
        {
            m_DecomposeCallback(m_DecomposeIDs);
        }
    }

    void OnEnable()
    {
        // The label is reset to "0" on every open, before any toggle is clicked.
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
        m_LabelNumber.text = "0";
    }

    private void OnShowFinish(GameObject obj)
    {

    }

    /// <summary>
    /// The dialog is hidden only after the hide tween finishes, through OnHideFinish.
    /// </summary>
    public void OnRenturnClick()
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("JewelDecomposeUI", true);
    }


}
