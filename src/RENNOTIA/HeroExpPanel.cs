/*
 * Lists the player's heroes sorted by level and feeds them experience items, either once per click
 * or repeatedly while a row is held. Opening plays a scale tween, and its finish callback builds
 * the rows. A press schedules StartAddExp after one second, and Eat checks the bag and level caps
 * before sending a request. Each successful GE_MSG_USEEXPITEM reply updates that hero's row and
 * schedules the next StartAddExp. The chain stops on release, on a failed result, or when Eat
 * returns without sending. m_CurrentSelectItemId, the item to feed, is public and is read but
 * never set by the code here.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class HeroExpPanel : PanelBase
    {
        public GameObject m_SmallBG = null;
        public UIGrid m_GridHeroes = null;

        private int m_CurrentSelectIndex = 0;//点击的item索引
        private bool m_IsItemPress = false; //item是否按下
        private int m_CurrentCardIndex = 0;//点击的英雄对应索引
        public int m_CurrentSelectItemId = 0;
        /// <summary>
        /// Counts successful replies since the last press began. Once it passes 10, the repeat
        /// delay drops from 0.1 s to 0.01 s.
        /// </summary>
        private int m_TotalPerTimes = 0;

        public override void Init()
        {
            base.Init();
        }
        public override void Show(bool enable)
        {
            base.Show(enable);



        }
        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        void Start()
        {
        }

        /// <summary>
        /// A single click cancels any pending repeat and feeds once. The reply still schedules
        /// StartAddExp, which does nothing unless the row is held.
        /// </summary>
        public void OnItemClick(GameObject obj)
        {
            HeroExpItem item = obj.GetComponent<HeroExpItem>();
            m_CurrentSelectIndex = item.m_Index;
            m_CurrentCardIndex = item.m_CardIndex;
            CancelInvoke("StartAddExp");
            Eat();
        }

        /// <summary>
        /// A press cancels any pending repeat, resets the speed-up counter and delays the first
        /// repeat by one second. A release only clears the flag, which stops the chain at the next
        /// StartAddExp.
        /// </summary>
        public void OnItemPress(GameObject obj, bool state)
        {
            HeroExpItem item = obj.GetComponent<HeroExpItem>();
            m_CurrentSelectIndex = item.m_Index;
            m_CurrentCardIndex = item.m_CardIndex;
            m_IsItemPress = state;
            if (m_IsItemPress)
            {
                CancelInvoke("StartAddExp");
                m_TotalPerTimes = 0;
                Invoke("StartAddExp", 1f);
            }
        }

        void StartAddExp()
        {
            if (m_IsItemPress)
            {
                Eat();
            }
        }

        /// <summary>
        /// Sends one use-item request for the selected hero unless a check fails. Each failed check
        /// shows a tip and returns without sending, which also ends a held-press chain, since only
        /// a reply schedules the next step.
        /// </summary>
        void Eat()
        {
            BaseAttr attr = CardMgr.Instance.CardList[m_CurrentCardIndex];
            ItemDataInfo info = BagMgr.Instance.GetItemByItemID(m_CurrentSelectItemId);
            if(info == null)
            {
                Tips.SetTipsText("经验丹数量不足", "Eat");
                return;
            }

            CsvTable csv = CsvMgr.Instance.loadFile("Expcard");
            Expcard lastdesc = csv.mList[csv.mList.Count - 1] as Expcard;
            // A hero whose level is above the table's row count minus one counts as max level;
            // with a 50-row table, that means level 50 and above.
            if (attr.Level > csv.mList.Count - 1)
            {
                Tips.SetTipsText("英雄已经满级", "Eat");
                return;
            }
            GlobalConfigure desc = CsvLoader.GetRecordGlobalConfigure(1);
            object obj = desc.GetType().GetField("jingyanshu" + info.SmallCategory).GetValue(desc);
            // At the main role's level, feeding is refused once the hero's exp reaches that
            // level's Expcard requirement. Above the main role's level, feeding is always refused.
            if (attr.Level == MainRole.Instance.level)
            {

                lastdesc = CsvLoader.GetRecordExpcard(attr.Level);
                if (attr.Exp >= lastdesc.Exp)
                {
                    Tips.SetTipsText("英雄不能超过主公等级", "Eat");
                    return;
                }

            }
            if (attr.Level > MainRole.Instance.level)
            {
                Tips.SetTipsText("英雄已经超过主公等级", "Eat");
                return;
            }
            // ServerID is narrowed to a byte for the request, and info.Index is the bag item's
            // index.
            NetLogicGame.Instance.sendPetUseExpItem((byte)attr.ServerID, info.Index);
        }

        /// <summary>
        /// Refreshes only the row whose card's ServerID matches the reply's pet uid. It then shows
        /// the gained amount, read from the GlobalConfigure field named "jingyanshu" plus the
        /// item's small category.
        /// </summary>
        void OnGetExpResult(GameEvent ge, EventParameter paramter)
        {
            MsgData_sPetUseExpItem msg = paramter.msgParameter as MsgData_sPetUseExpItem;
            // A failed result returns before anything is rescheduled, so a held-press chain stops
            // here.
            if (msg.result != 0) return;
            for (int i = 0; i < m_GridHeroes.GetChildList().ToArray().Length; i++)
            {
                HeroExpItem heroitem = m_GridHeroes.GetChildList().ToArray()[i].gameObject.GetComponent<HeroExpItem>();
                if (msg.petuid == CardMgr.Instance.CardList[heroitem.m_CardIndex].ServerID)
                {
                    BaseAttr attr = CardMgr.Instance.CardList[heroitem.m_CardIndex];
                    heroitem.m_Card.level.text = "Lv." + attr.Level.ToString();
                    heroitem.m_LabelLevel.text = "Lv. " + attr.Level.ToString();
                    Expcard cardattr = CsvLoader.GetRecordExpcard(attr.Level);
                    heroitem.m_SliderExp.CurValue = (int)attr.Exp;
                    heroitem.m_SliderExp.MaxValue = cardattr.Exp;

                    heroitem.m_SliderStar.MaxValue = 8;
                    heroitem.m_SliderStar.CurValue = attr.StarLevel;
                    ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(msg.itemid);
                    GlobalConfigure desc = CsvLoader.GetRecordGlobalConfigure(1);
                    int exptoadd = (int)desc.GetType().GetField("jingyanshu" + itemdesc.smallCategory).GetValue(desc);
                    heroitem.SetExpFlyLabel("exp+" + exptoadd);
                    break;
                }
            }
            // Each success reschedules StartAddExp: after 0.1 s for the first 10 successes, then
            // after 0.01 s from the 11th on.
            m_TotalPerTimes++;
            if (m_TotalPerTimes > 10)
            {
                Invoke("StartAddExp", 0.01f); 
            }
            else
            {
                Invoke("StartAddExp", 0.1f);
            }
            
        }

        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_USEEXPITEM, OnGetExpResult);
        }

        void OnEnable()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_USEEXPITEM, OnGetExpResult);
            StartTweenScaleShow(m_SmallBG, OnShowFinish);
        }

        void OnShowFinish(GameObject obj)
        {
            // Builds a display order of card indices by level, highest first.
            List<int> CardLevel = new List<int>();
            List<int> CardIndexList = new List<int>();
            for (int i = 0; i < CardMgr.Instance.CardList.Count; i++)
            {
                CardIndexList.Add(i);
                CardLevel.Add(CardMgr.Instance.CardList[i].Level);
            }
            //排序
            for (int i = CardLevel.Count; i > 0; i--)
            {
                for (int j = 0; j < i - 1; j++)
                {
                    if (CardLevel[j] < CardLevel[j + 1])
                    {
                        int levelnum = CardLevel[j + 1];
                        CardLevel[j + 1] = CardLevel[j];
                        CardLevel[j] = levelnum;
                        int indexnum = CardIndexList[j + 1];
                        CardIndexList[j + 1] = CardIndexList[j];
                        CardIndexList[j] = indexnum;
                    }
                }
            }
            // Old rows are removed before rebuilding, so reopening the panel does not duplicate
            // them.
            m_GridHeroes.DestroyAll();
            for (int i = 0; i < CardIndexList.Count; i++)
            {
                BaseAttr attr = CardMgr.Instance.CardList[CardIndexList[i]];
                GameObject item = NGUITools.AddChild(m_GridHeroes.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/HeroExpPanel/HeroExpItem", typeof(GameObject)) as GameObject);
                HeroExpItem heroItem = item.GetComponent<HeroExpItem>();
                heroItem.m_Card.SpriteHint.gameObject.SetActive(false);
                heroItem.m_Card.cardName.text = attr.CreatureDesc.RoleName;
                ItemCommonFunc.SetIconBySplitName(ref heroItem.m_Card.headIcon, attr.CreatureDisplayDesc.headIcon);
                heroItem.m_Card.headFrame.spriteName = "level_" + attr.StarLevelView;
                heroItem.m_Card.slider.CurValue = attr.StarLevel;
                heroItem.m_Card.level.text = "Lv." + attr.Level.ToString();
                heroItem.m_Card.teamFlag.SetActive(false);
                heroItem.m_Card.highLight.SetActive(false);


                ItemCommonFunc.SetIconBySplitName(ref heroItem.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
                heroItem.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
                heroItem.m_LabelName.text = ItemCommonFunc.GetItemColorString(8, attr.StarLevel+1) + attr.CreatureDesc.RoleName;
                heroItem.m_LabelLevel.text = "Lv. " + attr.Level.ToString();
                Expcard cardattr = CsvLoader.GetRecordExpcard(attr.Level);
                heroItem.m_SliderExp.CurValue = (int)attr.Exp;
                heroItem.m_SliderExp.MaxValue = cardattr.Exp;

                // The star slider runs from 0 to 8 against StarLevel, here and in OnGetExpResult.
                heroItem.m_SliderStar.MaxValue = 8;
                heroItem.m_SliderStar.CurValue = attr.StarLevel;

                heroItem.m_BaseAttr = attr;
                // m_Index is the sorted display position, and m_CardIndex is the CardList index
                // that Eat and OnGetExpResult use.
                heroItem.m_Index = i;
                heroItem.m_CardIndex = CardIndexList[i];
                UIEventListener.Get(item).onClick = OnItemClick;
                UIEventListener.Get(item).onPress = OnItemPress;
            }
            m_GridHeroes.repositionNow = true;

        }

        public void OnClose()
        {
            // Rows are destroyed first; the hide tween then plays, and CloseFinish hides the panel
            // when it ends.
            m_GridHeroes.DestroyAll();
            StartTweenScaleHide(m_SmallBG, CloseFinish);
        }

        void CloseFinish(GameObject obj)
        {
            Hide(true);
        }
    }
}
