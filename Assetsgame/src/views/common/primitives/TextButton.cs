/*
 * Holds a label atom and a tap action for a text button. Both are set once in the constructor and
 * exposed read-only.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.common.primitives
{
    public class TextButton : ITextButton
    {
        public TextButton(IAtom<string> text, Action onTap)
        {
            this.text = text;
            this.onTap = onTap;
        }

        public IAtom<string> text { get; private set; }
        public Action onTap { get; private set; }
    }

}
