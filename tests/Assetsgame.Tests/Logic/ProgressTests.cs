/*
 * Covers analytics fan-out, session statistics, saved account progress and level order. Each test
 * gets a fresh folder from Start(). Calling Start(m_dir) again rebuilds the services over that
 * folder, so the restart tests check what was persisted.
 */
using System;
using System.Linq;
using System.Threading;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.stats;
using Assets.game.model.shared.award;
using OEPFramework;
using Xunit;
using static Assetsgame.Tests.Services;

namespace Assetsgame.Tests
{
    [Collection("Engine")]
    public class ProgressTests
    {
        private readonly string m_dir = Start();

        [Fact]
        public void EventReachesBothAnalyticsThroughMultiAnalytics()
        {
            // Both event lists are cleared first so that Single sees only the spin event.
            AppMetrica.Instance.events.Clear();
            DevToDev.Analytics.events.Clear();

            Get<IAnalytics>().SpinRouletteGold(150);

            var metrica = AppMetrica.Instance.events.Single();
            var devtodev = DevToDev.Analytics.events.Single();
            Assert.Equal(("SpinRoulette", (object)150), (metrica.Key, metrica.Value["gold"]));
            Assert.Equal(("SpinRoulette", (object)150), (devtodev.Key, devtodev.Value.values["gold"]));
        }

        [Fact]
        public void SessionCountAndTotalLengthSurviveARestart()
        {
            var stats = Get<Stats>();
            // The Start() in the field initializer has already counted the first session.
            Assert.Equal(1, stats.sessionsCount);
            stats.Start();
            Thread.Sleep(100);
            stats.Stop();

            Start(m_dir);
            stats = Get<Stats>();
            stats.Start();
            Assert.Equal(2, stats.sessionsCount);
            // Checking for 90 ms rather than 100 ms leaves room for timer granularity around the
            // 100 ms sleep.
            Assert.True(stats.totalSessionsTimeSpan >= TimeSpan.FromMilliseconds(90));
        }

        [Fact]
        public void AccountProgressSurvivesARestart()
        {
            var account = Get<IAccount>();
            account.AddAward(AwardDef.NewKnifeAward("knife_2"));
            account.ActivateKnife("knife_2");
            // With 3 starting tickets, taking 1 leaves the 2 checked after the restart.
            account.TakeTicket(1);
            account.AddLevel("l2");
            account.AddChapter("c2");
            account.GrabSet("set_1");
            account.SaveDataForLevel("l1", new LevelData { stars = 2, seconds = 41 });

            Start(m_dir);
            account = Get<IAccount>();
            Assert.Equal("knife_2", account.activeKnife.value);
            Assert.Equal(2, account.tickets.value);
            Assert.Contains("l2", account.levels.value);
            Assert.Contains("c2", account.chapters.value);
            Assert.Equal(new[] { "set_1" }, account.grabbedSets.value);
            // Level data stringifies as stars, then seconds.
            Assert.Equal("2,41", account.GetDataForLevel("l1").Stringify());
            // A level with no saved data gives null, even though l2 was added.
            Assert.Null(account.GetDataForLevel("l2"));
            // character_2 was never awarded, so activating it throws.
            Assert.Throws<ArgumentException>(() => account.ActivateCharacter("character_2"));
        }

        [Fact]
        public void LevelsFollowEachOtherWithinTheirChapter()
        {
            var repo = Get<LevelsRepo>();
            var first = repo.chapters[0].levels[0];
            var last = repo.chapters[0].levels.Last();

            // GetChapter finds the chapter that holds a level. The next level is the following
            // entry in the same chapter, and the last one has none.
            Assert.Same(repo.chapters[0], repo.GetChapter(last));
            Assert.Same(repo.chapters[0].levels[1], repo.GetNextLevelInChapter(first));
            Assert.Null(repo.GetNextLevelInChapter(last));
        }
    }
}
