/*
 * Runs the seven-day login reward window. It builds seven slots once, animates the window in, then
 * fills each slot from the login config and the claim bitmask in SevendayLoginMgr. Awake
 * instantiates the slots. The show tween's callback makes the widgets visible and calls ShowInfo,
 * which binds the slot components, lays them out with repositon and sets icons, counts and claim
 * marks. A successful prize reply shows what was gained and redraws. Closing hides the widgets,
 * tweens the background out, raises GE_MSG_AV_FINISH and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using LitJson;
using Configs;
namespace RENNOTIA
{
    public class SevendayLoginPanel : PanelBase
    {
        /// <summary>
        /// Both lists are in day order, so index i-1 is day i. ShowInfo indexes mCacheItem directly
        /// and needs all seven entries.
        /// </summary>
        List<SevendayLoginItem> mCacheItem = new List<SevendayLoginItem>();
        List<GameObject> mCacheItemobj = new List<GameObject>();
        //背景
        UISprite mBackground;
        UITable mGrid;
        UISprite mButtonCancel;
        UIScrollView mScrollView;
        UILabel mLoginCount;
        GameObject mWidgetsContainer;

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

        void Awake()
        {
            // Child names must match the prefab. If any child is missing, its GetComponent call
            // throws a null reference during Awake.
            mWidgetsContainer = this.transform.FindChild("WidgetsContainer").gameObject;
            mBackground = this.transform.FindChild("background").GetComponent<UISprite>();
            mGrid = mWidgetsContainer.transform.FindChild("Grid").GetComponent<UITable>();
            mButtonCancel = mWidgetsContainer.transform.FindChild("ButtonCancel").GetComponent<UISprite>();
            mLoginCount = mWidgetsContainer.transform.FindChild("loginCount").GetComponent<UILabel>();
            UIEventListener.Get(this.mButtonCancel.gameObject).onClick = OnCloseBtn;
            // The slots are created here, so they exist before OnEnable and ShowInfo use them.
            LoadCacheItemObj();
        }

       

        private void OnSLayItemClick(GameObject obj)
        {
            // Sends a claim for any unclaimed day by its mIndex, without checking it against
            // logindays.
            SevendayLoginItem item = obj.GetComponent<SevendayLoginItem>();
            LogMgr.UnityLog(item.mIndex.ToString());
            if (!SevendayLoginMgr.Instance.GetLoginAward(item.mIndex))
            {
                NetLogicGame.Instance.sendReqGetSevendayLoginPrize((byte)item.mIndex);
            }
        }

        void Start()
        {
        }

        void OnEnable()
        {
            // The handler is subscribed only while the panel is enabled, so prize replies redraw
            // this window only when it is open. OnDisable removes the same handler.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SEVENDAY_LOGIN_PRIZE, GE_MSG_SEVENDAY_LOGIN_PRIZE);

            // Content stays hidden during the scale tween. ShowFinish turns it back on and fills
            // the slots.
            mGrid.gameObject.SetActive(false);
            mWidgetsContainer.SetActive(false);

            StartTweenScaleShow(this.mBackground.gameObject, ShowFinish);
        }


        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SEVENDAY_LOGIN_PRIZE, GE_MSG_SEVENDAY_LOGIN_PRIZE);
        }

        /// <summary>
        /// Lays out the grid children itself instead of using UITable. Items fill lines of
        /// mGrid.columns. Each position's width comes from the widest item measured there, and each
        /// line's height comes from its tallest item, with items centred vertically in the line.
        /// Despite their names, maxColumn counts lines and maxRow counts positions per line.
        /// Example: 7 children and 4 columns give 7/4+1 = 2 lines of 4 positions.
        /// </summary>
        public void repositon()
        {
            List<Transform> itemTransformList = mGrid.children;
            float x = 0;
            float y = 0;
            Vector2 padding = mGrid.padding;
            int maxPerLine = mGrid.columns;
            UITable.Direction dir = mGrid.direction;
            // A columns value of zero or less puts every child on a single line, and the wrap test
            // below never fires.
            int maxColumn = mGrid.columns <= 0 ? 1 : itemTransformList.Count / mGrid.columns + 1;
            int maxRow = mGrid.columns <= 0 ? itemTransformList.Count : mGrid.columns;
            Bounds[,] itemBoundsArr = new Bounds[maxColumn, maxRow];
            Bounds[] itemMaxBoundsPerRow = new Bounds[maxRow];
            Bounds[] itemMaxBoundsPerColumn = new Bounds[maxColumn];

            int row = 0;
            int column = 0;
            // The first pass measures each child, scales its bounds by its local scale and stores
            // them at [line, position].
            for (int i = 0, imax = itemTransformList.Count; i < imax; ++i)
            {
                Transform t = itemTransformList[i];
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);

                Vector3 scale = t.localScale;
                b.min = Vector3.Scale(b.min, scale);
                b.max = Vector3.Scale(b.max, scale);

                itemBoundsArr[column, row] = b;

                // Only the first maxRow+1 items feed the per-position and per-line maxima. With 4
                // columns these are items 0 to 4: the whole first line plus the first item of the
                // second. Default Bounds start at the origin, so Encapsulate also includes the
                // origin.
                if (i < maxRow + 1)
                {
                    itemMaxBoundsPerRow[row].Encapsulate(b);

                    itemMaxBoundsPerColumn[column].Encapsulate(b);
                }

                if (++row >= maxPerLine && maxPerLine > 0)
                {
                    row = 0;
                    ++column;
                }
            }

            //排版开始
            row = 0;
            column = 0;
            // The second pass places each child. x accumulates position widths plus padding on
            // both sides. y steps by the line height plus double padding at each wrap.
            for (int i = 0, imax = itemTransformList.Count; i < imax; ++i)
            {
                Transform t = itemTransformList[i];

                Bounds b = itemBoundsArr[column, row];
                Bounds bMaxRow = itemMaxBoundsPerRow[row];
                Bounds bMaxColumn = itemMaxBoundsPerColumn[column];

                Vector3 pos = t.localPosition;
                // Adding extents and subtracting the centre puts the item's left edge at x,
                // whatever its pivot.
                pos.x = x + b.extents.x - b.center.x;
                pos.x += padding.x;
                if (dir == UITable.Direction.Down)
                {
                    // Down grows the grid toward negative y. The second term moves a shorter item
                    // down by half the height difference so it sits centred in its line.
                    pos.y = -y - b.extents.y - b.center.y;
                    pos.y += ((b.max.y - b.min.y) - (bMaxColumn.max.y - bMaxColumn.min.y)) * 0.5f;
                    pos.y -= padding.y;
                }
                else
                {
                    pos.y = y + (b.extents.y - b.center.y);
                    pos.y -= ((b.max.y - b.min.y) - (bMaxColumn.max.y - bMaxColumn.min.y)) * 0.5f;
                    pos.y += padding.y;
                }



                // Advances by the widest item at this position. x resets to zero when a line
                // wraps.
                x += bMaxRow.max.x - bMaxRow.min.x + padding.x * 2f;
                t.localPosition = pos;
                if (++row >= maxPerLine && maxPerLine > 0)
                {
                    row = 0;
                    ++column;

                    x = 0f;
                    y += bMaxColumn.size.y + padding.y * 2f;
                }
            }
        }

        /// <summary>
        /// Creates the seven slot objects once under the grid: days 1 to 6 from one prefab and day
        /// 7 from a separate last-day prefab. They are named SevendayLoginItem1 to
        /// SevendayLoginItem7 in day order.
        /// </summary>
        void LoadCacheItemObj()
        {
            //重置
            if (mCacheItemobj.Count == 0)
            {
                for (int i = 1; i <= 7; i++)
                {
                    sevendayLogin data = CsvLoader.GetRecordsevendayLogin(i);
                    GameObject item = null;
                    if (i < 7)
                    {
                        item = NGUITools.AddChild(mGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/SevendayLogin/SevendayLoginlItem"));
                    }
                    else
                    {
                        item = NGUITools.AddChild(mGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/SevendayLogin/SevendayLoginlLastItem"));
                    }
                    item.name  = string.Format("SevendayLoginItem{0}", i);
                    item.SetActive(true);
                    mCacheItemobj.Add(item);

                }
            }
        }

        /// <summary>
        /// Binds each slot's widgets the first time info is shown. ShowInfo indexes this list by
        /// day, so every slot object must carry a SevendayLoginItem component.
        /// </summary>
        void LoadCacheItem()
        {
            //重置
            if (mCacheItem.Count == 0)
            {
                for (int i = 1; i <= 7; i++)
                {
                    sevendayLogin data = CsvLoader.GetRecordsevendayLogin(i);

                    GameObject item = mCacheItemobj[i-1];
                    SevendayLoginItem control = item.GetComponent<SevendayLoginItem>();
                    if (control != null)
                    {
                        control.LoadControl();
                        mCacheItem.Add(control);
                    }
                }
            }
        }
              
        /// <summary>
        /// Redraws every slot from the current manager data. It runs after the show tween and after
        /// each successful prize reply. If no login list has arrived, it logs an error and stops.
        /// </summary>
        void ShowInfo()
        {
            if (SevendayLoginMgr.Instance.mData == null)
            {
                LogMgr.UnityError("七天累登录网络数据错误");
                return;
            }
            LogMgr.UnityLog(string.Format("onSevendayLoginList logindays: {0}  state: {1}", SevendayLoginMgr.Instance.mData.logindays, SevendayLoginMgr.Instance.mData.state));
            // The count shown is capped at 7, e.g. logindays 9 shows 7.
            this.mLoginCount.text = string.Format("已登录{0}天", Mathf.Min(SevendayLoginMgr.Instance.mData.logindays, 7));
            LoadCacheItem();

            //先重置与活动无关的
            for (int i = 1; i <= 7; i++)
            {
                SevendayLoginItem control = mCacheItem[i-1];
                // All highlight objects start hidden, and nothing in this method turns them back
                // on.
                control.mCanGetAward.gameObject.SetActive(false);
            }
            //重新排列
            repositon();

            for (int i = 1; i <= 7; i++)
            {
                sevendayLogin data = CsvLoader.GetRecordsevendayLogin(i);

                SevendayLoginItem control = mCacheItem[i - 1];
              
                if (control != null)
                {
                    //获取物品信息
                    control.mGetMask.gameObject.SetActive(SevendayLoginMgr.Instance.GetLoginAward(i));
                    control.mCanGetAward.SetActive(false);
                    // The status sprite is cleared, then set to the reachable-unclaimed sprite for
                    // days within logindays, then to the claimed sprite. The last two cases
                    // exclude each other, so a day not yet reached keeps an empty sprite.
                    control.mGetAwardStatus.spriteName = string.Empty;
                    if (!SevendayLoginMgr.Instance.GetLoginAward(i) && i <= SevendayLoginMgr.Instance.mData.logindays)
                    {
                        control.mGetAwardStatus.spriteName = "KLQ";
                    }
                    if (SevendayLoginMgr.Instance.GetLoginAward(i))
                    {
                        control.mGetAwardStatus.spriteName = "YLQ";
                    }

                    //技能或者金币
                    if (data.class_type == 1)
                    {
                        // mItemId is what the slot's tip will show: item 2 for class_type 1, the
                        // card id in reward for class_type 2, and for any other value class_type
                        // is itself the item id.
                        control.mItemId = 2;
                    }
                    else if (data.class_type == 2)
                    {
                        control.mItemId = data.reward;
                    }
                    else
                    {
                        control.mItemId = data.class_type;
                    }

                    // Display follows the same three cases. Class_type 1 shows item 2's icon and
                    // quality with count reward. Class_type 2 shows the card's fragment item with
                    // count 1. Any other value shows item class_type with count reward. The name
                    // always comes from the login config.
                    if (data.class_type == 1)
                    {
                        ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(2);
                        if (item.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        else
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        ItemCommonFunc.SetIconBySplitName(ref control.mIcon, item.ItemIcon);
                        control.mName.text = data.name;
                        control.mNumber.text = "x" + data.reward.ToString();
                    }
                    else if (data.class_type == 2)
                    {
                        // Here reward is a card id, not a count. The card's fragmentId selects the
                        // item whose icon and quality are shown.
                        int cardId = data.reward;
                        Card CardInfo = CsvLoader.GetRecordCard(cardId);
                        ItemDataInfo item = BagMgr.GetItemFromItemDescConfig((int)(CardInfo.fragmentId));

                        if (item.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        else
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        ItemCommonFunc.SetIconBySplitName(ref control.mIcon, item.ItemIcon);
                        control.mNumber.text = "x1";
                        control.mName.text = data.name;
                    }
                    else
                    {
                        ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(data.class_type);
                        if (item.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        else
                        {
                            ItemCommonFunc.setQuartyByItemDataInfo(ref control.mQuality, item);
                        }
                        ItemCommonFunc.SetIconBySplitName(ref control.mIcon, item.ItemIcon);
                        control.mName.text = data.name;
                        control.mNumber.text = "x" + data.reward.ToString();
                    }
                    // The slot learns its day here, so its press handler has a valid mIndex only
                    // after the first ShowInfo.
                    control.mIndex = i;
                    control.mDay.text = string.Format("第{0}天", SevendayLoginMgr.Instance.GetCh(i));
                }
            }
        }

        public void OnCloseBtn(GameObject obj)
        {
		    // Only the background animates out. CloseFinish completes the close when the tween
		    // ends.
		    mWidgetsContainer.SetActive(false);
            StartTweenScaleHide(this.mBackground.gameObject, CloseFinish);
        }

        void ShowFinish(GameObject obj)
        {
            mGrid.gameObject.SetActive(true);
            mWidgetsContainer.SetActive(true);
            ShowInfo();
            // Notifies the guide system by panel name once the content is visible.
            GuidDataMgr.SendMsgToGuideMgr("SevendayLoginPanel");
        }


        void CloseFinish(GameObject obj)
        {
            CommonTools.SetRenderActive(transform, true);
            EventParameter param = new EventParameter();
            param.goParameter = this.gameObject;
            // The event carries this panel's game object. The panel is hidden only after the event
            // is raised.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_AV_FINISH, param);
            Hide(true);
        }

        /// <summary>
        /// On success, shows what was gained and redraws through ShowInfo. Failure codes are only
        /// logged. Class_type 1 shows as item 2 with count reward and is reported to analytics
        /// along with the role's yuanbao. Class_type 2 shows nothing here. Other types show item
        /// class_type with count reward.
        /// </summary>
        public void GE_MSG_SEVENDAY_LOGIN_PRIZE(GameEvent ge, EventParameter param)
        {
            MsgData_sSevendayLoginPrize result = param.msgParameter as MsgData_sSevendayLoginPrize;
            LogMgr.UnityLog(string.Format("result:{0} days: {1}", result.result, result.days));
            if (result.result == 0)
            {
                // result.days is the claimed day and selects that day's reward config.
                sevendayLogin data = CsvLoader.GetRecordsevendayLogin(result.days);
                if (data.class_type == 1)
                {//金币
                    MsgData_sUseItemResult useItemResult = new MsgData_sUseItemResult();
                    useItemResult.items = new List<MsgData_sAwardItem>();

                    MsgData_sAwardItem temp = new MsgData_sAwardItem();
                    temp.itemid = 2;
                    temp.itemcnt = data.reward;

                    useItemResult.items.Add(temp);
                    //元宝变化
                    DataAnalyser.instance.Coin_Get("七天奖励", DataEvent.DE_YUANBAO, temp.itemcnt, 0, MainRole.Instance.yuanbao);
                    GetItemTips.SetTipsItem(useItemResult.items, string.Empty);
                } 
                else if (data.class_type == 2)
                {//技能
                   //有返回
                }
                else
                {
                    MsgData_sUseItemResult useItemResult = new MsgData_sUseItemResult();
                    useItemResult.items = new List<MsgData_sAwardItem>();

                    MsgData_sAwardItem temp = new MsgData_sAwardItem();
                    temp.itemid = data.class_type;
                    temp.itemcnt = data.reward;

                    useItemResult.items.Add(temp);
                    GetItemTips.SetTipsItem(useItemResult.items, string.Empty);
                }
                ShowInfo();
            }
        }
    }
}
