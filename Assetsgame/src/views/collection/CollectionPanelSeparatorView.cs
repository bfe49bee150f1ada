/*
 * Separator between collection items that shows a plus or an equals image, chosen from its enum
 * model on each render.
 */
using UnityEngine;

namespace Assets.game.views.collection
{
	public enum CollectionViewSeparatorType
	{
		Plus,
		Equals
	}

	public sealed class CollectionPanelSeparatorView : UIView<CollectionViewSeparatorType>
	{
		#region Fields
		public UnityEngine.UI.ImageSet m_imageSet;
		#endregion

		#region MonoBehaviour
		protected override void Render()
		{
			base.Render();

			m_imageSet.SetImage(model == CollectionViewSeparatorType.Plus ? "plus" : "equals");
		}
		#endregion
	}
}
