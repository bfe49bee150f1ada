/*
 * Roulette amount source with one Get method, plus a string constant for multiplied gold.
 */
namespace Assets.game.logic.roulette {
    public interface IRouletteAmount {
        int Get();
    }

    public static class RouletteConsts {
        public const string AMOUNT_GOLD_MULTIPLIED = "gold";
    }
}
