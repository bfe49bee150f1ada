/*
 * Locked chapter model with a header, two lock conditions for completed levels and collected
 * stars, a canUnlock flag, and an unlock handler.
 */
using DraneTro.Async;

namespace Assets.game.views.levelsMap.chapters {
    public interface ILMLockedChapter : ILMChapter, IHasKey {
        ILMChapterHeader header { get; }
        ILMChapterLock completeLevels { get; }
        ILMChapterLock collectStars { get; }
        IAtom<bool> canUnlock { get; }
        void OnUnlockClick();
    }
}
