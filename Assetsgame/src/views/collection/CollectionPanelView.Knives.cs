using System.Collections.Generic;
using UnityEngine;

namespace Assets.game.views.collection
{
	public sealed partial class CollectionPanelView
	{
		#region Private methods
		/// <summary>
		/// Lays the items out in rows of m_knivesPerLine (four items as a 2x2 quad when
		/// m_drawFourElementsAsQuad). A panel ending with a bonus is a set: "plus" separators go
		/// between its items in a row and "equals" before the bonus.
		/// </summary>
		private void RenderKnives()
		{
			var items = model.items.value;
			int perLine = m_drawFourElementsAsQuad && items.Length == 4 ? 2 : m_knivesPerLine;
			bool isSet = items.Length > 1 && items[items.Length - 1] is ICollectionBonusViewModel;
			var step = m_itemSize + m_knifeSpace;

			var separators = new List<CollectionViewSeparatorType>();
			var separatorPositions = new List<Vector2>();
			int index = 0;

			m_itemViews.Render(items, (view, item) =>
			{
				var position = new Vector2(m_offset.left + index % perLine * step.x, -(m_offset.top + index / perLine * step.y));
				view.rectTransform.anchoredPosition = TopLeftCornerPositionToAnchored(position, view.rectTransform.pivot, m_itemSize);

				if (isSet && index % perLine != perLine - 1 && index < items.Length - 1)
				{
					separators.Add(index == items.Length - 2 ? CollectionViewSeparatorType.Equals : CollectionViewSeparatorType.Plus);
					// The middle of the gap after this item.
					separatorPositions.Add(position + new Vector2(m_itemSize.x + m_knifeSpace.x * 0.5f, -m_itemSize.y * 0.5f) + m_separatorOffset);
				}
				index++;
			});

			index = 0;
			m_separatorViews.Render(separators.ToArray(), (view, type) =>
			{
				view.rectTransform.anchoredPosition = separatorPositions[index++];
			});
		}
		#endregion
	}
}
