/*
 * Holds an alert's texts and routes each button press to one callback, naming which button was
 * pressed.
 */
using System;
using Assets.game.views.alertBox;
using DraneTro.Async;

namespace Assets.game.scenes.alertBox {
    /// <summary>
    /// A message with up to two buttons; a null button text leaves that button out. Every button,
    /// and the close one, reports to onButton.
    /// </summary>
    internal sealed class AlertBoxModel : IAlertBoxModel {
        /// <summary>
        /// Kept for OnClose; the two buttons capture onButton directly.
        /// </summary>
        private readonly Action<AlertBoxButton> m_onButton;

        public AlertBoxModel (string title, string message, string positive, string negative, Action<AlertBoxButton> onButton) {
            m_onButton = onButton;
            this.title = Atom.Value(title);
            this.message = Atom.Value(message);
            // With positive "OK" and negative null, only the positive model exists and its click
            // calls onButton(Positive). The negative property is then null.
            this.positive = positive == null ? null : new ButtonModel(positive, () => onButton(AlertBoxButton.Positive));
            this.negative = negative == null ? null : new ButtonModel(negative, () => onButton(AlertBoxButton.Negative));
        }

        public IAtom<string> title { get; private set; }
        public IAtom<string> message { get; private set; }
        public IAlertBoxButtonModel positive { get; private set; }
        public IAlertBoxButtonModel negative { get; private set; }

        public void OnClose () {
            // Closing reports Close, which is distinct from both buttons.
            m_onButton(AlertBoxButton.Close);
        }

        private sealed class ButtonModel : IAlertBoxButtonModel {
            private readonly Action m_onClick;

            public ButtonModel (string text, Action onClick) {
                this.text = Atom.Value(text);
                m_onClick = onClick;
            }

            public IAtom<string> text { get; private set; }

            public void OnClick () {
                // Runs the callback given at construction.
                m_onClick();
            }
        }
    }
}
