/*
 * Holds the starter-pack price atom and buy callback for the view; price can be replaced later,
 * onBuy only at construction.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.starterpack
{
    public class StarterpackViewModel : IStarterpackViewModel
    {
        public StarterpackViewModel(
            IAtom<string> price,
            Action onBuy
        ) 
        {
            this.price = price;
            this.onBuy = onBuy;
        }

        public IAtom<string> price { get; set; }

        public Action onBuy { get; private set; }
    }
}
