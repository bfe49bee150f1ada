using DraneTro.Async;

namespace Assets.game.views.collection
{
	//------------------------------------------------------------------------------
	//	VIEW
	//------------------------------------------------------------------------------

	public sealed class CollectionSetsView : CollectionPageView<ICollectionSetsViewModel>
	{

	}
}
