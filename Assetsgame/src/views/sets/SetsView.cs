/*
 * Shows the list of sets, one pooled panel per set model. The panel list is made on the first
 * activation and kept, filled on each Render, and emptied on deactivation.
 */
using UnityEngine;

namespace Assets.game.views.sets {
    /// <summary>
    /// The list of item sets, one panel each.
    /// </summary>
    public class SetsView : UIAnimatedView<ISetsViewModel> {
        public RectTransform m_panelsParent;
        public SetsPanelView m_panelPrefab;

        private PooledKeyedViewList<SetsPanelView, ISetsPanelViewModel> m_panels;

        protected override void Activate () {
            base.Activate();
            if (m_panels == null) {
                // The selector ignores the model and always returns the same panel prefab.
                m_panels = new PooledKeyedViewList<SetsPanelView, ISetsPanelViewModel>(panel => m_panelPrefab, m_panelsParent);
            }
            m_panels.Activate();
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_panels.RemoveAll();
        }

        protected override void Render () {
            // The panels come from the items atom of the nested Sets list model.
            m_panels.Render(model.Sets.items.value);
        }
    }
}
