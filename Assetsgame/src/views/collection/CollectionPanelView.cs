/*
 * Defines the panel model and the view that draws one collection panel. The view shows a header
 * with a title, a revealed title and a revealed-or-locked image above a grid of items. CalcHeight
 * derives the panel size from the item count, and the page view also uses it to lay out panels it
 * has not created. Activate builds the pooled item and separator lists once, picking a prefab for
 * each item by its model interface. Deactivate returns all pooled views.
 */
using System;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	//------------------------------------------------------------------------------
	//	INTERFACE
	//------------------------------------------------------------------------------

	public interface ICollectionPanelViewModel : IHasKey
	{
		IAtom<string> title { get; }
		IAtom<string> revealedTitle { get; }
		IAtom<bool> revealed { get; }

		IAtom<ICollectionItemViewModel[]> items { get; }
	}

	//------------------------------------------------------------------------------
	//	VIEW MODEL
	//------------------------------------------------------------------------------

	public class CollectionPanelViewModel : ICollectionPanelViewModel
	{
		#region Public properties
		public string key { get; set; }

		public IAtom<string> title { get; set; }
		public IAtom<bool> revealed { get; set; }
		public IAtom<string> revealedTitle { get; set; }

		public IAtom<ICollectionItemViewModel[]> items { get; set; }
		#endregion
	}

	//------------------------------------------------------------------------------
	//	VIEW
	//------------------------------------------------------------------------------

	public sealed partial class CollectionPanelView : UIView<ICollectionPanelViewModel>
	{
		#region Fields
		public TMP_Text m_title;
		public TMP_Text m_revealedText;
		public ImageSet m_headerImageSet;
		public GameObject m_headerRevealed;
		public Vector2 m_itemSize;
		/// <summary>
		/// Columns per grid row; CalcHeight divides the item count by it, so it has to be positive.
		/// </summary>
		public int m_knivesPerLine = 3;
		public CollectionKnifeView m_knifeViewPrefab;
		public CollectionLevelView m_levelViewPrefab;
		public CollectionBonusView m_bonusViewPrefab;
		public CollectionCurrencyView m_currencyViewPrefab;
		public RectTransform m_itemViewParent;
		public Vector2 m_knifeSpace;
		public RectOffset m_offset;
		public CollectionPanelSeparatorView m_separatorPrefab;
		public Vector2 m_separatorOffset;
		public bool m_drawFourElementsAsQuad;
		private PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel> m_itemViews;
		private PooledStructViewList<CollectionPanelSeparatorView, CollectionViewSeparatorType> m_separatorViews;
		#endregion

		#region Public methods
		public Vector2 CalcHeight(ICollectionPanelViewModel model)
		{
			// Rows round up. Example: 7 items at 3 per line give 3 rows; with item height 100,
			// spacing 10 and vertical padding 20, the height is 20 + 300 + 20 = 340. With no
			// items, rows is 0 and the height is the padding minus one spacing.
			int rows = Mathf.CeilToInt((float)model.items.value.Length / m_knivesPerLine);
			float height = m_offset.vertical + rows * m_itemSize.y + (rows - 1) * m_knifeSpace.y;

			// The width is taken from the view's current size; only the height depends on the
			// model.
			return new Vector2(rectTransform.sizeDelta.x, height);
		}
		#endregion

		#region MonoBehaviour
		protected override void Activate()
		{
			base.Activate();

			// The item and separator lists are created once and kept across activations.
			if(m_itemViews == null)
				m_itemViews = new PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel>(
					item =>
					{
						// Each item model interface maps to one prefab, and a model matching none
						// of them throws ArgumentException when its view is requested.
						if (item is ICollectionKnifeViewModel)
							return m_knifeViewPrefab;
						if (item is ICollectionLevelViewModel)
							return m_levelViewPrefab;
						if (item is ICollectionBonusViewModel)
							return m_bonusViewPrefab;
						if (item is ICollectionCurrencyViewModel)
							return m_currencyViewPrefab;
						throw new ArgumentException();
					}, m_itemViewParent);

			if(m_separatorViews == null)
				m_separatorViews = new PooledStructViewList<CollectionPanelSeparatorView, CollectionViewSeparatorType>(
					model => m_separatorPrefab,
					m_itemViewParent);
		}

		protected override void Deactivate()
		{
			base.Deactivate();

			m_itemViews.RemoveAll();
			m_separatorViews.RemoveAll();
		}

		protected override void Render()
		{
			// Resizing from CalcHeight keeps this panel's height equal to the height the page view
			// used to position it.
			rectTransform.sizeDelta = CalcHeight(model);

			RenderTitle();
			RenderKnives();
		}
		#endregion
		
		#region Private methods
		private void RenderTitle()
		{
			m_title.text = model.title.value;
			m_revealedText.text = model.revealedTitle.value;
			// The header image switches on revealed, and the optional m_headerRevealed object is
			// toggled only when it is assigned.
			m_headerImageSet.SetImage(model.revealed.value ? "revealed" : "locked");
			if(m_headerRevealed)
				m_headerRevealed.SetActive(model.revealed.value);
		}

		/// <summary>
		/// Converts a top-left corner position to an anchored position for the given pivot.
		/// Example: size (100,50) and pivot (0.5,0.5) turn (0,0) into (50,-25).
		/// </summary>
		private static Vector2 TopLeftCornerPositionToAnchored(Vector2 position, Vector2 pivot, Vector2 size)
		{
			return position + new Vector2(size.x * pivot.x, -size.y * (1.0f - pivot.y));
		}
		#endregion
	}
}
