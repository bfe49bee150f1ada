using Assets.game.logic.analytics;
using Assets.game.views.rateUs;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.rateUs {
    /// <summary>
    /// Pick the stars, then rate or cancel; the completer receives the rating, or null when
    /// cancelled. The router closes the scene.
    /// </summary>
    internal sealed class RateUsScene : SingleViewScene<RateUsView, RateUsViewModel> {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Completer<int?> m_completer;

        public RateUsScene (IAppRouter router, Completer<int?> completer) : base(router) {
            m_completer = completer;
            var model = new RateUsViewModel { stars = Atom.Value<int?>(null), onCancel = Cancel };
            model.onRateUsClick = () => {
                m_analytics.RateUsSetRate(model.stars.value.Value);
                m_completer.Complete(model.stars.value);
            };
            CreateView(Defines.UI.RateUs, model);
        }

        protected override void OnBack () {
            Cancel();
        }

        private void Cancel () {
            m_analytics.RateUsCancelled();
            m_completer.Complete(null);
        }
    }
}
