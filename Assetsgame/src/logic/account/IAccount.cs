/*
 * Contract for the player account. Balances, best score, active and owned items, unlocked levels
 * and chapters, the ads flag and the spin count are exposed as IAtom getters, and the methods
 * below change that state. SpinRoulette returns a Future of the AwardDef won and accepts a
 * callback for the fee step.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.logic.account {
    public interface IAccount {
        IAtom<int> bestScore { get; }
        IAtom<int> gold { get; }
        IAtom<int> tickets { get; }
        IAtom<int> spinGoldFee { get; }
        IAtom<int> spinTicketsFee { get; }
        IAtom<string> activeKnife { get; }
        IAtom<string> activeCharacter { get; }
        IAtom<string> activeBox { get; }
        IAtom<string[]> knives { get; }
        IAtom<string[]> characters { get; }
        IAtom<string[]> boxes { get; }
        IAtom<string[]> levels { get; }
        IAtom<string[]> chapters { get; }
        IAtom<bool> adsDisabled { get; }
        IAtom<string[]> grabbedSets { get; }
        IAtom<int> canSpinCount { get; }

        void ActivateKnife(string knife);

        void ActivateCharacter(string character);

        void ActivateBox(string box);

        void TakeTicket(int amount);

        void TakeGold(int amount);

        void GiveFlipReward(int gold, int score);

        /// <summary>
        /// onFeeTaken defaults to null, so callers may leave out the fee callback.
        /// </summary>
        Future<Assets.game.model.shared.award.AwardDef> SpinRoulette(SpinType spinType, System.Action onFeeTaken = null);

        void AddAward(Assets.game.model.shared.award.AwardDef awardDef);

        void DecrementTicket(int tickets);

        void DecrementGold(int gold);

        void AddChapter(string chapter);

        /// <summary>
        /// Level data is stored and read back under the same level string key.
        /// </summary>
        void SaveDataForLevel(string level, LevelData data);

        LevelData GetDataForLevel(string level);

        void AddLevel(string level);

        void DisableAds();

        void EnableAds();

        void GrabSet(string key);
    }

    /// <summary>
    /// Explicit values keep each spin type's integer fixed if members are reordered, which matters
    /// wherever the enum is cast to or from int.
    /// </summary>
    public enum SpinType {
        Gold = 0,
        Tickets = 1,
        Free = 2,
    }
}
