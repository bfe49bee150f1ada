/*
 * Roulette screen view. The ticket and gold buttons forward clicks to the model's play methods,
 * activation hands the model's roller sub-model to the roller view and deactivation detaches it.
 * Each render copies the fee texts, the interactable state of both play buttons and the ad-button
 * sprite state from the model's atoms.
 */
using TMPro;
using UnityEngine.UI;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.scenes.roulette;
using UnityEngine;
using Assets.game.model.shared.award;
using DraneTro.Unity;
using DraneTro.Async;

namespace Assets.game.views.roulette
{
    public sealed class RouletteView : UIView<IRouletteModel>
    {
        public RouletteRollerView m_roller;
        public TMP_Text m_ticketFeeText;
        public TMP_Text m_goldFeeText;
        public Button m_playTicketButton;
        public Button m_playGoldButton;
        public RouletteAdButtonSpriteSwap m_adButtonSpriteSwap;
        

        protected override void Awake()
        {
            base.Awake();

            m_playTicketButton.onClick.AddListener(OnPlayTicketClick);
            m_playGoldButton.onClick.AddListener(OnPlayGoldClick);
        }

        /// <summary>
        /// Activate and Deactivate pair up so the roller view holds the roller model only between
        /// them.
        /// </summary>
        protected override void Activate()
        {
            m_roller.SetModel(model.roller);
        }

        protected override void Deactivate()
        {
            m_roller.ResetModel();
        }

        protected override void Render()
        {
            m_goldFeeText.text = model.goldFee.value;
            m_ticketFeeText.text = model.ticketFee.value;
            m_playGoldButton.interactable = model.goldRollInteractable.value;
            m_playTicketButton.interactable = model.ticketRollInteractable.value;
            // canAdsRoll picks the ad button's sprite rather than whether the button can be
            // pressed.
            m_adButtonSpriteSwap.Swap(model.canAdsRoll.value);
        }

        #region Views

        private void OnPlayTicketClick()
        {
            model.OnTicketPlay();
        }

        private void OnPlayGoldClick()
        {
            model.OnGoldPlay();
        }
        
        #endregion
    }
}
