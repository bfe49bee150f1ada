using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelInfo {
    /// <summary>
    /// The level number, its reward, one view per star threshold and the play button.
    /// </summary>
    public class LevelInfoView : UIAnimatedView<ILevelInfo> {
        public Button m_playButton;
        public TMP_Text m_levelNum;
        public TMP_Text m_reward;
        public RectTransform m_starsParent;
        public LevelInfoStarView m_starPrefab;

        private LevelInfoStarView[] m_stars;

        protected override void Awake () {
            base.Awake();
            m_playButton.onClick.AddListener(() => model.OnPlay());
        }

        protected override void Activate () {
            base.Activate();
            // model.stars is a plain array: its views are made once per model.
            m_stars = model.stars.Select(star => {
                var view = Instantiate(m_starPrefab, m_starsParent);
                view.SetModel(star);
                return view;
            }).ToArray();
        }

        protected override void Deactivate () {
            base.Deactivate();
            foreach (var view in m_stars) {
                view.ResetModel();
                Destroy(view.gameObject);
            }
        }

        protected override void Render () {
            m_levelNum.text = model.levelNum.value;
            m_reward.text = model.reward.value;
        }
    }
}
