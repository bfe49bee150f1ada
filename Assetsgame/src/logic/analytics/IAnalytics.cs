/*
 * Analytics event contract with one method per tracked player action. It covers purchases,
 * rewarded and interstitial ad views, the tutorial, roulette, bonuses, rating, chapters, level
 * start and completion, and startup steps. Arguments carry item keys, rarity, level and chapter
 * names or amounts, so each event can be told apart by item or level.
 */
using Assets.game.model.item;
using Assets.game.scenes;

namespace Assets.game.logic.analytics {
    /// <summary>
    /// Two argument kinds, String and Int; String is the zero default.
    /// </summary>
    public enum AnalyticArgType {
        String,
        Int
    }

    public interface IAnalytics {
        void PurchaseTicket(string item);

        void PurchaseItem(string item, ItemRarity rarity);

        void PurchaseStarterpack(string item);

        void WatchRouletteRewardedAd();

        void WatchInterstitialAd();

        void GameTutorialStarted();

        void GameTutorialCompleted();

        void SpinRouletteTicket();

        void GameTrigger(string name, string step);

        void SpinRouletteGold(int gold);

        void GrabCollectionReward(string item);

        void GrabDailyBonus();

        void OpenStore();

        void OpenPvp();

        void WatchIntroInterstitialAd();

        void WatchGoldenChestRewardedAd(string level);

        void WatchWoodenChestRewardedAd(string level);

        void WatchGameCleaningRewardedAd();

        void WatchCollectionRewardedAd(string key, ItemRarity rarity);

        void WatchDailyBonusRewardedAd();

        void WatchGameDoubleRewardedAd(string level);

        void WatchGameReliveRewardedAd(string level);

        void GrabWeekBonus(int day);

        void RateUsCancelled();

        void RateUsSetRate(int rate);

        void OpenChapter(string chapter);

        void BuyChapter(string chapter);

        void StartLevel(string level, int numPerSession, GameControlMode gameControlMode);

        void BuyItem(string item, ItemRarity rarity);

        void LevelCompleted(GameResultBundle result, float time, bool isReplay);

        /// <summary>
        /// Startup progress is reported as a step plus a substep string.
        /// </summary>
        void StartupStep(string step, string substep);
    }
}
