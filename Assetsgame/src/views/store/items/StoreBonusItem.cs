/*
 * Store bonus entry model: a key, atoms for the time text and ready state, and the action for
 * opening the bonus, all fixed at construction.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.store.items
{
    public class StoreBonusItem : IStoreBonusItem
    {
        public StoreBonusItem(
            string key,
            IAtom<string> time,
            IAtom<bool> isReady,
            Action onOpen
        )
        {
            this.key = key;
            this.time = time;
            this.isReady = isReady;
            this.onOpen = onOpen;
        }

        public string key { get; private set; }
        public IAtom<string> time { get; private set; }
        public IAtom<bool> isReady { get; private set; }
        public Action onOpen { get; private set; }
    }
}
