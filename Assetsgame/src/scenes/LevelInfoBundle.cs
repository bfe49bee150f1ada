/*
 * Level number and definition passed to the level info scene.
 */
using Assets.game.model.levels;

namespace Assets.game.scenes {
    internal struct LevelInfoBundle {
        public int levelNum;
        public LevelDef levelDef;
    }
}
