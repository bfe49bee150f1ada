using System.Linq;
using Assets.game.model.roulette;
using DraneTro.Storage;
using DraneTro.Unity;
using OEPFramework;

namespace Assets.game.logic.roulette
{
    /// <summary>
    /// Spins go in rounds of totalCount: each category takes its count of a round's spins, so a
    /// category's chance is what it has left over what the round has left.
    /// </summary>
    public class Roulette
    {
        private readonly RouletteCategory[] m_categories;

        public Roulette(RawNode config)
        {
            var storage = Locator.Resolve<IStorage>();
            m_categories = config.GetArray("categories", c => new RouletteCategory(this, "rlt.", new RouletteCategoryDef(c), storage));
        }

        public int totalCount
        {
            get { return m_categories.Sum(c => c.count); }
        }

        /// <summary>
        /// Spins of the current round: each one added to its category's goods.
        /// </summary>
        public int tries
        {
            get { return m_categories.Sum(c => c.goods); }
        }

        public RouletteCategory[] GetCategories()
        {
            return m_categories;
        }

        public RouletteItem[] GetItems(RouletteCategory category)
        {
            return category.items;
        }

        /// <summary>
        /// Starts a new round once the current one is spent.
        /// </summary>
        public void Refresh()
        {
            if (tries < totalCount) return;
            foreach (var category in m_categories)
            {
                category.goods = 0;
            }
        }

        /// <summary>
        /// Gold-multiplied amounts scale with the gold spin fee.
        /// </summary>
        public void UpdateItemsAmounts(int goldFee)
        {
            foreach (var item in m_categories.SelectMany(c => c.items))
            {
                var amount = item.amount as MultipliedRangeAmount;
                if (amount != null && amount.multiplierName == RouletteConsts.AMOUNT_GOLD_MULTIPLIED)
                {
                    amount.SetMultiplier(goldFee);
                }
            }
        }
    }
}
