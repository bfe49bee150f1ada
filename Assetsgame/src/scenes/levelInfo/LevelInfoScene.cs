/*
 * Shows one level's number, best result and three star thresholds from a LevelInfoBundle, reading
 * the account's saved data for that level once in the constructor. The scene is its own view
 * model. OnPlay passes a new GameBundle for the same level to the loader, which opens the
 * playground.
 */
using System;
using Assets.game.logic.account;
using Assets.game.views.levelInfo;
using DraneTro.Async;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.levelInfo {
    /// <summary>
    /// A level's number, record and star thresholds; play loads the level behind the loader.
    /// </summary>
    internal sealed class LevelInfoScene : SingleViewScene<LevelInfoView, ILevelInfo>, ILevelInfo {
        private readonly LevelInfoBundle m_bundle;

        public LevelInfoScene (IAppRouter router, LevelInfoBundle bundle) : base(router) {
            m_bundle = bundle;
            var level = bundle.levelDef;
            var data = Locator.Resolve<IAccount>().GetDataForLevel(level.key);
            // With no saved data the record is 0, which leaves every star locked.
            var record = data != null ? data.stars : 0;
            stars = new ILevelInfoStar[] {
                new Star(1, record, Localization.Localize(Defines.LOCA.LEVELINFO_STAR_FINISH)),
                new Star(2, record, Localization.Localize(Defines.LOCA.LEVELINFO_STAR_TIME, "seconds", level.timeForTwoStars)),
                new Star(3, record, Localization.Localize(Defines.LOCA.LEVELINFO_STAR_TIME, "seconds", level.timeForThreeStars))
            };
            levelNum = Atom.Func(() => Localization.Localize(Defines.LOCA.GAMERESULT_LEVEL_NUM, "level", bundle.levelNum));
            // Without saved data the no-record text is shown; otherwise the text shows the saved
            // stars and seconds.
            reward = Atom.Func(() => data == null ? Localization.Localize(Defines.LOCA.LEVELINFO_NO_RECORD)
                : Localization.Localize(Defines.LOCA.LEVELINFO_RECORD, "stars", data.stars, "seconds", data.seconds));
            CreateView(Defines.UI.LevelInfo, this);
        }

        protected override bool? backButtonVisible { get { return true; } }

        public ILevelInfoStar[] stars { get; private set; }
        public IAtom<string> levelNum { get; private set; }
        public IAtom<string> reward { get; private set; }

        public void OnPlay () {
            var bundle = new GameBundle { levelNum = m_bundle.levelNum, levelDef = m_bundle.levelDef };
            router.OpenLoader(p => router.OpenPlayground(p, bundle));
        }

        /// <summary>
        /// A star threshold: reward is what it takes, unlocked whether the record has it.
        /// </summary>
        private sealed class Star : ILevelInfoStar {
            public Star (int star, int record, string reward) {
                this.star = Atom.Value(star);
                // Example: a record of 2 unlocks stars 1 and 2 and leaves star 3 locked.
                unlocked = Atom.Value(record >= star);
                this.reward = Atom.Value(reward);
            }

            public IAtom<int> star { get; private set; }
            public IAtom<bool> unlocked { get; private set; }
            public IAtom<string> reward { get; private set; }
        }
    }
}
