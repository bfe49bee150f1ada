/*
 * Levels map model holding the chapters list.
 */
namespace Assets.game.views.levelsMap {
    public interface ILevelMap {
        ILMChaptersList chapters { get; }
    }
}
