using UnityEngine;

namespace Assets.game.views.common
{
    public static class RectTools
    {
        /// <summary>
        /// TopLeft is the only corner the game places by.
        /// </summary>
        public enum Corner
        {
            TopLeft
        }

        /// <summary>
        /// The anchored position that puts the corner of a rect of this size and pivot at position.
        /// Example: size (100,50), pivot (0.5,0.5) adds (50,-25).
        /// </summary>
        public static Vector2 CornerPositionToAnchored(Vector2 position, Vector2 pivot, Vector2 size, Corner corner)
        {
            return position + Vector2.Scale(pivot - new Vector2(0f, 1f), size);
        }
    }
}
