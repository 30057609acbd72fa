/*
 * Pops up a reward box like GetItemTips, but creates fresh item icons each time instead of pooling
 * them. OnEnable destroys the grid's old children and starts the base scale-in, whose callback
 * builds one icon per valid item and sends a guide message. SetTipsItem returns the opened panel.
 * It returns null in a fight scene when the frame is missing. The OK button runs the confirm
 * callback, then takes the same close path as OnReturnButton: clear the grid, scale out, hide the
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;


namespace RENNOTIA
{
    public class GetItemTipsEx : PanelBase
    {
        public UIGrid m_ItemGrid;
        public UILabel m_LabelText;
        public UIButton m_ButtonOK;
        public GameObject m_SmallBG;

        List<MsgData_sAwardItem> m_Items;
        string m_Title;
        UIEventListener.VoidDelegate m_ConfirmCallback;

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        void OnEnable()
        {
            //防止点掉两次,把当前存在的清理一下
            UnityEngine.Transform[] transformlist = m_ItemGrid.GetChildList().ToArray();
            if (transformlist != null)
            {
                for (int i = 0; i < transformlist.Length; i++)
                {
                    GameObject.Destroy(transformlist[i].gameObject);
                }
            }

            StartTweenScaleShow(m_SmallBG, OnEnableFinish);
        }
        void OnEnableFinish(GameObject obj)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                ItemDesc desc = CsvLoader.GetRecordItemDesc(m_Items[i].itemid);
                if (desc == null)
                {
                    Debug.Log("GetItemTipsEx:存在无效的物品id " + m_Items[i].itemid);
                    continue;
                }
                // Only negative counts are skipped; a count of 0 still gets an icon, with its
                // number left blank.
                if (m_Items[i].itemcnt < 0)
                    continue;
                // Each call loads and instantiates a new CommonItem prefab under the grid; there
                // is no reuse between showings.
                GameObject obj1 = NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem") as GameObject);
                obj1.name = "Item";
                CommonItem item = obj1.GetComponent<CommonItem>();
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, desc.itemIcon);
                item.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
                item.m_SpriteHit.gameObject.SetActive(false);
                item.m_LabelNumber.text = m_Items[i].itemcnt == 0 ? string.Empty : m_Items[i].itemcnt.ToString();
                item.m_LabelName.text = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality) + desc.itemName;
                item.m_Id = m_Items[i].itemid;
            }
            // The grid relayouts the new icons, and then the guide system is told this tip is
            // showing.
            m_ItemGrid.repositionNow = true;

            //新手指引事件:获得物品提示
            GuidDataMgr.SendMsgToGuideMgr("GetItemTipsEx");
        }

        /// <summary>
        /// In a fight scene with no GetItemTipsEx frame, nothing is shown and null is returned.
        /// </summary>
        public static GetItemTipsEx SetTipsItem(List<MsgData_sAwardItem> items, string text = "获得物品", UIEventListener.VoidDelegate confirmCallback = null)
        {
            if (CoreEntry.InFightScene)
            {
                GameObject go = null;
                if (FrameManager.FM.QueryFrameWithName(@"Tips/GetItemTipsEx", out go))
                {
                    GetItemTipsEx panel = go.GetComponent<GetItemTipsEx>();
                    FrameManager.FM.ShowUIByName(@"Tips/GetItemTipsEx");
                    panel.ShowGetItems(items, text, confirmCallback);
                    return panel;
                }
            }
            else
            {
                var panel = (GetItemTipsEx)MainPanelMgr.Instance.ShowDialog("GetItemTipsEx", true, 0);
                panel.ShowGetItems(items, text, confirmCallback);
                return panel;
            }
            return null;
        }

        public void ShowGetItems(List<MsgData_sAwardItem> items, string text = "获得物品", UIEventListener.VoidDelegate confirmCallback = null)
        {
            m_Items = items;
            m_Title = text;
            m_ConfirmCallback = confirmCallback;
            m_LabelText.text = text;
        }

        /// <summary>
        /// The callback receives the OK button object and runs before the close. OnReturnButton
        /// alone never calls it.
        /// </summary>
        public void OnOKButton()
        {
            if (m_ConfirmCallback != null)
                m_ConfirmCallback(m_ButtonOK.gameObject);

            OnReturnButton();
        }

        public void OnReturnButton()
        {
            //防止点掉两次,把当前存在的清理一下
            UnityEngine.Transform[] transformlist = m_ItemGrid.GetChildList().ToArray();
            if (transformlist != null)
            {
                for (int i = 0; i < transformlist.Length; i++)
                {
                    GameObject.Destroy(transformlist[i].gameObject);
                }
            }

            StartTweenScaleHide(m_SmallBG, OnHideFinish);
        }

        void OnHideFinish(GameObject obj)
        {
            // The dialog is hidden by name once the hide tween reports completion.
            MainPanelMgr.Instance.HideDialog("GetItemTipsEx", true);
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
