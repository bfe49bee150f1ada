/*
 * Roulette amount picked between min and max; Random.value spans 0 to 1 inclusive, and the int
 * cast truncates.
 */
using UnityEngine;

namespace Assets.game.logic.roulette {
	public class RangeAmount : IRouletteAmount {
		private readonly int m_amountMin;
		private readonly int m_amountMax;

		public RangeAmount (int amountMin, int amountMax) {
			m_amountMin = amountMin;
			m_amountMax = amountMax;
		}

		public int Get () {
			return (int)(m_amountMin + Random.value * (m_amountMax - m_amountMin));
		}
	}
}
