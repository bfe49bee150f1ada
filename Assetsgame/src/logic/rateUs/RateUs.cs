using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.rateUs
{
    public class RateUs
    {
        /// <summary>
        /// New level completions between two requests.
        /// </summary>
        public const int LEVELS_TO_ASK = 3;

        private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);

        private int completions
        {
            get { return m_localStorage.GetInt("rateus.lc", 0); }
            set { m_localStorage.SetInt("rateus.lc", value); }
        }

        public void OnNewLevelComplete()
        {
            ++completions;
        }

        /// <summary>
        /// True once enough new levels were completed since the last request; the count then
        /// starts over, so the caller asks now.
        /// </summary>
        public bool TryAsk()
        {
            if (completions < LEVELS_TO_ASK) return false;
            completions = 0;
            return true;
        }
    }
}
