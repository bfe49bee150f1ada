using System;

namespace Assets.game.views
{
    /// <summary>
    /// Marks a serialized reference that the prefab must fill.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
