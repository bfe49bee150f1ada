/*
 * Reads one level's key, scene name and star time limits from its config node.
 */
using OEPFramework;

namespace Assets.game.model.levels {
    public class LevelDef {
        /// <summary>
        /// LevelsRepo matches levels by this key alone, so two levels sharing one resolve to the
        /// first chapter holding it.
        /// </summary>
        public string key;
        public string scene;
        public float timeForTwoStars;
        public float timeForThreeStars;

        /// <summary>
        /// Finishing in under timeForThreeStars seconds gives 3 stars, under timeForTwoStars 2,
        /// otherwise 1.
        /// </summary>
        public LevelDef (RawNode config) {
            key = config.GetString("key");
            scene = config.GetString("scene");
            timeForTwoStars = config.GetFloat("time_two_stars");
            timeForThreeStars = config.GetFloat("time_three_stars");
        }
    }
}
