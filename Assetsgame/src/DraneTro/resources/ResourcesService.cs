using UnityEngine;

namespace DraneTro.resources
{
    public class ResourcesService
    {
        /// <summary>
        /// The sprite at that path under Resources; where there is none, a blank one named after it
        /// stands in.
        /// </summary>
        public Sprite LoadSprite(string name)
        {
            var sprite = Resources.Load<Sprite>(name);
            if (sprite == null)
            {
                sprite = new Sprite { name = name };
            }
            return sprite;
        }
    }
}
