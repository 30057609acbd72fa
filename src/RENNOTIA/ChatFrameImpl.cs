/*
 * Keeps the world chat scroll view on its newest message. Start finds the scroll view, scroll bar
 * and grid by path, sorts grid children alphabetically, makes hidden copies of the left and right
 * item prefabs, and registers for the add-message and reposition events. Each event schedules
 * UpdateOffset 0.1 s later, which recomputes the scroll bars and jumps to the end or the start.
 * Update keeps the scroll bar invisible.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

namespace RENNOTIA
{
    public class ChatFrameImpl : MonoBehaviour
    {
        public static int i = 0;

        private UIGrid ngui_ui_grid;

        // Use this for initialization
        void Start()
        {
            _scroll = gameObject.transform.Find("_root/WordChanel/BackGround/ChatScrollViewInfo").gameObject;
            _scrollbar = gameObject.transform.Find("_root/WordChanel/BackGround/Scroll Bar").gameObject;

            _grid = gameObject.transform.Find("_root/WordChanel/BackGround/ChatScrollViewInfo/Grid").gameObject;
            _root = gameObject.transform.Find("_root").gameObject;

            ngui_ui_grid = _grid.GetComponent<UIGrid>();
            // NGUI's alphabetic sorting orders the grid by child name, so item names decide
            // display order.
            ngui_ui_grid.sorting = UIGrid.Sorting.Alphabetic;

            itemLPerfab = UnityEngine.Object.Instantiate(CoreEntry.gResLoader.LoadResource("UI/Prefabs/fightChat/itemL")) as GameObject;
            // Hidden so the template copies do not appear themselves.
            itemLPerfab.SetActive(false);

            itemRPerfab = UnityEngine.Object.Instantiate(CoreEntry.gResLoader.LoadResource("UI/Prefabs/fightChat/itemR")) as GameObject;
            itemRPerfab.SetActive(false);

            EventToUI.RegisterEvent("ADD_WORLD_CHANLE_MESSAGE", OnEvent);
            EventToUI.RegisterEvent("WORLD_CHANLE_MESSAGE_UPDATE_POSITION", OnEvent);

            _scrollbar.SetActive(false);
        }

        private GameObject _root;
        private GameObject _grid;
        private GameObject _scroll;
        private GameObject _scrollbar = null;
        private GameObject itemLPerfab;
        private GameObject itemRPerfab;

        void Update()
        {
            if (_scrollbar.GetComponent<UIScrollBar>().alpha != 0)
            {
                // Alpha is forced to 0 every frame, keeping the bar invisible while its value
                // still drives scrolling.
                _scrollbar.GetComponent<UIScrollBar>().alpha = 0;
            }
        }


        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("ADD_WORLD_CHANLE_MESSAGE") == 0)
            {
                ngui_ui_grid.repositionNow = true;
                // The delay lets the grid apply repositionNow before the scroll bars are measured.
                Invoke("UpdateOffset",0.1f);
            }
            else if (EventToUI.sEvent.CompareTo("WORLD_CHANLE_MESSAGE_UPDATE_POSITION") == 0)
            {
                Invoke("UpdateOffset", 0.1f);
            }
        }

        void UpdateOffset()
        {
            // Cancels any other pending call: two events 0.05 s apart produce one update, because
            // the first run cancels the second.
            CancelInvoke("UpdateOffset");
            _scroll.GetComponent<UIScrollView>().UpdateScrollbars(true);

            // A bar size under 0.98 means the content overflows the view, so the value jumps to
            // the end; otherwise it resets to 0.
            if(_scrollbar.GetComponent<UIScrollBar>().barSize < 0.98)
            {
                _scrollbar.GetComponent<UIScrollBar>().value = 1f;
            }
            else
            {
                _scrollbar.GetComponent<UIScrollBar>().value = 0f;
            }

            _scroll.GetComponent<UIScrollView>().UpdatePosition();
        }

        void SetItemContent(ref GameObject _gridItem, string headAtlasName, string TextContent)
        {
            // Sets text and head only; the role name is left unchanged.
            ChatScrollViewItemImpl ChatScrollViewItem = _gridItem.GetComponent<ChatScrollViewItemImpl>();

            ChatScrollViewItem.text = TextContent;
            ChatScrollViewItem.roleHead = headAtlasName;
            ChatScrollViewItem.roleLevel = 88;
        }

        void SetVoiceItemContent(ref GameObject _gridItem, string headAtlasName, int actorLevel, Int16[] dataStream)
        {
            ChatVoiceItemImpl VoiceItem = _gridItem.GetComponent<ChatVoiceItemImpl>();

            VoiceItem.roleHead = headAtlasName;
            VoiceItem.roleLevel = actorLevel;
            VoiceItem.dataStream = dataStream;
        }
    }
}
