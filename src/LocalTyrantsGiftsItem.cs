/*
 * Shows one VIP tier row of the tyrant-gifts panel. The reward children come from a reusable pool,
 * and AddItem returns each filled child so that the panel can set its claim state.
 */
using UnityEngine;

using RENNOTIA;
using Configs;


public class LocalTyrantsGiftsItem : MonoBehaviour
{


    public delegate void OnCallClick(int level);
    public UIGrid m_AwardGrid;
    public UILabel m_LabelVip;
    public UILabel m_LabelCount;
    public UILabel m_LabePlayer;
    public int level;
    public OnCallClick mCallClick;

    /// <summary>
    /// The pool supplies the reward children. The panel clears it before each rebuild, so items do
    /// not pile up.
    /// </summary>
    public TempListItemPool<vipGiftsItem> TempItemGroup = new TempListItemPool<vipGiftsItem>();


    void Start()
    {

    }

    /// <summary>
    /// Loads the vipGiftsItem prefab on each call, takes a child from the pool, fills its icon,
    /// count, quality sprite and name, and asks the grid to lay out again.
    /// </summary>
    public vipGiftsItem AddItem(int id, int num)
    {
        GameObject tempPrefab = CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/vipGiftsItem", typeof(GameObject)) as GameObject;
        GameObject tempobj = TempItemGroup.GetActiveItem(m_AwardGrid.gameObject, tempPrefab).gameObject;
        tempobj.transform.localScale = new Vector3(1,1,1);
        vipGiftsItem script = tempobj.GetComponent<vipGiftsItem>();
        ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, desc.itemIcon);
        script.m_LabelNumber.text = num.ToString();       
        script.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        script.m_LabelName.text = desc.itemName;
        script.m_Id = id;
        m_AwardGrid.repositionNow = true;
        return script;
    }

    public void OnGetClick()
    {
        if (mCallClick != null)
        {
            mCallClick(level);
        }
    }



}
