/*
 * Tracks a gold bonus that opens once a configured number of minutes has passed since it was last
 * taken, with a separate award definition for the first claim. The last-take time and the
 * first-claim flag live in storage-backed atoms. timeLeft is derived from them on each tick of a
 * one-second timer, and hasBonus is derived from timeLeft. Take stamps the time, clears the first
 * flag and turns the spin fee into a gold award.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.adsTimeBonus
{
    public class AdsTimeBonus
    {
        private readonly AdsTimeBonusDef m_def;
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private TimerAtom m_timer;
        private Atom<bool> m_isFirst;
        private Atom<DateTime> m_lastTime;

        public AdsTimeBonus(AdsTimeBonusDef def)
        {
            m_def = def;
            m_timer = new TimerAtom(1);
            m_isFirst = AtomStorage.BoolValue(m_storage, "dbf", true);
            m_lastTime = AtomStorage.DateTimeValue(m_storage, "dbl", default(DateTime));
            // Only when nothing is saved yet does the countdown start now; left at
            // default(DateTime), the elapsed time would be huge and the bonus would open at once.
            if (!m_storage.HasKey("dbl")) m_lastTime.value = DateTime.Now;

            hasBonus = Atom.Func(
                () =>
                {
                    return this.timeLeft.value == TimeSpan.Zero;
                }
            );

            timeLeft = Atom.Func(
                () =>
                {
                    // The result is unused; reading the timer here ties this function to the
                    // one-second tick, so the countdown keeps refreshing.
                    m_timer.Get();
                    var elapsed = DateTime.Now - m_lastTime.value;
                    var interval = TimeSpan.FromMinutes(GetAward().intervalMinutes);
                    // With a 30-minute interval, 10 minutes elapsed leaves 20 minutes, while 35
                    // minutes elapsed clamps to zero and hasBonus becomes true.
                    return elapsed >= interval ? TimeSpan.Zero : interval - elapsed;
                }
            );
        }

        public IAtom<bool> hasBonus { get; private set; }
        public IAtom<TimeSpan> timeLeft { get; private set; }

        private AdsTimeBonusAwardDef GetAward()
        {
            return m_isFirst.value ? m_def.firstAward : m_def.defaultAward;
        }

        public void GrantFirst()
        {
            if (!m_isFirst.value) return;
            // MinValue makes the elapsed time exceed any interval, so the bonus opens at once.
            // This has no effect once the first bonus has been taken.
            m_lastTime.value = DateTime.MinValue;
        }

        public void SkipTimer()
        {
            m_lastTime.value = DateTime.MinValue;
        }

        public Future<AwardDef> Take()
        {
            return Future.Sync(() =>
            {
                // The award is read before the first flag is cleared, so the first claim still
                // uses firstAward.
                var award = GetAward();
                m_lastTime.value = DateTime.Now;
                if (m_isFirst.value) m_isFirst.value = false;
                m_analytics.GrabDailyBonus();

                // The cast truncates, and awardMin is the floor: a fee of 1000 at 0.05 gives 50,
                // which awardMin 100 raises to 100.
                var gold = Math.Max(award.awardMin, (int)(m_account.spinGoldFee.value * award.awardRoulettePercent));
                return AwardDef.NewGoldAward(gold);
            });
        }
    }
}
