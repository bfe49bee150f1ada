/*
 * Base for app scenes: keeps the router it was built with and the App the router hands it, applies
 * the scene's header flags to the App's currency model on SetApp and on every resume, and forwards
 * toasts, currency animations and amount updates to the App. A null flag leaves that header item
 * as the previous scene set it. Two per-instance caches let subclasses build values once by name,
 * or by name and key.
 */
using System;
using System.Collections.Generic;
using Assets.game.views.currencies;
using DraneTro.Async;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;

namespace Assets.game.scenes {
    internal abstract class AppSceneBase<TRouter> : LoopBehaviour, IAppScene where TRouter : IAppRouter {
        private readonly TRouter m_router;

        private App m_app;

        /// <summary>
        /// Outer key is the cache name, and the inner dictionary is keyed by the boxed key; it is
        /// separate from m_cache, so one name can be used by both Cached overloads.
        /// </summary>
        private Dictionary<string, Dictionary<object, object>> m_dictCache = new Dictionary<string, Dictionary<object, object>>();
        private Dictionary<string, object> m_cache = new Dictionary<string, object>();

        public AppSceneBase(TRouter router) { m_router = router; }

        public TRouter router { get { return m_router; } }

        protected virtual bool? backButtonVisible { get { return null; } }
        protected virtual bool? goldVisible { get { return null; } }
        protected virtual bool? ticketsVisible { get { return null; } }

        void IAppScene.SetApp(App app) {
            m_app = app;
            UpdateHeaderView();
        }

        void IAppScene.Back() { OnBack(); }

        protected virtual void OnBack() { router.RouteBack(this); }

        protected void Toast(string message) {
            m_app.currenciesView.Toast(message);
        }

        protected void SimulateCurrency(string item, int amount, Vector2 position, CurrencyPositionType type = CurrencyPositionType.Legacy) {
            m_app.currenciesView.SimulateCurrency(item, amount, position, type);
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.CURRENCY).Play();
        }

        protected void UpdateAmounts() {
            m_app.currenciesModel.UpdateAmounts();
        }

        protected void FreezeAmounts() {
            m_app.currenciesModel.FreezeAmounts();
        }

        protected virtual void OnPause() {}
        protected virtual void OnResume() {}

        void IScene.SetPaused(bool paused) {
            if (paused) {
                OnPause();
            }
            else {
                // The header is reapplied before OnResume, so the subclass runs with this scene's
                // flags in place.
                UpdateHeaderView();
                OnResume();
            }
        }

        private void UpdateHeaderView() {
            UpdateHeaderView(backButtonVisible, goldVisible, ticketsVisible);
        }

        /// <summary>
        /// For example, (true, null, false) shows the back button, hides tickets and leaves gold as
        /// it was.
        /// </summary>
        public void UpdateHeaderView(bool? back, bool? gold, bool? ticket) {
            if (back != null) { m_app.currenciesModel.SetBackVisible(back.Value); }
            if (gold != null) { m_app.currenciesModel.SetGoldVisible(gold.Value); }
            if (ticket != null) { m_app.currenciesModel.SetTicketVisible(ticket.Value); }
        }

        protected T Cached<TKey, T>(string cacheName, TKey key, Func<TKey, T> factory) {
            Dictionary<object, object> dict;
            if (!m_dictCache.TryGetValue(cacheName, out dict)) { m_dictCache.Add(cacheName, dict = new Dictionary<object, object>()); }

            object value;
            // A factory result of null is stored too, so the factory runs only once per name and
            // key; reusing a name with a different T throws on the cast.
            if (!dict.TryGetValue(key, out value)) {
                value = factory(key);
                dict.Add(key, value);
            }
            return (T)value;
        }

        protected T Cached<T>(string cacheName, Func<T> factory) {
            object value;
            if (!m_cache.TryGetValue(cacheName, out value)) { m_cache.Add(cacheName, value = factory()); }
            return (T)value;
        }
    }
}
