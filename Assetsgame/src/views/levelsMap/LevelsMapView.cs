/*
 * Shows the chapters, choosing a revealed or locked prefab for each. The pooled list is made on
 * the first activation and kept. Render passes the chapter items to it, and deactivation removes
 * all of its views.
 */
using System;
using Assets.game.views.levelsMap.chapters;
using UnityEngine;

namespace Assets.game.views.levelsMap {
    /// <summary>
    /// The chapters of the map, each with the view of its kind.
    /// </summary>
    public class LevelsMapView : UIView<ILevelMap> {
        public RectTransform m_chaptersParent;
        public LMRevealedChapterView m_revealedChapterPrefab;
        public LMLockedChapterView m_lockedChapterPrefab;

        private PooledKeyedViewList<IView<ILMChapter>, ILMChapter> m_chapters;

        protected override void Activate () {
            base.Activate();
            // Made once and reused on later activations.
            if (m_chapters == null) {
                m_chapters = new PooledKeyedViewList<IView<ILMChapter>, ILMChapter>(SelectPrefab, m_chaptersParent, false);
            }
            m_chapters.Activate();
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_chapters.RemoveAll();
        }

        protected override void Render () {
            // The chapters come from the items atom of the nested list model.
            m_chapters.Render(model.chapters.items.value);
        }

        /// <summary>
        /// A revealed chapter gets the revealed prefab and a locked chapter gets the locked prefab.
        /// Any other chapter type throws ArgumentException.
        /// </summary>
        private IView<ILMChapter> SelectPrefab (ILMChapter chapter) {
            if (chapter is ILMRevealedChapter) {
                return m_revealedChapterPrefab;
            }
            if (chapter is ILMLockedChapter) {
                return m_lockedChapterPrefab;
            }
            throw new ArgumentException();
        }
    }
}
