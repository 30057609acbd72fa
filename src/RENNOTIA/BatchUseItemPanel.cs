/*
 * Reveals a list of awarded items with an animation each time the panel is enabled. ShowGetItems
 * must store the list before enabling, since OnEnable starts OnEnableFinish, which reads m_Items.
 * The coroutine hides cached item views and the return button, plays an effect for 2 s, and
 * restores the scroll view to the position and clip captured in Awake. It then flies valid items
 * one by one from the return button into a 5-column grid. Views are reused from m_CacheItems or
 * created from a prefab when the cache runs short, and OnReturnButton hides them along with the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class BatchUseItemPanel : PanelBase
    {
        public GameObject m_effect;
        public GameObject m_CardawardReturnBtn;
        public UIGrid m_ItemGrid;
        /// <summary>
        /// Pooled item views, grown only by adding new views at the end and never cleared.
        /// </summary>
        private List<CommonItem> m_CacheItems = new List<CommonItem>();

        public UIScrollView m_scrollview;
        List<MsgData_sAwardItem> m_Items;
        Vector3 pos;
        Vector4 clip;
        Vector2 offset;

        /// <summary>
        /// Saves the scroll panel's starting position, clip region and clip offset so that each
        /// opening can reset scrolling to them.
        /// </summary>
        void Awake()
        {
            UIPanel ps = m_scrollview.GetComponent<UIPanel>();
            pos = ps.transform.localPosition;
            clip = ps.baseClipRegion;
            offset = ps.clipOffset;
        }

        /// <summary>
        /// Turns the effect off if the panel is disabled partway through the animation.
        /// </summary>
        void OnDisable()
        {
            m_effect.SetActive(false);
        }

        void OnEnable()
        {
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("OnEnableFinish");
        }

        public IEnumerator OnEnableFinish()
        {
            m_CardawardReturnBtn.SetActive(false);

            for (int i = 0; i < m_CacheItems.Count; i++)
            {
                var item = m_CacheItems[i];
                item.gameObject.SetActive(false);
            }

            m_effect.SetActive(true);

            yield return new WaitForSeconds(2.0f);
            CoreEntry.gAudioMgr.PlayUISound(300020);
            m_effect.SetActive(false);

            //scoll init
            UIPanel panel = m_scrollview.GetComponent<UIPanel>();
            // Starting y of the grid; rows past the third raise it in 140-unit steps.
            float start = 116;
            m_ItemGrid.transform.localPosition = new Vector3(0, start, 0);
            panel.transform.localPosition = pos;
            panel.baseClipRegion = clip;
            panel.clipOffset = offset;


            // A null list shows no items but still brings back the return button at the end.
            for (int i = 0; m_Items != null && i < m_Items.Count; i++)
            {
                ItemDesc tempItem = CsvLoader.GetRecordItemDesc(m_Items[i].itemid);
                if (tempItem == null)
                {
                    Debug.Log("GetItemTips:存在无效的物品id " + m_Items[i].itemid);
                    continue;
                }
                // Entries with a count below 1 are skipped, so they get no view and no animation.
                if (m_Items[i].itemcnt < 1)
                {
                    continue;
                }

                CommonItem itemCotrol = null;
                // Reuses the cached view at i when there is one; otherwise it loads the prefab
                // under the grid and adds the new view to the cache.
                if (m_CacheItems.Count > i)
                {
                    itemCotrol = m_CacheItems[i];
                    itemCotrol.gameObject.SetActive(true);
                }
                else
                {
                    GameObject itemObj = NGUITools.AddChild(m_ItemGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem"));
                    itemObj.name = "Item";
                    itemCotrol = itemObj.GetComponent<CommonItem>();
                    m_CacheItems.Add(itemCotrol);
                }

               

                ItemCommonFunc.SetIconBySplitName(ref itemCotrol.m_SpriteIcon, tempItem.itemIcon);

                if (tempItem.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                {
                    ItemCommonFunc.setQuartyByItemDesc(ref itemCotrol.m_SpriteQuality, tempItem);
                }
                else
                {
                    ItemCommonFunc.setQuartyByItemDesc(ref itemCotrol.m_SpriteQuality, tempItem);
                }

                itemCotrol.m_SpriteHit.gameObject.SetActive(false);
                // Five per row, so i=7 gives X=2 and Y=1, and the slot is (0, -140).
                int X = i % 5;
                int Y = i / 5;

                //滚动设定
                int temp = Mathf.Max(Y - 2, 0);
                m_ItemGrid.transform.localPosition = new Vector3(0, start + temp * 140);

                //tween初始化
                itemCotrol.transform.position = m_CardawardReturnBtn.gameObject.transform.position;
                itemCotrol.transform.localScale = new Vector3(0, 0, 0);
                Vector3 itempos = new Vector3((X * 180 - 360), -140 * Y, 0);

                //如果不足5个时 居中调整
                if (m_Items.Count < 5)
                {
                    // Centres short lists: with 3 items, (5-3)/2=1, so X=0,1,2 land at -180, 0 and
                    // 180.
                    itempos = new Vector3((((5 - m_Items.Count) / 2.0f) + X) * 180 - 360, -140 * Y, 0);
                }
                TweenPosition tp = TweenPosition.Begin(itemCotrol.gameObject, 0.2f, itempos);
                TweenScale ts = TweenScale.Begin(itemCotrol.gameObject, 0.2f, new Vector3(1, 1, 1));

                CoreEntry.gAudioMgr.PlayUISound(100052);
                // Waiting the tween's length per item makes the reveal sequential; the labels are
                // filled in only after the view arrives.
                yield return new WaitForSeconds(0.2f);

                itemCotrol.m_LabelNumber.text = m_Items[i].itemcnt.ToString();
                itemCotrol.m_LabelName.text = ItemCommonFunc.GetItemColorString(tempItem.category,tempItem.itemQuality) +
                    tempItem.itemName;
                itemCotrol.m_WidgetEffect.color = ItemCommonFunc.GetWidgetColor(tempItem.itemQuality);
                itemCotrol.m_WidgetEffect.gameObject.SetActive(true);

                itemCotrol.m_Id = m_Items[i].itemid;
                itemCotrol.m_WidgetEffect.color = ItemCommonFunc.GetWidgetColor(tempItem.itemQuality);
            }

            // The return button is shown only after every item has been revealed.
            m_CardawardReturnBtn.SetActive(true);
        }

        /// <summary>
        /// Only stores the list; the display happens the next time the panel is enabled.
        /// </summary>
        public void ShowGetItems(List<MsgData_sAwardItem> items)
        {
            m_Items = items;
        }

        /// <summary>
        /// Hides the views but keeps them in the cache for the next opening.
        /// </summary>
        public void OnReturnButton()
        {
            //根据需求释放Item
            for (int i = 0; i < m_CacheItems.Count; i++)
            {
                var item = m_CacheItems[i];
                item.gameObject.SetActive(false);
            }

            gameObject.SetActive(false);
        }
        void Start()
        {
        }
    }
}
