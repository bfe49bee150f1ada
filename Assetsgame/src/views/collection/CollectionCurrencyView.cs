using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	/// <summary>
	/// An amount of gold or tickets; the icon is picked by the type's name.
	/// </summary>
	public sealed class CollectionCurrencyView : UIView<ICollectionItemViewModel>, ICollectionItemView
	{
		#region Fields
		public ImageSet m_type;
		public TMP_Text m_amount;
		#endregion

		#region MonoBehaviour
		protected override void Render()
		{
			var item = (ICollectionCurrencyViewModel)model;
			m_type.SetImage(item.type.value);
			m_amount.text = item.amount.value.ToString();
		}
		#endregion
	}
}
