/*
 * Shared contract for items identified by a string key.
 */
namespace Assets.game.views {
    public interface IHasKey {
        string key { get; }
    }
}
