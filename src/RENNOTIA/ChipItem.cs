/*
 * A fragment cell whose click, attached in Start, opens the item-source window for mItemId.
 */
using UnityEngine;
using RENNOTIA;

namespace RENNOTIA
{
    /// <summary>
    /// 碎片活动——单个碎片控件
    /// </summary>
    public class ChipItem : MonoBehaviour
    {
        public UISprite mIcon;                      //图标

        public UISprite mQuality;                 //品阶品质边框

        public UILabel mName;                  //名字

        public UILabel mNumber;              //碎片数量

        public int mItemId;

        void Awake ()
        {
        }

        // Use this for initialization
        void Start ()
        {
            UIEventListener.Get(gameObject).onClick += OnItemClick;
        }

        public void OnItemClick(GameObject obj)
        {
            // An mItemId of 0 makes the click do nothing.
            if (mItemId != 0)
            {
                sourceWindow.ShowSourceItem(mItemId); //打开道具来源界面
            }
            
        }
    }
}
