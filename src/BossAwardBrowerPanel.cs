/*
 * Pop-up that lists the reward items configured for one guild level. Opening hides the scroll view
 * and plays a scale-in tween on the ScaleContainer child. Only when that tween finishes does
 * ShowInfo rebuild the grid from the level's prize string. Closing plays the scale-out tween and
 * deactivates the object when it ends. Callers set m_guildLevel after ShowDialog returns, as
 * BossAwardRankPanel does; the value is read when the show tween finishes.
 */
using System;
using Configs;
using LitJson;
using RENNOTIA;
using UnityEngine;

public class BossAwardBrowerPanel : PanelBase
{
    [SerializeField]
    public GameObject mMaskobj;

    [SerializeField]
    public GameObject mReturnBtnobj;       

    public UIScrollView m_scrollview;
    public UIGrid m_grid;
    /// <summary>
    /// Level whose GuildLevel record supplies the prize string; read only in ShowInfo.
    /// </summary>
    public int m_guildLevel = 1;

    public string itempath = "UI/Prefabs/Guild/BossHurtRankItem";

    private GameObject InstantiateResource(string strPrefab)
    {
        UnityEngine.Object obj = CoreEntry.gResLoader.Load(strPrefab);
        if (null == obj)
        {
            return obj as GameObject;
        }

        obj = Instantiate(obj) as GameObject;
        return obj as GameObject;
    }

    void Awake()
    {
        // The return button and the background mask both close through the same hide tween.
        UIEventListener.Get(this.mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(this.mMaskobj).onClick = OnClose;      
    }
    void Start() { }

    void OnEnable()
    {
        // The list stays hidden until ShowInfo rebuilds it after the show tween.
        m_scrollview.gameObject.SetActive(false);
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnDisable() { }

    void ShowInfo()
    {
        m_scrollview.gameObject.SetActive(true);
        // Each opening adds a fresh row per prize entry, so rows from the previous opening are
        // removed first.
        m_grid.DestroyAll();

        GuildLevel recordGuildLevel = CsvLoader.GetRecordGuildLevel(m_guildLevel);
        if(recordGuildLevel == null) return;

        string awardstr = recordGuildLevel.prize;
        // Entries are separated by ';' and each is "itemId,count". For example, "1001,5;1002,1"
        // gives two rows: item 1001 with 5 and item 1002 with 1. An entry with fewer than two
        // fields, such as an empty trailing one, is skipped.
        string[] items = awardstr.Split(';');
        if (items == null) return;

        for (int i = 0; i < items.Length; i++)
        {
            string item = items[i];
            string[] propertys = item.Split(',');
            if (propertys.Length < 2) continue;

            int itemid;
            // TryParse leaves 0 when parsing fails, so a malformed id looks up item 0 and a
            // malformed count shows "0".
            Int32.TryParse(propertys[0],out itemid);

            int itemcount;
            Int32.TryParse(propertys[1],out itemcount);
            // The row is added before the config lookup, so an id with no ItemDesc leaves an
            // unfilled CommonItem in the grid.
            GameObject item1 = NGUITools.AddChild(m_grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)));
            item1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            CommonItem common = item1.GetComponent<CommonItem>();
            ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(itemid);
            if (itemdesc == null) continue;
      
            ItemCommonFunc.SetIconBySplitName(ref common.m_SpriteIcon, itemdesc.itemIcon);
            common.m_LabelNumber.text = itemcount.ToString();
            common.m_SpriteHit.gameObject.SetActive(false);

            // A non-card-chip item above blue quality gets the round quality texture. A card chip
            // above blue gets the square one, because the second texture shows only when the first
            // is off. Items at blue or below get neither.
            common.m_TextureQuality.gameObject.SetActive(itemdesc.category != (int)ITEMTYPE.ITEMTYPE_CARDCHIP && itemdesc.itemQuality > (int)ITEM_COMMON_QUALITY.BLUE);
            common.m_TextureQualityfang.gameObject.SetActive(!common.m_TextureQuality.gameObject.activeSelf && itemdesc.itemQuality > (int)ITEM_COMMON_QUALITY.BLUE);
            // Frame colors are looked up by quality only when it lies between white and max.
            if (itemdesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemdesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
            {
                common.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemdesc.itemQuality];
                common.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemdesc.itemQuality];
            }
            if (itemdesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                // Card chips use the quality number itself as the sprite name, so quality 4
                // selects sprite "4".
                common.m_SpriteQuality.spriteName = itemdesc.itemQuality.ToString();
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref common.m_SpriteQuality, itemdesc);
            }
            // The NGUI color tag in front tints the item name.
            common.m_LabelName.text = "[aeccff]" + itemdesc.itemName;
            common.m_Id = itemid;
        }
        m_grid.repositionNow = true;
    }

    private void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }

    private void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj)
    {
        // The object is deactivated only in OnHideFinish, after the tween ends.
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
