using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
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
        public void GoldSpinTakesFeeRaisesItAndSavesDroppableReward()
        {
            var account = Get<IAccount>();
            var gold = account.gold.value;
            var tickets = account.tickets.value;
            var fee = account.spinGoldFee.value;
            var owned = Owned(account);

            var award = Wait(account.SpinRoulette(SpinType.Gold));

            Assert.True(account.spinGoldFee.value > fee);
            Assert.Equal(gold - fee + (award.type == AwardType.Gold ? award.amount : 0), account.gold.value);
            Assert.Equal(tickets + (award.type == AwardType.Ticket ? award.amount : 0), account.tickets.value);
            Assert.True(award.awardKey == null
                ? award.amount > 0
                : Get<ItemRepo>().GetItem(award).droppableFromRoulette && !owned.Contains(award.awardKey));

            var saved = Snapshot(account);
            Start(m_dir);
            Assert.Equal(saved, Snapshot(Get<IAccount>()));
        }

        [Fact]
        public void RoundLandsEachCategoryItsCountAndDropsOnlyUnownedItems()
        {
            var account = Get<IAccount>();
            var roulette = Get<Roulette>();
            account.AddAward(AwardDef.NewGoldAward(100000));
            var before = Owned(account);

            var awards = Enumerable.Range(0, roulette.totalCount).Select(_ => Wait(account.SpinRoulette(SpinType.Gold))).ToArray();

            foreach (var category in roulette.GetCategories())
            {
                Assert.Equal(category.count, awards.Count(a => AwardUtils.GetAwardTypeKey(a.type) == category.type));
            }
            var items = awards.Where(a => a.awardKey != null).Select(a => a.awardKey).ToArray();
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
            account.DecrementGold(account.gold.value - account.spinGoldFee.value + 1);
            var fee = account.spinGoldFee.value;

            Assert.Throws<InvalidOperationException>(() => Wait(account.SpinRoulette(SpinType.Gold)));

            Assert.Equal(fee - 1, account.gold.value);
            Assert.Equal(fee, account.spinGoldFee.value);
            Assert.Equal(0, Get<Roulette>().tries);
            Assert.Throws<InvalidOperationException>(() => account.DecrementGold(fee));
        }

        static string[] Owned(IAccount account)
        {
            return account.knives.value.Concat(account.characters.value).Concat(account.boxes.value).ToArray();
        }

        static string Snapshot(IAccount account)
        {
            return string.Join(",", account.gold.value, account.tickets.value, account.spinGoldFee.value, string.Join(" ", Owned(account)));
        }
    }
}
