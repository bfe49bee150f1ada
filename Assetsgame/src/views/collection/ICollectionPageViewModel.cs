/*
 * Page model contract holding one atom of panel models. The three empty interfaces below only tell
 * the knives, levels and sets pages apart by type.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
	public interface ICollectionPageViewModel
	{
		IAtom<ICollectionPanelViewModel[]> panels { get; }
	}

	public interface ICollectionKnivesViewModel : ICollectionPageViewModel
	{
	}

	public interface ICollectionLevelsViewModel : ICollectionPageViewModel
	{
	}

	public interface ICollectionSetsViewModel : ICollectionPageViewModel
	{
	}
}
