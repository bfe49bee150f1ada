/*
 * Store action kinds; DEV_Button is the only member and the zero value.
 */
namespace Assets.game.views.store.items {
    public enum StoreActionType {
        DEV_Button
    }
}
