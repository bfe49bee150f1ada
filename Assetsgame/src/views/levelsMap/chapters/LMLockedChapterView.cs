/*
 * Shows a locked chapter: its header, two requirement locks and an unlock button. The model is
 * cast to ILMLockedChapter on every use, so another chapter type throws InvalidCastException.
 * Child views are bound on activation and released on deactivation.
 */
using UnityEngine.UI;

namespace Assets.game.views.levelsMap.chapters {
    /// <summary>
    /// Takes the list's model type; its model is an ILMLockedChapter. Unlock is tappable while
    /// the chapter can be unlocked.
    /// </summary>
    public class LMLockedChapterView : UIView<ILMChapter> {
        public Button m_unlockButton;
        public LMChapterHeaderView m_header;
        public LMChapterLockView m_completeLevels;
        public LMChapterLockView m_collectStars;

        /// <summary>
        /// The cast runs on every access, so it always sees the current model.
        /// </summary>
        private ILMLockedChapter chapter { get { return (ILMLockedChapter)model; } }

        protected override void Awake () {
            base.Awake();
            m_unlockButton.onClick.AddListener(() => chapter.OnUnlockClick());
        }

        protected override void Activate () {
            base.Activate();
            // The header and both locks get their parts of the chapter when this view activates.
            m_header.SetModel(chapter.header);
            m_completeLevels.SetModel(chapter.completeLevels);
            m_collectStars.SetModel(chapter.collectStars);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_header.ResetModel();
            m_completeLevels.ResetModel();
            m_collectStars.ResetModel();
        }

        protected override void Render () {
            // The button stays visible but can't be tapped while canUnlock is false.
            m_unlockButton.interactable = chapter.canUnlock.value;
        }
    }
}
