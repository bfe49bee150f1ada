/*
 * Alert box model: title and message atoms, positive and negative button models, and a close
 * handler.
 */
using DraneTro.Async;

namespace Assets.game.views.alertBox {
    public interface IAlertBoxModel {
        IAtom<string> title { get; }
        IAtom<string> message { get; }
        IAlertBoxButtonModel positive { get; }
        IAlertBoxButtonModel negative { get; }

        void OnClose();
    }
}
