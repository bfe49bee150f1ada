/*
 * Shows a list of collection cells, picking a prefab for each cell model. The pooled list is made
 * on the first activation and kept. Each Render passes the current items to it, and deactivation
 * removes all of its views.
 */
using System;
using UnityEngine;

namespace Assets.game.views.collection {
    /// <summary>
    /// The cells of an item list (backpack, chest, game result): currencies and items.
    /// </summary>
    public class CollectionItemsView : UIView<ICollectionItems> {
        public RectTransform m_itemsParent;
        public CollectionKnifeView m_knifeViewPrefab;
        public CollectionCurrencyView m_currencyViewPrefab;

        private PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel> m_items;

        protected override void Activate () {
            base.Activate();
            // Made only once and reused on later activations.
            if (m_items == null) {
                m_items = new PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel>(SelectPrefab, m_itemsParent, false);
            }
            m_items.Activate();
        }

        protected override void Deactivate () {
            base.Deactivate();
            // Activate must have run first; before that m_items is null and this line throws.
            m_items.RemoveAll();
        }

        protected override void Render () {
            m_items.Render(model.items.value);
        }

        /// <summary>
        /// A knife model gets the knife prefab and a currency model gets the currency prefab. Any
        /// other model, such as a level or bonus cell, throws ArgumentException.
        /// </summary>
        private ICollectionItemView SelectPrefab (ICollectionItemViewModel item) {
            if (item is ICollectionKnifeViewModel) {
                return m_knifeViewPrefab;
            }
            if (item is ICollectionCurrencyViewModel) {
                return m_currencyViewPrefab;
            }
            throw new ArgumentException();
        }
    }
}
