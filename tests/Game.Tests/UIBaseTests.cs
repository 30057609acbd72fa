/*
 * Tests the game's UI helpers on object trees built by hand. It covers components that find their
 * parts by child name, the EventToUI broadcast and its argument slots, the item pool that parks
 * items out of view, the drag list that reuses a few row objects over longer data, and the numeral
 * formatter. Each test makes its own GameObjects. The engine and EventToUI's static registrations
 * are global, so the class joins the Engine collection.
 */
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UIBaseTests
    {
        /// <summary>
        /// Makes a named child under parent and returns the added component. The name matters
        /// because the components under test find their parts by child name.
        /// </summary>
        static T AddChild<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        [Fact]
        public void RankRowFindsItsLabelsAtAnyDepthAndShowsTheDamage()
        {
            GameObject row = new GameObject("Row");
            GameObject frame = new GameObject("Frame");
            frame.transform.parent = row.transform;
            // The rank label hangs directly off the row, while the damage label is one level
            // deeper under Frame.
            UILabel rank = AddChild<UILabel>(row, "LabelRank");
            UILabel damage = AddChild<UILabel>(frame, "LabelDamage");
            // A hidden part of the prefab is found as well.
            frame.SetActive(false);
            // This sibling is added after the real damage label. The Same check below shows that
            // the lookup keeps LabelDamage and does not settle on this near-miss name.
            AddChild<UILabel>(row, "LabelDamageOld");

            // The checks follow straight after AddComponent, so the labels are bound when the
            // component is added. Every child must exist before this call.
            TeamBossRankItem item = row.AddComponent<TeamBossRankItem>();

            Assert.Same(rank, item.m_LabelRank);
            Assert.Same(damage, item.m_LabelDamage);
            // No child is called LabelName, so that part is left null and adding the component
            // does not fail.
            Assert.Null(item.m_LabelName);
            // Setting Damage writes the number's decimal text into the bound label: 4200 becomes
            // "4200".
            item.Damage = 4200;
            Assert.Equal("4200", damage.text);
        }

        [Fact]
        public void ComboDigitCountsHitsSentThroughEventToUIOnlyWhileEnabled()
        {
            GameObject root = new GameObject("ComboDigit");
            GameObject unit = new GameObject("ComboDigitObj");
            unit.transform.parent = root.transform;
            // The number label sits inside the Anim child, one level below the unit.
            // ComboDigitImpl still finds it from root.
            Animation anim = AddChild<Animation>(unit, "ComboDigit_Anim");
            UILabel num = AddChild<UILabel>(anim.gameObject, "ComboDigit_Num");
            AddChild<UILabel>(unit, "ComboDigit_Background");
            AddChild<UILabel>(unit, "ContainerEffect");
            // Once added, the component counts each EU_COMBODEMAGE and writes the running count
            // into the Num label: two sends give "2" and a third gives "3".
            root.AddComponent<ComboDigitImpl>();

            EventToUI.SendEvent("EU_COMBODEMAGE");
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("2", num.text);
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("3", num.text);

            // While root is inactive, the event leaves the label at 3, so the count only moves
            // while the component is enabled.
            root.SetActive(false);
            EventToUI.SendEvent("EU_COMBODEMAGE");
            Assert.Equal("3", num.text);
        }

        [Fact]
        public void EventArgumentsReachTheHandlerWithTheEventName()
        {
            string seen = null;
            object arg = null;
            // The handler takes no parameters. It reads the current event name from
            // EventToUI.sEvent and its argument from slot Arg2 while the send is running.
            UIOnEvent handler = () => { seen = EventToUI.sEvent; arg = EventToUI.GetArg(UIEventArg.Arg2); };
            EventToUI.RegisterEvent("EU_TEST_ARGS", handler);
            // The argument is stored before either send. The unrelated EU_TEST_OTHER send in
            // between leaves it in place, as the 7.5 seen later shows.
            EventToUI.SetArg(UIEventArg.Arg2, 7.5f);
            EventToUI.SendEvent("EU_TEST_OTHER");
            Assert.Null(seen);
            EventToUI.SendEvent("EU_TEST_ARGS");
            // Unregistering before the asserts keeps this handler out of later tests even if an
            // assertion fails.
            EventToUI.UnRegisterEvent("EU_TEST_ARGS", handler);
            Assert.Equal("EU_TEST_ARGS", seen);
            Assert.Equal(7.5f, arg);
        }

        /// <summary>
        /// Records the last data it was given and counts Init and UpdateData calls, so a test can
        /// tell a first bind from an update.
        /// </summary>
        public class ListRow : BaseDragChild
        {
            public object data;
            public int inits;
            public int updates;
            public override void Init(object data) { this.data = data; inits++; }
            public override void UpdateData(object data) { this.data = data; updates++; }
        }

        /// <summary>
        /// slot is the position among the list's row objects, not an index into the data.
        /// </summary>
        static ListRow Row(DragParent list, int slot)
        {
            return (ListRow)list.mActiveDragChildGroup[slot];
        }

        [Fact]
        public void ItemPoolHandsBackHiddenItemsUnderTheNewParentBeforeMakingNewOnes()
        {
            GameObject prefab = new GameObject("Icon");
            prefab.AddComponent<UILabel>();
            GameObject gridA = new GameObject("GridA");
            GameObject gridB = new GameObject("GridB");
            TempListItemPool<UILabel> pool = new TempListItemPool<UILabel>();

            UILabel first = pool.GetActiveItem(gridA, prefab);
            UILabel second = pool.GetActiveItem(gridA, prefab);
            Assert.NotSame(first, second);
            // CleanUpActiveItem empties the active list but keeps the objects. They stay active
            // and are moved to z = -10000.
            pool.CleanUpActiveItem();
            Assert.Empty(pool.ActiveItemGroup);
            // Hidden out of view, still active.
            Assert.True(first.gameObject.activeSelf);
            Assert.Equal(-10000f, first.transform.localPosition.z);

            // A request under another parent reuses a parked item. It moves under gridB and back
            // to z = 0, and no third object is made, so the two grids still hold two children
            // between them.
            UILabel again = pool.GetActiveItem(gridB, prefab);
            Assert.True(again == first || again == second);
            Assert.Equal(0f, again.transform.localPosition.z);
            Assert.Same(gridB.transform, again.transform.parent);
            Assert.Equal(2, gridA.transform.childCount + gridB.transform.childCount);

            // Recovered with false, the item is deactivated instead of being parked out of view.
            pool.RecoverActiveItem(again, false);
            Assert.False(again.gameObject.activeSelf);
            pool.GetActiveItem(gridA, prefab);
            pool.GetActiveItem(gridA, prefab);
            // Three requests give three active items but only three objects in all. The recovered
            // item and the other parked one are reused before one more is made.
            UILabel third = pool.GetActiveItem(gridA, prefab);
            Assert.Equal(3, pool.ActiveItemGroup.Count);
            Assert.Equal(3, gridA.transform.childCount + gridB.transform.childCount);
            Assert.Same(gridA.transform, third.transform.parent);
        }

        [Fact]
        public void DragListGivesItsFewRowsTheDataScrolledIntoView()
        {
            GameObject prefab = new GameObject("Row");
            prefab.AddComponent<ListRow>();
            GameObject panel = new GameObject("ScrollPanel");
            panel.AddComponent<UIPanel>();
            DragParent list = AddChild<DragParent>(panel, "List");
            System.Collections.Generic.List<int> data = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 10; i++) data.Add(i * 10);

            // Four row objects serve ten data items. With 100 as the spacing each row sits 100
            // below the one before, so slot 3 holds data 30 at y = -300.
            list.Init(prefab, 4, data, 0, 100, 1);
            Assert.Equal(4, list.mActiveDragChildGroup.Count);
            Assert.Equal(30, Row(list, 3).data);
            Assert.Equal(-300f, Row(list, 3).transform.localPosition.y);

            // Scrolled down by two and a half rows: rows 2 to 5 have objects.
            panel.transform.localPosition = new Vector3(0f, 250f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(20, Row(list, 0).data);
            Assert.Equal(50, Row(list, 3).data);
            Assert.Equal(-500f, Row(list, 3).transform.localPosition.y);

            // Past the end the last four rows stay in view.
            panel.transform.localPosition = new Vector3(0f, 5000f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(60, Row(list, 0).data);
            Assert.Equal(90, Row(list, 3).data);

            // Fewer data than rows: the spare row is hidden and the same data is only updated.
            panel.transform.localPosition = Vector3.zero;
            EngineLoop.RunFrame();
            ListRow row0 = Row(list, 0);
            int inits = row0.inits;
            // Three items for four rows. Slot 3's object is deactivated, and row 0, which already
            // held 0, gets UpdateData and no second Init.
            list.UpdateShowData(new System.Collections.Generic.List<int> { 0, 10, 20 });
            Assert.Equal(inits, row0.inits);
            Assert.Equal(1, row0.updates);
            Assert.False(list.mActiveDragChildGroup[3].gameObject.activeSelf);
        }

        /// <summary>
        /// 10 gives the unit alone, while 1010 keeps the one before its tens. In 105 and 1010 one 零
        /// stands for the skipped places.
        /// </summary>
        [Theory]
        [InlineData(1, "一")]
        [InlineData(10, "十")]
        [InlineData(12, "十二")]
        [InlineData(20, "二十")]
        [InlineData(105, "一百零五")]
        [InlineData(1010, "一千零一十")]
        public void ChapterNumbersAreWrittenInChineseNumerals(int number, string text)
        {
            Assert.Equal(text, NumGetString.NumGetStr(number));
        }
    }
}
