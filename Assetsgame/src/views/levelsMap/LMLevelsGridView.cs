/*
 * Shows a chapter's levels as a grid. Every item, whatever its model, uses the one level prefab.
 */
using Assets.game.views.common.grid;
using Assets.game.views.levelsMap.gridItems;

namespace Assets.game.views.levelsMap {
    /// <summary>
    /// The levels of a revealed chapter.
    /// </summary>
    public sealed class LMLevelsGridView : GridView<IGridItemView<ILMItem>, ILMItem> {
        public LMLevelView m_levelPrefab;

        protected override IGridItemView<ILMItem> ResolveView (ILMItem itemModel) {
            return m_levelPrefab;
        }
    }
}
