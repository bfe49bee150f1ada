/*
 * Plain settable holders for the three collection page models. Each exposes only the panels atom,
 * which a CollectionPageView reads to lay out and render its panels.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
	//------------------------------------------------------------------------------
	//	VIEW MODEL
	//------------------------------------------------------------------------------

	public class CollectionKnivesViewModel : ICollectionKnivesViewModel
	{
		#region Public properties
		public IAtom<ICollectionPanelViewModel[]> panels { get; set; }
		#endregion
	}

	public class CollectionLevelsViewModel : ICollectionLevelsViewModel
	{
		#region Public properties
		public IAtom<ICollectionPanelViewModel[]> panels { get; set; }
		#endregion
	}

	public class CollectionSetsViewModel : ICollectionSetsViewModel
	{
		#region Public properties
		public IAtom<ICollectionPanelViewModel[]> panels { get; set; }
		#endregion
	}
}
