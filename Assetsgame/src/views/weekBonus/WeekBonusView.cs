/*
 * Shows the week bonus days, the countdown and a grab button that can be tapped only while canGrab
 * is true. The pooled day list is made on the first activation and kept, filled on each Render,
 * and emptied on deactivation. Each day gets a prefab by the type of its model.
 */
using System;
using Assets.game.views.weekBonus.items;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus {
    /// <summary>
    /// The day strip, the countdown and the grab button, tappable while today's award is not taken.
    /// </summary>
    public class WeekBonusView : UIAnimatedView<IWeekBonusViewModel> {
        public Button m_grabButton;
        public TMP_Text m_timeLeft;

        [Header("Items")]
        public RectTransform m_itemsParent;
        public WeekBonusCurrencyItemView m_currencyItemPrefab;
        public WeekBonusKnifeItemView m_knifeItemPrefab;
        public WeekBonusCharacterItemView m_characterItemPrefab;

        private PooledKeyedViewList<WeekBonusItemView, IWeekBonusItemViewModel> m_items;

        protected override void Awake () {
            base.Awake();
            m_grabButton.onClick.AddListener(() => model.onGrab.TryInvoke());
        }

        protected override void Activate () {
            base.Activate();
            if (m_items == null) {
                // Made once and reused on later activations. Deactivate depends on it already
                // existing.
                m_items = new PooledKeyedViewList<WeekBonusItemView, IWeekBonusItemViewModel>(SelectPrefab, m_itemsParent, false);
            }
            m_items.Activate();
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_items.RemoveAll();
        }

        protected override void Render () {
            m_timeLeft.text = model.timeLeft.value;
            // The button stays visible and only its interactable changes.
            m_grabButton.interactable = model.canGrab.value;
            m_items.Render(model.items.value);
        }

        /// <summary>
        /// Currency, knife and character models each get their own prefab. Any other model type
        /// throws ArgumentException.
        /// </summary>
        private WeekBonusItemView SelectPrefab (IWeekBonusItemViewModel item) {
            if (item is IWeekBonusCurrencyItemViewModel) {
                return m_currencyItemPrefab;
            }
            if (item is IWeekBonusKnifeItemViewModel) {
                return m_knifeItemPrefab;
            }
            if (item is IWeekBonusCharacterItemViewModel) {
                return m_characterItemPrefab;
            }
            throw new ArgumentException();
        }
    }
}
