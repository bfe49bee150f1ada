/*
 * Shows a level cell. The model is declared as a general collection item but is cast to
 * ICollectionLevelViewModel in Render and on click, so any other model type throws
 * InvalidCastException.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	/// <summary>
	/// A level cell: its preview, a lock with the requirement until revealed, active and new marks.
	/// </summary>
	public sealed class CollectionLevelView : UIView<ICollectionItemViewModel>, ICollectionItemView
	{
		#region Fields
		public Button m_selectButton;
		public Image m_preview;
		public GameObject m_locked;
		public TMP_Text m_requirement;
		public GameObject m_active;
		public GameObject m_new;
		#endregion

		#region MonoBehaviour
		protected override void Awake()
		{
			base.Awake();
			m_selectButton.onClick.AddListener(() => ((ICollectionLevelViewModel)model).OnSelectClick());
		}

		protected override void Render()
		{
			var item = (ICollectionLevelViewModel)model;
			m_preview.sprite = item.preview.value;
			// The lock shows while the level is not revealed. The requirement text is still set
			// when the level is revealed.
			m_locked.SetActive(!item.revealed.value);
			m_requirement.text = item.requirement.value;
			m_active.SetActive(item.active.value);
			m_new.SetActive(item.isNew.value);
		}
		#endregion
	}
}
