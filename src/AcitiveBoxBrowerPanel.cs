/*
 * Popup that previews the rewards of an activity box. OnEnable hides the scroll view and plays a
 * scale-in tween on the ScaleContainer child. When the tween finishes, ShowInfo fills the grid
 * with one CommonItem per item id in the GodCardBoxBrowseAward record for m_acitiveid. The return
 * button and the background mask both play a scale-out tween, and the object is deactivated when
 * that tween finishes.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class AcitiveBoxBrowerPanel : PanelBase
{

    public GameObject mMaskobj;
    public GameObject mReturnBtnobj;
    public UIScrollView m_scrollview;
    public UIGrid m_grid;

    /// <summary>
    /// The key used to look up the browse-award record. It defaults to the welfare card package box
    /// type.
    /// </summary>
    public int m_acitiveid = (int)RENNOTIA.GodCardBox.eActBoxType.eWelfarecardpackage;

    public string itempath = "UI/Prefabs/Guild/BossHurtRankItem";


    /// <summary>
    /// Loads the prefab at the given path and returns a new instance, or null when loading returns
    /// nothing.
    /// </summary>
    private GameObject InstantiateResource(string strPrefab)
    {
        GameObject go = RENNOTIA.CoreEntry.gResLoader.Load(strPrefab) as GameObject;
        if (null == go)
        {
            return go;
        }

        go = Instantiate(go) as GameObject;
        return go;
    }

    /// <summary>
    /// Wires the return button and the mask to the same close handler.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // The list stays hidden until the show tween completes, so it does not appear while the
        // window is still scaling in.
        m_scrollview.gameObject.SetActive(false);
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnDisable()
    {
    }

    void ShowInfo()
    {
        m_scrollview.gameObject.SetActive(true);
        // The grid is emptied first, so reopening the popup does not duplicate items.
        m_grid.DestroyAll();

        Configs.GodCardBoxBrowseAward gcbba = Configs.CsvLoader.GetRecordGodCardBoxBrowseAward(m_acitiveid);
        if (gcbba == null)
        {
            return;
        }

        // Each entry in itemID becomes one cell. Ids with no item description skip the setup that
        // follows.
        for (int i = 0; i < gcbba.itemID.Length; i++)
        {
            int itemid = gcbba.itemID[i];
            GameObject obj = NGUITools.AddChild(m_grid.gameObject,
           RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem",
           typeof(GameObject)) as GameObject);
            obj.transform.localScale = new Vector3(1, 1, 1);
            CommonItem commonitem = obj.GetComponent<CommonItem>();
            ItemDesc Itemdesc = CsvLoader.GetRecordItemDesc(itemid);
            if (Itemdesc == null)
            {
                continue;
            }
            ItemCommonFunc.SetIconBySplitName(ref commonitem.m_SpriteIcon, Itemdesc.itemIcon);
            commonitem.m_SpriteHit.gameObject.SetActive(false);
            // Cells show no count. The square quality texture appears only for qualities above
            // BLUE, for example not for BLUE itself.
            commonitem.m_LabelNumber.gameObject.SetActive(false);
            commonitem.m_TextureQuality.gameObject.SetActive(false);
            commonitem.m_TextureQualityfang.gameObject.SetActive(Itemdesc.itemQuality > (int)RENNOTIA.ITEM_COMMON_QUALITY.BLUE);
            if (Itemdesc.itemQuality >= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_WHITE && Itemdesc.itemQuality <= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_MAX)
            {
                commonitem.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[Itemdesc.itemQuality];
                commonitem.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[Itemdesc.itemQuality];
            }

            if (Itemdesc.category == (int)RENNOTIA.ItemConstNameMap.ITEM_CATEGORY.CATEGORY_CHIP)
            {
                commonitem.m_SpriteQuality.spriteName = Itemdesc.itemQuality.ToString();//设置品质图片名称
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref commonitem.m_SpriteQuality, Itemdesc);//设置品质图片名
            }
            // The item name is prefixed with an NGUI markup tag.
            commonitem.m_LabelName.text = ("[aeccff]" + Itemdesc.itemName);
            commonitem.m_Id = itemid;
        }
        m_grid.repositionNow = true;
    }


    void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }

    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closing only starts the hide tween. OnHideFinish deactivates the panel, which in turn runs
    /// OnEnable again on the next open.
    /// </summary>
    public void OnClose(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
