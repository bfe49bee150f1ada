/*
 * Renders a week-bonus character item: after the base render, it puts the model's icon sprite into
 * m_icon.
 */
using UnityEngine.UI;

namespace Assets.game.views.weekBonus.items {
    public class WeekBonusCharacterItemView : WeekBonusItemView {
        public Image m_icon;

        protected override void Render () {
            base.Render();
            m_icon.sprite = ((IWeekBonusCharacterItemViewModel)model).icon.value;
        }
    }
}
