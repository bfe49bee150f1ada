/*
 * Roulette amount that always returns the fixed value given at construction.
 */
namespace Assets.game.logic.roulette {
	public class SingleAmount : IRouletteAmount {
		private readonly int m_amount;

		public SingleAmount (int amount) {
			m_amount = amount;
		}

		public int Get () {
			return m_amount;
		}
	}
}
