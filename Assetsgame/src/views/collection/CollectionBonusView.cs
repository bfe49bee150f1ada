using UnityEngine.UI;

namespace Assets.game.views.collection
{
	/// <summary>
	/// A set's reward: grab is tappable once the set is revealed; info is always there.
	/// </summary>
	public sealed class CollectionBonusView : UIView<ICollectionItemViewModel>, ICollectionItemView
	{
		#region Fields
		public Button m_grabButton;
		public Button m_infoButton;
		#endregion

		#region MonoBehaviour
		protected override void Awake()
		{
			base.Awake();
			m_grabButton.onClick.AddListener(() => ((ICollectionBonusViewModel)model).OnGrabClick());
			m_infoButton.onClick.AddListener(() => ((ICollectionBonusViewModel)model).OnInfoClick());
		}

		protected override void Render()
		{
			m_grabButton.interactable = ((ICollectionBonusViewModel)model).revealed.value;
		}
		#endregion
	}
}
