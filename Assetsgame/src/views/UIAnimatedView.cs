namespace Assets.game.views
{
    /// <summary>
    /// A window view. Nothing is animated here: Show and Hide are those of UIView.
    /// </summary>
    public abstract class UIAnimatedView<TModel> : UIView<TModel>
    {
    }
}
