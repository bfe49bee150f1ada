using System;
using System.Linq;
using Assets.game.model.levels;
using OEPFramework;

namespace Assets.game.logic.levelsRepo
{
    public class LevelsRepo
    {
        public LevelsRepo(RawNode config)
        {
            chapters = config.GetArray("chapters", c => new ChapterDef(c));
        }

        public ChapterDef[] chapters { get; private set; }

        /// <summary>
        /// Levels are matched by key; a level of no chapter throws.
        /// </summary>
        public ChapterDef GetChapter(LevelDef level)
        {
            return chapters.First(c => c.levels.Any(l => l.key == level.key));
        }

        /// <summary>
        /// Null for the last level of its chapter.
        /// </summary>
        public LevelDef GetNextLevelInChapter(LevelDef level)
        {
            var levels = GetChapter(level).levels;
            var index = Array.FindIndex(levels, l => l.key == level.key);
            return index + 1 < levels.Length ? levels[index + 1] : null;
        }
    }
}
