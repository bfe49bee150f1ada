/*
 * Scrolling list of collection panels that creates views only for the panels in the viewport. A
 * reactive function recomputes, on each scroll change, how many panels lie fully above the
 * viewport and how many are visible. Only that slice goes to a pooled view list. Render places the
 * pooled views at their accumulated heights and sizes the scroll content as if every panel
 * existed, so the scroll range covers the whole list.
 */
using System.Linq;
using DraneTro.Async;
using DraneTro.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	public abstract class CollectionPageView<T> : UIView<T> where T : ICollectionPageViewModel
	{
		#region Fields
		public Canvas m_canvas;
		public ScrollRect m_scroll;
		public RectTransform m_scrollContent;
		public RectOffset m_offset;
		public CollectionPanelView m_knivesPanelPrefab;
		public RectTransform m_knivesPanelParent;
		#endregion

		#region Public properties
		public Canvas canvas { get { return m_canvas; } }
		#endregion

		#region MonoBehaviour
		private PooledKeyedViewList<CollectionPanelView, ICollectionPanelViewModel> m_panelViews;

		private readonly Atom<int> m_hiddenCount = Atom.Value(0);
		private readonly Atom<int> m_visibleCount = Atom.Value(0);
		private Atom<bool> m_countersUpdater;

		private readonly Atom<float> m_scrollValue = Atom.Value(0f);
		private Atom<ICollectionPanelViewModel[]> m_visiblePanels;

		protected CollectionPageView() { } //нельзя создавать напрямую

		protected override void Awake()
		{
			base.Awake();

			m_scroll.onValueChanged.AddListener(OnScrollChanged);
			m_countersUpdater = Atom.Func(() =>
			{
				// The value is discarded; reading it inside the function ties the counters to the
				// scroll position so each scroll recomputes them.
				m_scrollValue.Get();

				int hiddenCount = 0, visibleCount = 0;
				float containerSize = rectTransform.sizeDelta.y;
				float innerPosition = m_scrollContent.anchoredPosition.y;
				float panelPosition = m_offset.top;

				foreach (var panelModel in this.model.panels.value)
				{
					float panelHeight = m_knivesPanelPrefab.CalcHeight(panelModel).y;

					// A panel is hidden when its bottom edge is above the scroll offset. Example:
					// top offset 10, heights of 100, scroll 250: panels spanning 10–110 and
					// 110–210 are hidden, so hiddenCount is 2.
					if (innerPosition > panelPosition + panelHeight)
						hiddenCount++;

					// This counts every panel whose top starts before the viewport bottom, hidden
					// ones included, which is why hiddenCount is subtracted below.
					if (panelPosition < innerPosition + containerSize)
						visibleCount++;

					panelPosition += panelHeight;
				}

				m_hiddenCount.value = hiddenCount;
				m_visibleCount.value = visibleCount - hiddenCount;

				return false;
			});
			m_visiblePanels = Atom.Func(() => this.model.panels.value.Skip(m_hiddenCount.value).Take(m_visibleCount.value).ToArray());
		}

		private void OnScrollChanged(Vector2 value)
		{
			m_scrollValue.value = m_scrollContent.anchoredPosition.y;
		}

		protected override void Activate() 
		{
			// Each activation scrolls the page back to the top.
			m_scroll.verticalNormalizedPosition = 1f;

			if(m_panelViews == null)
				m_panelViews = new PooledKeyedViewList<CollectionPanelView, ICollectionPanelViewModel>(model => m_knivesPanelPrefab, m_knivesPanelParent);
			m_countersUpdater.Get();
		}

		protected override void Deactivate() 
		{
			base.Deactivate();
			m_countersUpdater.Deactivate();
			m_panelViews.RemoveAll();
		}

		protected override void Render()
		{
			int hiddenCount = m_hiddenCount.value;
			int visibleEnd = m_visibleCount.value + hiddenCount;

			float position = m_offset.top;

			var panels = this.model.panels.value;
			// Sums the heights of the hidden panels so the first visible view starts at its true
			// offset.
			for (int i = 0; i < hiddenCount; i++)
				position += m_knivesPanelPrefab.CalcHeight(panels[i]).y;

			m_panelViews.Render(m_visiblePanels.value, (view, panel)=>
			{
				view.rectTransform.anchoredPosition = Vector2.down * position;
				position += m_knivesPanelPrefab.CalcHeight(panel).y;
			});

			// Adds the heights of the panels below the viewport so the content height spans all
			// panels.
			for (int i = visibleEnd; i < panels.Length; i++)
				position += m_knivesPanelPrefab.CalcHeight(panels[i]).y;

			var sizeDelta = m_scrollContent.sizeDelta;
			sizeDelta.y = position + m_offset.bottom;
			m_scrollContent.sizeDelta = sizeDelta;
		}
		#endregion
	}
}
