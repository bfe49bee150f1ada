/*
 * Text button: a label atom and a tap action.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.common.primitives {
    public interface ITextButton {
        IAtom<string> text { get; }
        Action onTap { get; }
    }
}
