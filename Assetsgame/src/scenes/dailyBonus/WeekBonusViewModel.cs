/*
 * Holds settable observable values for the week-bonus view and forwards the grab click to whatever
 * onGrab action was assigned.
 */
using System;
using Assets.game.views.weekBonus;
using DraneTro.Async;


namespace Assets.game.scenes.dailyBonus {
    internal class WeekBonusViewModel : IWeekBonusViewModel {
        public WeekBonusViewModel() {}

        public IAtom<IWeekBonusItemViewModel[]> items { get; set; }
        public IAtom<bool> canGrab { get; set; }
        public IAtom<string> timeLeft { get; set; }
        public Action onGrab { get; set; }

        public void OnGrabClick() {
            onGrab.TryInvoke();
        }
    }
}
