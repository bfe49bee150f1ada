/*
 * Plain data holder for the rate-us view: rating atom and button callbacks.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.rateUs
{
    public class RateUsViewModel
    {
        public Atom<int?> stars { get; set; }
        public Action onRateUsClick { get; set; }
        public Action onCancel { get; set; }
    }
}
