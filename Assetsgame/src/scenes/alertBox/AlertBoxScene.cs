/*
 * Shows one alert view built from a title, a message and optional positive and negative labels,
 * and passes the chosen button to the caller's callback. Back becomes a Close button only for
 * cancellable alerts.
 */
using System;
using Assets.game.views.alertBox;

namespace Assets.game.scenes.alertBox {
    /// <summary>
    /// Back closes the alert only when it is cancellable.
    /// </summary>
    internal sealed class AlertBoxScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        private readonly bool m_cancellable;
        private readonly Action<AlertBoxButton> m_onButton;

        public AlertBoxScene (IAppRouter router, string title, string message, bool cancellable, string positive, string negative, Action<AlertBoxButton> onButton) : base(router) {
            m_cancellable = cancellable;
            m_onButton = onButton;
            CreateView(Defines.UI.AlertBox, new AlertBoxModel(title, message, positive, negative, onButton));
        }

        protected override void OnBack () {
            if (m_cancellable) {
                // Back uses the same callback the model gets for its buttons, so the caller
                // handles every way of closing in one place.
                m_onButton(AlertBoxButton.Close);
            }
        }
    }
}
