/*
 * Level number and definition passed to the game scene when opening the playground.
 */
using Assets.game.model.levels;

namespace Assets.game.scenes {
    internal struct GameBundle {
        public int levelNum;
        public LevelDef levelDef;
    }
}
