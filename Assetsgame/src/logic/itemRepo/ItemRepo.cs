/*
 * Loads the knives, characters and boxes from the parsed items config into three arrays. It finds
 * a definition by key, or by an award of one of those three types.
 */
using System;
using System.Linq;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.logic.itemRepo
{
    /// <summary>
    /// The catalogue of every knife, character and box; an unknown key throws.
    /// </summary>
    public class ItemRepo
    {
        public ItemRepo(RawNode config)
        {
            knives = config.GetArray("knives", c => new ItemDef(c));
            characters = config.GetArray("characters", c => new ItemDef(c));
            boxes = config.GetArray("boxes", c => new ItemDef(c));
        }

        public ItemDef[] knives { get; private set; }

        public ItemDef[] characters { get; private set; }

        public ItemDef[] boxes { get; private set; }

        public ItemDef GetKnife(string key)
        {
            // First throws InvalidOperationException when no item has the key; with duplicate
            // keys, the earliest entry wins.
            return knives.First(o => o.key == key);
        }

        public ItemDef GetCharacter(string key)
        {
            return characters.First(o => o.key == key);
        }

        public ItemDef GetBox(string key)
        {
            return boxes.First(o => o.key == key);
        }

        public ItemDef GetItem(AwardDef award)
        {
            // Gold and ticket awards have no item, so they fall to the default case and throw
            // ArgumentException.
            switch (award.type)
            {
                case AwardType.Knife: return GetKnife(award.awardKey);
                case AwardType.Character: return GetCharacter(award.awardKey);
                case AwardType.Box: return GetBox(award.awardKey);
                default: throw new ArgumentException("Not an item award: " + award.type);
            }
        }
    }
}
