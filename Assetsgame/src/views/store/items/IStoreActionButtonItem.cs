using Assets.game.views.common.primitives;

namespace Assets.game.views.store.items {
    /// <summary>
    /// type is a plain StoreActionType rather than an atom; action is the text button.
    /// </summary>
    public interface IStoreActionButtonItem : IStoreGridItem, IHasKey {
        StoreActionType type { get; }
        ITextButton action { get; }
    }
}
