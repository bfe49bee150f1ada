/*
 * Groups the collection screen's page models under knives, characters and boxes. All three are
 * typed as ICollectionKnivesViewModel, so any page assigned to them must implement that interface.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
	//------------------------------------------------------------------------------
	//	INTERFACE
	//------------------------------------------------------------------------------

	public interface ICollectionViewModel
	{
		ICollectionKnivesViewModel knives { get; }
		ICollectionKnivesViewModel characters { get; }
		ICollectionKnivesViewModel boxes { get; }
	}

	//------------------------------------------------------------------------------
	//	VIEW MODEL
	//------------------------------------------------------------------------------

	public class CollectionViewModel : ICollectionViewModel
	{
		#region Public properties
		public ICollectionKnivesViewModel knives { get; set; }
		public ICollectionKnivesViewModel characters { get; set; }
		public ICollectionKnivesViewModel boxes { get; set; }
		#endregion
	}
}
