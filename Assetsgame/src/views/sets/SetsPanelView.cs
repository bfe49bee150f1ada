/*
 * Shows one set: its title or its revealed title, a preview and its cells. The pooled cell list is
 * made on the first activation and kept, filled on each Render, and emptied on deactivation. Cells
 * may only be knives or bonuses.
 */
using System;
using Assets.game.views.collection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.sets {
    /// <summary>
    /// A set: its title (the revealed title once complete), preview and cells, the reward last.
    /// </summary>
    public class SetsPanelView : UIView<ISetsPanelViewModel> {
        public TMP_Text m_title;
        public TMP_Text m_revealedTitle;
        public Image m_preview;

        [Header("Items")]
        public RectTransform m_itemsParent;
        public CollectionKnifeView m_knifeViewPrefab;
        public CollectionBonusView m_bonusViewPrefab;

        private PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel> m_items;

        protected override void Activate () {
            base.Activate();
            if (m_items == null) {
                // Made once and reused on later activations. Unlike the other item lists it is
                // built without the third argument.
                m_items = new PooledKeyedViewList<ICollectionItemView, ICollectionItemViewModel>(SelectPrefab, m_itemsParent);
            }
            m_items.Activate();
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_items.RemoveAll();
        }

        protected override void Render () {
            bool revealed = model.revealed.value;
            m_title.text = model.title.value;
            // Only one of the two titles is on at a time. The revealed title shows when revealed
            // is true.
            m_title.gameObject.SetActive(!revealed);
            m_revealedTitle.text = model.revealedTitle.value;
            m_revealedTitle.gameObject.SetActive(revealed);
            m_preview.sprite = model.preview.value;
            // All the cells are passed on each Render.
            m_items.Render(model.items.value);
        }

        /// <summary>
        /// A knife model gets the knife prefab and a bonus model gets the bonus prefab. Anything
        /// else, such as a currency cell, throws ArgumentException.
        /// </summary>
        private ICollectionItemView SelectPrefab (ICollectionItemViewModel item) {
            if (item is ICollectionKnifeViewModel) {
                return m_knifeViewPrefab;
            }
            if (item is ICollectionBonusViewModel) {
                return m_bonusViewPrefab;
            }
            throw new ArgumentException();
        }
    }
}
