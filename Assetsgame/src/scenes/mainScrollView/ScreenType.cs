/*
 * Five main scroll screens in order Store to Roulette; Store is the zero value.
 */
namespace Assets.game.scenes.mainScrollView {
    public enum ScreenType {
        Store,
        Sets,
        Home,
        Collection,
        Roulette
    }
}
