/*
 * Shows a revealed chapter's header and its levels grid. The cast to ILMRevealedChapter happens on
 * activation, where both child views get their models, and they are released on deactivation.
 */
namespace Assets.game.views.levelsMap.chapters {
    /// <summary>
    /// Takes the list's model type; its model is an ILMRevealedChapter.
    /// </summary>
    public class LMRevealedChapterView : UIView<ILMChapter> {
        public LMChapterHeaderView m_header;
        public LMLevelsGridView m_levels;

        protected override void Activate () {
            base.Activate();
            var chapter = (ILMRevealedChapter)model;
            m_header.SetModel(chapter.header);
            m_levels.SetModel(chapter.levels);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_header.ResetModel();
            m_levels.ResetModel();
        }
    }
}
