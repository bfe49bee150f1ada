/*
 * Builds the header's model from the account's gold and tickets. Each currency shows its frozen
 * number while frozen holds one, and the account's live amount otherwise. FreezeAmounts holds the
 * shown numbers before an award so the flying particles can count them up one by one;
 * UpdateAmounts or the end of the particles releases them. The scenes set which of back, gold and
 * tickets show through the Set methods, and settings follows from those.
 */
using System;
using Assets.game.logic.account;
using Assets.game.scenes;
using Assets.game.views.currencies;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game
{
    /// <summary>
    /// The header: gold and tickets follow the account, unless frozen while currency flies to them.
    /// </summary>
    internal sealed class CurrenciesModel : ICurrenciesModel
    {
        private readonly IAppRouter m_router;
        /// <summary>
        /// While the back button shows, the settings button is hidden.
        /// </summary>
        private readonly Atom<bool> m_backVisible = Atom.Value(false);
        private readonly CurrencyModel m_gold;
        private readonly CurrencyModel m_ticket;

        public CurrenciesModel(IAppRouter router)
        {
            var account = Locator.Resolve<IAccount>();
            m_router = router;
            // Each currency wraps the account's atom, and both currencies' add buttons open the
            // store.
            m_gold = new CurrencyModel("gold", account.gold, router);
            m_ticket = new CurrencyModel("ticket", account.tickets, router);
            // Settings show where the header has no back button and shows gold: not over a level.
            settingsVisibility = Atom.Func(() => !m_backVisible.value && m_gold.shown.value);
        }

        public IAtom<bool> backVisible { get { return m_backVisible; } }
        public IAtom<bool> badInternet { get; } = Atom.Value(false);
        public IAtom<bool> settingsVisibility { get; private set; }
        public ICurrencyModel goldModel { get { return m_gold; } }
        public ICurrencyModel ticketModel { get { return m_ticket; } }

        public void OnBackClick()
        {
            GameLoop.Back();
        }

        public void OnSettingsClick()
        {
            m_router.OpenSettings();
        }

        public void UpdateAmounts()
        {
            // Releases both freezes, so both amounts show the account again.
            m_gold.frozen.value = m_ticket.frozen.value = null;
        }

        public void FreezeAmounts()
        {
            // Call this before the account changes, so the header keeps the old numbers until the
            // particles count them up.
            m_gold.frozen.value = m_gold.account.value;
            m_ticket.frozen.value = m_ticket.account.value;
        }

        public void SetBackVisible(bool visible)
        {
            m_backVisible.value = visible;
        }

        public void SetGoldVisible(bool visible)
        {
            m_gold.shown.value = visible;
        }

        public void SetTicketVisible(bool visible)
        {
            m_ticket.shown.value = visible;
        }

        private sealed class CurrencyModel : ICurrencyModel
        {
            public readonly Atom<bool> shown = Atom.Value(true);
            /// <summary>
            /// Null means not frozen.
            /// </summary>
            public readonly Atom<int?> frozen = Atom.Value<int?>(null);
            public readonly IAtom<int> account;
            private readonly IAppRouter m_router;

            public CurrencyModel(string name, IAtom<int> account, IAppRouter router)
            {
                this.account = account;
                m_router = router;
                this.name = Atom.Value(name);
                // Example: gold is frozen at 100 while the account goes to 103. Three particles
                // show 101, 102 and 103; a fourth is ignored, since 103 is not below 103; stopping
                // then clears frozen. When frozen is null, the comparison with null is false, so
                // particles change nothing.
                amount = Atom.Func(() => frozen.value ?? account.value);
                // Each particle that arrives counts one up; the last one shows the account's amount.
                onParticleDestroyed = () => { if (frozen.value < account.value) frozen.value++; };
                // Whatever the count reached, the live account amount shows afterwards.
                onParticlesStop = () => { frozen.value = null; };
            }

            public IAtom<bool> visible { get { return shown; } }
            public IAtom<string> name { get; private set; }
            public IAtom<int> amount { get; private set; }
            public Action onParticleDestroyed { get; private set; }
            public Action onParticlesStop { get; private set; }

            public void OnAddClick()
            {
                m_router.OpenStore();
            }
        }
    }
}
