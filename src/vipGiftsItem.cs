/*
 * Represents one VIP gift slot. Clicking it sends a prize claim with actorid, vipLevel and
 * vipIndex, and pressing it shows or hides item details for m_Id; those fields are set from
 * outside and hidden from the Inspector. A click is ignored while a 0.5 second lockout runs.
 * ReseetDelaclick ends the lockout, and enabling or disabling the object also clears it.
 */
using UnityEngine;

using RENNOTIA;

public class vipGiftsItem : MonoBehaviour
{

    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteHit;
    public UILabel m_LabelNumber;
    public UILabel m_LabelName;
    public UISprite m_SpirteChip;
    public UIWidget m_WidgetEffect;
    public UITexture m_TextureQuality;
		public UITexture m_TextureQualityfang;
		public GameObject m_getAward;
		public GameObject m_canAward;

    [HideInInspector]
    public bool m_ShowTips = true;

    [HideInInspector]
    public ulong index;

    [HideInInspector]
    public int m_Id;

    [HideInInspector]
    public int vipLevel;
    [HideInInspector]
    public int vipIndex;

    [HideInInspector]
    public int actorid;

    public delegate void ItemOnClickDelegate(vipGiftsItem commonItem);

    private bool bDelayclick = false;

    private ItemOnClickDelegate m_OnItemClick;
    void Awake()
    {
				// Both markers are made active and then passed false through
				// CommonTools.SetRenderActive, so their visibility is left to that helper rather
				// than to SetActive.
				m_getAward.SetActive (true);
				m_canAward.SetActive (true);
				CommonTools.SetRenderActive (m_getAward.transform, false);
				CommonTools.SetRenderActive (m_canAward.transform, false);
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnIconClick;
    }

    void OnEnable()
    {
        bDelayclick = false;
    }

    void OnDisable()
    {
        bDelayclick = false;
    }

    void ReseetDelaclick()
    {
        bDelayclick = false;
    }

    void OnIconClick(GameObject obj)
    {
        if (bDelayclick)
            return;
        // A zero actorid ends the click, and a vipIndex above the player's VIP level is refused
        // before the lockout starts, so a refused click does not block the next one.
        if (actorid == 0)
            return;
        if (vipIndex > MainRole.Instance.viplevel)
        {
            LogMgr.UnityLog("vip等级不够!");
            return;
        }

        bDelayclick = true;
        Invoke("ReseetDelaclick", 0.5f);

        LogMgr.UnityLog(string.Format("actorid : {0}, vipLevel : {1}, vipIndex: {2}", actorid, vipLevel, vipIndex));

        // The casts narrow the values: vipLevel goes out as a byte, so 300 would be sent as 44.
        NetLogicGame.Instance.sendGetVipPrize((uint)actorid, (byte)vipLevel, (uint)vipIndex);
    }

    public void OnIconPress(GameObject obj, bool state)
    {
        // Nothing happens for an item id of 0 or when tips are off. Otherwise a press shows the
        // detail tip at the object's position and a release hides it.
        if (m_Id == 0)
        {
            return;
        }

        if (!m_ShowTips)
        {
            return;
        }

        if (state)
        {
            ItemDetailTips itemDetailTips = MainPanelMgr.Instance.ShowDialog("ItemDetailTips") as ItemDetailTips;
            Vector3 tempV3 = obj.transform.position;
            tempV3 = new Vector3(tempV3.x, obj.transform.position.y + 10, obj.transform.position.z);
            itemDetailTips.SetDetail(obj.transform.position, m_Id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemDetailTips");
        }
    }

    public void HideAllElements()
    {
        m_SpriteIcon.gameObject.SetActive(false);
        m_SpriteQuality.gameObject.SetActive(false);
        m_SpriteHit.gameObject.SetActive(false);
        m_LabelNumber.gameObject.SetActive(false);
        m_LabelName.gameObject.SetActive(false);
    }

    public void ShowBaseElements()
    {
        // Leaves m_SpriteHit hidden, although HideAllElements hides it along with the other four.
        m_SpriteIcon.gameObject.SetActive(true);
        m_SpriteQuality.gameObject.SetActive(true);
        m_LabelNumber.gameObject.SetActive(true);
        m_LabelName.gameObject.SetActive(true);
    }

    public void RegisterClickCallback(ItemOnClickDelegate itemOnClick)
    {
        m_OnItemClick = itemOnClick;
    }

    public void OnClick()
    {
        // Runs the callback given to RegisterClickCallback, if any; this is separate from the
        // claim that OnIconClick sends.
        if (m_OnItemClick != null)
        {
            m_OnItemClick(this);
        }
    }
}
