using TMPro;
using UnityEngine;

namespace Assets.game.views.weekBonus {
    /// <summary>
    /// A day of the strip: its label and one marker per state. Subclasses draw the award.
    /// </summary>
    public class WeekBonusItemView : UIView<IWeekBonusItemViewModel> {
        public TMP_Text m_day;
        public GameObject m_earlier;
        public GameObject m_today;
        public GameObject m_tomorrow;
        public GameObject m_later;

        protected override void Render () {
            m_day.text = model.day.value;
            var state = model.state.value;
            m_earlier.SetActive(state == WeekBonusItemState.Earlier);
            m_today.SetActive(state == WeekBonusItemState.Today);
            m_tomorrow.SetActive(state == WeekBonusItemState.Tomorrow);
            m_later.SetActive(state == WeekBonusItemState.Later);
        }
    }
}
