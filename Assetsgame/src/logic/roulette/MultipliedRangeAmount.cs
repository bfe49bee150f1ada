/*
 * Roulette amount whose range is scaled by a multiplier set later. Until SetMultiplier runs, the
 * multiplier is 0 and Get returns 0.
 */
using UnityEngine;

namespace Assets.game.logic.roulette {
	public class MultipliedRangeAmount : IRouletteAmount {
		private readonly string	m_multName;
		private readonly float	m_amountMinMult;
		private readonly float	m_amountMaxMult;

		float m_mult;

		public MultipliedRangeAmount (float amountMin, float amountMax, string multName) {
			m_amountMinMult = amountMin;
			m_amountMaxMult = amountMax;
			m_multName = multName;
		}

		public string multiplierName { get { return m_multName; } }

		public void SetMultiplier (float mult) {
			m_mult = mult;
		}

		public int Get () {
			float min = m_mult * m_amountMinMult;
			float max = m_mult * m_amountMaxMult;
			// Example: multiplier 10 and a range of 1 to 3 give a value from 10 to 30; the int
			// cast truncates toward zero.
			return (int)(min + Random.value * (max - min));
		}
	}
}
