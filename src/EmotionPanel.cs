/*
 * A pop-up grid of 60 emoticon buttons. Start instantiates one button prefab for each index from 1
 * to 60 under the grid, names its sprite after that index and wires its click back to
 * OnEmotionBtn. A click passes the index and its text tag to whichever handler the owner assigned,
 * then hides the panel. Clicking the background only hides it.
 */
using UnityEngine;
using RENNOTIA;



public class EmotionPanel : NGUI_Base
{
    public UIGrid m_GridEmotion;
    public UIButton Black_Bg;
    //------------------------------------------------------
    public delegate void OnEmotionButtonClick(int id, string str);
    public OnEmotionButtonClick OnEmotionButtonClickHandle;
    //------------------------------------------------------

    void Awake()
    {}

    // Use this for initialization
    void Start()
    {
        for ( int i = 1; i < 61; ++i )
        {
            GameObject emtionButton = LoadEmotionBtnItem(m_GridEmotion.gameObject);
            UISprite sprite = emtionButton.GetComponent<UISprite>();
            // Sprite names use the same tag the handler receives, e.g. index 7 gives [em=7].
            sprite.spriteName = string.Format("[em={0}]", i);
            EmotionButton emotion = emtionButton.GetComponent<EmotionButton>();
            emotion.registerItemOnClick(OnEmotionBtn);
            emotion.id = i;
        }

        // Asks the grid to lay out the new children on its next update.
        m_GridEmotion.repositionNow = true;

        //鬼知道为什么这个button不好使, 姑且先放在这里
        if (null != Black_Bg)
        {
            UIEventListener.Get(Black_Bg.gameObject).onClick = OnBlack_BgClick;
        }
    }
    void OnBlack_BgClick(GameObject btnObj)
    {
        gameObject.SetActive(false);
    }

    GameObject LoadEmotionBtnItem(GameObject grid)
    {
        string ItemName = "EmotionButton";
        GameObject item = InstantiateResource("UI/Prefabs/Mail/EmotionButton");
        if (null != item)
        {
            item.transform.parent = grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.name = ItemName;
        }
        return item;
    }

    GameObject InstantiateResource(string strPrefab)
    {
        // Returns null without instantiating when the loader finds nothing at the path.
        GameObject gobj = CoreEntry.gResLoader.Load(strPrefab, 0f, string.Empty, true) as GameObject;
        if (null == gobj)
        {
            return gobj;
        }
        gobj = GameObject.Instantiate(gobj) as GameObject;
        return gobj;
    }
    public void OnEmotionBtn(int id)
    {//transfer 
        if (null != OnEmotionButtonClickHandle)
        {
            OnEmotionButtonClickHandle(id,"[em=" + id + "]");
        }
        // The panel hides even when no handler is set, so the click is then dropped.
        gameObject.SetActive(false);
    }

    void Update()
    {
    }
}
