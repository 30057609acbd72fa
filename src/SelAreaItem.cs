/*
 * Fills one server-list row from a ServerInfo and reports clicks. SetItemStyle1 shows the name,
 * the display number, the status sprite and the recommend value, used directly as a sprite name.
 * SetItemStyle2 also shows the role's level, shows the head icon only for a positive card id, and
 * maps the recommend value through a lookup. Both store the area id as mIndex, and OnClick passes
 * mIndex to the delegate given to registerItemOnClick.
 */
using RENNOTIA;
using UnityEngine;

public class SelAreaItem : MonoBehaviour
{
  
    public string mStrCommonIcon = "UI/Atlas/itemIcon/itemIcons|Prop_zhaomuling";//默认  

    //=============================Component 服务器状态
    public UISprite mAreaServerStatus;

    //=============================Component 服务器简称数字
    public UILabel mAreaId;

    //=============================Component 服务器全称
    public UILabel mAreaName;

    //角色正在游戏中图标
    public int cardId;
    public int level;
    
    public UISprite mHeadIcon;
    public UILabel mLevel;

    public int mIndex;

    ServerInfo mData;

    //===============================Component 推荐程度
    public UISprite mRecommend;

    /// <summary>
    /// Holds one handler; registerItemOnClick replaces it, and OnClick does nothing while it is
    /// null.
    /// </summary>
    private SelAreaItem.ItemOnClickDelegate mItemOnClick;//委托


    private void Start()
    {
    } 

    private void Update()
    {
    }

    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(mIndex);
        }
    }
    public void SetItemStyle1(ServerInfo data)
    {
        mData = data;
        mAreaName.text = data.name;
        mIndex = data.AreaID;
        mAreaId.text = data.DisplayerId + "服";
        // An unknown status falls back to the sprite under the key 良好 and logs an error, so that
        // key must exist in the map.
        if (!LoginWndMgr.mServerStatusIconMap.ContainsKey(data.ServerStatus))
        {
            mAreaServerStatus.spriteName = LoginWndMgr.mServerStatusIconMap["良好"];

            Debug.LogError("服务器状态出错：" + data.ServerStatus);

        }
        else
        {
            mAreaServerStatus.spriteName = LoginWndMgr.mServerStatusIconMap[data.ServerStatus];
        }

        // Here the recommend value is the sprite name itself, unlike SetItemStyle2, which maps it.
        mRecommend.spriteName = data.Recommend;
    }


    public void SetItemStyle2(ServerInfo data)
    {
        cardId = data.cardid;
        level = data.level;
        mData = data;
        mAreaName.text = data.name;
        mIndex = data.AreaID;

        ///// 头像 等级 //////
        if (cardId <= 0)   mHeadIcon.gameObject.SetActive(false);
        else  mHeadIcon.gameObject.SetActive(true);
        mLevel.text = level.ToString ();
        /////////////////////

        mAreaId.text = data.DisplayerId + "服";

        if (!LoginWndMgr.mServerStatusIconMap.ContainsKey(data.ServerStatus))
        {
            mAreaServerStatus.spriteName = LoginWndMgr.mServerStatusIconMap["良好"];

            Debug.LogError("服务器状态出错：" + data.ServerStatus);

        }
        else
        {
            mAreaServerStatus.spriteName = LoginWndMgr.mServerStatusIconMap[data.ServerStatus];
        }

        // Recommend values missing from the map get a fixed fallback sprite.
        if (!LoginWndMgr.mRecommendStatusIconMap.ContainsKey(data.Recommend))
        {
            mRecommend.spriteName = "9528_007";
        }
        else
        {
            mRecommend.spriteName = LoginWndMgr.mRecommendStatusIconMap[data.Recommend];
        }
    }
    public delegate void ItemOnClickDelegate(int index);
}
