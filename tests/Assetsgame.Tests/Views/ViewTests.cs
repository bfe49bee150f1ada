/*
 * Tests the view layer with small test types. TestItem is a keyed model with a text atom,
 * TestItemView renders it and reports a size, and TestGridView lays items out from TestGrid's
 * items atom. The tests check that keyed lists reuse views by key, that the grid wraps rows and
 * sizes itself, and that views re-render until their model is reset.
 */
using System.Linq;
using Assets.game.views;
using Assets.game.views.common.grid;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using Xunit;

namespace Assetsgame.Tests
{
    public class TestItem : IHasKey
    {
        public string key { get; set; }
        /// <summary>
        /// The width read by CalcSize when the grid places the item.
        /// </summary>
        public float width = 100f;
        /// <summary>
        /// Changing this atom's value re-renders a bound view.
        /// </summary>
        public Atom<string> text = Atom.Value("");
    }

    public class TestItemView : UIView<TestItem>, IGridItemView<TestItem>
    {
        public TMP_Text m_text;
        /// <summary>
        /// Counts Render calls, including the first one on binding.
        /// </summary>
        public int renders;

        protected override void Render()
        {
            renders++;
            m_text.text = model.text.value;
        }

        public Vector2 CalcSize(TestItem model)
        {
            return new Vector2(model.width, 50f);
        }
    }

    public class TestGridView : GridView<TestItemView, TestItem>
    {
        public TestItemView m_itemPrefab;

        protected override TestItemView ResolveView(TestItem itemModel)
        {
            return m_itemPrefab;
        }
    }

    public class TestGrid : IGridViewModel<TestItem>
    {
        public Atom<TestItem[]> list = Atom.Value(new TestItem[0]);
        public IAtom<TestItem[]> items { get { return list; } }
    }

    [Collection("Engine")]
    public class ViewTests
    {
        public ViewTests()
        {
            // Resets the frame queue so that work left from an earlier test does not run in this
            // one.
            Frames.Reset();
        }

        private static TestItem[] Items(params string[] keys)
        {
            return keys.Select(key => new TestItem { key = key }).ToArray();
        }

        [Fact]
        public void KeyedListKeepsTheViewOfAnEqualKeyAndDropsTheRest()
        {
            var parent = new GameObject("parent", typeof(RectTransform)).transform;
            // The factory loads the same item prefab for every model.
            var list = new PooledKeyedViewList<TestItemView, TestItem>(m => Resources.Load<TestItemView>("test/item"), parent);

            list.Render(Items("a", "b"));
            var a = list.GetViewAt(0);
            var b = list.GetViewAt(1);
            list.Render(Items("c", "b"));
            // Runs the queued frame work so that the dropped view is destroyed before the asserts.
            Frames.Run();

            Assert.Equal(2, list.Count);
            Assert.NotSame(a, list.GetViewAt(0));
            Assert.Equal("c", list.GetViewAt(0).model.key);
            Assert.Same(b, list.GetViewAt(1));
            // Unity's overloaded equality reports the destroyed view as null while the reference
            // stays set, so a.model can still be read.
            Assert.True(a == null);
            Assert.Null(a.model);
            Assert.Equal(2, parent.childCount);
        }

        [Fact]
        public void GridWrapsRowsAndSizesItself()
        {
            var grid = Object.Instantiate(Resources.Load<TestGridView>("test/grid"));
            grid.m_offset.left = 10;
            grid.m_offset.top = 20;
            grid.m_offset.bottom = 30;
            grid.m_space = new Vector2(10f, 5f);
            grid.rectTransform.sizeDelta = new Vector2(320f, 0f);
            var model = new TestGrid();
            grid.SetModel(model);

            // 310 wide inside: two items of 100 and a space of 10 fit in a row, a third does not.
            var items = Items("a", "b", "c", "d", "e");
            model.list.value = items;
            var views = grid.gameObject.GetComponentsInChildren<TestItemView>();
            Assert.Equal(5, views.Length);
            // The first item's centre is at 10 + 100/2 = 60 across and 20 + 50/2 = 45 down. The
            // second is at 10 + 100 + 10 + 50 = 170 across. Each next row drops by 50 + 5.
            Assert.Equal(new Vector2(60f, -45f), views[0].rectTransform.anchoredPosition);
            Assert.Equal(new Vector2(170f, -45f), views[1].rectTransform.anchoredPosition);
            Assert.Equal(new Vector2(60f, -100f), views[2].rectTransform.anchoredPosition);
            Assert.Equal(new Vector2(60f, -155f), views[4].rectTransform.anchoredPosition);
            // The height is the top offset, three rows of 50, two gaps of 5 and the bottom offset:
            // 210.
            Assert.Equal(20f + 3 * 50f + 2 * 5f + 30f, grid.rectTransform.sizeDelta.y);
            Assert.Equal(grid.rectTransform.sizeDelta.y, grid.CalcSize(model).y);

            model.list.value = new[] { items[0] };
            // One item leaves one row: 20 + 50 + 30 = 100.
            Assert.Equal(20f + 50f + 30f, grid.rectTransform.sizeDelta.y);
            // The kept item view still renders on its own after the grid rendered again.
            items[0].text.value = "x";
            Assert.Equal("x", views[0].m_text.text);

            // With a right offset too, rows start at the left offset and fill the inner width.
            grid.m_offset.right = 10;
            grid.m_space = new Vector2(5f, 5f);
            // 330 wide, less 10 on each side, leaves 310. That holds three items with gaps of 5
            // (100 + 5 + 100 + 5 + 100), so x runs 60, 165, 270.
            grid.rectTransform.sizeDelta = new Vector2(330f, 0f);
            model.list.value = Items("f", "g", "h", "i");
            Assert.Equal(new[] { new Vector2(60f, -45f), new Vector2(165f, -45f), new Vector2(270f, -45f), new Vector2(60f, -100f) },
                grid.gameObject.GetComponentsInChildren<TestItemView>().Where(v => v.model != null).OrderBy(v => v.model.key).Select(v => v.rectTransform.anchoredPosition));
            Assert.Equal(grid.rectTransform.sizeDelta.y, grid.CalcSize(model).y);
        }

        [Fact]
        public void ViewRendersAgainWhenItsModelsAtomChangesUntilReset()
        {
            var item = Items("a")[0];
            var view = UIViews.Resolve<TestItemView, TestItem>("test/item", item);
            Assert.True(view.gameObject.activeInHierarchy);

            item.text.value = "one";
            Assert.Equal("one", view.m_text.text);
            // One render happens on binding and one on the change.
            Assert.Equal(2, view.renders);

            view.ResetModel();
            item.text.value = "two";
            Assert.Equal("one", view.m_text.text);
            Assert.Null(view.model);
        }
    }
}
