using TMPro;
using UnityEngine;

namespace Assets.game.views.levelsMap {
    /// <summary>
    /// One condition of a locked chapter, marked when met.
    /// </summary>
    public class LMChapterLockView : UIView<ILMChapterLock> {
        public TMP_Text m_description;
        public GameObject m_unlocked;

        protected override void Render () {
            m_description.text = model.description.value;
            m_unlocked.SetActive(model.unlocked.value);
        }
    }
}
