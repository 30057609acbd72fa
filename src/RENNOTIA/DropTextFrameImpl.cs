/*
 * Shows floating name labels over dropped items while inside a FuBen. Each frame, every label is
 * moved over its item by projecting the item's world position into the UI camera. Labels are
 * pooled: Create reuses a hidden one from m_UnusedList or instantiates the DropLabel prefab, and
 * Delete hides a label and returns it to the pool. Each created label also schedules
 * DoPickAllDrops three seconds later. Entering or leaving a FuBen cancels pending invokes, hides
 * every child and rebuilds the pool from them. Add events are ignored outside a FuBen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	public class DropTextFrameImpl : MonoBehaviour 
	{
            /// <summary>
            /// Pairs an item with the label that follows it; entries rebuilt in clearAllDrapText
            /// start with a null dropItemObj until Create fills it.
            /// </summary>
            protected class DropText
            {
                public GameObject dropItemObj;
                public GameObject label;
            }
		
		  public UIFont defaultFont;
		
    	private List<DropText> m_DropTextList = new List<DropText>();
        private Camera uiCamera;
        private List<DropText> m_UnusedList = new List<DropText>();
        private int counter;
        /// <summary>
        /// Starts true, so drops are labeled before any FuBen enter or exit event arrives.
        /// </summary>
        private bool m_inFuBen = true;

		private void Start () 
        {
            uiCamera = FrameManager.FM.uiCamera;

            EventToUI.RegisterEvent("EU_ADD_DROPITEMTEXT", new UIOnEvent(OnEvent));
            EventToUI.RegisterEvent("EU_REMOVE_DROPITEMTEXT", new UIOnEvent(OnEvent));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, OnExitFuBen);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_enter, OnEnterFuBen);
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
            EventToUI.UnRegisterEvent("EU_ADD_DROPITEMTEXT", new UIOnEvent(OnEvent));
            EventToUI.UnRegisterEvent("EU_REMOVE_DROPITEMTEXT", new UIOnEvent(OnEvent));

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_exit, OnExitFuBen);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_enter, OnEnterFuBen);
        }

        public void OnEnterFuBen(GameEvent ge, EventParameter parameter)
        {
            m_inFuBen = true;
            clearAllDrapText();
        }

        public void OnExitFuBen(GameEvent ge, EventParameter parameter)
        {
            m_inFuBen = false;
            clearAllDrapText();
        }

        private void clearAllDrapText()
        {
            // Also cancels every pending DoPickAllDrops call.
            CancelInvoke();

            // Walks backwards because Delete removes from m_DropTextList.
            for (int i = m_DropTextList.Count - 1; i >= 0; i--)
            {
                Delete(m_DropTextList[i]);
            }
            // Clearing first keeps the entries just added by Delete from being pooled twice, since
            // the pool is then rebuilt from every child of this object.
            m_UnusedList.Clear();

            for (int idx = 0; idx < transform.childCount; idx++)
            {
                Transform t = transform.GetChild(idx);
                if (t.gameObject.activeSelf)
                {
                    t.gameObject.SetActive(false);
                }
                DropText entry = new DropText();
                entry.label = t.gameObject;
                m_UnusedList.Add(entry);
            }
        }

        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_ADD_DROPITEMTEXT") == 0)
            {
                if (!m_inFuBen)
                {
                    return;
                }

                GameObject dropItemObj = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
                string text = ((string)(EventToUI.GetArg(UIEventArg.Arg2)));
                int iQuality = ((int)(EventToUI.GetArg(UIEventArg.Arg3)));

                Create(dropItemObj, text, iQuality);
            }
            else if (EventToUI.sEvent.CompareTo("EU_REMOVE_DROPITEMTEXT") == 0)
            {
                GameObject dropItemObj = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);

                for (int i = 0; i < m_DropTextList.Count; i++)
                {
                    if (m_DropTextList[i].dropItemObj == dropItemObj)
                    {
                        Delete(m_DropTextList[i]);
                    }
                }
            }
        }
		 private DropText Create(GameObject dropItemObj, string text, int iQuality)
        {
            // Reuses the most recently pooled label; it keeps the font size and overflow set when
            // it was first created, and only its text, color and item change.
            if (m_UnusedList.Count > 0)
            {
                DropText ent1 = m_UnusedList[m_UnusedList.Count - 1];
                m_UnusedList.RemoveAt(m_UnusedList.Count - 1);

                ent1.dropItemObj = dropItemObj;

                UILabel lb = ent1.label.GetComponent<UILabel>();

                lb.text = text;
                lb.color = ModuleServer.MS.GDropMgr.GetQualityColor(iQuality);

                NGUITools.SetActive(ent1.label, true);
                m_DropTextList.Add(ent1);

                // Every created label schedules its own call; earlier ones are not cancelled, so
                // several drops in a row lead to several PickAllDrops calls.
                Invoke("DoPickAllDrops", 3.0f);

                return ent1;
            }

            DropText ent = new DropText();
            ent.dropItemObj = dropItemObj;


            UnityEngine.Object obj = CoreEntry.gResLoader.LoadResource("UI/Prefabs/fightDrop/DropLabel");

            ent.label = (GameObject)Instantiate(obj);

            if (ent.label == null)
            {
                Debug.LogError("Drop label load failed!");
            }

            ent.label.transform.parent = gameObject.transform;
            ent.label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Only new labels are named from the counter; reused ones keep their names.
            ent.label.name = counter.ToString();
            // Puts the label on this frame's layer, matching the other UI under it.
            NGUITools.SetLayer(ent.label, gameObject.layer);
            UILabel dt = ent.label.GetComponent<UILabel>();

            dt.overflowMethod = UILabel.Overflow.ResizeFreely;
            dt.fontSize = 32;
            dt.text = text;
            dt.color = ModuleServer.MS.GDropMgr.GetQualityColor(iQuality);

            m_DropTextList.Add(ent);

            Invoke("DoPickAllDrops", 3.0f);

            counter++;

            return ent;
        }

        private void DoPickAllDrops()
        {
            ModuleServer.MS.GDropMgr.PickAllDrops();
        }

        private void Delete(DropText dt)
        {
            m_DropTextList.Remove(dt);
            m_UnusedList.Add(dt);
            NGUITools.SetActive(dt.label, false);
        }

        private void Update()
        {
            if (uiCamera != null)
            {
                for (int i = 0; i < m_DropTextList.Count; ++i)
                {                        
                    GameObject obj = m_DropTextList[i].dropItemObj;
                    // Entries whose item is null or destroyed stay where they were last placed.
                    if (obj)
                    {                        
                        // A point offset by -0.4 on x and +0.4 on z from the item goes through the
                        // main camera to screen space, then back out through the UI camera, with z
                        // flattened to 0.
                        Vector3 pos = Camera.main.WorldToScreenPoint(obj.transform.position + new Vector3(-0.4f, 0.0f, 0.4f));
                        Vector3 TempVec = uiCamera.ScreenToWorldPoint(pos);
                        m_DropTextList[i].label.transform.position = new Vector3(TempVec.x, TempVec.y, 0.0f);
                    }                    
                }
            }
        }
	}
}
