using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
    /// <summary>
    /// Gives the play button the ad sprite while a roll by ad is available.
    /// </summary>
    public sealed class RouletteAdButtonSpriteSwap : MonoBehaviour
    {
        public Image m_image;
        public Sprite m_defaultSprite;
        public Sprite m_adSprite;

        public void Swap(bool ads)
        {
            m_image.sprite = ads ? m_adSprite : m_defaultSprite;
        }
    }
}
