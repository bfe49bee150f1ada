/*
 * Records which tutorial steps are done, by key, in local storage. Get caches one Item per key, so
 * repeated lookups share the same object. Each Item reads and writes an integer flag under a
 * "Tutor."-prefixed key, so completion outlasts the Item itself.
 */
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;
using System.Collections.Generic;

namespace Assets.game.logic.tutorial
{
    class Tutorial
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(Tutorial));
        private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
        private readonly Dictionary<string, Item> m_items = new Dictionary<string, Item>();

        public Tutorial()
        {
        }

        public Item Get(string key)
        {
            Item item;
            if (!m_items.TryGetValue(key, out item))
            {
                // The new Item is assigned inside the Add call, so the same instance is both
                // cached and returned.
                m_items.Add(key, item = new Item(m_localStorage, key));
            }
            return item;
        }

        public class Item
        {
            private readonly IStorage m_localStorage;
            private readonly string m_key;

            public Item(IStorage localStorage, string key)
            {
                this.m_localStorage = localStorage;
                m_key = "Tutor." + key;
            }

            public bool completed
            {
                // Only a stored 1 counts as completed; a missing key reads as 0.
                get { return m_localStorage.GetInt(m_key, defaultValue: 0) == 1; }
                private set { m_localStorage.SetInt(m_key, value ? 1 : 0); }
            }

            public void Complete()
            {
                // Returning early avoids rewriting the flag and logging again for a step that is
                // already done.
                if (completed) return;
                completed = true;
                m_log.DebugFormat("Tutorial {0} completed", m_key);
            }
        }
    }
}
