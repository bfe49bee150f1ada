using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	/// <summary>
	/// A knife, character or box cell: one marker per state, with the price or requirement of a
	/// locked item. A tap goes to the model whatever the state.
	/// </summary>
	public sealed class CollectionKnifeView : UIView<ICollectionItemViewModel>, ICollectionItemView
	{
		#region Fields
		public Button m_button;
		public Image m_sprite;
		public TMP_Text m_rarity;
		public GameObject m_active;
		public GameObject m_buyRoot;
		public TMP_Text m_price;
		public GameObject m_adsRoot;
		public GameObject m_requirementRoot;
		public TMP_Text m_requirement;
		#endregion

		#region MonoBehaviour
		protected override void Awake()
		{
			base.Awake();
			m_button.onClick.AddListener(() => ((ICollectionKnifeViewModel)model).onTap.TryInvoke());
		}

		protected override void Render()
		{
			var item = (ICollectionKnifeViewModel)model;
			var state = item.state.value;
			m_sprite.sprite = item.sprite.value;
			m_rarity.text = item.rarity.value;
			m_active.SetActive(state == KnifeState.Active);
			m_buyRoot.SetActive(state == KnifeState.LockedBuy);
			m_price.text = item.price.value;
			m_adsRoot.SetActive(state == KnifeState.LockedAdsBuy);
			m_requirementRoot.SetActive(state == KnifeState.LockedRequirement);
			m_requirement.text = item.requirement.value;
		}
		#endregion
	}
}
