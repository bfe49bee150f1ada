/*
 * Rate-us dialog view: star buttons write a 1-based rating into the model's stars atom, and the
 * rate and cancel buttons invoke the model's actions.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.rateUs
{
    public sealed class RateUsView : UIView<RateUsViewModel>
    {
        public Button m_rateUsButton;
        public Button m_cancelButton;
        public Button[] m_starButtons;
        public ImageSet[] m_starSets;

        protected override void Awake()
        {
            base.Awake();

            m_rateUsButton.onClick.AddListener(() =>
            {
                model.onRateUsClick.TryInvoke();
            });

            m_cancelButton.onClick.AddListener(() =>
            {
                model.onCancel.TryInvoke();
            });

            for(int i=0;i<m_starButtons.Length;++i)
            {
                // Copied into a local so each listener captures its own star number, not the
                // shared loop variable.
                int star = i + 1;
                m_starButtons[i].onClick.AddListener(() =>
                {
                    model.stars.value = star;
                });
            }
        }

        protected override void Render()
        {
            base.Render();

            // No rating gives -1, so every star shows off and the rate button is disabled; a
            // rating of 3 gives index 2, and only that star set turns on.
            int starsIndex = model.stars.value.GetValueOrDefault(0) - 1;

            for (int i = 0; i < m_starSets.Length; ++i)
            {
                m_starSets[i].SetImage((starsIndex == i)?"on":"off");
            }

            m_rateUsButton.interactable = (starsIndex != -1);
        }
    }
}
