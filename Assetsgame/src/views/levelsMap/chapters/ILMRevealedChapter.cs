/*
 * Revealed chapter model: a header plus a grid model of its level items.
 */
using Assets.game.views.common.grid;

namespace Assets.game.views.levelsMap.chapters {
    public interface ILMRevealedChapter : ILMChapter, IHasKey {
        ILMChapterHeader header { get; }
        IGridViewModel<ILMItem> levels { get; }
    }
}
