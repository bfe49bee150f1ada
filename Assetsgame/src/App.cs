/*
 * Boots the program: the constructor waits a timer tick before Start. Start registers every
 * service from the configs in Resources, builds the header and footer views that survive scene
 * loads, and shows the preloader. Enter either signs in or goes straight on, then opens the main
 * menu while filling the preloader's progress, and afterwards may open the week bonus.
 * OnSceneCreated is hooked to the router and decides which of the kept header and footer show on
 * each new scene. ResetProgress deletes the progress file and registers the services again, so
 * every service starts from empty progress.
 */
using System.Collections.Generic;
using System.IO;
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
using Assets.game.logic.server;
using Assets.game.logic.starterpack;
using Assets.game.logic.stats;
using Assets.game.logic.storeRepo;
using Assets.game.logic.tutorial;
using Assets.game.logic.weekBonus;
using Assets.game.model.ads;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.starterpack;
using Assets.game.model.store;
using Assets.game.model.weekBonus;
using Assets.game.scenes;
using Assets.game.scenes.commands;
using Assets.game.scenes.interators;
using Assets.game.scenes.game;
using Assets.game.scenes.gameResult;
using Assets.game.scenes.main;
using Assets.game.scenes.missionMap;
using Assets.game.views;
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using Assets.game.views.preloader;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Quests;
using DraneTro.resources;
using DraneTro.Social;
using DraneTro.Storage;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;

namespace Assets.game
{
    /// <summary>
    /// The first scene: registers the services, shows the preloader (play or sign-in), then opens
    /// the main menu, which replaces it. The header and the footer it makes outlive it.
    /// </summary>
    internal sealed class App : AppSceneBase<IAppRouter>, IPreloaderViewModel
    {
        /// <summary>
        /// Preloader progress in percent: Start sets 50 once the services are registered, and the
        /// main menu's load moves it from 50 to 100.
        /// </summary>
        private readonly Atom<int> m_progress = Atom.Value(0);
        private PreloaderView m_preloader;
        private CurrenciesModel m_currenciesModel;
        private CurrenciesView m_currenciesView;
        private FooterPanelView m_footer;

        /// <summary>
        /// The scene-created handler is attached here, before Start runs, so it already sees the
        /// first scene the main menu opens.
        /// </summary>
        public App(AppRouter router) : base(router)
        {
            router.onSceneCreated += OnSceneCreated;
            // GameLoop finishes its setup after building the App, so the start waits a frame.
            Timer.Run(Start);
        }

        /// <summary>
        /// Read by the preloader, which receives this object as its model in Start.
        /// </summary>
        public IAtom<int> progress { get { return m_progress; } }
        public CurrenciesModel currenciesModel { get { return m_currenciesModel; } }
        public CurrenciesView currenciesView { get { return m_currenciesView; } }

        /// <summary>
        /// The program's services over the configs in Resources; the progress lives under
        /// Application.persistentDataPath. A second call starts them over from their files.
        /// </summary>
        public static void RegisterServices()
        {
            // Every config in Defines.Config.All, keyed by its full name. The lookups below use
            // the same Defines.Config names, and a name missing from All throws
            // KeyNotFoundException there.
            var configs = new Dictionary<string, RawNode>();
            foreach (var name in Defines.Config.All)
            {
                // Resources.Load takes paths without an extension, so the extension is stripped
                // from the name before loading; the asset's text is then parsed into a RawNode.
                configs[name] = RawNode.Parse(Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(name)).text);
            }
            var settings = Resources.Load<AppSettings>(Defines.System.App);
            var local = new PlayerPrefsStorage(Defines.ServiceNames.LocalStorage);
            // There are two IStorage services. The unnamed one is the progress file, and the named
            // one keeps device values in PlayerPrefs, so the login flag and language stored there
            // survive ResetProgress, which deletes only the file.
            Locator.Register<IStorage>(new FileStorage(Path.Combine(Application.persistentDataPath, settings.progressPath)));
            Locator.Register<IStorage>(local, Defines.ServiceNames.LocalStorage);
            Localization.Load(Resources.Load<TextAsset>(Defines.System.Localization).text);
            // Uses the saved language, or the first listed language when none was saved.
            Localization.language = local.GetString(Defines.LANGUAGE_PREFS_KEY, Localization.languages[0]);
            Audio.Init(local);
            Locator.Register(new ResourcesService());
            // Every analytics call goes to both AppMetrica and DevToDev through one combined
            // service.
            Locator.Register<IAnalytics>(new MultiAnalytics(new List<IAnalytics> { new AppMetricaAnalytics(), new DevToDevAnalytics() }));
            Locator.Register(new Stats());
            Locator.Register<IServer>(new DummyServer());
            Locator.Register<ISocialManager>(new StandInSocialManager());
            Locator.Register<IStore>(new StandInStore());
            Locator.Register<IAdsService>(new StandInAdsService());
            // Each switcher is registered under its own name and must be resolved with that same
            // name.
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_KNIVES);
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_CHARACTERS);
            Locator.Register<ISwitcher<string>>(new RandomSwitcher<string>(), Defines.ServiceNames.Switcher.ROULETTE_BOXES);
            Locator.Register<ISwitcher<RouletteCategory>>(new ProbabilitySwitcher<RouletteCategory>(), Defines.ServiceNames.Switcher.ROULETTE_CATEGORY);
            Locator.Register<ISwitcher<RouletteItem>>(new ProbabilitySwitcher<RouletteItem>(), Defines.ServiceNames.Switcher.ROULETTE_ITEM);
            // The catalogue, levels, store, roulette and account each read their own parsed
            // config; the account gets its starting values through LocalAccountSettings.
            Locator.Register(new ItemRepo(configs[Defines.Config.items]));
            Locator.Register(new LevelsRepo(configs[Defines.Config.Levels]));
            Locator.Register(new StoreRepo(new StoreDef(configs[Defines.Config.Store])));
            Locator.Register(new Roulette(configs[Defines.Config.Roulette]));
            Locator.Register<IAccount>(new LocalAccount(new LocalAccountSettings(configs[Defines.Config.Account])));
            Locator.Register(new Ads(new AdsDef(configs[Defines.Config.Ads])));
            Locator.Register(new AdsTimeBonus(new AdsTimeBonusDef(configs[Defines.Config.AdsTimeBonus])));
            Locator.Register(new WeekBonus(new WeekBonusDef(configs[Defines.Config.WeekBonus])));
            Locator.Register(new Starterpack(new StarterpackDef(configs[Defines.Config.Starterpack])));
            Locator.Register(new RateUs());
            Locator.Register(new Tutorial());
            Locator.Register(new QuestSystem());
            Locator.Register(new Quests(configs[Defines.Config.Quests]));
            // The two chest interactors share one type and differ by config, flag and registration
            // name: the wooden one passes false and the golden one true.
            Locator.Register(new ChestInteractor(configs[Defines.Config.Chest], false), Defines.Interactors.Chest.Wooden);
            Locator.Register(new ChestInteractor(configs[Defines.Config.ChestGolden], true), Defines.Interactors.Chest.Golden);
        }

        /// <summary>
        /// Signs in, then offers the server's progress; the next start signs in silently.
        /// </summary>
        public static Future SignIn(IAppRouter router, bool silent)
        {
            // Runs the login, then writes 1 under the login-state key in the local store, then
            // runs the progress sync. Start and Enter read that 1 to skip the sign-in choice and
            // sign in silently.
            return new LoginCommand(router).SetSilent(silent).Execute()
                .Then(() => Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage).SetInt(Defines.LOGIN_STATE_PREFS_KEY, 1))
                .Then(() => new SyncProgressCommand(router).Execute());
        }

        /// <summary>
        /// Deletes the player's progress and starts the services and the main menu over.
        /// </summary>
        public void ResetProgress()
        {
            // The file is deleted before RegisterServices, so the new FileStorage finds no file
            // and starts with no values. File.Delete does not throw when the file is already gone.
            File.Delete(Path.Combine(Application.persistentDataPath, Resources.Load<AppSettings>(Defines.System.App).progressPath));
            // Registering again replaces the services, and Stats is started again as in Start.
            RegisterServices();
            Locator.Resolve<Stats>().Start();
            // The existing header view is kept and given a model over the new account; the footer
            // gets a new model too.
            m_currenciesModel = new CurrenciesModel(router);
            m_currenciesView.SetModel(m_currenciesModel);
            m_footer.SetModel(new FooterModel(router));
            // The main menu opens behind the loader, the same way the footer's Play opens the
            // levels map.
            router.OpenLoader(p => router.OpenMainMenu(p));
        }

        private void Start()
        {
            // Services come first, because the models made below resolve the account and other
            // services from the Locator.
            RegisterServices();
            Locator.Resolve<Stats>().Start();
            m_progress.value = 50;
            m_currenciesModel = new CurrenciesModel(router);
            m_currenciesView = UIViews.Resolve<CurrenciesView, ICurrenciesModel>(Defines.UI.Currencies, m_currenciesModel);
            m_footer = UIViews.Resolve<FooterPanelView, IFooterPaneModel>(Defines.UI.FooterPanel, new FooterModel(router));
            // The header and footer survive scene loads, so one pair serves every scene; they stay
            // hidden until OnSceneCreated shows them.
            Object.DontDestroyOnLoad(m_currenciesView.gameObject);
            Object.DontDestroyOnLoad(m_footer.gameObject);
            m_currenciesView.gameObject.SetActive(false);
            m_footer.gameObject.SetActive(false);
            // This object is the preloader's model, giving it the progress atom and the header.
            m_preloader = UIViews.Resolve<PreloaderView, IPreloaderViewModel>(Defines.UI.Preloader, this);
            // Login state 1 means a sign-in succeeded on an earlier start, so the sign-in choice
            // is skipped and Enter signs in at once. Otherwise Enter is handed to the preloader's
            // sign-in screen.
            if (Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage).GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0) == 1)
            {
                Enter(true);
            }
            else
            {
                m_preloader.ShowAuth(Enter);
            }
        }

        private void Enter(bool auth)
        {
            // The main menu's load fraction p fills the second half of the bar: p of 0.5 gives 50
            // + 25 = 75, and p of 1 gives 100. The week bonus is checked only after the main menu
            // is open.
            m_preloader.ShowLoading();
            // Reports whether the player took the sign-in path or the plain play path.
            Locator.Resolve<IAnalytics>().StartupStep("preloader", auth ? "auth" : "play");
            // Signed in on an earlier start, it signs in again silently. A failed sign-in still lets
            // the player in.
            var silent = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage).GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0) == 1;
            (auth ? SignIn(router, silent) : Future.Value())
                .Catch(ex => Debug.LogException(ex))
                .Then(() => router.OpenMainMenu(p => m_progress.value = 50 + (int)(p * 50)))
                .Then(() => Timer.Run(ShowWeekBonus));
        }

        /// <summary>
        /// Once a start, when a day's award is due; its first visit starts the week.
        /// </summary>
        private void ShowWeekBonus()
        {
            var weekBonus = Locator.Resolve<WeekBonus>();
            // Day 0 means the week has not started, so the first start opens it. After that it
            // opens only when the next award can be taken.
            if (weekBonus.currentDay.value == 0 || weekBonus.canGetNextBonus.value)
            {
                router.OpenWeekBonus();
            }
        }

        /// <summary>
        /// The header shows from the first root scene on; the footer belongs to the main menu.
        /// </summary>
        private void OnSceneCreated(IAppScene scene)
        {
            // Only these four root scenes show the header. This handler never hides the header
            // again, so it stays shown over later scenes.
            if (scene is MainMenuScene || scene is MissionMapScene || scene is GameScene || scene is GameResultScene)
            {
                m_currenciesView.gameObject.SetActive(true);
                // The footer shows only on the main menu; on the map, game and result scenes it is
                // hidden.
                m_footer.gameObject.SetActive(scene is MainMenuScene);
                // The banner is checked again on each of these scenes.
                Locator.Resolve<Ads>().CheckBanner();
            }
        }

        protected override void OnDrop()
        {
            // The preloader is hidden and dropped together with the App.
            base.OnDrop();
            m_preloader.HideAndDrop();
        }
    }
}
