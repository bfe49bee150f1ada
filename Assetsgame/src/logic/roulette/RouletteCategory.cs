/*
 * One roulette category builds a RouletteItem for each item definition and keeps a persisted count
 * of its drawn entries (goods) under the roulette key plus its name. Its probability is the share
 * of the roulette's remaining entries that still belong to it. After a draw,
 * RecalculateProbabilities takes probability from the drawn item and spreads it over the
 * category's other items in proportion to their current values.
 */
using Assets.game.model.roulette;
using DraneTro.Storage;
using DraneTro.Switchers.Probability;
using System.Collections.Generic;

namespace Assets.game.logic.roulette
{
    public class RouletteCategory: IHasProbability
    {
        private readonly IStorage m_storage;
        private readonly Roulette m_roulette;
        private readonly RouletteCategoryDef m_def;
        private readonly RouletteItem[] m_items;
        private string m_prefsKey;

        internal RouletteCategory(Roulette roulette, string key, RouletteCategoryDef def, IStorage storage)
        {
            m_storage = storage;
            m_roulette = roulette;
            m_def = def;
            // The storage key joins the roulette key and the category name; goods skips storage
            // entirely when the name is null.
            m_prefsKey = key + def.name;
            m_items = new RouletteItem[def.items.Length];
            for (var i = 0; i < m_items.Length; i++)
            {
                m_items[i] = new RouletteItem(key, def.items[i], m_storage);
            }
        }

        public float probability
        {
            get
            {
                // Casting the numerator forces float division: count 5, goods 2, totalCount 20 and
                // tries 8 give 3/12 = 0.25.
                return (float) (count - goods)/(m_roulette.totalCount - m_roulette.tries);
            }
        }

        public string[] rarities
        {
            get { return m_def.rarities; }
        }

        public int count
        {
            get { return m_def.count; }
        }

        public string name
        {
            get { return m_def.name; }
        }

        public string type
        {
            get { return m_def.type; }
        }

        internal RouletteItem[] items
        {
            get { return m_items; }
        }

        internal int goods
        {
            get
            {
                // An unnamed category always reports zero goods and ignores writes.
                if (name == null) return 0;
                return m_storage.GetInt(m_prefsKey, 0);
            }
            set
            {
                if (name == null) return;
                m_storage.SetInt(m_prefsKey, value);
            }
        }

        internal void RecalculateProbabilities(RouletteItem drawn)
        {
            // The returned value is treated as the amount of probability to hand to the other
            // items.
            var currentProbabilityDecrease = drawn.DecreaseProbability();
            var list = new List<RouletteItem>(m_items);
            // The drawn item is left out so that it regains none of its own loss.
            list.Remove(drawn);

            // For example, other items at 0.2 and 0.3 sum to 0.5; a decrease of 0.1 gives a
            // fraction of 0.2, so they become 0.24 and 0.36.
            var itemsProbabilitySum = 0f;
            foreach (var item in list)
            {
                itemsProbabilitySum += item.probability;
            }

            foreach (var item in list)
            {
                // Sum is computed before any increase, so every item grows by the same fraction of
                // itself and the increases add up to the removed amount.
                var fraction = currentProbabilityDecrease/itemsProbabilitySum;
                item.IncreaseProbability(fraction);
            }
        }
    }
}
