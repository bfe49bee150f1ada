using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.currencies {
    /// <summary>
    /// The top bar: back, settings, the gold and ticket views and a toast line.
    /// </summary>
    public class CurrenciesView : UIView<ICurrenciesModel> {
        public Button m_backButton;
        public Button m_settingsButton;
        public GameObject m_badInternet;
        public CurrencyView m_gold;
        public CurrencyView m_ticket;

        [Header("Toast")]
        public GameObject m_toastRoot;
        public TMP_Text m_toastText;
        public float m_toastSeconds = 2f;

        private Timer m_toastTimer;

        protected override void Awake () {
            base.Awake();
            m_backButton.onClick.AddListener(() => model.OnBackClick());
            m_settingsButton.onClick.AddListener(() => model.OnSettingsClick());
            m_toastRoot.SetActive(false);
        }

        protected override void Activate () {
            base.Activate();
            m_gold.SetModel(model.goldModel);
            m_ticket.SetModel(model.ticketModel);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_gold.ResetModel();
            m_ticket.ResetModel();
        }

        protected override void Render () {
            m_backButton.gameObject.SetActive(model.backVisible.value);
            m_settingsButton.gameObject.SetActive(model.settingsVisibility.value);
            m_badInternet.SetActive(model.badInternet.value);
        }

        /// <summary>
        /// Shows the message for m_toastSeconds; a new one replaces it and starts the time again.
        /// </summary>
        public void Toast (string message) {
            m_toastText.text = message;
            m_toastRoot.SetActive(true);
            if (m_toastTimer != null) {
                m_toastTimer.Dispose();
            }
            m_toastTimer = Timer.Delayed(m_toastSeconds, () => m_toastRoot.SetActive(false));
        }

        /// <summary>
        /// item is an award type key: "ticket" flies to the tickets, anything else to the gold.
        /// </summary>
        public void SimulateCurrency (string item, int amount, Vector2 position, CurrencyPositionType type) {
            (item == "ticket" ? m_ticket : m_gold).Simulate(amount, position, type);
        }
    }
}
