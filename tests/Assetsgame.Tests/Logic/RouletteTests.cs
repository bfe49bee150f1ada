/*
 * Spins the roulette through the account. A full round yields each category's count, and item
 * drops are unowned and unique. A spin without enough gold throws without charging anything.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.roulette;
using Assets.game.model.shared.award;
using Xunit;
using static Assetsgame.Tests.Services;

namespace Assetsgame.Tests
{
    [Collection("Engine")]
    public class RouletteTests
    {
        private readonly string m_dir = Start();

        [Fact]
        public void RoundLandsEachCategoryItsCountAndDropsOnlyUnownedItems()
        {
            var account = Get<IAccount>();
            var roulette = Get<Roulette>();
            // Gives enough gold that no spin in the round runs short as the fee grows.
            account.AddAward(AwardDef.NewGoldAward(100000));
            var before = Owned(account);

            // totalCount spins make one round. Wait blocks on each spin's future and returns its
            // award.
            var awards = Enumerable.Range(0, roulette.totalCount).Select(_ => Wait(account.SpinRoulette(SpinType.Gold))).ToArray();

            foreach (var category in roulette.GetCategories())
            {
                Assert.Equal(category.count, awards.Count(a => AwardUtils.GetAwardTypeKey(a.type) == category.type));
            }
            var items = awards.Where(a => a.awardKey != null).Select(a => a.awardKey).ToArray();
            // Items owned before the round never drop, and no item drops twice.
            Assert.Empty(items.Intersect(before));
            Assert.Equal(items.Length, items.Distinct().Count());
            // The next spin starts a new round.
            Wait(account.SpinRoulette(SpinType.Tickets));
            Assert.Equal(1, roulette.tries);
        }

        [Fact]
        public void SpinWithTooLittleGoldThrowsAndCostsNothing()
        {
            var account = Get<IAccount>();
            // Leaves gold one short of the fee. With 300 gold and a fee of 100 it takes 201,
            // leaving 99.
            account.DecrementGold(account.gold.value - account.spinGoldFee.value + 1);
            var fee = account.spinGoldFee.value;

            Assert.Throws<InvalidOperationException>(() => Wait(account.SpinRoulette(SpinType.Gold)));

            Assert.Equal(fee - 1, account.gold.value);
            Assert.Equal(fee, account.spinGoldFee.value);
            // A failed spin adds no try to the round.
            Assert.Equal(0, Get<Roulette>().tries);
            // Taking more gold than is held also throws.
            Assert.Throws<InvalidOperationException>(() => account.DecrementGold(fee));
        }

        static string[] Owned(IAccount account)
        {
            return account.knives.value.Concat(account.characters.value).Concat(account.boxes.value).ToArray();
        }
    }
}
