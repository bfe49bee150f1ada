/*
 * Starter-pack offer view: the buy button invokes the model's onBuy action through TryInvoke, and
 * each render shows the model's current price text.
 */
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.starterpack
{
    public class StarterpackView : UIAnimatedView<IStarterpackViewModel>
    {
        public Button m_buyButton;
        public TMP_Text m_priceText;

        protected override void Awake()
        {
            base.Awake();
            m_buyButton.onClick.AddListener(() =>
            {
                model.onBuy.TryInvoke();
            });
        }

        protected override void Render()
        {
            m_priceText.text = model.price.value;
        }
    }
}
