/*
 * Keeps a player's account on the device: gold, tickets, best score, owned and active knives,
 * characters and boxes, unlocked levels and chapters, grabbed sets and per-level data. Each value
 * is an Atom made through AtomStorage from a short storage key and a default taken from the
 * settings. Derived atoms built with Atom.Func give the current spin fees, how many spins the
 * balances can pay for, and which roulette-droppable items are still unowned, split by rarity.
 * SpinRoulette charges the fee and advances the fee index. It then picks a category and an item
 * through switchers, using only those that still have something to drop, and turns the item into
 * an award. Finally it grants the award, rescales the roulette amounts and saves the storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Switchers;
using DraneTro.Unity;

namespace Assets.game.logic.account.local
{
    public sealed class LocalAccount : IAccount
    {
        static readonly ILog m_log = LogManager.GetLogger(typeof (LocalAccount));

        readonly ItemRepo m_itemRepo;
        readonly Roulette m_roulette;
        readonly LocalAccountSettings m_settings;
        readonly IStorage m_storage;
        readonly ISwitcher<string> m_knifeSwitcher;
        readonly ISwitcher<string> m_characterSwitcher;
        readonly ISwitcher<string> m_boxSwitcher;
        readonly ISwitcher<RouletteCategory> m_categorySwitcher;
        readonly ISwitcher<RouletteItem> m_itemSwitcher;
        readonly IAnalytics m_analytics;

        /// <summary>
        /// Stored state; the constructor creates each one from its own storage key, so changing a
        /// key string makes that value start again from the settings default.
        /// </summary>
        readonly Atom<int> m_bestScore;
        readonly Atom<int> m_gold;
        readonly Atom<int> m_tickets;
        readonly Atom<int> m_spinGoldFeeIndex;
        readonly Atom<int> m_spinTicketsFeeIndex;
        readonly Atom<string> m_activeKnife;
        readonly Atom<string> m_activeCharacter;
        readonly Atom<string> m_activeBox;
        readonly Atom<string[]> m_levels;
        readonly Atom<string[]> m_knives;
        readonly Atom<string[]> m_characters;
        readonly Atom<string[]> m_boxes;
        readonly Atom<string[]> m_chapters;
        readonly Atom<bool> m_adsDisabled;
        readonly Atom<string[]> m_grabbedSets;
        /// <summary>
        /// Filled in the constructor with one entry for every rarity in ItemUtils.AllItemRarities;
        /// IsDroppable and SpinRoulette look up these dictionaries by rarities parsed with
        /// ItemUtils.GetRarity.
        /// </summary>
        readonly Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>> m_droppableKnivesByRarity;
        readonly Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>> m_droppableCharactersByRarity;
        readonly Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>> m_droppableBoxesByRarity;
        /// <summary>
        /// Item definitions from the repo that are marked droppableFromRoulette and whose key is
        /// not yet in the matching owned array.
        /// </summary>
        readonly IAtom<IEnumerable<ItemDef>> m_droppableKnives;
        readonly IAtom<IEnumerable<ItemDef>> m_droppableCharacters;
        readonly IAtom<IEnumerable<ItemDef>> m_droppableBoxes;
        /// <summary>
        /// Per-level data stored under "lvldt" plus the level name; reading a level that was never
        /// saved gives null.
        /// </summary>
        readonly AtomCollection<string, LevelData> m_levelDatas;

        /// <summary>
        /// Resolves its collaborators from Locator, so those services must be registered before an
        /// account is built.
        /// </summary>
        public LocalAccount(LocalAccountSettings settings)
        {
            m_itemRepo = Locator.Resolve<ItemRepo>();
            m_roulette = Locator.Resolve<Roulette>();
            m_storage = Locator.Resolve<IStorage>();
            m_knifeSwitcher = Locator.Resolve<ISwitcher<string>>(Defines.ServiceNames.Switcher.ROULETTE_KNIVES);
            m_characterSwitcher = Locator.Resolve<ISwitcher<string>>(Defines.ServiceNames.Switcher.ROULETTE_CHARACTERS);
            m_boxSwitcher = Locator.Resolve<ISwitcher<string>>(Defines.ServiceNames.Switcher.ROULETTE_BOXES);
            m_categorySwitcher = Locator.Resolve<ISwitcher<RouletteCategory>>(Defines.ServiceNames.Switcher.ROULETTE_CATEGORY);
            m_itemSwitcher = Locator.Resolve<ISwitcher<RouletteItem>>(Defines.ServiceNames.Switcher.ROULETTE_ITEM);
            m_analytics = Locator.Resolve<IAnalytics>();
            m_droppableKnivesByRarity = new Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>>();
            m_droppableCharactersByRarity = new Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>>();
            m_droppableBoxesByRarity = new Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>>();

            m_settings = settings;

            // The second argument is the storage key and the third is the value used when nothing
            // is stored yet.
            m_adsDisabled = AtomStorage.BoolValue(m_storage, "adsdis", false);
            m_bestScore = AtomStorage.IntValue(m_storage, "best", 0);
            m_gold = AtomStorage.IntValue(m_storage, "gold", settings.m_initialGold);
            m_tickets = AtomStorage.IntValue(m_storage, "tickets", settings.m_initialTickets);
            m_spinGoldFeeIndex = AtomStorage.IntValue(m_storage, "sg", settings.m_initialSpinGoldFeeIndex);
            m_spinTicketsFeeIndex = AtomStorage.IntValue(m_storage, "st", settings.m_initialSpinTicketFeeIndex);
            m_activeKnife = AtomStorage.StringValue(m_storage, "ak", settings.m_initialActiveKnife);
            m_activeCharacter = AtomStorage.StringValue(m_storage, "ac", settings.m_initialActiveCharacter);
            m_activeBox = AtomStorage.StringValue(m_storage, "ab", settings.m_initialActiveBox);
            m_knives = AtomStorage.StringArrayValue(m_storage, "k", settings.m_initialKnives);
            m_characters = AtomStorage.StringArrayValue(m_storage, "c", settings.m_initialCharacters);
            m_boxes = AtomStorage.StringArrayValue(m_storage, "b", settings.m_initialBoxes);
            m_levels = AtomStorage.StringArrayValue(m_storage, "lls", settings.m_initialLevels);
            m_chapters = AtomStorage.StringArrayValue(m_storage, "cptrs", settings.m_initialChapters);
            m_grabbedSets = AtomStorage.StringArrayValue(m_storage, "gis", settings.m_initialRevealedSets);

            // The fee is the settings table entry at the stored index. SpinRoulette caps the index
            // at the last entry, so once the last price is reached it stays. For example, with
            // fees [10, 20, 50] and index 2, every later gold spin costs 50.
            spinGoldFee = Atom.Func(() => settings.m_rouletteGoldFee[m_spinGoldFeeIndex.value]);
            spinTicketsFee = Atom.Func(() => settings.m_rouletteTicketFee[m_spinTicketsFeeIndex.value]);
            // Simulates paying for spins one after another: subtract the price, step the index up
            // but never past the last price, and count. Example: amount 45, prices [10, 20, 50],
            // index 0 gives 45→35 (count 1), 35→15 (count 2), and then 15 < 50 stops with 2. The
            // counter stops the loop after 99 spins, which also ends it when the last price is 0.
            Func<int, int[], int, int> calcSpinCount = (_amount, _prices, _priceIndex) =>
            {
                var count = 0;
                var counter = 99;
                while (_amount >= _prices[_priceIndex] && counter-- > 0)
                {
                    _amount -= _prices[_priceIndex];
                    _priceIndex = Math.Min(_priceIndex + 1, _prices.Length - 1);
                    count++;
                }

                return count;
            };
            // Gold and tickets are counted on their own and then added, since one spin is paid
            // entirely in one currency.
            canSpinCount = Atom.Func(
                () => calcSpinCount(gold.value, settings.m_rouletteGoldFee, m_spinGoldFeeIndex.value) +
                      calcSpinCount(tickets.value, settings.m_rouletteTicketFee, m_spinTicketsFeeIndex.value));

            // The first lambda loads a level's data and the second writes it. The writer only
            // calls SetString; m_storage.Save is called elsewhere, in AddAward and SpinRoulette.
            m_levelDatas = new AtomCollection<string, LevelData>(
                level =>
                {
                    var key = "lvldt" + level;
                    return m_storage.HasKey(key) ?
                        LevelData.Parse(m_storage.GetString(key, string.Empty)) :
                        null;
                },
                (level, next) =>
                {
                    var key = "lvldt" + level;
                    m_storage.SetString(key, next.Stringify());
                });

            // Shared filter for the three item kinds. The exists callback checks ownership against
            // the matching owned-key array.
            Func<IEnumerable<ItemDef>, Func<string, bool>, IEnumerable<ItemDef>> getDroppable =
                (defs, exists) =>
                    defs
                        .Where(o => o.droppableFromRoulette)
                        .Where(o => !exists(o.key));

            m_droppableKnives = Atom.Func(() => getDroppable(m_itemRepo.knives, k => m_knives.value.Contains(k)));
            m_droppableCharacters = Atom.Func(() => getDroppable(m_itemRepo.characters, k => m_characters.value.Contains(k)));
            m_droppableBoxes = Atom.Func(() => getDroppable(m_itemRepo.boxes, k => m_boxes.value.Contains(k)));

            // The foreach variable is new on each pass, so each lambda keeps its own rarity. Each
            // per-rarity atom filters the combined droppable atom of its kind, so it follows
            // changes in ownership.
            foreach (var rarity in ItemUtils.AllItemRarities)
            {
                Func<IAtom<IEnumerable<ItemDef>>, IEnumerable<ItemDef>> getDroppableByRarity = defs => defs.value
                    .Where(o => o.rarity == rarity);
                m_droppableKnivesByRarity.Add(rarity, Atom.Func(() => getDroppableByRarity(m_droppableKnives)));
                m_droppableCharactersByRarity.Add(rarity, Atom.Func(() => getDroppableByRarity(m_droppableCharacters)));
                m_droppableBoxesByRarity.Add(rarity, Atom.Func(() => getDroppableByRarity(m_droppableBoxes)));
            }

            // Sets the roulette amounts for the gold fee at startup; SpinRoulette does this again
            // after each spin, because a gold spin can change the fee.
            m_roulette.UpdateItemsAmounts(spinGoldFee.value);
        }

        public IAtom<bool> adsDisabled => m_adsDisabled;

        public IAtom<int> bestScore => m_bestScore;

        public IAtom<int> gold => m_gold;

        public IAtom<int> tickets => m_tickets;

        public IAtom<string> activeKnife => m_activeKnife;

        public IAtom<string> activeCharacter => m_activeCharacter;

        public IAtom<string> activeBox => m_activeBox;

        public IAtom<string[]> knives => m_knives;

        public IAtom<string[]> characters => m_characters;

        public IAtom<string[]> boxes => m_boxes;

        public IAtom<string[]> levels => m_levels;

        public IAtom<string[]> chapters => m_chapters;

        public IAtom<string[]> grabbedSets => m_grabbedSets;

        public IAtom<int> spinGoldFee { get; private set; }

        public IAtom<int> spinTicketsFee { get; private set; }

        public IAtom<int> canSpinCount { get; private set; }

        /// <summary>
        /// Throws before changing anything when the balance is below the amount. Example: gold 5,
        /// DecrementGold(5) leaves 0, while DecrementGold(6) throws and leaves 5.
        /// </summary>
        public void DecrementGold(int gold)
        {
            if (m_gold.value < gold)
            {
                throw new InvalidOperationException("No gold");
            }
            m_gold.value -= gold;
        }

        public void DecrementTicket(int ticket)
        {
            if (m_tickets.value < ticket)
            {
                throw new InvalidOperationException("No ticket");
            }
            m_tickets.value -= ticket;
        }

        /// <summary>
        /// Assigning to the collection's atom goes through its writer, which stores the data as the
        /// Stringify text.
        /// </summary>
        public void SaveDataForLevel(string level, LevelData data)
        {
            m_levelDatas.Get(level).value = data;
        }

        /// <summary>
        /// Returns null for a level whose data has never been saved.
        /// </summary>
        public LevelData GetDataForLevel(string level)
        {
            return m_levelDatas.Get(level).value;
        }

        public void DisableAds()
        {
            m_adsDisabled.value = true;
        }

        public void EnableAds()
        {
            m_adsDisabled.value = false;
        }

        /// <summary>
        /// The Contains check returns early so the atom is not reassigned for a level it already
        /// has; Union keeps the existing order and adds the new level at the end.
        /// </summary>
        public void AddLevel(string level)
        {
            var levels = m_levels.value;
            if (levels.Contains(level))
            {
                return;
            }
            m_levels.value = levels.Union(new[] { level }).ToArray();
        }

        public void AddChapter(string chapter)
        {
            var chapters = m_chapters.value;
            if (chapters.Contains(chapter))
            {
                return;
            }
            m_chapters.value = chapters.Union(new[] { chapter }).ToArray();
        }

        /// <summary>
        /// Only an owned knife can become active; any other key throws ArgumentException and leaves
        /// the active knife as it was.
        /// </summary>
        public void ActivateKnife(string knife)
        {
            if (!knives.value.Contains(knife))
            {
                throw new ArgumentException();
            }
            m_log.DebugFormat("ActivateKnife: {0}", knife);
            m_activeKnife.value = knife;
        }

        public void ActivateCharacter(string character)
        {
            if (!characters.value.Contains(character))
            {
                throw new ArgumentException();
            }
            m_log.DebugFormat("ActivateCharacter: {0}", character);
            m_activeCharacter.value = character;
        }

        public void ActivateBox(string box)
        {
            if (!boxes.value.Contains(box))
            {
                throw new ArgumentException();
            }
            m_log.DebugFormat("ActivateBox: {0}", box);
            m_activeBox.value = box;
        }

        /// <summary>
        /// Unlike AddAwardInternal, this saves the storage straight away.
        /// </summary>
        public void AddAward(AwardDef awardDef)
        {
            m_log.DebugFormat("GrantAward: {0}", awardDef);
            AddAwardInternal(awardDef);
            m_storage.Save();
        }

        /// <summary>
        /// Adds the gold but does not save the storage. The best score only rises: with a best of
        /// 120, a score of 90 leaves it at 120.
        /// </summary>
        public void GiveFlipReward(int gold, int score)
        {
            m_log.DebugFormat("GiveFlipReward: gold={0}, score={1}", gold, score);
            AddGold(gold);
            m_bestScore.value = Math.Max(m_bestScore.value, score);
        }

        /// <summary>
        /// There is no early return, so the atom is reassigned even when the key is already there;
        /// Union keeps the array free of duplicates.
        /// </summary>
        public void GrabSet(string key)
        {
            var grabbed = m_grabbedSets.value;
            m_grabbedSets.value = grabbed.Union(new[] { key }).ToArray();
        }

        /// <summary>
        /// Returns true for any type other than knife, character or box, so currency items always
        /// pass. For those three types it is true only when at least one unowned droppable item of
        /// that rarity is left. The dictionary indexer throws for a rarity that is not in the
        /// dictionary.
        /// </summary>
        bool IsDroppable(string type, string rarity)
        {
            switch (type)
            {
                case "knife":
                    return m_droppableKnivesByRarity[ItemUtils.GetRarity(rarity)].value.Any();
                case "character":
                    return m_droppableCharactersByRarity[ItemUtils.GetRarity(rarity)].value.Any();
                case "box":
                    return m_droppableBoxesByRarity[ItemUtils.GetRarity(rarity)].value.Any();
            }
            return true;
        }

        /// <summary>
        /// All work runs inside Future.Run. The fee is taken first, so a spin the player can't pay
        /// for throws before the fee index, the roulette or the award change. onFeeTaken runs after
        /// the charge and before the draw. A Free spin neither charges nor moves a fee index.
        /// </summary>
        public Future<AwardDef> SpinRoulette(SpinType spinType, Action onFeeTaken = null)
        {
            return Future
                .Run(() =>
                {
                    // Any spin type other than Gold is recorded here as "ticket".
                    var spinData = new SpinData();
                    spinData.spinType = spinType == SpinType.Gold
                        ? "gold"
                        : "ticket";
                    m_log.DebugFormat("SpinRoulette: type={0}", spinType);

                    switch (spinType)
                    {
                        case SpinType.Gold:
                            // The fee is read before its index is advanced, so both the charge and
                            // the analytics call use the current price.
                            TakeGold(spinGoldFee.value);
                            m_analytics.SpinRouletteGold(spinGoldFee.value);
                            break;
                        case SpinType.Tickets:
                            TakeTicket(spinTicketsFee.value);
                            m_analytics.SpinRouletteTicket();
                            break;
                        case SpinType.Free:
                            break;
                        default:
                            throw new ArgumentException();
                    }

                    if (onFeeTaken != null)
                    {
                        onFeeTaken();
                    }

                    // Steps to the next price for the following gold spin, capped at the last
                    // entry of the gold fee table.
                    if (spinType == SpinType.Gold)
                    {
                        m_spinGoldFeeIndex.value =
                            Math.Min(
                                m_spinGoldFeeIndex.value + 1,
                                m_settings.m_rouletteGoldFee.Length - 1);
                    }

                    if (spinType == SpinType.Tickets)
                    {
                        m_spinTicketsFeeIndex.value =
                            Math.Min(
                                m_spinTicketsFeeIndex.value + 1,
                                m_settings.m_rouletteTicketFee.Length - 1);
                    }

                    // Refresh runs before the categories and items are read, so the draw below
                    // sees their refreshed state.
                    m_roulette.Refresh();

                    // A category stays in only when every rarity it lists still has something
                    // droppable of its type. A knife category that lists a rarity whose knives are
                    // all owned is dropped, while currency categories always stay.
                    var availableCategories = m_roulette
                        .GetCategories()
                        .Where(c => c.rarities.All(r => IsDroppable(c.type, r)))
                        .ToArray();
                    // The category switcher picks one category from those still available, and the
                    // item switcher then picks from that category's items that pass the same
                    // droppable check.
                    var category = m_categorySwitcher.Switch(availableCategories);
                    var availableItemsInCategory = m_roulette
                        .GetItems(category)
                        .Where(o => IsDroppable(o.type, o.rarity))
                        .ToArray();
                    var rouletteItem = m_itemSwitcher.Switch(availableItemsInCategory);

                    // Counts the draw in the chosen category before its probabilities are
                    // recalculated from the item that was picked.
                    ++category.goods;

                    category.RecalculateProbabilities(rouletteItem);

                    // The item type decides the award: for the three item kinds a concrete unowned
                    // item of that rarity is chosen, and for currencies the amount comes from the
                    // item itself.
                    switch (rouletteItem.type)
                    {
                        case "knife":
                        {
                            // Picks from unowned droppable knives of that rarity. The item
                            // filter above ensures this list has at least one entry.
                            var knifes = m_droppableKnivesByRarity[ItemUtils.GetRarity(rouletteItem.rarity)].value
                                .Select(k => k.key)
                                .ToArray();
                            // The key is passed through the item repo, and the award is built from
                            // the definition's key.
                            var knifeKey = m_knifeSwitcher.Switch(knifes);
                            var knifeDef = m_itemRepo.GetKnife(knifeKey);
                            spinData.reward = AwardDef.NewKnifeAward(knifeDef.key);
                            break;
                        }
                        case "character":
                        {
                            var characters = m_droppableCharactersByRarity[ItemUtils.GetRarity(rouletteItem.rarity)].value
                                .Select(k => k.key)
                                .ToArray();
                            var characterKey = m_characterSwitcher.Switch(characters);
                            var characterDef = m_itemRepo.GetCharacter(characterKey);
                            spinData.reward = AwardDef.NewCharacterAward(characterDef.key);
                            break;
                        }
                        case "box":
                        {
                            var boxes = m_droppableBoxesByRarity[ItemUtils.GetRarity(rouletteItem.rarity)].value
                                .Select(k => k.key)
                                .ToArray();
                            var boxKey = m_boxSwitcher.Switch(boxes);
                            var boxDef = m_itemRepo.GetBox(boxKey);
                            spinData.reward = AwardDef.NewBoxAward(boxDef.key);
                            break;
                        }
                        // Currency amounts are drawn from the item's amount; UpdateItemsAmounts
                        // scales those with a gold multiplier by the gold fee.
                        case "gold":
                        {
                            // The amount for this spin comes from the roulette item's amount.
                            var amount = rouletteItem.amount.Get();
                            spinData.reward = AwardDef.NewGoldAward(amount);
                            break;
                        }
                        case "ticket":
                        {
                            var amount = rouletteItem.amount.Get();
                            spinData.reward = AwardDef.NewTicketAward(amount);
                            break;
                        }
                        default:
                            // Any other item type ends the spin with an exception after the fee
                            // has already been taken.
                            throw new Exception("Unknown award type " + rouletteItem.type);
                    }

                    m_log.DebugFormat("SpinReward: {0}", spinData.reward);

                    return spinData;
                })
                .Then(spinData =>
                {
                    AddAward(spinData.reward);
                    m_roulette.UpdateItemsAmounts(spinGoldFee.value);
                    m_storage.Save();
                })
                .Then(data => Future.Value(data.reward));
        }

        /// <summary>
        /// Reads the balance once and writes back the difference. Throws before changing anything
        /// when the balance is below the amount.
        /// </summary>
        public void TakeGold(int amount)
        {
            var current = m_gold.value;
            if (current < amount)
            {
                throw new InvalidOperationException();
            }
            m_gold.value = current - amount;
        }

        /// <summary>
        /// Same rule as TakeGold, applied to tickets.
        /// </summary>
        public void TakeTicket(int amount)
        {
            var current = m_tickets.value;
            if (current < amount)
            {
                throw new InvalidOperationException();
            }
            m_tickets.value = current - amount;
        }

        /// <summary>
        /// Sends each award type to the matching add method without saving. Level awards throw
        /// NotImplementedException and unknown types throw ArgumentOutOfRangeException.
        /// </summary>
        void AddAwardInternal(AwardDef awardDef)
        {
            switch (awardDef.type)
            {
                case AwardType.Gold:
                    AddGold(awardDef.amount);
                    break;
                case AwardType.Ticket:
                    AddTicket(awardDef.amount);
                    break;
                case AwardType.Knife:
                    AddKnife(awardDef.awardKey);
                    break;
                case AwardType.Character:
                    AddCharacter(awardDef.awardKey);
                    break;
                case AwardType.Box:
                    AddBox(awardDef.awardKey);
                    break;
                case AwardType.Level:
                    throw new NotImplementedException("Levels not implemented");
                default:
                    throw new ArgumentOutOfRangeException("awardDef.type", "Unknown: " + awardDef.type);
            }
        }

        void AddGold(int amount)
        {
            m_gold.value += amount;
        }

        void AddTicket(int amount)
        {
            m_tickets.value += amount;
        }

        /// <summary>
        /// Owning a knife twice does nothing, so a repeated knife award leaves the array unchanged.
        /// </summary>
        void AddKnife(string knife)
        {
            var current = knives.value;
            if (current.Any(k => k == knife))
            {
                return;
            }
            m_knives.value = current.Union(new[] { knife }).ToArray();
        }

        /// <summary>
        /// Same as AddKnife: a character that is already owned is ignored.
        /// </summary>
        void AddCharacter(string character)
        {
            var current = characters.value;
            if (current.Any(k => k == character))
            {
                return;
            }
            m_characters.value = current.Union(new[] { character }).ToArray();
        }

        /// <summary>
        /// Same as AddKnife: a box that is already owned is ignored.
        /// </summary>
        void AddBox(string box)
        {
            var current = boxes.value;
            if (current.Any(k => k == box))
            {
                return;
            }
            m_boxes.value = current.Union(new[] { box }).ToArray();
        }

        /// <summary>
        /// Carries the draw's result from the Future.Run stage to the stages chained after it.
        /// </summary>
        class SpinData
        {
            public string spinType;
            public AwardDef reward;
        }
    }
}
