using System;
using System.Threading;
using Assets.game.logic.account;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.starterpack;
using Assets.game.logic.weekBonus;
using Assets.game.model.shared.award;
using DraneTro.Purchasing;
using Xunit;
using static Assetsgame.Tests.Services;

namespace Assetsgame.Tests
{
    [Collection("Engine")]
    public class BonusTests
    {
        private readonly string m_dir = Start();

        [Fact]
        public void TimeBonusCountsDownAndGivesGoldThenWaitsItsDefaultInterval()
        {
            var bonus = Get<AdsTimeBonus>();
            var left = bonus.timeLeft.value;
            Assert.False(bonus.hasBonus.value);
            Assert.InRange(left, TimeSpan.FromMinutes(4.9), TimeSpan.FromMinutes(5));
            Thread.Sleep(30);
            Assert.True(bonus.timeLeft.value < left);

            bonus.GrantFirst();
            Assert.True(bonus.hasBonus.value);
            // The first award: at least 100, else half the spin fee.
            Assert.Equal(AwardDef.NewGoldAward(100), Wait(bonus.Take()));
            Assert.False(bonus.hasBonus.value);

            Start(m_dir);
            bonus = Get<AdsTimeBonus>();
            bonus.GrantFirst();
            Assert.False(bonus.hasBonus.value);
            Assert.InRange(bonus.timeLeft.value, TimeSpan.FromMinutes(59.9), TimeSpan.FromMinutes(60));
        }

        [Fact]
        public void StarterpackOfferIsOnForItsWindowAndGoesThroughBilling()
        {
            var pack = Get<Starterpack>();
            Assert.True(pack.isCurrentActive);
            Assert.InRange(pack.currentActiveTimeLeft, TimeSpan.FromMinutes(119.9), TimeSpan.FromMinutes(120));

            pack.Hide();
            Start(m_dir);
            pack = Get<Starterpack>();
            Assert.False(pack.isCurrentActive);
            Assert.Equal(TimeSpan.Zero, pack.currentActiveTimeLeft);
            pack.Renew();
            Assert.True(pack.isCurrentActive);

            var store = (StandInStore)Get<IStore>();
            Assert.Throws<PurchaseException>(() => Wait(store.Purchase("starterpack")));
            store.paying = true;
            Wait(store.Purchase("starterpack"));
            Assert.Equal(1, store.purchasesCount);
        }

        [Fact]
        public void WeekBonusGivesTodaysAwardOnceAndMovesToTheNextDay()
        {
            var week = Get<WeekBonus>();
            var account = Get<IAccount>();
            var gold = account.gold.value;
            Assert.Equal(0, week.currentDay.value);
            Assert.Null(week.timeToNextBonus.value);
            Assert.False(week.canGetNextBonus.value);

            week.ActivateNextBonus();
            // Grabbed as the week bonus screen does it.
            Action grab = () =>
            {
                if (!week.canGetNextBonus.value) return;
                account.AddAward(week.GetAwardByDay(week.currentDay.value));
                week.ActivateNextBonus();
            };
            grab();
            grab();

            Assert.Equal(gold + 100, account.gold.value);
            Start(m_dir);
            week = Get<WeekBonus>();
            Assert.Equal(2, week.currentDay.value);
            Assert.False(week.canGetNextBonus.value);
            Assert.InRange(week.timeToNextBonus.value.Value, TimeSpan.FromHours(23.9), TimeSpan.FromHours(24));
            Assert.Equal(7, week.daysCount);
            Assert.Equal("character", week.GetTypeByDay(4));
            Assert.Throws<IndexOutOfRangeException>(() => week.GetAwardByDay(8));
            Assert.Throws<IndexOutOfRangeException>(() => week.GetTypeByDay(0));
        }
    }
}
