/*
 * Writes a chapter's number and name texts from the model.
 */
using TMPro;

namespace Assets.game.views.levelsMap {
    public class LMChapterHeaderView : UIView<ILMChapterHeader> {
        public TMP_Text m_num;
        public TMP_Text m_name;

        protected override void Render () {
            m_num.text = model.num.value;
            m_name.text = model.name.value;
        }
    }
}
