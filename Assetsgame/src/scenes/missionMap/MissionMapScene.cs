/*
 * Builds the levels map model once in Load. Every chapter definition gets a revealed form holding
 * its levels, and every chapter after the first also gets a locked form that checks the chapter
 * before it. The items atom chooses, per chapter, which form the view shows, based on the
 * account's owned chapters. Buying a chapter through the locked form's unlock click therefore
 * swaps it over to its levels. Level and lock state are read from the account inside atom
 * functions, while the chapter and level lists stay fixed after loading.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.levelsRepo;
using Assets.game.model.levels;
using Assets.game.model.shared.price;
using Assets.game.views.common.grid;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.chapters;
using Assets.game.views.levelsMap.gridItems;
using DraneTro.Async;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.missionMap {
    /// <summary>
    /// The levels map: the player's chapters with their levels, and the locked ones with their
    /// conditions (the previous chapter's levels completed and its stars collected) and price.
    /// </summary>
    internal sealed class MissionMapScene : SingleViewScene<LevelsMapView, ILevelMap>, ILevelMap, ILMChaptersList {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        public MissionMapScene (IAppRouter router) : base(router) {}

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        public ILMChaptersList chapters { get { return this; } }
        public IAtom<ILMChapter[]> items { get; private set; }
        public IAtom<int> scrollableItemsCount { get; private set; }

        /// <summary>
        /// Nothing here waits on other work, so the method reports full progress and returns a
        /// finished future straight away.
        /// </summary>
        public Future Load (Action<float> progress) {
            var defs = Locator.Resolve<LevelsRepo>().chapters;
            // One counter runs across all chapters, so level numbers are global: if chapter 1 has
            // three levels, chapter 2 starts at 4. The counter is incremented while the arrays are
            // built, and the outer ToArray does that once and in order.
            var levelNum = 0;
            // Chapter numbers are one-based, so index 0 is chapter 1. The first chapter gets no
            // locked form, and each later chapter's locks refer to the definition just before it.
            var chapters = defs.Select((def, i) => new {
                def,
                revealed = new Revealed(def, i + 1, def.levels.Select(level => new Level(this, level, ++levelNum)).ToArray()),
                locked = i > 0 ? new Locked(this, def, i + 1, defs[i - 1]) : null
            }).ToArray();
            // The first chapter is always revealed. Any other chapter shows its levels only once
            // its key is in the account's chapters; otherwise it shows its locked form.
            items = Atom.Func(() => chapters
                .Select(c => c.locked == null || m_account.chapters.value.Contains(c.def.key) ? (ILMChapter)c.revealed : c.locked)
                .ToArray());
            // Counts every chapter, revealed or locked, and is never changed after load.
            scrollableItemsCount = Atom.Value(chapters.Length);
            CreateView(Defines.UI.LevelsMap, this);
            progress(1f);
            return Future.Value();
        }

        protected override void OnBack () {
            // Goes back through the loader, which then opens the main menu with the loader's
            // progress callback.
            router.OpenLoader(p => router.OpenMainMenu(p));
        }

        /// <summary>
        /// Sums the saved stars over a chapter's levels. A level with no saved data counts as 0, so
        /// an unplayed chapter sums to 0.
        /// </summary>
        private int Stars (ChapterDef chapter) {
            return chapter.levels.Sum(level => { var data = m_account.GetDataForLevel(level.key); return data != null ? data.stars : 0; });
        }

        private sealed class Header : ILMChapterHeader {
            public Header (int num, string name) {
                this.num = Atom.Value(num.ToString());
                this.name = Atom.Value(name);
            }

            public IAtom<string> num { get; private set; }
            public IAtom<string> name { get; private set; }
        }

        private sealed class Revealed : ILMRevealedChapter, IGridViewModel<ILMItem> {
            public Revealed (ChapterDef def, int num, ILMItem[] levels) {
                key = def.key;
                header = new Header(num, def.name);
                items = Atom.Value(levels);
            }

            public string key { get; private set; }
            public ILMChapterHeader header { get; private set; }
            public IGridViewModel<ILMItem> levels { get { return this; } }
            public IAtom<ILMItem[]> items { get; private set; }
        }

        private sealed class Lock : ILMChapterLock {
            public IAtom<bool> unlocked { get; set; }
            public IAtom<string> description { get; set; }
        }

        private sealed class Locked : ILMLockedChapter {
            private readonly MissionMapScene m_scene;
            private readonly ChapterDef m_def;

            public Locked (MissionMapScene scene, ChapterDef def, int num, ChapterDef previous) {
                var account = scene.m_account;
                var price = def.price;
                m_scene = scene;
                m_def = def;
                // The prefix keeps the locked and revealed forms of one chapter from sharing a
                // key.
                key = "locked." + def.key;
                // The header's name line is the localized price text built from the chapter name,
                // the amount and the currency. Any price type other than tickets is named as gold.
                header = new Header(num, Localization.Localize(Defines.LOCA.LM_CHAPTER_PRICE, "name", def.name, "price", price.amount,
                    "currency", Localization.Localize(price.type == PriceType.Ticket ? Defines.LOCA.TICKET : Defines.LOCA.GOLD)));
                // This lock is met only when every level of the previous chapter has saved data in
                // the account.
                completeLevels = new Lock {
                    unlocked = Atom.Func(() => previous.levels.All(level => account.GetDataForLevel(level.key) != null)),
                    description = Atom.Func(() => Localization.Localize(Defines.LOCA.LM_COMPLETE_LEVELS, "count", previous.levels.Length, "chapter", previous.name))
                };
                // Compares the previous chapter's summed stars with its starsToNext. With 10 stars
                // needed and 8 collected it stays locked, and its description shows both numbers.
                collectStars = new Lock {
                    unlocked = Atom.Func(() => scene.Stars(previous) >= previous.starsToNext),
                    description = Atom.Func(() => Localization.Localize(Defines.LOCA.LM_COLLECT_STARS, "stars", previous.starsToNext,
                        "have", scene.Stars(previous), "chapter", previous.name))
                };
                // Both locks must be met and the balance must cover the price in its own currency.
                // A price of any other type skips both balance checks.
                canUnlock = Atom.Func(() => completeLevels.unlocked.value && collectStars.unlocked.value
                    && (price.type != PriceType.Gold || account.gold.value >= price.amount)
                    && (price.type != PriceType.Ticket || account.tickets.value >= price.amount));
            }

            public string key { get; private set; }
            public ILMChapterHeader header { get; private set; }
            public ILMChapterLock completeLevels { get; private set; }
            public ILMChapterLock collectStars { get; private set; }
            public IAtom<bool> canUnlock { get; private set; }

            public void OnUnlockClick () {
                // The conditions are checked again here, since the click can arrive when the locks
                // or the balance no longer allow the unlock.
                if (!canUnlock.value) {
                    return;
                }
                var account = m_scene.m_account;
                // The currency is taken before the chapter is added. Adding the chapter key then
                // makes the items atom show this chapter's levels.
                if (m_def.price.type == PriceType.Gold) {
                    account.DecrementGold(m_def.price.amount);
                }
                else if (m_def.price.type == PriceType.Ticket) {
                    account.DecrementTicket(m_def.price.amount);
                }
                account.AddChapter(m_def.key);
                m_scene.m_analytics.BuyChapter(m_def.key);
            }
        }

        private sealed class Level : ILMLevel {
            private readonly MissionMapScene m_scene;
            private readonly LevelDef m_def;
            private readonly int m_num;

            public Level (MissionMapScene scene, LevelDef def, int num) {
                var account = scene.m_account;
                m_scene = scene;
                m_def = def;
                m_num = num;
                key = def.key;
                this.num = Atom.Value(num.ToString());
                // Shows the saved time as minutes and seconds, so 75 seconds reads "1:15". A level
                // with no saved data shows an empty string.
                time = Atom.Func(() => {
                    var data = account.GetDataForLevel(def.key);
                    return data != null ? TimeSpan.FromSeconds(data.seconds).ToString(@"m\:ss") : string.Empty;
                });
                stars = Atom.Func(() => { var data = account.GetDataForLevel(def.key); return data != null ? data.stars : 0; });
                // A level is playable only while the account's levels list holds its key,
                // separately from whether its chapter is revealed.
                unlocked = Atom.Func(() => account.levels.value.Contains(def.key));
            }

            public string key { get; private set; }
            public IAtom<string> num { get; private set; }
            public IAtom<string> time { get; private set; }
            public IAtom<bool> unlocked { get; private set; }
            public IAtom<int> stars { get; private set; }

            public void OnClick () {
                // Passes the global number counted in Load together with the level definition.
                m_scene.router.OpenLevelInfo(new LevelInfoBundle { levelNum = m_num, levelDef = m_def });
            }
        }
    }
}
