namespace Assets.game.views.levelsMap {
    /// <summary>
    /// A chapter of the map, revealed or locked.
    /// </summary>
    public interface ILMChapter : IHasKey {
    }
}
