/*
 * Lays out item views in rows from left to right. A row wraps when the next item would pass the
 * content width, each row is aligned left, right or centred, and the grid's own height is set to
 * fit. Item views come from a PooledKeyedViewList whose prefab selector is ResolveView. Render
 * positions each view inside its post-render callback and looks ahead to measure a row when that
 * row starts. The public CalcSize measures the same wrapping from models alone, without creating
 * views.
 */
using UnityEngine;

namespace Assets.game.views.common.grid
{
    public abstract class GridView<TItemView, TItemViewModel> : UIView<IGridViewModel<TItemViewModel>>
        where TItemView : IGridItemView<TItemViewModel>
        where TItemViewModel : IHasKey
    {
        /// <summary>
        /// Padding around the content. m_space.x is the gap between items in a row, and m_space.y
        /// is the gap between rows.
        /// </summary>
        public RectOffset m_offset;
        public Vector2 m_space;
        public HorizontalAlignment m_horizontalAlignment;

        /// <summary>
        /// Picks the prefab view for an item. It is used both to create views and to measure items.
        /// </summary>
        protected abstract TItemView ResolveView(TItemViewModel itemModel);

        private PooledKeyedViewList<TItemView, TItemViewModel> m_itemViews;

        protected override void Activate()
        {
            base.Activate();

            // Created on the first activation and reused on later ones.
            if (m_itemViews == null)
            {
                m_itemViews = new PooledKeyedViewList<TItemView, TItemViewModel>(ResolveView, rectTransform, false);
            }

            m_itemViews.Activate();
        }

        protected override void Deactivate()
        {
            base.Deactivate();

            // Releases every item view while the grid is inactive.
            m_itemViews.RemoveAll();
        }

        protected override void Render()
        {
            base.Render();

            var items = model.items.value;
            // The width is truncated to an int before the padding is taken off. For example, a
            // width of 480.7 and horizontal padding of 20 give 460.
            var maxWidth = (int)rectTransform.rect.size.x - m_offset.horizontal;
            var itemIndex = 0;
            var x = 0f;
            var rowX = 0f;
            float y = m_offset.top;
            // Null until the first row starts. It then holds the height of the current row.
            float? height = null;

            m_itemViews.Render(items, (view, item) =>
            {
                var itemSize = CalcSize(item);

                // x - rowX is the row width so far, including the trailing gap. For example, with
                // rowX 80 and x 230, an item 320 wide gives 470, which is over 460, so a new row
                // starts.
                if (!height.HasValue || x - rowX + itemSize.x > maxWidth)
                {
                    var rowHeight = itemSize.y;
                    var rowWidth = itemSize.x;

                    // The lookahead uses itemIndex as the current item's index. That holds
                    // because the callback runs once per model in order and increments it.
                    for (var index = itemIndex + 1; index < items.Length; index++)
                    {
                        var nextItem = items[index];
                        var nextSize = CalcSize(nextItem);

                        var itemWidth = nextSize.x + m_space.x;
                        if (rowWidth + itemWidth <= maxWidth)
                        {
                            rowHeight = Mathf.Max(rowHeight, nextSize.y);
                            rowWidth += itemWidth;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (height.HasValue)
                    {
                        // Moves down by the previous row's height plus the row gap. The first row
                        // starts at the top padding.
                        y += height.Value + m_space.y;
                    }

                    height = rowHeight;

                    // Left maps to 0, Right to 1, anything else centers. For example, with
                    // maxWidth 460, a row width of 300 and centering, x = 80 + left.
                    var t = m_horizontalAlignment == HorizontalAlignment.Left ? 0f : m_horizontalAlignment == HorizontalAlignment.Right ? 1f : 0.5f;

                    x = rowX = (maxWidth - rowWidth) * t + m_offset.left;
                }

                // y is negated because positions are measured from the top-left corner, with y
                // growing downward.
                var position = new Vector2(x, -y);

                // Anchors each item at the grid's top-left corner, so its anchored position is an
                // offset from that corner.
                view.rectTransform.anchorMax = view.rectTransform.anchorMin = new Vector2(0f, 1f);
                view.rectTransform.anchoredPosition = RectTools.CornerPositionToAnchored(position, view.rectTransform.pivot, itemSize, RectTools.Corner.TopLeft);

                itemIndex++;
                x += (itemSize.x + m_space.x);
            }
            );

            var size = rectTransform.sizeDelta;
            // The height runs to the bottom of the last row plus the bottom padding. With no
            // items, the height is null and only the top and bottom padding remain.
            size.y = y + height.GetValueOrDefault() + m_offset.bottom;
            rectTransform.sizeDelta = size;
        }

        /// <summary>
        /// Returns the full rect width and the height the models would need, using the same
        /// wrapping rule as Render. For example, with a width of 460, items 200 wide and a gap of
        /// 20, two items fit in a row (420) and the third wraps.
        /// </summary>
        public Vector2 CalcSize(IGridViewModel<TItemViewModel> model)
        {
            var totalWidth = rectTransform.rect.size.x;
            var totalHeight = 0f;
            var maxWidth = rectTransform.rect.size.x - m_offset.horizontal;

            var items = model.items.value;

            if (items.Length == 0)
            {
                // An empty grid is only its padding.
                return new Vector2(totalWidth, m_offset.vertical);
            }

            var firstRowSize = CalcSize(items[0]);
            var currentRowMaxHeight = firstRowSize.y;
            var currentRowWidth = firstRowSize.x;

            for (var index = 1; index < items.Length; index++)
            {
                var itemModel = items[index];
                var itemSize = CalcSize(itemModel);

                if (currentRowWidth + itemSize.x + m_space.x <= maxWidth)
                {
                    currentRowWidth += itemSize.x + m_space.x;
                    currentRowMaxHeight = Mathf.Max(currentRowMaxHeight, itemSize.y);
                }
                else
                {
                    // Closes the current row and starts the next one with this item.
                    totalHeight += currentRowMaxHeight + m_space.y;
                    currentRowWidth = itemSize.x;
                    currentRowMaxHeight = itemSize.y;
                }
            }

            // Adds the last row, which is always open, and the vertical padding.
            totalHeight += currentRowMaxHeight + m_offset.vertical;

            return new Vector2(totalWidth, totalHeight);
        }

        private Vector2 CalcSize(TItemViewModel itemModel)
        {
            // Measures with the view that ResolveView returns for this model. m_itemViews uses
            // that same selector to create item views.
            return ResolveView(itemModel).CalcSize(itemModel);
        }
    }
}
