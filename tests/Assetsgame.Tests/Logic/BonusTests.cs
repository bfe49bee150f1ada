/*
 * Checks the starter pack offer: it starts active with a two-hour window, stays off across a
 * restart once hidden, and comes back on after Renew.
 */
using System;
using Assets.game.logic.starterpack;
using Xunit;
using static Assetsgame.Tests.Services;

namespace Assetsgame.Tests
{
    [Collection("Engine")]
    public class BonusTests
    {
        private readonly string m_dir = Start();

        [Fact]
        public void StarterpackOfferIsOnForItsWindowAndOnceHiddenWaitsForARenewal()
        {
            var pack = Get<Starterpack>();
            Assert.True(pack.isCurrentActive);
            // The range allows for the time that has passed since Start: 119.9 to 120 minutes.
            Assert.InRange(pack.currentActiveTimeLeft, TimeSpan.FromMinutes(119.9), TimeSpan.FromMinutes(120));

            pack.Hide();
            Start(m_dir);
            pack = Get<Starterpack>();
            Assert.False(pack.isCurrentActive);
            Assert.Equal(TimeSpan.Zero, pack.currentActiveTimeLeft);
            pack.Renew();
            Assert.True(pack.isCurrentActive);
        }
    }
}
