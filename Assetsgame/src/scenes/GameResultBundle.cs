/*
 * Data handed to the result scene: level number and definition, previous and new star counts, and
 * awards.
 */
using Assets.game.model.levels;
using Assets.game.model.shared.award;

namespace Assets.game.scenes {
    public struct GameResultBundle {
        public int levelNum;
        public LevelDef levelDef;
        public int oldStars;
        public int newStars;
        public AwardDef[] awards;
    }
}
