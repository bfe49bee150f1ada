/*
 * Wraps the store definition to look up an item's amount by key and to classify product keys by
 * their prefix.
 */
using Assets.game.model.store;
using System;
using System.Linq;

namespace Assets.game.logic.storeRepo
{
    public class StoreRepo
    {

        private readonly StoreDef m_def;

        public StoreRepo(StoreDef def)
        {
            this.m_def = def;
        }

        public StoreItemDef[] items { get { return m_def.items; } }

        public int GetAmount(string key)
        {
            // First throws InvalidOperationException when no item has the key.
            return items.First(o => o.key == key).amount;
        }

        public string GetProductType(string key)
        {
            // Prefixes are checked in this order and the first match wins: "gold_100" gives
            // "gold", and an unknown prefix throws ArgumentException.
            if (key.StartsWith("ticket")) return "ticket";
            if (key.StartsWith("gold")) return "gold";
            if (key.StartsWith("knife")) return "knife";
            if (key.StartsWith("character")) return "character";
            if (key.StartsWith("box")) return "box";
            if (key.StartsWith("level")) return "level";
            if (key.StartsWith("starterpack")) return "starterpack";
            throw new ArgumentException("Invalid key " + key);
        }
    }
}
