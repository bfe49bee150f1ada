using TMPro;
using UnityEngine;

namespace Assets.game.views.levelInfo {
    /// <summary>
    /// One star threshold: its number, its reward and whether it is already won.
    /// </summary>
    public class LevelInfoStarView : UIView<ILevelInfoStar> {
        public TMP_Text m_star;
        public TMP_Text m_reward;
        public GameObject m_unlocked;

        protected override void Render () {
            m_star.text = model.star.value.ToString();
            m_reward.text = model.reward.value;
            m_unlocked.SetActive(model.unlocked.value);
        }
    }
}
