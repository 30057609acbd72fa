/*
 * Shows floating text labels anchored to world objects when the show event arrives, and places
 * each one on screen again every frame. Labels are pooled: Create reuses the most recently hidden
 * entry or instantiates a new prefab, and Delete deactivates an entry and returns it to the pool.
 * Update positions nothing until Start has cached the UI camera.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{  
	public class TipsTextFrameImpl : MonoBehaviour
	{    
        public UIFont defaultFont;
        protected  class TipsText
        {
            /// <summary>
            /// Captured once at creation, so the label stays over that point even if the object
            /// later moves.
            /// </summary>
            public Vector3 MCWPostion;
            public GameObject TipsLabel;
        }
        private Camera uiCamera = null;
        /// <summary>
        /// An entry sits in exactly one of these two lists: active entries here, pooled entries in
        /// the next list.
        /// </summary>
        List<TipsText> m_TipsTextList = new List<TipsText>();
        List<TipsText> m_UnusedList = new List<TipsText>();
        /// <summary>
        /// Only names newly instantiated labels; reused labels keep their old name.
        /// </summary>
        int counter = 0;
        void Start()
        {
            uiCamera = FrameManager.FM.uiCamera;
            EventToUI.RegisterEvent("UE_SHOW_MONEY_TIPS_TEXT", OnEvent);
            EventToUI.RegisterEvent("UE_HIDE_MONEY_TIPS_TEXT", OnEvent);
        }
        void OnDestroy()
        {
            EventToUI.UnRegisterEvent("UE_SHOW_MONEY_TIPS_TEXT", OnEvent);
            EventToUI.UnRegisterEvent("UE_HIDE_MONEY_TIPS_TEXT", OnEvent);
        }
        public void OnEvent()
        {
            // One handler serves both registered events, so the current event name picks the
            // branch.
            if (EventToUI.sEvent.CompareTo("UE_SHOW_MONEY_TIPS_TEXT") == 0)
            {
                // Arg1 must be a GameObject and Arg2 a string, or these casts throw.
                GameObject dropItemObj = (GameObject)EventToUI.GetArg( UIEventArg.Arg1 );
                string text = (string)EventToUI.GetArg( UIEventArg.Arg2 );
                Create(dropItemObj, text);
            }
            else if (EventToUI.sEvent.CompareTo("UE_HIDE_MONEY_TIPS_TEXT") == 0)
            {
                LogMgr.UnityError(" sorry , not complete it");
            }
        }
        TipsText Create(GameObject dropItemObj, string text)
        {
            TipsText item;
            UILabel m_TipsLabel;
            // Pops the last pooled entry. Font and overflow were set when it was first built, so
            // only position and text change here.
            if (m_UnusedList.Count > 0)
            {
                item = m_UnusedList[m_UnusedList.Count - 1];
                m_UnusedList.RemoveAt(m_UnusedList.Count - 1);
                item.MCWPostion = dropItemObj.transform.position;

                m_TipsLabel = item.TipsLabel.GetComponent<UILabel>();
                m_TipsLabel.text = text;
                // Needed because Delete deactivated the label.
                NGUITools.SetActive(item.TipsLabel, true);
                m_TipsTextList.Add(item);
                return item;
            }

            item = new TipsText();
            item.MCWPostion = dropItemObj.transform.position;

            item.TipsLabel = (GameObject)Instantiate(CoreEntry.gResLoader.LoadResource("UI/Prefabs/TipsLabel"));
            if (item.TipsLabel == null)
            {
                LogMgr.UnityError("Drop label load failed!");
            }

            // Parenting under this frame with unit scale and the same layer puts the label in the
            // UI hierarchy for the UI camera.
            item.TipsLabel.transform.parent = gameObject.transform;           
            item.TipsLabel.transform.localScale = new Vector3(1f, 1f, 1f);
            item.TipsLabel.name = counter.ToString();
            NGUITools.SetLayer(item.TipsLabel, gameObject.layer);

            m_TipsLabel = item.TipsLabel.GetComponent<UILabel>();
            m_TipsLabel.font = defaultFont;
            m_TipsLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            m_TipsLabel.text = text;
            m_TipsTextList.Add(item);
            counter++;
            return item;
        }
        public void Hide()
        {
            if (m_TipsTextList.Count > 0)
            {
                // Add appends, so index 0 is the oldest active label; with three shown, Hide
                // removes the first one created.
                TipsText item = m_TipsTextList[0];
                Delete(item);
            }
        }
        void Delete(TipsText entry)
        {
            m_TipsTextList.Remove(entry);
            m_UnusedList.Add(entry);

            NGUITools.SetActive(entry.TipsLabel, false);
        }
        void Update ()
		{
            if (uiCamera != null)
            {
                foreach (TipsText item in m_TipsTextList)
                {
                    // The main camera gives screen pixels, and the UI camera maps those into UI
                    // world space; z is set to 0 to keep the label on the UI plane.
                    Vector3 m_ScreenPos = Camera.main.WorldToScreenPoint(item.MCWPostion);
                    Vector3 m_WorldPos = uiCamera.ScreenToWorldPoint(m_ScreenPos);
                    
                    item.TipsLabel.transform.position = new Vector3(m_WorldPos.x, m_WorldPos.y, 0);
                }
            }
		}

	}
}
