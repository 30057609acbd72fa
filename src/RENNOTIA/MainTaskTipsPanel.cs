/*
 * Guide overlay that points at a target UI object. The static Guid opens the panel, copies the
 * picture, position and text settings, and calls DelayOpenGuidUI. It skips null targets and fight
 * scenes. DelayOpenGuidUI hides the arrow and story box and waits delay seconds before
 * OpenGuildUI. OpenGuildUI clones the target over itself, puts the arrow on it and places the
 * story box. Clicking the clone forwards the click to the original and closes the panel, while
 * clicking the mask only closes. Every close deactivates the object, and OnDisable then clears the
 * target and destroys the clones.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    public class MainTaskTipsPanel : PanelBase
    {
        //tips object
        public GameObject mArrowRoot;
        public GameObject mArrow;
        /// <summary>
        /// Parent of the clones; OpenGuildUI deactivates all its children before adding a new
        /// clone.
        /// </summary>
        public Transform mTransform;
        public UIWidget mBoxCollider; // here can be button
        public GameObject mStoryRoot;
        public UILabel mStoryText;
        public UISprite mStoryPic;

        public GameObject mBackgroundmask;
        public GameObject mArrowSprite;

        //tips for customize UI
        private GameObject mOriObject;
        private Guide.CanShowPicEnum mCanShowPicEnum;
        private Guide.PicPositonEnum mPicPosEnum;
        // key is the clone, value is the original object
        private Dictionary<GameObject, GameObject> mDicItemData = new Dictionary<GameObject, GameObject>();
        private string mStrTxt = string.Empty;
        /// <summary>
        /// UIPanel depth applied by resetDepth each time OpenGuildUI runs.
        /// </summary>
        public int customDepth = 1000;

        public Guide.CanShowPicEnum CanShowPic
        {
            get
            {
                return mCanShowPicEnum;
            }
            set
            {
                mCanShowPicEnum = value;

            }
        }
        public Guide.PicPositonEnum PicPos
        {
            get
            {
                return mPicPosEnum;
            }
            set
            {
                mPicPosEnum = value;

            }

        }
        public string StoryText
        {
            get
            {
                return mStrTxt;
            }
            set
            {
                mStrTxt = value;

            }

        }

        public static void Guid(GameObject obj, float delay = 0.2f, string txt = "", Guide.CanShowPicEnum picShow = Guide.CanShowPicEnum.YES, Guide.PicPositonEnum picPos = Guide.PicPositonEnum.LEFT, int speechid = 0)
        {
            if (obj != null)
            {
                LogMgr.UnityLog("control : " + obj.name);
            }
            if (obj == null)
            {
                return;
            }
            if (CoreEntry.InFightScene)
            {
                return;
            }

            // The settings are assigned before DelayOpenGuidUI, so OpenGuildUI reads them when the
            // delay ends.
            MainTaskTipsPanel panel = MainPanelMgr.Instance.ShowDialog("MainTaskTipsPanel", true) as MainTaskTipsPanel;
            panel.CanShowPic = picShow;
            panel.PicPos = picPos;
            panel.StoryText = txt;

            panel.DelayOpenGuidUI(obj, delay);
        }

        public void resetDepth()
        {
            UIPanel p = gameObject.GetComponent<UIPanel>();
            p.depth = customDepth;
        }

        void Awake()
        {
            UIEventListener.Get(mBackgroundmask).onClick += OnBackgroundClick;
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {
            mOriObject = null;
            DestroyCloneObj();
        }

        void Start()
        {
        }

        public void DelayOpenGuidUI(GameObject obj, float delay = 0.2f)
        {
            // A null target just closes the panel.
            if(obj == null)
            {
                OnSkipGuideBtn(null);
                return;
            }
            gameObject.SetActive(true);
            mOriObject = obj;
            mArrowRoot.SetActive(false);
            mStoryRoot.SetActive(false);

            // DelayOpenUI reads mOriObject when it fires, not the value at scheduling time, so a
            // later call within the delay changes the target.
            Invoke("DelayOpenUI", delay);
        }
        public void DelayOpenUI()
        {
            OpenGuildUI(mOriObject);
        }

        public void OpenGuildUI(GameObject obj)
        {
            // Older clones are only hidden here; they are destroyed when the panel is disabled.
            for (int i = 0; i < mTransform.childCount; ++i)
            {
                GameObject go = mTransform.GetChild(i).gameObject;
                go.SetActive(false);
            }

            resetDepth();

            // remember obj, base on obj maybe will create click area.
            GameObject oriObj = obj;
            mOriObject = oriObj;
            if (oriObj == null)
            {
                return;
            }

            mDicItemData.Clear();

            // use mClone for click area
            GameObject Clone = Object.Instantiate(oriObj) as GameObject;
            // The clone sits under mTransform with the original's world position and rotation. Its
            // localScale is copied as a local value, so it matches the original on screen only
            // when both parents have the same scale.
            Clone.transform.parent = mTransform;
            Clone.transform.position = oriObj.transform.position;
            Clone.transform.rotation = oriObj.transform.rotation;

            Clone.transform.localScale = oriObj.transform.localScale;
            mDicItemData.Add(Clone, oriObj);

            // use mArraw object 
            mArrowRoot.transform.position = oriObj.transform.position;
            mArrowRoot.transform.localScale = oriObj.transform.localScale;

            mArrowRoot.SetActive(true);
            mStoryRoot.SetActive(true);

            // The story text, position and visibility are updated after the root is activated.
            // UpdateCanShowPic runs last so it can hide the root again.
            UpdateStoryText(StoryText);
            UpdatePicPos();
            UpdateCanShowPic();

            UIEventListener.Get(Clone).onClick = OnClickItem;
            gameObject.SetActive(true);
        }
        private void UpdateCanShowPic()
        {
            mStoryRoot.SetActive(CanShowPic == Guide.CanShowPicEnum.YES);
        }
        private void UpdatePicPos()
        {
            // Starts from the arrow's local position. x shifts by -430 for LEFT or +219 for RIGHT,
            // and other values leave it unchanged. y is then clamped to the view height minus 100
            // at each edge. With a view height of 720, y stays within -260 to 260, so an arrow at
            // (100, 300) with LEFT puts the story box at (-330, 260).
            Vector3 posi = mArrowRoot.transform.localPosition;
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            Vector2 size = panel.GetViewSize();
            float topBorder = size.y / 2 - 100;
            float bootomBorder = -size.y / 2 + 100;
            // set pic pos
            if (PicPos == Guide.PicPositonEnum.LEFT)
            {
                posi.x = posi.x - 360 - 70;
            }
            else if (PicPos == Guide.PicPositonEnum.RIGHT)
            {
                posi.x = posi.x + 109 + 70 + 40;
            }
            // top 
            if (posi.y > topBorder)
            {
                posi.y = topBorder;
            }
            if (posi.y < bootomBorder)
            {
                posi.y = bootomBorder;

            }

            mStoryRoot.transform.localPosition = posi;
        }
        private void UpdateStoryText(string txt)
        {
            mStoryText.text = txt;
        }
        /// <summary>
        /// Every press event, down or up, is handled as a click; state is ignored.
        /// </summary>
        public void OnPressItem(GameObject go, bool state)
        {
            OnClickItem(go);
        }
        public void OnClickItem(GameObject go)
        {
            GameObject oriObj = null;
            // The click is forwarded only for a registered clone without a UIButton, whose
            // original has a UIEventListener with onClick set.
            if (mDicItemData.TryGetValue(go, out oriObj))
            {
                UIButton btn = go.GetComponent<UIButton>(); // for button

                // for collider
                if (btn == null && oriObj.GetComponent<UIEventListener>() != null && UIEventListener.Get(oriObj).onClick != null)
                {
                    //fire onClick event
                    UIEventListener.Get(oriObj).onClick(oriObj);
                    
                }
            }

            // The panel closes whether or not the clicked object matched a clone.
            mArrowRoot.SetActive(false);
            gameObject.SetActive(false);

            OnSkipGuideBtn(null); // over GuildePanel self
        }

        private void DestroyCloneObj()
        {
            // The entries stay in mDicItemData until the next OpenGuildUI clears it.
            List<GameObject> keys = new List<GameObject>(mDicItemData.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                GameObject go = keys[i];
                Object.Destroy(go);
            }

        }
        public void OnBackgroundClick(GameObject obj)
        {
            OnSkipGuideBtn(null);
        }

        public void OnSkipGuideBtn(GameObject obj)
        {
            gameObject.SetActive(false);
        }

    }

}
