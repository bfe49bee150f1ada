/*
 * Alert box button model: an IAtom label text and a click handler.
 */
using DraneTro.Async;

namespace Assets.game.views.alertBox {
    public interface IAlertBoxButtonModel {
        IAtom<string> text { get; }

        void OnClick();
    }
}
