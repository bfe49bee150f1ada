/*
 * Drives the roulette screen. A button press starts Spin, which asks the account for an award,
 * after an ad if the spin is free. The award is handed to the roller and remembered, and the
 * roller's end callback opens the grab screen. While a spin runs, m_rolling blocks new spins and
 * disables both buttons, until the roller ends or the spin fails. The ads tutorial is offered when
 * the scene opens and after each grab, and it closes for good on its next click or on a free spin.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.tutorial;
using Assets.game.model.shared.award;
using Assets.game.views;
using Assets.game.views.roulette;
using Assets.game.views.tutorial;
using DraneTro.Async;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// Spins for gold (each raises the fee) or tickets through IAccount.SpinRoulette; when gold is
    /// short the gold button spins for free after a rewarded ad, which a one-time tutorial points
    /// at. The won award is granted by the spin and shown once the wheel stops.
    /// </summary>
    internal class RouletteScene : SingleViewScene<RouletteView, IRouletteModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Tutorial.Item m_adsTutorial = Locator.Resolve<Tutorial>().Get(Defines.Tutorial.RouletteAds);
        private readonly TimerAtom m_timer = new TimerAtom(1);
        /// <summary>
        /// This is true from the start of a spin until the roller ends or the spin fails. While it
        /// is true both buttons are disabled and Spin returns at once.
        /// </summary>
        private readonly Atom<bool> m_rolling = Atom.Value(false);
        private readonly IAtom<bool> m_canAdsRoll;
        private readonly RouletteRollerModel m_roller;
        private TutorialView m_tutorialView;
        /// <summary>
        /// Set when the spin resolves and read in OnRollEnd, so the grab screen shows the same
        /// award the roller landed on.
        /// </summary>
        private AwardDef m_won;

        public RouletteScene(IAppRouter router) : base(router)
        {
            m_roller = new RouletteRollerModel(OnRollEnd);
            m_canAdsRoll = Atom.Func(() =>
            {
                // The ad network's state is no atom, so it is read again every second.
                m_timer.Get();
                return m_ads.IsRouletteRewardedReady;
            });
            // The gold button spins for free whenever a rewarded ad is ready, even if gold would
            // cover the fee. The ticket button always pays in tickets.
            CreateView(Defines.UI.Roulette, new Model(() => Spin(m_canAdsRoll.value ? SpinType.Free : SpinType.Gold), () => Spin(SpinType.Tickets))
            {
                roller = m_roller,
                canAdsRoll = m_canAdsRoll,
                goldFee = Atom.Func(() => m_account.spinGoldFee.value.ToString()),
                ticketFee = Atom.Func(() => m_account.spinTicketsFee.value.ToString()),
                goldRollInteractable = Atom.Func(() => !m_rolling.value && (m_account.gold.value >= m_account.spinGoldFee.value || m_canAdsRoll.value)),
                ticketRollInteractable = Atom.Func(() => !m_rolling.value && m_account.tickets.value >= m_account.spinTicketsFee.value)
            });
            // At open the tutorial appears only if it is not completed and an ad is ready at that
            // moment.
            ShowAdsTutorial();
        }

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        /// <summary>
        /// Leaving during a roll must not leave the header frozen.
        /// </summary>
        protected override void OnDrop()
        {
            base.OnDrop();
            UpdateAmounts();
            // Dropping the view here does not mark the tutorial completed, so it can show again on
            // a later visit.
            if (m_tutorialView != null)
            {
                m_tutorialView.HideAndDrop();
            }
        }

        /// <summary>
        /// The header shows the fee taken at once but the award only when it is grabbed.
        /// </summary>
        private void Spin(SpinType type)
        {
            // A second press during a roll does nothing.
            if (m_rolling.value)
            {
                return;
            }
            m_rolling.value = true;
            // Runs when the account reports the fee taken. The header is updated first so it shows
            // the lower balance, then frozen so the award already granted by the spin stays hidden
            // until the grab.
            Action onFeeTaken = () =>
            {
                UpdateAmounts();
                FreezeAmounts();
            };
            Future<AwardDef> spin;
            if (type == SpinType.Free)
            {
                // Starting a free spin closes the tutorial and marks it completed.
                CloseAdsTutorial();
                // The ad must finish before anything else happens; only then is the view logged
                // and the account asked to spin. A failed ad therefore takes no spin.
                spin = m_ads.ShowRouletteRewarded().Then(() =>
                {
                    m_analytics.WatchRouletteRewardedAd();
                    return m_account.SpinRoulette(type, onFeeTaken);
                });
            }
            else
            {
                spin = m_account.SpinRoulette(type, onFeeTaken);
            }
            spin
                .Then(award =>
                {
                    m_won = award;
                    m_roller.Roll(award);
                })
                .Catch(ex =>
                {
                    m_rolling.value = false;
                    UpdateAmounts();
                    Toast(Localization.Localize(type == SpinType.Free ? Defines.LOCA.NO_ADS_AVAILABLE_DESC : Defines.LOCA.ROULETTE_SPIN_FAILED));
                });
        }

        private void OnRollEnd()
        {
            m_rolling.value = false;
            // The tutorial check runs again once the grab screen is done, so the tutorial can
            // appear after a paid spin if an ad has become ready.
            router.OpenGrab(Localization.Localize(Defines.LOCA.ROULETTE_REWARD), m_won).Then(ShowAdsTutorial);
        }

        private void ShowAdsTutorial()
        {
            // At most one tutorial view is shown at a time, never after the tutorial is completed,
            // and only while an ad is ready.
            if (m_adsTutorial.completed || m_tutorialView != null || !m_canAdsRoll.value)
            {
                return;
            }
            m_tutorialView = UIViews.Resolve<TutorialView, ITutorialViewModel>(Defines.UI.RouletteTutorial, new TutorialModel(CloseAdsTutorial));
            m_tutorialView.Show();
        }

        private void CloseAdsTutorial()
        {
            if (m_tutorialView == null)
            {
                return;
            }
            // Marking it completed here means ShowAdsTutorial never shows it again. The null check
            // makes further calls do nothing.
            m_adsTutorial.Complete();
            m_tutorialView.HideAndDrop();
            m_tutorialView = null;
        }

        private class Model : IRouletteModel
        {
            private readonly Action m_goldPlay;
            private readonly Action m_ticketPlay;

            public Model(Action goldPlay, Action ticketPlay)
            {
                m_goldPlay = goldPlay;
                m_ticketPlay = ticketPlay;
            }

            public IRouletteRollerModel roller { get; set; }
            public IAtom<bool> canAdsRoll { get; set; }
            public IAtom<string> goldFee { get; set; }
            public IAtom<string> ticketFee { get; set; }
            public IAtom<bool> goldRollInteractable { get; set; }
            public IAtom<bool> ticketRollInteractable { get; set; }

            public void OnGoldPlay() { m_goldPlay(); }

            public void OnTicketPlay() { m_ticketPlay(); }
        }

        private class TutorialModel : ITutorialViewModel
        {
            private readonly Action m_next;

            public TutorialModel(Action next)
            {
                m_next = next;
            }

            public void OnNextClick() { m_next(); }
        }
    }
}
