/*
 * The result screen of a finished level. Three buttons call model methods, and Render writes the
 * level, stars, reward texts and the new-record mark. The backpack is a nested items view, bound
 * while this view is active.
 */
using Assets.game.views.collection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.gameResult {
    /// <summary>
    /// Stars, rewards and the backpack of a finished level; double take only while it is offered.
    /// </summary>
    public class GameResultView : UIAnimatedView<IGameResult> {
        public Button m_takeButton;
        public Button m_doubleTakeButton;
        public Button m_replayButton;
        public TMP_Text m_levelNum;
        public TMP_Text m_stars;
        public TMP_Text m_starsReward;
        public TMP_Text m_doubleTakeReward;
        public GameObject m_newRecord;
        public CollectionItemsView m_backpack;

        protected override void Awake () {
            base.Awake();
            m_takeButton.onClick.AddListener(() => model.OnTake());
            m_doubleTakeButton.onClick.AddListener(() => model.OnDoubleTake());
            m_replayButton.onClick.AddListener(() => model.OnReplay());
        }

        protected override void Activate () {
            base.Activate();
            m_backpack.SetModel(model.backpack);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_backpack.ResetModel();
        }

        protected override void Render () {
            m_levelNum.text = model.levelNum.value;
            // Stars come as a number and are turned into text here. The other fields are already
            // strings.
            m_stars.text = model.stars.value.ToString();
            m_starsReward.text = model.starsReward.value;
            m_doubleTakeReward.text = model.doubleTakeReward.value;
            // The whole button is turned off, not just made non-interactable, when canDoubleTake
            // is false.
            m_doubleTakeButton.gameObject.SetActive(model.canDoubleTake.value);
            // The new-record mark shows only while newRecord is true.
            m_newRecord.SetActive(model.newRecord.value);
        }
    }
}
