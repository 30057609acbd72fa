/*
 * Pops up a reward box listing awarded items in a grid. SetTipsItem opens the panel (through
 * FrameManager in a fight scene, MainPanelMgr otherwise) and hands the list, title and callback to
 * ShowGetItems. OnEnable returns icons to a pool and plays a sound, then starts a 0.3 s scale-in.
 * When the scale-in ends, OnEnableFinish builds the icons and hides their renderers until
 * ResetGrid runs 0.1 s later. It also schedules an automatic close after 2 s unless a main-task
 * award is pending. Closing scales the box out, hides the panel and then calls the stored confirm
 * callback. OnDisable also closes ItemTips and drives the guide system.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class GetItemTips : PanelBase
    {
        public UIGrid m_ItemGrid;
        public UILabel m_LabelText;
        public UIButton m_ButtonOK;
        public GameObject m_SmallBG;

        /// <summary>
        /// The item list is read only in OnEnableFinish, which runs after the 0.3 s show tween. The
        /// list set by ShowGetItems right after the panel is shown is therefore in place by then.
        /// </summary>
        List<MsgData_sAwardItem> m_Items;
        string m_Title;
        /// <summary>
        /// This callback runs at the end of the hide animation, after OnHideFinish.
        /// </summary>
        UIEventListener.VoidDelegate m_ConfirmCallback;

        /// <summary>
        /// The tween helpers in this class take this delegate type.
        /// </summary>
        public delegate void VoidDelegate(GameObject go);
        
        /// <summary>
        /// 启动提示框显示动画
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="finishCallback"></param>
        public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
        {
            // The box starts at 0.1 scale. The coroutine then goes to 1.1, 0.9 and 1 at 0.1 s
            // each, and calls back after about 0.3 s.
            obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            StartCoroutine(TweenAnimationShow(obj, finishCallback));
        }

        /// <summary>
        /// 提示框显示动画
        /// 1->1.1->0.9->1
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="finishCallback"></param>
        private IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
        {
            TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1));
            yield return new WaitForSeconds(0.1f);
            TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1));
            yield return new WaitForSeconds(0.1f);
            TweenScale.Begin(obj, 0.1f, new Vector3(1, 1, 1));
            yield return new WaitForSeconds(0.1f);
            if (finishCallback != null) finishCallback(obj);
        }

        /// <summary>
        /// 启动提示框隐藏动画
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="finishCallback"></param>
        public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
        {
            // The hide runs only while this object is active. When inactive, neither the finish
            // callback nor m_ConfirmCallback is called.
            if (gameObject.activeSelf)
                StartCoroutine(TweenAnimationHide(obj, finishCallback));
        }

        /// <summary>
        /// 提示框隐藏动画
        /// 1->0
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="finishCallback"></param>
        private IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
        {
            // The box shrinks to 0.1 over 0.1 s; the object is not deactivated here.
            TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1));
            yield return new WaitForSeconds(0.1f);
            if (finishCallback != null)
                finishCallback(obj);

            // The confirm callback fires after the finish callback, so the panel's Hide(true) has
            // already been requested.
            if (m_ConfirmCallback != null)
                m_ConfirmCallback(obj);
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        void OnDisable()
        {
            // Disabling this panel also closes the ItemTips dialog.
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
            if (AchieveMgr.Instance.MainTaskAward)
            {
                AchieveMgr.Instance.MainTaskAward = false;
                // The guide id is the main task id plus 20000; for example, task 105 triggers
                // guide 20105. The flag is cleared first, so this fires once per award.
                GuidMgr.Instance.TriggerGuid(AchieveMgr.Instance.MainTaskID + 20000);
            }
            if (!CoreEntry.InFightScene)
            {
                if (MainPanelMgr.Instance.CurPanelName != null && MainPanelMgr.Instance.CurPanelName.Equals("PanelChooseStage"))
                {
                    GuidDataMgr.SendMsgToGuideMgr("PanelChooseStage");
                }
            }
            // This event is raised on every disable, in or out of a fight.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_GetItem_Hide, null);
        }
        void OnEnable()
        {
            if (!CoreEntry.InFightScene)
            {
                if (MainPanelMgr.Instance.CurPanelName != null && MainPanelMgr.Instance.CurPanelName.Equals("PanelChooseStage"))
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Hide_Guide_Panel, null);
                }
            }

            // Outside a fight, while MainUIItemMgr reports a showing state, the dialog closes at
            // once. No tween starts, so OnEnableFinish and the auto-close never run.
            if (MainUIItemMgr.IsShowNow && !CoreEntry.InFightScene)
            {
                MainPanelMgr.Instance.HideDialog("GetItemTips", true);
                return;
            }

            //防止点掉两次,把当前存在的清理一下
            for (int i = 0; i < ActiveIconGroup.Count; i++)
            {
                ActiveIconGroup[i].gameObject.SetActive(false);
                DisableIconGroup.Enqueue(ActiveIconGroup[i]);
            }

            ActiveIconGroup.Clear();

            //强制再添加到默认队列
            if (CoreEntry.InFightScene)
            {
                // In a fight, both panels use the automatic render queue. The scroll view's panel
                // sits one depth above this one, so the item icons draw over the box.
                var my = base.GetComponent<UIPanel>();
                my.renderQueue = UIPanel.RenderQueue.Automatic;
                var child = transform.FindChild("ScrollViewAwardItems").GetComponent<UIPanel>();
                child.renderQueue = UIPanel.RenderQueue.Automatic;
                child.depth = my.depth + 1;
            }

            CoreEntry.gAudioMgr.PlayUISound(100061);
            StartTweenScaleShow(m_SmallBG, OnEnableFinish);
        }
        void OnEnableFinish(GameObject obj)
        {
            // Items with an unknown id (logged) or a count below 1 are skipped without taking a
            // pooled icon.
            for (int i = 0; i < m_Items.Count; i++)
            {
                ItemDesc desc = CsvLoader.GetRecordItemDesc(m_Items[i].itemid);
                if (desc == null)
                {
                    Debug.Log("GetItemTips:存在无效的物品id " + m_Items[i].itemid);
                    continue;
                }
                if (m_Items[i].itemcnt < 1)
                    continue;
                CommonItem item = GetItem();
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, desc.itemIcon);

                if (desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                    ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, desc, string.Empty);
                else
                    ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, desc, string.Empty);

                item.m_SpriteHit.gameObject.SetActive(false);
                item.m_LabelNumber.text = m_Items[i].itemcnt.ToString();
                item.m_LabelName.text = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality) + desc.itemName;
                item.m_SpirteChip.gameObject.SetActive(desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
                item.m_Id = m_Items[i].itemid;

                // The glow widget is shown only for quality above GREEN, and its color comes from
                // the quality.
                item.m_WidgetEffect.gameObject.SetActive(desc.itemQuality > (int)ITEM_COMMON_QUALITY.GREEN);
                item.m_WidgetEffect.color = ItemCommonFunc.GetWidgetColor(desc.itemQuality);

            }
            // After the grid is told to reposition, its renderers and every icon's are turned off
            // until ResetGrid turns them back on.
            m_ItemGrid.repositionNow = true;

            CommonTools.SetRenderActive(m_ItemGrid.transform, false);
            for (int i = 0; i < ActiveIconGroup.Count; i++)
            {
                CommonTools.SetRenderActive(ActiveIconGroup[i].transform, false);
            }
            
            // Cancelling first leaves exactly one pending ResetGrid even if this runs again within
            // 0.1 s.
            this.CancelInvoke("ResetGrid");
            this.Invoke("ResetGrid", 0.1f);
            
            // With a main-task award pending, the box stays open until OnReturnButton is called
            // another way.
            if (!AchieveMgr.Instance.MainTaskAward)
                this.Invoke("OnReturnButton", 2.0f);
        }

        public void ResetGrid()
        {
            CommonTools.SetRenderActive(m_ItemGrid.transform, true);
            for (int i = 0; i < ActiveIconGroup.Count; i++)
            {
                // Each icon is toggled off and on before its renderers are re-enabled, which
                // reruns its components' disable and enable handlers.
                ActiveIconGroup[i].gameObject.SetActive(false);
                ActiveIconGroup[i].gameObject.SetActive(true);
                CommonTools.SetRenderActive(ActiveIconGroup[i].transform, true);
            }
        }

        Queue<CommonItem> DisableIconGroup = new Queue<CommonItem>();
        List<CommonItem> ActiveIconGroup = new List<CommonItem>();
        /// <summary>
        /// GetItem reuses a pooled icon, or loads the CommonItem prefab as a grid child when the
        /// pool is empty. Every returned icon is active and listed in ActiveIconGroup, which
        /// OnEnable later drains back into the pool.
        /// </summary>
        CommonItem GetItem()
        {
            CommonItem item;

            if (DisableIconGroup.Count == 0)
            {
                GameObject obj = NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem") as GameObject);
                obj.name = "Item";
                item = obj.GetComponent<CommonItem>();
            }
            else
            {
                item = DisableIconGroup.Dequeue();
            }
            item.gameObject.SetActive(true);
            ActiveIconGroup.Add(item);
            return item;
        }

        public static void SetTipsItem(List<MsgData_sAwardItem> items, string text = "获得物品", UIEventListener.VoidDelegate confirmCallback = null)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject go = null;
                // In a fight, nothing is shown and the items are dropped if the frame is not
                // found.
                if (FrameManager.FM.QueryFrameWithName(@"Tips/GetItemTips", out go))
                {
                    GetItemTips panel = go.GetComponent<GetItemTips>();
                    FrameManager.FM.ShowUIByName(@"Tips/GetItemTips");
                    panel.ShowGetItems(items, text, confirmCallback);
                }
            }
            else
            {
                var panel = (GetItemTips)MainPanelMgr.Instance.ShowDialog("GetItemTips", true, 0);
                panel.ShowGetItems(items, text, confirmCallback);
            }
        }

        public void ShowGetItems(List<MsgData_sAwardItem> items, string text = "获得物品", UIEventListener.VoidDelegate confirmCallback = null)
        {
            m_Items = items;
            m_Title = text;
            m_ConfirmCallback = confirmCallback;
            m_LabelText.text = text;
        }

        public void OnReturnButton()
        {
            // Cancelling the pending auto-close keeps a manual close from starting a second hide
            // later.
            this.CancelInvoke("OnReturnButton");
            StartTweenScaleHide(m_SmallBG, OnHideFinish);
        }

        void OnHideFinish(GameObject obj)
        {
            Hide(true);
        }

        void Start()
        {

        }
    }
}
