/*
 * One chapter unlock condition: an unlocked flag and its description.
 */
using DraneTro.Async;

namespace Assets.game.views.levelsMap {
    public interface ILMChapterLock {
        IAtom<bool> unlocked { get; }
        IAtom<string> description { get; }
    }
}
