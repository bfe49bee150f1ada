/*
 * Drives the economy screens through the host as a player would. Each test starts the game on its
 * own folder, opens a screen by a tap or through GameLoop.router, lets game time pass with
 * Host.Wait, and checks the screen text and the account together. TapCell and State pick list
 * cells out of the scene by their model's key, and GrabsTheShownAward compares an open grab screen
 * with the account totals. The account is resolved from Locator on each read and never held. The
 * Engine collection keeps xUnit from running these tests alongside the other engine classes.
 */
using System;
using System.Linq;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.starterpack;
using Assets.game.logic.weekBonus;
using Assets.game.model.shared.award;
using Assets.game.views;
using Assets.game.views.collection;
using Assets.game.views.roulette;
using Assets.game.views.storeGrab;
using Assets.game.views.weekBonus;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Assetsgame.Tests.Screens;

namespace Assetsgame.Tests
{
    /// <summary>
    /// The economy screens as the router opens them, the program started through GameLoop by the
    /// host.
    /// </summary>
    [Collection("Engine")]
    public class EconomyTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder from
        /// NewFolder. Restarts inside a test pass the same folder and so keep its saved state.
        /// </summary>
        private readonly string m_dir = Screens.NewFolder();

        private static IAccount account { get { return Locator.Resolve<IAccount>(); } }

        /// <summary>
        /// Taps a button of the cell (a view of a list) whose model has the key.
        /// </summary>
        private static void TapCell<TView>(string key, Func<TView, Button> button) where TView : MonoBehaviour, IView
        {
            // Reads the model through reflection by the property name model, so TView needs a
            // public model whose value implements IHasKey. Single fails the test when no cell, or
            // more than one cell, has the key.
            var view = UnityEngine.Object.FindObjectsOfType<TView>().Single(v => ((IHasKey)v.GetType().GetProperty("model").GetValue(v)).key == key);
            // Clicks the button directly instead of by a scene path, then lets 0.1 s of game time
            // pass before the caller checks the result.
            button(view).OnPointerClick(new PointerEventData());
            Host.Wait(0.1f);
        }

        private static KnifeState State(string key)
        {
            // Same lookup as TapCell, but through the typed model of each CollectionKnifeView;
            // Single again fails on a missing or repeated key.
            return UnityEngine.Object.FindObjectsOfType<CollectionKnifeView>().Select(v => (ICollectionKnifeViewModel)v.model).Single(m => m.key == key).state.value;
        }

        [Fact]
        public void RouletteSpinsForGoldTicketsOrAnAdAndShowsTheGrantedReward()
        {
            Start(m_dir);
            Tap("FooterPanel/m_rouletteButton");
            Shows("roulette\n", "m_goldFeeText: 100", "m_ticketFeeText: 1");

            // Starting from 300 gold and 3 tickets, the 100 fee leaves the 200 that is shown and
            // used as the baseline before the award.
            Tap("roulette/m_playGoldButton");
            // The fee is taken at once and the next gold spin costs more; the award shows when
            // grabbed.
            Shows("m_goldFeeText: 150", "m_gold/m_amount: 200");
            Assert.DoesNotContain("storeGrab\n", Host.Screen());
            // The grab screen opens only after the spin, which 2.5 s of game time covers.
            Host.Wait(2.5f);
            GrabsTheShownAward(200, 3);

            var gold = account.gold.value;
            var tickets = account.tickets.value;
            // A ticket spin takes one ticket and no gold, so the baselines are the gold from
            // before and one ticket fewer.
            Tap("roulette/m_playTicketButton");
            Host.Wait(2.5f);
            GrabsTheShownAward(gold, tickets - 1);

            // Under half the fee the gold button is off; from half of it the button spins for free
            // after an ad, which a tutorial points at the first time, twice in the rule's interval.
            var goldButton = UnityEngine.Object.FindObjectOfType<RouletteView>().m_playGoldButton;
            // Empties the account so the gold is below half of any fee.
            account.TakeGold(account.gold.value);
            Host.Wait(0.1f);
            Assert.False(goldButton.interactable);
            account.AddAward(AwardDef.NewGoldAward(100));
            Host.Wait(1.1f);
            Escape();
            Tap("FooterPanel/m_rouletteButton");
            Shows("rouletteTutorial\n");
            goldButton = UnityEngine.Object.FindObjectOfType<RouletteView>().m_playGoldButton;
            for (var ad = 0; ad < 2; ad++)
            {
                tickets = account.tickets.value;
                Tap("roulette/m_playGoldButton");
                // The tap spins even with the tutorial up and takes the tutorial away.
                Assert.DoesNotContain("rouletteTutorial\n", Host.Screen());
                Host.Wait(2.5f);
                // The ad spin costs nothing: apart from the award, gold stays at 100 and the
                // tickets stay at their count before the tap.
                GrabsTheShownAward(100, tickets);
                // Sets the gold back to exactly 100 whatever the award added, so the second round
                // has the same baseline.
                account.TakeGold(account.gold.value - 100);
                Host.Wait(0.1f);
            }
            // After the two ad spins the button is off again, although the gold is still 100.
            Assert.False(goldButton.interactable);
        }

        /// <summary>
        /// The grab screen is up, and the account holds what it shows over the gold and tickets it
        /// had before the spin.
        /// </summary>
        private static void GrabsTheShownAward(int gold, int tickets)
        {
            Shows("storeGrab\n");
            var shown = UnityEngine.Object.FindObjectOfType<StoreGrabView>().model;
            // An empty icon means the award is not a currency and adds nothing to either total.
            // Otherwise the amount text must be a plain integer, since int.Parse throws on
            // anything else.
            var amount = shown.currencyIcon.value == "" ? 0 : int.Parse(shown.currencyAmount.value);
            // Checked before the grab button is tapped, so the award must already be in the
            // account while it is shown. For example, icon ticket, amount 2 and baselines of 200
            // gold and 3 tickets expect 200 gold and 5 tickets.
            Assert.Equal(gold + (shown.currencyIcon.value == "gold" ? amount : 0), account.gold.value);
            Assert.Equal(tickets + (shown.currencyIcon.value == "ticket" ? amount : 0), account.tickets.value);
            Tap("storeGrab/m_grabButton");
            Assert.DoesNotContain("storeGrab\n", Host.Screen());
        }

        private static void Escape()
        {
            Host.Escape();
            Host.Wait(0.1f);
        }

        [Fact]
        public void CollectionActivatesOwnedItemsAndBuysOrUnlocksLockedOnes()
        {
            Start(m_dir);
            var chosen = 0;
            // The callback counts how often a knife is chosen.
            GameLoop.router.OpenCollection(() => chosen++);
            Host.Wait(0.1f);
            Shows("collection\n", "m_title: Starter", "m_title: " + Localization.Localize(Defines.LOCA.COLLECTION_KNIVES));
            Assert.Equal(KnifeState.Active, State("knife_1"));
            Assert.Equal(KnifeState.LockedBuy, State("knife_2"));
            Assert.Equal(KnifeState.LockedAdsBuy, State("character_2"));
            Assert.Equal(KnifeState.LockedRequirement, State("knife_3"));

            // 300 gold does not pay for 500.
            TapCell<CollectionKnifeView>("knife_2", v => v.m_button);
            Assert.Equal(KnifeState.LockedBuy, State("knife_2"));
            account.AddAward(AwardDef.NewGoldAward(300));
            // 300 starting gold plus these 300 makes 600, and the 500 price leaves the 100 checked
            // below.
            TapCell<CollectionKnifeView>("knife_2", v => v.m_button);
            // Buying only reveals the knife; the next tap on the same cell activates it.
            Assert.Equal(KnifeState.Revealed, State("knife_2"));
            Assert.Equal(100, account.gold.value);
            TapCell<CollectionKnifeView>("knife_2", v => v.m_button);
            Assert.Equal(KnifeState.Active, State("knife_2"));
            Assert.Equal("knife_2", account.activeKnife.value);
            // Only the activation called back; the failed tap and the purchase did not.
            Assert.Equal(1, chosen);

            // A LockedAdsBuy cell unlocks after an ad, which the extra 0.2 s lets finish.
            TapCell<CollectionKnifeView>("character_2", v => v.m_button);
            Host.Wait(0.2f);
            Assert.Contains("character_2", account.characters.value);

            // A requirement lock is not bought: the tap only shows the requirement toast.
            TapCell<CollectionKnifeView>("knife_3", v => v.m_button);
            Shows("m_toastText: " + Localization.Localize(Defines.LOCA.COLLECTION_REQUIREMENT));
            Assert.DoesNotContain("knife_3", account.knives.value);
        }

        [Fact]
        public void SetsGiveACompletedSetsRewardOnce()
        {
            Start(m_dir);
            Tap("FooterPanel/m_setsButton");
            Shows("sets\n", "m_title: Rare");
            // Baseline for the set reward; the starter set's 300 is checked against it.
            var gold = account.gold.value;

            // The starter set is owned from the start; the rare one is not.
            TapCell<CollectionBonusView>("reward.set_2", v => v.m_grabButton);
            Assert.DoesNotContain("storeGrab\n", Host.Screen());
            TapCell<CollectionBonusView>("reward.set_1", v => v.m_grabButton);
            Shows("storeGrab\n", "m_currencyAmount: 300");
            Tap("storeGrab/m_grabButton");
            Assert.Equal(gold + 300, account.gold.value);
            Assert.Contains("set_1", account.grabbedSets.value);

            // A second grab of the same set gives no gold and opens no grab screen, now that set_1
            // is among grabbedSets.
            TapCell<CollectionBonusView>("reward.set_1", v => v.m_grabButton);
            Assert.Equal(gold + 300, account.gold.value);
            Assert.DoesNotContain("storeGrab\n", Host.Screen());
        }

        [Fact]
        public void StoreBuysThroughBillingAndGivesTheTimeBonusForAnAd()
        {
            Start(m_dir);
            Tap("FooterPanel/m_shopButton");
            // The timer is checked to the tens of seconds only, which leaves open the seconds that
            // pass after start.
            Shows("store\n", "m_price: $0.99", "m_amount: 1000", "m_price: $1.99", "m_time: 00:04:5");
            var gold = account.gold.value;

            // Billing answers unpaid: nothing is granted.
            Tap("m_purchasePrefab#1/m_buyButton");
            Assert.Equal(gold, account.gold.value);
            Assert.False(account.adsDisabled.value);

            // The developer button ends the timer; the first bonus then gives gold after an ad, and
            // the next waits the default interval.
            Assert.False(Locator.Resolve<AdsTimeBonus>().hasBonus.value);
            Tap("m_actionButtonPrefab/m_action/m_button");
            // The ended timer holds across a restart.
            Host.Start(m_dir);
            Assert.True(Locator.Resolve<AdsTimeBonus>().hasBonus.value);
            Host.Wait(0.2f);
            Tap("FooterPanel/m_shopButton");
            // The bonus opens through an ad; 0.2 s lets it finish before the grab screen.
            Tap("m_bonusPrefab/m_openButton");
            Host.Wait(0.2f);
            Shows("storeGrab\n", "m_currencyAmount: 100");
            Tap("storeGrab/m_grabButton");
            Assert.Equal(gold + 100, account.gold.value);
            Assert.False(Locator.Resolve<AdsTimeBonus>().hasBonus.value);
            // After a bonus the timer restarts near an hour, again checked to the tens of seconds.
            Shows("m_time: 00:59:5");

            // The starterpack offer in the store opens the starterpack screen instead of buying at
            // once.
            Tap("m_starterpackPrefab/m_buyButton");
            Shows("starterpack\n");
        }

        [Fact]
        public void StoreGrabShowsAnAwardAndSelectsAWonItem()
        {
            Start(m_dir);
            // OpenGrab only shows an award, so the test puts the knife into the account first.
            account.AddAward(AwardDef.NewKnifeAward("knife_3"));
            var closed = false;
            // Then runs once the grab screen closes, which the grab button does.
            GameLoop.router.OpenGrab("Won", AwardDef.NewKnifeAward("knife_3")).Then(() => closed = true);
            Host.Wait(0.1f);
            Shows("storeGrab\n", "m_title: Won", "[m_selectButton]");
            Tap("storeGrab/m_selectButton");
            Assert.Equal("knife_3", account.activeKnife.value);
            // Once the knife is active, the select button is gone.
            Assert.DoesNotContain("[m_selectButton]", Host.Screen());
            Tap("storeGrab/m_grabButton");
            Assert.True(closed);

            // A currency award has no select button; 3 starting tickets plus 4 gives the 7 in the
            // header.
            account.AddAward(AwardDef.NewTicketAward(4));
            GameLoop.router.OpenGrab("Tickets", AwardDef.NewTicketAward(4));
            Host.Wait(0.1f);
            Shows("m_currencyAmount: 4");
            Assert.DoesNotContain("[m_selectButton]", Host.Screen());
            Tap("storeGrab/m_grabButton");
            Shows("m_ticket/m_amount: 7");
        }

        [Fact]
        public void StarterpackShowsItsPriceAndIsGrantedOnlyWhenPaid()
        {
            Start(m_dir);
            var gold = account.gold.value;
            GameLoop.router.OpenStarterpack();
            Host.Wait(0.1f);
            Shows("starterpack\n", "m_priceText: $1.99");

            // With the store not paying, the tap grants nothing and the offer stays up.
            Tap("starterpack/m_buyButton");
            Assert.Equal(gold, account.gold.value);
            Assert.DoesNotContain("character_4", account.characters.value);
            Shows("starterpack\n");

            ((StandInStore)Locator.Resolve<IStore>()).paying = true;
            Tap("starterpack/m_buyButton");
            // A paid pack gives 3000 gold, character_4 and no ads, ends the current offer and
            // closes its screen.
            Assert.Equal(gold + 3000, account.gold.value);
            Assert.Contains("character_4", account.characters.value);
            Assert.True(account.adsDisabled.value);
            Assert.False(Locator.Resolve<Starterpack>().isCurrentActive);
            Assert.DoesNotContain("starterpack\n", Host.Screen());
        }

        [Fact]
        public void WeekBonusShowsTheDayStripAndGivesTodaysAwardOnce()
        {
            Start(m_dir);
            // Wait runs frames until the open future completes.
            Wait(GameLoop.router.OpenWeekBonus());
            // Orders the cells by model key, so the array is in day order only while the keys sort
            // that way.
            Func<WeekBonusItemState[]> strip = () => UnityEngine.Object.FindObjectsOfType<WeekBonusItemView>().OrderBy(v => v.model.key).Select(v => v.model.state.value).ToArray();
            Shows("weekbonus\n", "m_day: ", "m_timeLeft: 00:00:00");
            // On the first start the first day is today and the other six are later.
            Assert.Equal(new[] { WeekBonusItemState.Today }.Concat(Enumerable.Repeat(WeekBonusItemState.Later, 6)), strip());
            var gold = account.gold.value;

            Tap("weekbonus/m_grabButton");
            Shows("storeGrab\n", "m_currencyAmount: 100");
            Tap("storeGrab/m_grabButton");
            Assert.Equal(gold + 100, account.gold.value);
            // After the grab the first day is earlier, the second is tomorrow, and the remaining
            // five stay later.
            Assert.Equal(new[] { WeekBonusItemState.Earlier, WeekBonusItemState.Tomorrow }.Concat(Enumerable.Repeat(WeekBonusItemState.Later, 5)), strip());
            // The countdown to the next day starts near 24 h, checked to the tens of seconds.
            Shows("m_timeLeft: 23:59:5");

            // A second tap on the same day gives nothing and opens no grab screen.
            Tap("weekbonus/m_grabButton");
            Assert.Equal(gold + 100, account.gold.value);
            Assert.DoesNotContain("storeGrab\n", Host.Screen());

            // The next start keeps the day and does not offer the bonus before it is due.
            Host.Start(m_dir);
            Host.Wait(0.2f);
            Assert.DoesNotContain("weekbonus\n", Host.Screen());
            // Day 2 is kept on the restart without the screen opening.
            Assert.Equal(2, Locator.Resolve<WeekBonus>().currentDay.value);
        }

        /// <summary>
        /// Advances the host one frame at a time, at most 100 frames, until the future completes. A
        /// future still pending after that fails the test, so a hung open is caught instead of
        /// waited on forever.
        /// </summary>
        private static void Wait(Future future)
        {
            var done = false;
            future.Then(() => done = true);
            for (var i = 0; i < 100 && !done; i++)
            {
                Host.Frame();
            }
            Assert.True(done);
        }
    }
}
