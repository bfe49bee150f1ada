namespace DraneTro.Tweening
{
    public enum TweenStartMode
    {
        /// <summary>
        /// Tweens already running on the object are cancelled first.
        /// </summary>
        Kill,
    }
}
