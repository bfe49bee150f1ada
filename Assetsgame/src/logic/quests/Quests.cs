using System;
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

        /// <summary>
        /// The current quest's index; count once every quest is done.
        /// </summary>
        public int current { get { return m_storage.GetInt("quests.q", 0); } }

        public int count { get { return m_games.Length; } }

        public int progress { get { return m_storage.GetInt("quests.p", 0); } }

        public int Games(int quest)
        {
            return m_games[quest];
        }

        /// <summary>
        /// True once for each newly done quest: the popups show it.
        /// </summary>
        public bool TakeCompleted()
        {
            var seen = m_storage.GetInt("quests.s", 0);
            m_storage.SetInt("quests.s", Math.Min(seen + 1, current));
            return seen < current;
        }

        public void Skip()
        {
            if (current >= count) return;
            m_storage.SetInt("quests.q", current + 1);
            m_storage.SetInt("quests.p", 0);
            m_storage.SetInt("quests.s", current);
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
