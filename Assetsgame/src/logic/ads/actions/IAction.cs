/*
 * Internal ad action contract: a condition checked per caller string, plus use and view hooks.
 */
namespace Assets.game.logic.ads.actions {
    interface IAction {
        bool IsTrue(string caller);

        void OnUse();

        void OnView();
    }
}
