/*
 * Runs one roulette cell's roll animation in Update. A roll from the model sets a countdown. Each
 * step shows a random item, and at the end the won item is shown and the model is told the roll
 * has ended. Every item that is replaced goes back to the model through ReuseModel, so the model
 * owns the item objects.
 */
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
    /// <summary>
    /// One cell of the wheel. On roll it shows random items for m_rollTime seconds, one per
    /// m_stepTime, then the won item. A replaced item goes back to the model.
    /// </summary>
    public sealed class RouletteRollerView : UIView<IRouletteRollerModel>
    {
        public TMP_Text m_type;
        public TMP_Text m_amount;
        public TMP_Text m_rarity;
        public Image m_icon;
        public float m_rollTime = 2f;
        public float m_stepTime = 0.1f;

        /// <summary>
        /// The item now on show. Render reads it, and SetItem is the only place that changes it.
        /// </summary>
        private readonly Atom<IRouletteRollerItemModel> m_item = Atom.Value<IRouletteRollerItemModel>(null);
        /// <summary>
        /// Seconds of roll left. Zero or less means no roll is running.
        /// </summary>
        private float m_rollLeft;
        /// <summary>
        /// Seconds until the next random item.
        /// </summary>
        private float m_stepLeft;

        protected override void Activate()
        {
            base.Activate();
            model.roll += OnRoll;
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            // Unsubscribing first stops new rolls. Zeroing the time stops Update, and
            // SetItem(null) returns the shown item to the model.
            model.roll -= OnRoll;
            m_rollLeft = 0f;
            SetItem(null);
        }

        protected override void Render()
        {
            var item = m_item.value;
            if (item == null)
            {
                // With no item the old texts and icon are left as they are.
                return;
            }

            m_type.text = item.type.value;
            m_amount.text = item.amount.value;
            m_rarity.text = item.itemRarity.value;
            m_icon.sprite = item.itemSprite.value;
        }

        private void OnRoll()
        {
            model.OnRollBegin();
            // OnRollBegin runs before the countdown is set.
            m_rollLeft = m_rollTime;
            // Zero makes the first Update show a random item at once.
            m_stepLeft = 0f;
        }

        private void Update()
        {
            // Returns at once while no roll is running.
            if (m_rollLeft <= 0f)
            {
                return;
            }

            m_rollLeft -= Time.deltaTime;
            // When time runs out, the won item is set before OnRollEnd. With rollTime 2 and
            // stepTime 0.1, about 20 random items show before it, and the exact count depends on
            // frame times.
            if (m_rollLeft <= 0f)
            {
                SetItem(model.GetLastWinnedItem());
                model.OnRollEnd();
                return;
            }

            m_stepLeft -= Time.deltaTime;
            if (m_stepLeft <= 0f)
            {
                // The step timer resets to the full step and doesn't carry the overshoot, so with
                // long frames a step can last longer than stepTime.
                m_stepLeft = m_stepTime;
                SetItem(model.GetRandomItem());
            }
        }

        /// <summary>
        /// The item shown before is handed back once, just before it is replaced, and a null is
        /// never handed back.
        /// </summary>
        private void SetItem(IRouletteRollerItemModel item)
        {
            if (m_item.value != null)
            {
                model.ReuseModel(m_item.value);
            }
            m_item.value = item;
        }
    }
}
