/*
 * Drives the week bonus screen from the WeekBonus service: one cell for each day from 1 to
 * daysCount, a grab flag and a countdown text. A current day of 0 means the week has not started,
 * so the constructor activates the next bonus before it builds the cells. Grab adds the current
 * day's award and then advances the service, and cell states, the grab flag and the countdown all
 * follow the service's atoms.
 */
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.weekBonus;
using Assets.game.model.shared.award;
using Assets.game.views.weekBonus;
using Assets.game.views.weekBonus.items;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.dailyBonus {
    /// <summary>
    /// The week's day strip and the countdown to the next day's award; the award of the current day
    /// is grabbed once it is due. The first visit starts the week.
    /// </summary>
    internal class WeekBonusScene : SingleViewScene<WeekBonusView, IWeekBonusViewModel> {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();

        public WeekBonusScene(IAppRouter router) : base(router) {
            // This runs before the cells are built, so their states start from the activated day
            // and not from 0.
            if (m_weekBonus.currentDay.value == 0) {
                m_weekBonus.ActivateNextBonus();
            }
            // Days are numbered from 1, the same way as currentDay.
            var items = Enumerable.Range(1, m_weekBonus.daysCount).Select(Item).ToArray();
            CreateView(Defines.UI.WeekBonus, new WeekBonusViewModel {
                items = Atom.Value(items),
                canGrab = m_weekBonus.canGetNextBonus,
                timeLeft = Atom.Func(() => {
                    var time = m_weekBonus.timeToNextBonus.value;
                    // With no pending time the text is empty. Example: 1 hour 5 minutes 9 seconds
                    // shows as 01:05:09; hh shows only the hours part, so any whole days in the
                    // span are not shown.
                    return time.HasValue ? time.Value.ToString(@"hh\:mm\:ss") : string.Empty;
                }),
                onGrab = Grab
            });
        }

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        private void Grab() {
            // Taps are ignored while the bonus is not due.
            if (!m_weekBonus.canGetNextBonus.value) {
                return;
            }
            // The day is read before ActivateNextBonus, so the award, the analytics event and the
            // grab screen all refer to the day just grabbed.
            var day = m_weekBonus.currentDay.value;
            var award = m_weekBonus.GetAwardByDay(day);
            m_account.AddAward(award);
            m_weekBonus.ActivateNextBonus();
            m_analytics.GrabWeekBonus(day);
            router.OpenGrab(Localization.Localize(Defines.LOCA.WEEKBONUS_REWARD), award);
        }

        private IWeekBonusItemViewModel Item(int day) {
            var award = m_weekBonus.GetAwardByDay(day);
            DayItem item;
            // Knife and character days show the item's icon; every other day type is shown as a
            // currency type and amount.
            switch (m_weekBonus.GetTypeByDay(day)) {
                case "knife":
                case "character":
                    var icon = Atom.Value(Locator.Resolve<ResourcesService>().LoadSprite(Locator.Resolve<ItemRepo>().GetItem(award).icon));
                    // The cell class follows award.type, not the day type string: a Knife award
                    // gets a KnifeItem, and any other award on these days gets a CharacterItem.
                    item = award.type == AwardType.Knife ? (DayItem)new KnifeItem { icon = icon } : new CharacterItem { icon = icon };
                    break;
                default:
                    item = new CurrencyItem {
                        type = Atom.Value(AwardUtils.GetAwardTypeKey(award.type)),
                        amount = Atom.Value(award.amount.ToString())
                    };
                    break;
            }
            item.key = "day" + day;
            item.day = Atom.Func(() => Localization.Localize(Defines.LOCA.WEEKBONUS_DAY, "day", day));
            // Example with current day 3: days 1 and 2 are Earlier, day 4 and later are Later, and
            // day 3 is Today while it can be grabbed and Tomorrow otherwise.
            item.state = Atom.Func(() => {
                var current = m_weekBonus.currentDay.value;
                return day < current ? WeekBonusItemState.Earlier
                    : day > current ? WeekBonusItemState.Later
                    : m_weekBonus.canGetNextBonus.value ? WeekBonusItemState.Today
                    : WeekBonusItemState.Tomorrow;
            });
            return item;
        }

        /// <summary>
        /// The key, label and state every day cell shares; the subclasses add either currency
        /// fields or an icon.
        /// </summary>
        private abstract class DayItem : IWeekBonusItemViewModel {
            public string key { get; set; }
            public IAtom<string> day { get; set; }
            public IAtom<WeekBonusItemState> state { get; set; }
        }

        private class CurrencyItem : DayItem, IWeekBonusCurrencyItemViewModel {
            public IAtom<string> type { get; set; }
            public IAtom<string> amount { get; set; }
        }

        private class KnifeItem : DayItem, IWeekBonusKnifeItemViewModel {
            public IAtom<Sprite> icon { get; set; }
        }

        private class CharacterItem : DayItem, IWeekBonusCharacterItemViewModel {
            public IAtom<Sprite> icon { get; set; }
        }
    }
}
