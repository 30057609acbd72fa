/*
 * Shows one list row with a title, a description and icons. A click on mGotoIcon calls
 * mItemOnClick with the row's index, which the owner sets along with the delegate; a null delegate
 * makes the click do nothing.
 */
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class sourceItem : MonoBehaviour
    {
        //名称
        public UILabel mTitle;
        //描述
        public UILabel mDesc;
        //获取途径快捷按钮
        public UISprite mIcon;
        //获取途径名字
        public UISprite mIconname;
        //获取途径快捷按钮
        public UISprite mGotoIcon;
        //获取途径快捷按钮 新版显示获取文字
        public UILabel mGotoLabel;

        //列表索引
        public int index;

        public delegate void ItemOnClickDelegate(int index);
        public ItemOnClickDelegate mItemOnClick;

        void Awake()
        {
            // Bound in Awake, so mGotoIcon must already be assigned when the object wakes.
            UIEventListener.Get(mGotoIcon.gameObject).onClick = OnGotoBtn;
        }

        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }

        public void OnGotoBtn(GameObject obj)
        {
            if (mItemOnClick != null)
            {
                mItemOnClick(index);
            }
        }

        protected virtual void OnClick()
        {

        }
    }
}
