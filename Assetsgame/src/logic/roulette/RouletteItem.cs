using Assets.game.model.roulette;
using DraneTro.Storage;
using DraneTro.Switchers.Probability;

namespace Assets.game.logic.roulette
{
    /// <summary>
    /// An item's probability within its category is kept in storage, so a drawn item stays less
    /// likely across sessions.
    /// </summary>
    public class RouletteItem : IHasProbability
    {
        private readonly IStorage m_storage;
        private readonly RouletteItemDef m_def;
        private readonly string m_prefsKey;

        internal RouletteItem(string key, RouletteItemDef def, IStorage storage)
        {
            m_storage = storage;
            m_def = def;
            // Suffixed so an item named like a category does not share its goods key.
            m_prefsKey = key + def.name + ".p";
            amount = def.multiplier != null
                ? (IRouletteAmount)new MultipliedRangeAmount(def.amountMin, def.amountMax, def.multiplier)
                : new RangeAmount((int)def.amountMin, (int)def.amountMax);
        }

        public string type
        {
            get { return m_def.type; }
        }

        public string rarity
        {
            get { return m_def.rarity; }
        }

        public IRouletteAmount amount { get; private set; }

        public float probability
        {
            get { return m_storage.GetFloat(m_prefsKey, m_def.probability); }
            private set { m_storage.SetFloat(m_prefsKey, value); }
        }

        /// <summary>
        /// Halves the probability and returns the amount taken off.
        /// </summary>
        internal float DecreaseProbability()
        {
            var decrease = probability / 2;
            probability -= decrease;
            return decrease;
        }

        /// <summary>
        /// Raises the probability by the given share of itself, e.g. 0.5 turns 0.2 into 0.3.
        /// </summary>
        internal void IncreaseProbability(float percent)
        {
            probability += probability * percent;
        }
    }
}
