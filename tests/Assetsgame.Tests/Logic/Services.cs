using System;
using System.Collections.Generic;
using System.IO;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.AppMetrica;
using Assets.game.logic.analytics.DevToDev;
using Assets.game.logic.itemRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.quests;
using Assets.game.logic.rateUs;
using Assets.game.logic.roulette;
using Assets.game.logic.starterpack;
using Assets.game.logic.stats;
using Assets.game.logic.weekBonus;
using Assets.game.model.ads;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.starterpack;
using Assets.game.model.weekBonus;
using Assets.game.scenes.interators;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Purchasing;
using DraneTro.Storage;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;
using Xunit;

namespace Assetsgame.Tests
{
    /// <summary>
    /// Tests that use the engine's frames, PlayerPrefs or the Locator run one at a time.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    /// <summary>
    /// The game's services registered as App registers them, over the real configs and real
    /// storage in a folder of the test's own.
    /// </summary>
    static class Services
    {
        public static RawNode Config(string name)
        {
            return RawNode.Parse(Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(name)).text);
        }

        /// <summary>
        /// Starts the program's services on a new folder, or restarts them on the given one.
        /// </summary>
        public static string Start(string dir = null)
        {
            dir = dir ?? Path.Combine(Path.GetTempPath(), "Assetsgame.Tests", Guid.NewGuid().ToString("N"));
            Frames.Reset();
            Application.persistentDataPath = dir;
            Locator.Register<IStorage>(new FileStorage(Path.Combine(dir, "progress.dat")));
            Locator.Register<IStorage>(new PlayerPrefsStorage(Defines.ServiceNames.LocalStorage), Defines.ServiceNames.LocalStorage);
            Locator.Register<IAnalytics>(new MultiAnalytics(new List<IAnalytics> { new AppMetricaAnalytics(), new DevToDevAnalytics() }));
            Locator.Register(new Stats());
            Locator.Register<IStore>(new StandInStore());
            Locator.Register<IAdsService>(new StandInAdsService());
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_KNIVES);
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_CHARACTERS);
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_BOXES);
            Locator.Register<ISwitcher<RouletteCategory>>(new ProbabilitySwitcher<RouletteCategory>(), Defines.ServiceNames.Switcher.ROULETTE_CATEGORY);
            Locator.Register<ISwitcher<RouletteItem>>(new ProbabilitySwitcher<RouletteItem>(), Defines.ServiceNames.Switcher.ROULETTE_ITEM);
            Locator.Register(new ItemRepo(Config(Defines.Config.items)));
            Locator.Register(new LevelsRepo(Config(Defines.Config.Levels)));
            Locator.Register(new Roulette(Config(Defines.Config.Roulette)));
            Locator.Register<IAccount>(new LocalAccount(new LocalAccountSettings(Config(Defines.Config.Account))));
            Locator.Register(new Ads(new AdsDef(Config(Defines.Config.Ads))));
            Locator.Register(new AdsTimeBonus(new AdsTimeBonusDef(Config(Defines.Config.AdsTimeBonus))));
            Locator.Register(new WeekBonus(new WeekBonusDef(Config(Defines.Config.WeekBonus))));
            Locator.Register(new Starterpack(new StarterpackDef(Config(Defines.Config.Starterpack))));
            Locator.Register(new RateUs());
            Locator.Register(new Quests(Config(Defines.Config.Quests)));
            Locator.Register(new ChestInteractor(Config(Defines.Config.Chest), false), Defines.Interactors.Chest.Wooden);
            Locator.Register(new ChestInteractor(Config(Defines.Config.ChestGolden), true), Defines.Interactors.Chest.Golden);
            return dir;
        }

        public static T Get<T>(string name = null)
        {
            return Locator.Resolve<T>(name);
        }

        /// <summary>
        /// Runs frames until the future completes; its failure is thrown.
        /// </summary>
        public static T Wait<T>(Future<T> future)
        {
            var result = default(T);
            Wait((Future)future.Then(value => { result = value; }));
            return result;
        }

        public static void Wait(Future future)
        {
            var done = false;
            Exception error = null;
            future.Then(() => { done = true; }).Catch(ex => { error = ex; done = true; });
            for (var i = 0; !done && i < 100; i++)
            {
                Frames.Run();
            }
            if (error != null) throw error;
            Assert.True(done, "future still pending");
        }

        /// <summary>
        /// Lets the stand-in ad network load its ads.
        /// </summary>
        public static void RunFrames(int count = 2)
        {
            for (var i = 0; i < count; i++)
            {
                Frames.Run();
            }
        }
    }
}
