/*
 * Central table of string and integer constants shared across the game: system asset paths, UI
 * prefab paths, service registration names, switcher and chest identifiers, notification ids,
 * config file names, audio clip names, tutorial and leaderboard keys, audio tags and localization
 * keys. Two nested classes also build lists as their static fields initialize. Config collects
 * every config file name into All, and Audio collects prefixed clip paths into PATHES, so each
 * full set is available as one list without naming every field. Both lists rely on C# running
 * static field initializers in textual order, which is why each list is declared above the fields
 * that feed it. Most entries are static fields read at run time, while the preference keys and the
 * LOCA entries are const and get copied into calling code at compile time.
 */
using System.Collections.Generic;

namespace Assets.game
{
    /// <summary>
    /// Nested classes group the values by area. They only hold values, with no instances and no
    /// behaviour apart from the registration helpers in Config and Audio.
    /// </summary>
    public static class Defines
    {
        /// <summary>
        /// Preferences key under which the login state is stored.
        /// </summary>
        public const string LOGIN_STATE_PREFS_KEY = "login_state";

        /// <summary>
        /// A const like LOGIN_STATE_PREFS_KEY, so a new value only reaches callers once they are
        /// recompiled, and anything already saved under the old key would not be found under a new
        /// one.
        /// </summary>
        public const string LANGUAGE_PREFS_KEY = "language";

        /// <summary>
        /// Because this nested class is named System, the name System inside Defines resolves to it
        /// rather than to the framework namespace. Framework types used in Defines therefore need
        /// global::System or a using directive placed outside, as the List import at the top does.
        /// </summary>
        public static class System
        {
            /// <summary>
            /// System asset paths share the system/ prefix and carry no file extension.
            /// </summary>
            public static string App = "system/AppSettings";
            public static string HockeyApp = "system/HockeyApp";
            public static string WebConfig = "system/WebConfig";
            public static string Localization = "system/Localization";
            public static string GooglePlay = "system/GooglePlay";
            public static string GameCenter = "system/GameCenter";
            public static string UnityStore = "system/UnityStore";
            public static string QuestSystem = "system/QuestSystem";
            /// <summary>
            /// The only entry in this group with a .json extension and without the system/ prefix.
            /// </summary>
            public static string UnityCloudBuildManifest = "UnityCloudBuildManifest.json";
        }

        /// <summary>
        /// UI prefab paths, all under prefabs/. The casing differs between entries, for example
        /// Currencies and AlertBox against mainmenu and store, and each value is kept exactly as
        /// written.
        /// </summary>
        public static class UI
        {
            public static string Preloader = "prefabs/preloader";
            public static string Loader = "prefabs/loader";
            public static string Collection = "prefabs/collection";
            public static string Sets = "prefabs/sets";
            public static string MainMenu = "prefabs/mainmenu";
            public static string Currencies = "prefabs/Currencies";
            public static string FooterPanel = "prefabs/FooterPanel";
            public static string MainScrollView = "prefabs/MainScrollView";
            public static string Store = "prefabs/store";

            public static string StoreGrab = "prefabs/storeGrab";
            public static string QuestGrab = "prefabs/questGrab";


            // game
            public static string Game = "prefabs/game";
            public static string GameChooseControl = "prefabs/game_choosecontrol";
            public static string GameResult = "prefabs/gameResult";
            public static string LevelInfo = "prefabs/levelInfo";
            public static string GamePause = "prefabs/gamePause";
            public static string GameLose = "prefabs/gameLose";

            // DOOR
            public static string GameDoor = "prefabs/gameDoor";
            // ROULETTE
            public static string Roulette = "prefabs/roulette";
            public static string RouletteTutorial = "prefabs/rouletteTutorial";

            // SETTINGS
            public static string Settings = "prefabs/settings";
            public static string Authors = "prefabs/authors";
            public static string AlertBox = "prefabs/AlertBox";
            public static string AlertBoxAds = "prefabs/AlertBox_ads";
            /// <summary>
            /// VkPromo and VkLeaderboard go with Config.VkPromo and the VKPROMO_ localization keys.
            /// </summary>
            public static string VkPromo = "prefabs/vkpromo";
            public static string VkLeaderboard = "prefabs/vkleaderboard";

            // Quest
            public static string QuestCompleted = "prefabs/questCompleted";
            public static string QuestNext = "prefabs/questNext";

            // RATE US
            public static string RateUs = "prefabs/rateUs";

            // Second chance
            public static string Starterpack = "prefabs/starterpack";

            // week bonus
            public static string WeekBonus = "prefabs/weekbonus";

            // more levels
            public static string LevelsMap = "prefabs/levelsMap";
            /// <summary>
            /// Sits beside the PVP_REQUIREMENT localization key.
            /// </summary>
            public static string PvpLock = "prefabs/pvpLock";

            // chest
            public static string Chest = "prefabs/chest";
        }

        /// <summary>
        /// WeekBonus passes LocalStorage to Locator.Resolve to pick a named IStorage, so this value
        /// must match the name that storage is registered under.
        /// </summary>
        public static class ServiceNames
        {
            public static string LocalStorage = "localstorage";

            /// <summary>
            /// Five roulette switcher names, all distinct. ROULETTE_KNIVES, ROULETTE_CHARACTERS and
            /// ROULETTE_BOXES parallel the COLLECTION_KNIVES, COLLECTION_CHARACTERS and
            /// COLLECTION_BOXES localization keys.
            /// </summary>
            public static class Switcher
            {
                public static string ROULETTE_CATEGORY = "categorySwitcher";
                public static string ROULETTE_ITEM = "itemSwitcher";
                public static string ROULETTE_KNIVES = "knivesSwitcher";
                public static string ROULETTE_CHARACTERS = "charactersSwitcher";
                public static string ROULETTE_BOXES = "boxesSwitcher";
            }
        }

        public static class Interactors
        {
            /// <summary>
            /// Identifiers for the two chest kinds. Wooden and Golden line up with Config.Chest and
            /// Config.ChestGolden and with the GAME_WOODEN_CHEST_TITLE and GAME_GOLDEN_CHEST_TITLE
            /// keys.
            /// </summary>
            public static class Chest
            {
                public static string Wooden = "chestWooden";
                public static string Golden = "chestGolden";
            }
        }

        public static class Notification
        {
            /// <summary>
            /// Distinct ids per notification kind; reusing one would make the two notifications
            /// share an identifier.
            /// </summary>
            public static int AdsTimeBonusId = 1;
            /// <summary>
            /// Next id after AdsTimeBonusId. Another notification kind would need a value other
            /// than 1 or 2.
            /// </summary>
            public static int WeekBonusId = 2;
        }

        /// <summary>
        /// Config file names, each ending in .json and given without a folder.
        /// </summary>
        public static class Config
        {
            /// <summary>
            /// Every config file name declared through Name lands in this list, in declaration
            /// order, so adding a field here is enough to include the file in All.
            /// </summary>
            public static List<string> All = new List<string>();

            /// <summary>
            /// Registers the name as a side effect of static field initialization; the list above
            /// must be initialized first, which holds because it is declared earlier.
            /// </summary>
            private static string Name(string name)
            {
                // Name does not check for duplicates, so declaring the same file name twice would
                // list it twice in All.
                All.Add(name);
                // Returning the argument unchanged lets each field hold the plain file name. For
                // example, Settings is settings.json and All[0] is also settings.json.
                return name;
            }

            /// <summary>
            /// Field order fixes the order of All. Its 17 names run from settings.json here to
            /// StandaloneInputSettings.json at the end.
            /// </summary>
            public static string Settings = Name("settings.json");
            public static string items = Name("items.json");
            public static string itemSets = Name("itemSets.json");
            public static string Levels = Name("levels.json");
            public static string Account = Name("Account.json");
            public static string Roulette = Name("roulette.json");

            public static string Chest = Name("chest.json");
            public static string ChestGolden = Name("chest_golden.json");

            public static string Ads = Name("ads.json");
            public static string AdsTimeBonus = Name("adsTimeBonus.json");
            public static string GameQuality = Name("gamequality.json");
            public static string VkPromo = Name("vkpromo.json");

            public static string Starterpack = Name("starterpack.json");

            //QUEST
            public static string Quests = Name("quests.json");

            // daily bonus
            public static string WeekBonus = Name("weekbonus.json");

            // STORE
            public static string Store = Name("Store.json");

            /// <summary>
            /// Reading any Config field runs the whole static initializer first, so All already
            /// holds every name by the time anything reads it.
            /// </summary>
            public static string StandaloneInputSettings = Name("StandaloneInputSettings.json");
        }

        /// <summary>
        /// Clip names for music and effects. KNIFE_FLY at the end lists the four flight clips from
        /// slowest to fastest and must stay below them in the text, because fields declared after
        /// it would still be null when the array is built. The array reuses the field values and
        /// adds nothing to PATHES.
        /// </summary>
        public static class Audio
        {
            /// <summary>
            /// Filled by Reg as the static fields below initialize; entries carry the "Audios/"
            /// prefix while the fields themselves hold the bare name.
            /// </summary>
            public static List<string> PATHES = new List<string>();

			/// <summary>
			/// Returns the bare name so fields stay usable as keys, while the prefixed path is
			/// queued in PATHES.
			/// </summary>
			private static string Reg(string name)
			{
				// PATHES ends with 15 entries, one per Reg call, from Audios/MenuTheme to
				// Audios/Currency.
				PATHES.Add("Audios/" + name);
				return name;
			}

            // THEMES
            public static string MENU_THEME = Reg("MenuTheme");
            public static string ROULETTE_THEME = Reg("RouletteTheme");
            public static string LEVEL_TUTORIAL = Reg("LevelTutorial");
            public static string LEVEL_TOWN = Reg("LevelTown");
            public static string LEVEL_PIRATE = Reg("LevelPirate");
            public static string STORE_GRAB = Reg("StoreGrab");

            // KNIVES
            public static string KNIFE_FLY_SLOW = Reg("KnifeFlySlow");
            /// <summary>
            /// Each clip field is a single Reg call, so declaring a new clip here also places its
            /// path in PATHES.
            /// </summary>
            public static string KNIFE_FLY_NORMAL = Reg("KnifeFlyNormal");
            public static string KNIFE_FLY_FAST = Reg("KnifeFlyFast");
            public static string KNIFE_FLY_VERYFAST = Reg("KnifeFlyVeryFast");
            public static string KNIFE_GROUND_SUCCESS = Reg("KnifeSuccessGround");
            public static string KNIFE_GROUND_FAIL = Reg("KnifeFailGround");
            public static string KNIFE_THROW = Reg("KnifeThrow");
            public static string PERFECT_FLIP = Reg("PerfectFlip");

            // OTHER
            public static string CURRENCY = Reg("Currency");

            // ARRAYS
            public static string[] KNIFE_FLY =
            {
                KNIFE_FLY_SLOW, KNIFE_FLY_NORMAL, KNIFE_FLY_FAST, KNIFE_FLY_VERYFAST
            };
        }


        public static class Tutorial
        {
            public static string RouletteAds = "rouletteAds";
            public static string SocialLogin = "socialLogin";

        }

        public static class Leaderboards
        {
            public static string Score = "Score";

        }

        /// <summary>
        /// Tags for the two audio groups. EFFECTS holds the singular effect, and that exact string
        /// is what matching code must use.
        /// </summary>
        public static class AudioTags
        {
            public static string MUSIC = "music";
            public static string EFFECTS = "effect";
        }

        /// <summary>
        /// Localization keys; each value is the key in Resources/system/Localization.json.
        /// </summary>
        public static class LOCA
        {
            /// <summary>
            /// Each key's value equals its own name, so a key found in the localization file leads
            /// straight back to its constant. Being const, the values are compiled into every
            /// caller.
            /// </summary>
            public const string SOCIALAUTH_TITLE = "SOCIALAUTH_TITLE";
            public const string SOCIALAUTH_DESC = "SOCIALAUTH_DESC";
            public const string SOCIALAUTH_OK = "SOCIALAUTH_OK";
            public const string SOCIALAUTH_NO = "SOCIALAUTH_NO";
            public const string GOOGLEPLAY = "GOOGLEPLAY";
            public const string RESTOREPROGRESSDELAYED_TITLE = "RESTOREPROGRESSDELAYED_TITLE";
            public const string RESTOREPROGRESSDELAYED_DESC = "RESTOREPROGRESSDELAYED_DESC";
            public const string RESTOREPROGRESS_TITLE = "RESTOREPROGRESS_TITLE";
            public const string RESTOREPROGRESS_DESC = "RESTOREPROGRESS_DESC";
            public const string RESTOREPROGRESS_OK = "RESTOREPROGRESS_OK";
            public const string RESTOREPROGRESS_NO = "RESTOREPROGRESS_NO";
            public const string SETTINGS_ON = "SETTINGS_ON";
            public const string SETTINGS_OFF = "SETTINGS_OFF";
            public const string SETTINGS_LANGUAGE = "SETTINGS_LANGUAGE";
            public const string SETTINGS_SIGN_IN = "SETTINGS_SIGN_IN";
            public const string SETTINGS_SIGN_OUT = "SETTINGS_SIGN_OUT";
            public const string SETTINGS_VK = "SETTINGS_VK";
            public const string QUEST_TITLE = "QUEST_TITLE";
            public const string QUEST_TEXT = "QUEST_TEXT";
            public const string QUEST_DONE = "QUEST_DONE";
            public const string QUEST_COMPLETED = "QUEST_COMPLETED";
            public const string QUEST_NEXT = "QUEST_NEXT";
            public const string QUEST_OK = "QUEST_OK";
            public const string RESET_TITLE = "RESET_TITLE";
            public const string RESET_DESC = "RESET_DESC";
            public const string RESET_OK = "RESET_OK";
            public const string RESET_NO = "RESET_NO";
            public const string PVP_REQUIREMENT = "PVP_REQUIREMENT";
            public const string AUTHORS_TITLE = "AUTHORS_TITLE";
            public const string AUTHORS_TEXT = "AUTHORS_TEXT";
            public const string VKPROMO_TITLE = "VKPROMO_TITLE";
            public const string VKPROMO_TEXT = "VKPROMO_TEXT";
            public const string VKPROMO_LEADERBOARD = "VKPROMO_LEADERBOARD";
            public const string LEADERBOARD_TITLE = "LEADERBOARD_TITLE";
            public const string LEADERBOARD_TEXT = "LEADERBOARD_TEXT";
            public const string GOLD = "GOLD";
            public const string TICKET = "TICKET";
            public const string GAME_WOODEN_CHEST_TITLE = "GAME_WOODEN_CHEST_TITLE";
            public const string GAME_GOLDEN_CHEST_TITLE = "GAME_GOLDEN_CHEST_TITLE";
            public const string GAMERESULT_LEVEL_NUM = "GAMERESULT_LEVEL_NUM";
            public const string NO_ADS_AVAILABLE_TITLE = "NO_ADS_AVAILABLE_TITLE";
            public const string NO_ADS_AVAILABLE_DESC = "NO_ADS_AVAILABLE_DESC";
            public const string NO_ADS_AVAILABLE_FAST_DESC = "NO_ADS_AVAILABLE_FAST_DESC";
            public const string NO_ADS_AVAILABLE_OK = "NO_ADS_AVAILABLE_OK";
            public const string GAMEBACKPACKLOSE_TITLE = "GAMEBACKPACKLOSE_TITLE";
            public const string GAMEBACKPACKLOSE_DESC = "GAMEBACKPACKLOSE_DESC";
            public const string GAMEBACKPACKLOSE_OK = "GAMEBACKPACKLOSE_OK";
            public const string GAMEBACKPACKLOSE_NO = "GAMEBACKPACKLOSE_NO";
            public const string LM_CHAPTER_PRICE = "LM_CHAPTER_PRICE";
            public const string LM_COMPLETE_LEVELS = "LM_COMPLETE_LEVELS";
            public const string LM_COLLECT_STARS = "LM_COLLECT_STARS";
            public const string LEVELINFO_STAR_FINISH = "LEVELINFO_STAR_FINISH";
            public const string LEVELINFO_STAR_TIME = "LEVELINFO_STAR_TIME";
            public const string LEVELINFO_RECORD = "LEVELINFO_RECORD";
            public const string LEVELINFO_NO_RECORD = "LEVELINFO_NO_RECORD";
            public const string GAMERESULT_STARS = "GAMERESULT_STARS";
            public const string GAMERESULT_DOUBLE_TAKE = "GAMERESULT_DOUBLE_TAKE";
            public const string ROULETTE_AMOUNT = "ROULETTE_AMOUNT";
            public const string ROULETTE_REWARD = "ROULETTE_REWARD";
            public const string ROULETTE_SPIN_FAILED = "ROULETTE_SPIN_FAILED";
            public const string NOT_ENOUGH_GOLD = "NOT_ENOUGH_GOLD";
            public const string COLLECTION_REQUIREMENT = "COLLECTION_REQUIREMENT";
            public const string COLLECTION_KNIVES = "COLLECTION_KNIVES";
            public const string COLLECTION_CHARACTERS = "COLLECTION_CHARACTERS";
            public const string COLLECTION_BOXES = "COLLECTION_BOXES";
            public const string SET_COMPLETED = "SET_COMPLETED";
            public const string SET_REWARD = "SET_REWARD";
            public const string SET_REWARD_INFO = "SET_REWARD_INFO";
            public const string STORE_PURCHASED = "STORE_PURCHASED";
            public const string STORE_PURCHASE_FAILED = "STORE_PURCHASE_FAILED";
            public const string STORE_BONUS = "STORE_BONUS";
            public const string STARTERPACK_BOUGHT = "STARTERPACK_BOUGHT";
            /// <summary>
            /// The WEEKBONUS_ keys go with UI.WeekBonus and Config.WeekBonus.
            /// </summary>
            public const string WEEKBONUS_DAY = "WEEKBONUS_DAY";
            public const string WEEKBONUS_REWARD = "WEEKBONUS_REWARD";
        }
    }
}
