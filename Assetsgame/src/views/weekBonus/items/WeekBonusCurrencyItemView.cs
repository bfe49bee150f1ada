/*
 * Renders a week-bonus currency item: after the base render, the model's type picks the image of
 * m_type and its amount string fills m_amount.
 */
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus.items {
    public class WeekBonusCurrencyItemView : WeekBonusItemView {
        public ImageSet m_type;
        public TMP_Text m_amount;

        protected override void Render () {
            base.Render();
            var item = (IWeekBonusCurrencyItemViewModel)model;
            m_type.SetImage(item.type.value);
            m_amount.text = item.amount.value;
        }
    }
}
