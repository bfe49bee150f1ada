using System;
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>
    /// Shows on m_image the sprite of m_sprites whose name is given.
    /// </summary>
    public class ImageSet : MonoBehaviour
    {
        public Image m_image;
        public Sprite[] m_sprites;

        public void SetImage(string name)
        {
            m_image.sprite = Array.Find(m_sprites, sprite => sprite.name == name);
        }
    }
}
