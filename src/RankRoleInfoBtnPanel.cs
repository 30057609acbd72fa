/*
 * Pop-up action menu for a rank list row. Show moves the panel onto the row, destroys the buttons
 * from the previous call and builds new ones from a prefab: an add-friend button only when the
 * player is not yet a friend, then a compete button. Clicking the grey background or adding a
 * friend hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankRoleInfoBtnPanel : MonoBehaviour {
    private GameObject CloseBtn;
    private GameObject BtnRoot;
    List<CommonUIButton> mBtnGroup = new List<CommonUIButton>();
    /// <summary>
    /// Goes through the asset bundle loader on every access.
    /// </summary>
    private GameObject BtnPrefab { get { return Bundle.AssetBundleLoadManager.Instance.Load<GameObject>("UI/Prefabs/RankList/BtnPrefab"); } }

    void Awake()
    {
        CloseBtn = transform.FindChild("GrayBG").gameObject;
        BtnRoot = transform.FindChild("BtnGrid").gameObject;

        UIEventListener.Get(CloseBtn).onClick = OnCloseBtnClick;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnCloseBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    RankListChildItem ShowChildItem; 
    public void Show(RankListChildItem childItem)
    {
        gameObject.SetActive(true);
        ShowChildItem = childItem;

        // Clears the buttons left from the last Show, so repeated calls do not stack them.
        mBtnGroup.ApplyAllItem((CommonUIButton C) => { Destroy(C.gameObject); }); mBtnGroup.Clear();
        transform.position = childItem.transform.position;

        int nIndex = 0;
        CommonUIButton tBtn;
        if (!RENNOTIA.FriendMgr.Instance.IsFriend(ShowChildItem.mPageData.ID))
        {
            tBtn = GetBtnPrefab(nIndex++);
            tBtn.SetLabel("加好友");
            tBtn.SetClickCallBack(OnAddFrienBtnClick);
        }
        tBtn = GetBtnPrefab(nIndex++);
        tBtn.SetLabel("切磋");
        tBtn.SetClickCallBack(OnAtkBtnClick);
    }

    CommonUIButton GetBtnPrefab(int index)
    {
        GameObject obj = NGUITools.AddChild(BtnRoot, BtnPrefab);
        // Buttons stack upward 62 units apart: index 0 sits at y 0 and index 1 at y 62.
        obj.transform.localPosition = new Vector3(0, 62 * index, 0f);
        CommonUIButton btn = obj.GetComponent<CommonUIButton>();
        mBtnGroup.Add(btn);
        return btn;
    }

    void OnAddFrienBtnClick()
    {
        // ShowChildItem is set by Show, which must run before any button can fire.
        RENNOTIA.NetLogicGame.Instance.sendReqAddFriend(ShowChildItem.mPageData.ID, string.Empty);
        RENNOTIA.Tips.SetTipsText("添加成功", "OnOperateBtn0");
        OnCloseBtnClick(null);
    }

    void OnAtkBtnClick()
    {
        CompeteMgr.Instance.RequestCompete((int)ShowChildItem.mPageData.ID);
    }
}
