/*
 * Chapter header model with number and name text atoms.
 */
using DraneTro.Async;

namespace Assets.game.views.levelsMap {
    public interface ILMChapterHeader {
        IAtom<string> num { get; }
        IAtom<string> name { get; }
    }
}
