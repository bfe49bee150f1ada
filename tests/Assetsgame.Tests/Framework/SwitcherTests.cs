/*
 * Checks that ProbabilitySwitcher picks by weight: over 4000 picks the zero-weight entry never
 * comes up, and weight 3 beats weight 1 about three times in four.
 */
using DraneTro.Switchers.Probability;
using Xunit;

namespace Assetsgame.Tests
{
	public class SwitcherTests
	{
		private sealed class Weighted : IHasProbability
		{
			public float probability { get; set; }
		}

		[Fact]
		public void ProbabilitySwitcherPicksByWeight()
		{
			var light = new Weighted { probability = 1 };
			var heavy = new Weighted { probability = 3 };
			var never = new Weighted { probability = 0 };
			// The zero-weight item sits at both ends, so neither edge of the list can pick it.
			var items = new[] { never, light, heavy, never };
			var switcher = new ProbabilitySwitcher<Weighted>();
			var heavyCount = 0;

			for (var i = 0; i < 4000; i++)
			{
				var picked = switcher.Switch(items);
				Assert.NotSame(never, picked);
				if (picked == heavy)
				{
					heavyCount++;
				}
			}

			// 3 of 4 on average; the bounds are over ten standard deviations away.
			Assert.InRange(heavyCount, 2700, 3300);
		}
	}
}
