/*
 * Collection bonus item model with a revealed flag plus grab and info click handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.collection {
    public interface ICollectionBonusViewModel : ICollectionItemViewModel, IHasKey {
        IAtom<bool> revealed { get; }

        void OnGrabClick();

        void OnInfoClick();
    }
}
