/*
 * The list model of chapters, with ILMChapter entries.
 */
using Assets.game.views.common.list;

namespace Assets.game.views.levelsMap {
    public interface ILMChaptersList : IListViewModel<ILMChapter> {
    }
}
