using DraneTro.Storage;
using DraneTro.Unity;
using OEPFramework;

namespace Assets.game.logic.quests
{
    /// <summary>
    /// A chain of quests, each done after its number of game starts: {"quests":[{"games":3}]}.
    /// The current quest and its progress are kept in storage.
    /// </summary>
    public class Quests
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly int[] m_games;

        public Quests(RawNode config)
        {
            m_games = config.GetArray("quests", c => c.GetInt("games"));
        }

        public void OnGameStart()
        {
            var quest = m_storage.GetInt("quests.q", 0);
            if (quest >= m_games.Length) return;
            var progress = m_storage.GetInt("quests.p", 0) + 1;
            // A done quest hands over to the next one, which starts from nothing.
            var done = progress >= m_games[quest];
            m_storage.SetInt("quests.q", done ? quest + 1 : quest);
            m_storage.SetInt("quests.p", done ? 0 : progress);
        }
    }
}
