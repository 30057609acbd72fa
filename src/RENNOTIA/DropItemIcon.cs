/*
 * Shows a dropped item as an icon. Setting ItemResID reads the item description and sets the name,
 * a name colour chosen by quality, the quality frame and the icon, and it shows the SuiPian sprite
 * only for card-chip items. Setting CardAttr sends the card's ResID through ItemResID and then
 * overwrites the frame and the icon with the card's star view and creature head icon. CardID and
 * ItemResID share one backing field, and ItemCount only writes the count label.
 */
using System.Collections.Generic;
using UnityEngine;

using RENNOTIA;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// 道具信息背景层，从预配件直接拷贝过来
    /// description: 主要在背包处显示道具信息使用
    /// </summary>
    public class DropItemIcon : MonoBehaviour
    {
        /// <summary>
        /// Backs both CardID and ItemResID, so setting either one changes the value the other
        /// returns.
        /// </summary>
        private int itemID;

        public UILabel itemCount;
        public UILabel lblExp;

        public UILabel itemName; //名称

        public UISprite itemIcon; //头像
        public UISprite headFrame;//头像框
        public UISprite SuiPian;//转化下面卡牌图片
        //阵营
        public Dictionary<int, string> campNameMap = new Dictionary<int, string> { { 1, "wj_wei_word" }, { 2, "wj_shu_word" }, { 3, "wj_wu_word" }, { 4, "wj_qun_word" } };

        //职业名称
        public Dictionary<int, string> jobMap = new Dictionary<int, string> { { 1, "zy1_icon" }, { 2, "zy2_icon" }, { 3, "zy3_icon" } };

        private BaseAttr mCardAttr;
        private ItemOnClickDelegate mItemOnClick;
        public enum CardCamp
        {
            CAMP_WEI = 1,

            CAMP_SHU = 2,

            CAMP_WU =3,
            CAMP_QUN = 4,
        }

        public enum CardJob
        {
            JOB_WuJiang = 1,

            JOB_RouDun = 2,

            JOB_MouShi = 3
        }

        public delegate void ItemOnClickDelegate(BaseAttr cardAttr);

        public int CardID
        {
            get{
                return itemID;
            }

            set{
                itemID = value; 
            }
        }

        public BaseAttr CardAttr
        {
            get{
                return mCardAttr;
            }
            // ItemResID runs first and fills everything from the item record. The next two steps
            // then replace the frame and the icon, so the card's data takes precedence over the
            // item record for those two widgets.
            set{
                mCardAttr = value;
                ItemResID = value.ResID;
                headFrame.spriteName = "" +value.StarLevelView;
                CreatureDisplayDesc cDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
                ItemCommonFunc.SetIconBySplitName(ref  itemIcon, cDesc.headIcon);
            }
        }

        /// <summary>
        /// Write-only: it formats the number into the label, and there is no getter to read it
        /// back.
        /// </summary>
        public int ItemCount
        {
            set
            {
                itemCount.text = value.ToString();
            }
        }

        public int ItemResID {
            get{
                return itemID;
            }
            // Also called by the CardAttr setter, which passes the card's ResID as the item ID.
            set
            {
                itemID = value;
                Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(value);
                // For an unknown ID, itemID is still updated but every widget keeps what it showed
                // before.
                if (itemDesc == null)
                {
                    return;
                }
				itemName.text = itemDesc.itemName;
				// The index is clamped to the colour table range. For example, quality 9 with 6
				// colours uses entry 6, and a quality of 0 or below uses the first colour.
				int index = Mathf.Max(1, Mathf.Min(AttrViewUtil.colorStarLevel.Length, itemDesc.itemQuality));
				// Quality is 1-based and the colour table is 0-based, so the clamped index is
				// reduced by one. For example, quality 3 reads entry 2.
				itemName.color =  NGUIMath.UIntToColor(AttrViewUtil.colorStarLevel[index - 1]);
				// The frame sprite name is first set to the quality as text, for example "4",
				// before setQuartyByItemDesc is called with the same description.
				headFrame.spriteName = "" + itemDesc.itemQuality;
				ItemCommonFunc.setQuartyByItemDesc(ref headFrame, itemDesc, "");
				ItemCommonFunc.SetIconBySplitName(ref itemIcon, itemDesc.itemIcon);
                // SuiPian is optional. When present, it is switched on for card-chip items and off
                // for all others, so a reused icon does not keep a stale marker.
                if (SuiPian != null)
                {
                    SuiPian.gameObject.SetActive(itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
                }
           }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Stores the handler and replaces any earlier one.
        /// </summary>
        public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
        {
            mItemOnClick = itemOnClick;
        }

        protected virtual void OnClick()
        {
        }
    }
}
