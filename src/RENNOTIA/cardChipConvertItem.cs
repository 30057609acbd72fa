/*
 * Shows one card's fragment entry in a list. Assigning CardAttr fills the head icon, the quality
 * sprite, the name, the fragment count held in the bag and a marker for whether the card is in a
 * team. A click passes the item to mItemOnClick.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class cardChipConvertItem : MonoBehaviour
    {
        public ulong index;                                                         // 碎片id
        public UISprite mIcon;			                                            // 武将icon	
        public UILabel mName;			                                            // 武将名字
        public UISprite mQuality;                                                   // 武将品质
        public UISprite mSel;			                                            // 选中框
        public UILabel mNumber;                                                     // 碎片数量
        public UISprite mTeam;                                                      // 武将在最大阵型中
       
        protected BaseAttr mCardAttr;                                               // 武将属性
        public ItemOnClickDelegate mItemOnClick;                                    // 点击代理

        void Start()
        {
        
        }

        /// <summary>
        /// NGUI sends OnClick to the clicked GameObject; with no delegate set, the click does
        /// nothing.
        /// </summary>
        protected virtual void OnClick()
        {
            if (mItemOnClick != null)
                mItemOnClick(this);
        }

        /// <summary>
        /// 武将属性
        /// </summary>
        public BaseAttr CardAttr
        {
            get
            {
                return mCardAttr;
            }
            set
            {
                mCardAttr = value;
                // All values are read when the property is assigned, so the fragment count and
                // team marker stay as they were until CardAttr is set again.
                Configs.CreatureDisplayDesc desc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
                ItemCommonFunc.SetIconBySplitName(ref mIcon, desc.headIcon);
                // The quality sprite is named quality + 1; for example, quality 2 uses the sprite
                // "3".
                mQuality.spriteName = (value.CardRecord.quality + 1).ToString();
                mName.text = value.CardRecord.name;
                mNumber.text = BagMgr.Instance.GetItemCountByItemID(value.CardRecord.fragmentId).ToString();
                // The team check uses the card's creatureID, and the marker is shown only when
                // CardMgr returns a team card.
                mTeam.gameObject.SetActive(CardMgr.Instance.getTeamCard(value.CardRecord.creatureID) != null);
            }
        }

        public delegate void ItemOnClickDelegate(cardChipConvertItem item);
    }
}
