/*
 * Day states are numbered 1 to 4, so no member equals the default value 0.
 */
namespace Assets.game.views.weekBonus {
    public enum WeekBonusItemState {
        Earlier = 1,
        Today = 2,
        Tomorrow = 3,
        Later = 4
    }
}
