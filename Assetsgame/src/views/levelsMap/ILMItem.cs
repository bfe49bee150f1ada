namespace Assets.game.views.levelsMap {
    /// <summary>
    /// An item of a revealed chapter's grid.
    /// </summary>
    public interface ILMItem : IHasKey {
    }
}
