/*
 * Shows one wakeup talent held by a hero and lets the player forget or protect it. InitData takes
 * the hero and the talent's slot index and shows the talent's skill description and the cost from
 * that slot's Awakendata record. It also names the two cost icons after item ids so that clicking
 * them opens item details. Forget and protect both turn the talent's buff id back into its stone
 * item id through HeroWakeupMgr and send it with the hero's server id; protect checks the cost
 * first.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HeroWakeupGeniusHandleUI : PanelBase {
    GameObject m_BigBG;
    GameObject m_SmallBG;
    UISprite m_SpriteIcon;
    UILabel m_LabelName;
    UILabel m_LabelDesc;
    UIButton m_ButtonForget;
    UIButton m_ButtonProtect;
    UISprite m_SpriteExpendIcon;
    UILabel m_LabelExpendNumber;
    UISprite m_SpriteGongXunIcon;
    UILabel m_LabelGongXunNumber;
    PlayerAttr m_Attr;
    int m_Index;
    GameObject[] m_NeedItems = new GameObject[2];
    /// <summary>
    /// Holds one name color per talent slot, picked by index, so InitData accepts indexes 0 to 3.
    /// </summary>
    string[] m_ColorString = new string[] { "[1D6EFB]", "[A812F8]", "[EEA51B]", "[F21E1B]" };

    void Awake() {
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelDesc = FindComponentDeepSearch<UILabel>("LabelDesc");
        m_ButtonForget = FindComponentDeepSearch<UIButton>("ButtonForget");
        m_ButtonProtect = FindComponentDeepSearch<UIButton>("ButtonProtect");
        m_SpriteExpendIcon = FindComponentDeepSearch<UISprite>("SpriteExpendIcon");
        m_LabelExpendNumber = FindComponentDeepSearch<UILabel>("LabelExpendNumber");
        m_SpriteGongXunIcon = FindComponentDeepSearch<UISprite>("SpriteGongXunIcon");
        m_LabelGongXunNumber = FindComponentDeepSearch<UILabel>("LabelGongXunNumber");
        for (int i = 0; i < 2; ++i) {
            m_NeedItems[i] = FindComponentDeepSearch<UISprite>("Item" + i).gameObject;
        }
    }

    public void InitData(PlayerAttr attr, int index) {
        m_Attr = attr;
        m_Index = index;
        SkillDesc record = CsvLoader.GetRecordSkillDesc(m_Attr.WakeupBuffList[index]);
        m_SpriteIcon.spriteName = record.icon;
        m_LabelName.text = m_ColorString[index] + record.name;
        m_LabelDesc.text = record.desc;
        string color = string.Empty;

        // Cost records are keyed by slot index plus one, so slot 0 reads record 1.
        Awakendata data = CsvLoader.GetRecordAwakendata((int)(index + 1));
        ItemDesc desc = CsvLoader.GetRecordItemDesc(data.itemid);
        // If the cost item has no description, the item icon, the count label and the first icon's
        // click name keep their previous values.
        if (desc != null) {
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteExpendIcon, desc.itemIcon);
            color = BagMgr.Instance.GetItemCountByItemID(data.itemid) < data.itemidcnt ? "[F21E1B]" : "[00FF40]";
            m_LabelExpendNumber.text = color + BagMgr.Instance.GetItemCountByItemID(data.itemid) + "/" + data.itemidcnt;
            m_NeedItems[0].name = data.itemid.ToString();
        }
        color = MainRole.Instance.gongxun < data.gongxuncnt ? "[F21E1B]" : "[00FF40]";
        m_LabelGongXunNumber.text = color + MainRole.Instance.gongxun + "/" + data.gongxuncnt;
        m_NeedItems[1].name = "6655";

        // Handlers are assigned rather than added, so repeated InitData calls do not stack them.
        for (int i = 0; i < m_NeedItems.Length; ++i) {
            UIEventListener.Get(m_NeedItems[i]).onClick = OnItemClick;
        }
    }

    void OnItemClick(GameObject obj) {
        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true);
        tips.SetDetail(int.Parse(obj.name));
    }

    void Start() {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonForget.gameObject).onClick = OnForgetClick;
        UIEventListener.Get(m_ButtonProtect.gameObject).onClick = OnProtectClick;
    }

    void OnForgetClick(GameObject obj) {
        // GetItemByBuff returns 0 for an unmapped buff, and its maps are filled only once
        // HeroWakeupMgr.Instance has been read; in either case no request is sent. Forget sends
        // operation code 2 without any material check.
        int itemid = HeroWakeupMgr.GetItemByBuff(m_Attr.WakeupBuffList[m_Index]);
        if (itemid > 0) {
            NetLogicGame.Instance.sendHandleWakeupStone((byte)m_Attr.ServerID, (uint)itemid, 2);
        }
    }

    void OnProtectClick(GameObject obj) {
        Awakendata data = CsvLoader.GetRecordAwakendata((int)(m_Index + 1));
        // A shortfall in either the item count or gongxun shows the tip and stops; otherwise
        // protect sends operation code 3.
        if (BagMgr.Instance.GetItemCountByItemID(data.itemid) < data.itemidcnt || MainRole.Instance.gongxun < data.gongxuncnt) {
            Tips.SetTipsText("材料不足", "OnProtectClick");
            return;
        }
        int itemid = HeroWakeupMgr.GetItemByBuff(m_Attr.WakeupBuffList[m_Index]);
        if (itemid > 0) {
            NetLogicGame.Instance.sendHandleWakeupStone((byte)m_Attr.ServerID, (uint)itemid, 3);
        }
    }

    void OnEnable() {
        StartTweenScaleShow(m_SmallBG, null);
    }

    void OnReturnClick(GameObject obj) {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj) {
        MainPanelMgr.Instance.HideDialog("HeroWakeupGeniusHandleUI", true);
    }
}
