/*
 * An item detail panel that shows an item's icon and owned count, its description, quality stars,
 * an attribute or compose section, and where the item comes from. ShowItem stores the item id on
 * the panel before opening it, and Show builds everything from that id. The background height is
 * reset to its height at Init and then reduced for each section hidden for this item. Equipment
 * shows its attribute text. Equipment chips show the needed and owned counts, while other
 * categories drop the attribute section. The source section is removed when ItemLaiYuan adds no
 * rows.
 */
using UnityEngine;
using RENNOTIA;
namespace RENNOTIA
{
    public class ItemViewPanel : PanelBase
    {
        public DropItemIcon ItemIcon;
        public UILabel Level;
        public UISprite[] XXList;
        public UILabel[] WuPinLabel;
        public UITextList[] TextBox;
        public ItemLaiYuan itemLaiYuan;
        public GameObject BaoWuXX;

        protected UISprite gb1;
        protected int iOldBGHeight;

        /// <summary>
        /// Used until ShowItem sets another id.
        /// </summary>
        private int m_iItemID = 381;

        public static void ShowItem(int iItemID)
        {
            // The id is set on the panel before ShowDialog so that Show reads it. If GetPanel
            // returns null, nothing opens.
            ItemViewPanel panel = (ItemViewPanel)MainPanelMgr.Instance.GetPanel("ItemViewPanel");
            if (panel != null)
            {
                panel.m_iItemID = iItemID;
                MainPanelMgr.Instance.ShowDialog("ItemViewPanel", true, 0);
            }
        }

        public override void Init()
        {
            base.Init();
            gb1 = transform.FindChild("bg1").GetComponent<UISprite>();
            BaoWuXX = transform.FindChild("BaoWuXX").gameObject;
            // Saved so that Show can restore the height first; otherwise each show would shrink
            // the background again.
            iOldBGHeight = gb1.height;
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
            if (enable)
            {
                ItemDataInfo itemInfo = new ItemDataInfo();
                Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(m_iItemID);
                itemInfo.ItemConfig = itemDesc;

                int count = BagMgr.Instance.GetItemCountByItemID(m_iItemID);
                ItemIcon.ItemCount = count;
                ItemIcon.ItemResID = m_iItemID;

                TextBox[0].Clear();
                TextBox[0].Add(itemInfo.ItemConfig.description);

                // The first ItemQuality stars are filled. With quality 3 and five sprites, three
                // are "xx_icon" and two are "xxd_icon".
                for (int starIndex = 0; starIndex < XXList.Length; starIndex++)
                {
                    if (starIndex < itemInfo.ItemQuality)
                    {
                        XXList[starIndex].spriteName = "xx_icon";
                    }
                    else
                    {
                        XXList[starIndex].spriteName = "xxd_icon";
                    }
                }

                gb1.height = iOldBGHeight;

                bool bShowAttr = false;
                Transform showTrans = TextBox[1].transform.Find("show");
                UILabel showLabel = showTrans.GetComponent<UILabel>();
                // The colour is reset on each show because the chip branch can turn it red.
                showLabel.color = NGUIText.ParseColor("4C321B", 0);

                if (itemInfo.Category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                {
                    TextBox[1].Clear();
                    TextBox[1].Add(itemInfo.MakeAttrString(string.Empty, string.Empty));
                    bShowAttr = true;
                }
                else if (itemInfo.Category == (int)ITEMTYPE.ITEMTYPE_EQUIP_CHIP)
                {
                    string text = count.ToString();
                    Configs.EquipCompose compose = Configs.CsvLoader.GetRecordEquipCompose(itemInfo.ItemID);
                    if (compose != null)
                    {
                        // The text turns red when more are needed than are owned. With itemNum 10
                        // and count 4, the text reads "10/4" after the prefix.
                        if (compose.itemNum > count)
                        {
                            showLabel.color = new Color(1f, 0f, 0f);
                        }
                        text = "合成数量 : " + compose.itemNum.ToString() + "/" + text;
                    }
                    TextBox[1].Clear();
                    TextBox[1].Add(text);
                    bShowAttr = false;
                }

                // Items that are neither equipment nor chips lose the attribute section, and the
                // background shrinks by that section's sprite height plus 24.
                if (!bShowAttr && itemInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP_CHIP)
                {
                    WuPinLabel[1].gameObject.SetActive(false);
                    TextBox[1].gameObject.SetActive(false);
                    UISprite attrSprite = TextBox[1].gameObject.GetComponent<UISprite>();
                    gb1.height -= attrSprite.height + 24;
                }
                else
                {
                    WuPinLabel[1].gameObject.SetActive(true);
                    TextBox[1].gameObject.SetActive(true);
                }

                BaoWuXX.SetActive(bShowAttr);

                // Must run before IsHaveLaiYuan, which reports on the rows this call adds. With no
                // source, the background shrinks again by the source sprite height plus 24.
                itemLaiYuan.setSource(m_iItemID);
                if (!itemLaiYuan.IsHaveLaiYuan())
                {
                    WuPinLabel[2].gameObject.SetActive(false);
                    itemLaiYuan.gameObject.SetActive(false);
                    UISprite laiYuanSprite = itemLaiYuan.gameObject.GetComponent<UISprite>();
                    gb1.height -= laiYuanSprite.height + 24;
                }
                else
                {
                    WuPinLabel[2].gameObject.SetActive(true);
                    itemLaiYuan.gameObject.SetActive(true);
                }
            }
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        void Awake()
        {
        }

        public void OnClose()
        {
            Hide(true);
        }
    }
}
