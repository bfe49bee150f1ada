/*
 * Builds the cell view models that the collection and sets screens share: item cells whose state
 * comes from the account, and one reward cell for each item set. The constructor reads the set
 * definitions once from a text resource. A tap on an item goes through Tap, which activates the
 * item, buys it for gold or grants it after a rewarded ad, depending on the state at that moment.
 * Services come from the locator. The router and the toast, amount-refresh and choice callbacks
 * come from the owning scene. Owned, Active and Activate map an award type to the account's lists,
 * and any type that is not a knife or a character is treated as a box.
 */
using System;
using System.IO;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.itemSet;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.views.collection;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.collection {
    /// <summary>
    /// The cells the collection and sets screens share: items with their state, and set rewards.
    /// </summary>
    internal class CollectionCells {
        /// <summary>
        /// These are resolved from the locator when the instance is created, so the services must
        /// be registered before any screen builds cells.
        /// </summary>
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly IAppRouter m_router;
        private readonly Action<string> m_toast;
        private readonly Action m_updateAmounts;
        private readonly Action m_onChoice;

        public CollectionCells(IAppRouter router, Action<string> toast, Action updateAmounts, Action onChoice) {
            m_router = router;
            m_toast = toast;
            m_updateAmounts = updateAmounts;
            m_onChoice = onChoice;
            // The config is loaded by file name without its extension, as Resources.Load expects,
            // and each entry of the "sets" array is parsed into an ItemSetDef keyed by its "key"
            // field.
            var config = RawNode.Parse(Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(Defines.Config.itemSets)).text);
            sets = config.GetArray("sets", c => new ItemSetDef(c.GetString("key"), c));
        }

        public ItemSetDef[] sets { get; private set; }

        /// <summary>
        /// Any award type other than Knife or Character falls through to the boxes list, currencies
        /// included.
        /// </summary>
        public static IAtom<string[]> Owned(IAccount account, AwardType type) {
            return type == AwardType.Knife ? account.knives : type == AwardType.Character ? account.characters : account.boxes;
        }

        public static IAtom<string> Active(IAccount account, AwardType type) {
            return type == AwardType.Knife ? account.activeKnife : type == AwardType.Character ? account.activeCharacter : account.activeBox;
        }

        /// <summary>
        /// Any award type other than Knife or Character falls through to ActivateBox.
        /// </summary>
        public static void Activate(IAccount account, AwardDef award) {
            switch (award.type) {
                case AwardType.Knife: account.ActivateKnife(award.awardKey); break;
                case AwardType.Character: account.ActivateCharacter(award.awardKey); break;
                default: account.ActivateBox(award.awardKey); break;
            }
        }

        /// <summary>
        /// This is recomputed from the account's owned lists whenever they are read. A set with no
        /// items counts as complete, because All over an empty sequence is true.
        /// </summary>
        public IAtom<bool> Completed(ItemSetDef set) {
            return Atom.Func(() => set.items.Select(ItemAward).All(a => Owned(m_account, a.type).value.Contains(a.awardKey)));
        }

        /// <summary>
        /// The set's items, its reward last.
        /// </summary>
        public ICollectionItemViewModel[] SetCells(ItemSetDef set) {
            // The bonus cell is revealed only while the set is complete and its key is not yet in
            // grabbedSets, so grabbing hides it.
            var completed = Completed(set);
            var bonus = new CollectionBonusModel { key = "reward." + set.key };
            bonus.revealed = Atom.Func(() => completed.value && !m_account.grabbedSets.value.Contains(set.key));
            bonus.onGrab = () => {
                // The reveal state is checked again at tap time, so a repeated tap after GrabSet
                // does nothing and the reward cannot be granted twice.
                if (!bonus.revealed.value) { return; }
                // The set is marked as grabbed before the reward is added, which turns revealed
                // false at once.
                m_account.GrabSet(set.key);
                m_account.AddAward(set.reward);
                m_analytics.GrabCollectionReward(set.key);
                m_router.OpenGrab(Localization.Localize(Defines.LOCA.SET_REWARD), set.reward);
            };
            bonus.onInfo = () => m_toast(Localization.Localize(Defines.LOCA.SET_REWARD_INFO, "reward", set.reward));
            // Items keep the set's order, and the bonus cell is always appended last.
            return set.items.Select(i => Item(ItemAward(i))).Concat(new ICollectionItemViewModel[] { bonus }).ToArray();
        }

        public ICollectionItemViewModel Item(AwardDef award) {
            var def = m_itemRepo.GetItem(award);
            var owned = Owned(m_account, award.type);
            var active = Active(m_account, award.type);
            // Sprite, rarity and price are fixed when the cell is built; only state follows the
            // account. Order matters: active wins over owned, and owned wins over any lock. An
            // unowned item priced in gold is LockedBuy, one priced in ads is LockedAdsBuy, and any
            // other price type is LockedRequirement.
            var item = new CollectionItemModel {
                key = def.key,
                sprite = Atom.Value(m_resources.LoadSprite(def.icon)),
                rarity = Atom.Value(ItemUtils.GetRarityKey(def.rarity)),
                price = Atom.Value(def.price.amount.ToString()),
                requirement = Atom.Func(() => Localization.Localize(Defines.LOCA.COLLECTION_REQUIREMENT)),
                state = Atom.Func(() =>
                    active.value == def.key ? KnifeState.Active
                    : owned.value.Contains(def.key) ? KnifeState.Revealed
                    : def.price.type == PriceType.Gold ? KnifeState.LockedBuy
                    : def.price.type == PriceType.Ads ? KnifeState.LockedAdsBuy
                    : KnifeState.LockedRequirement)
            };
            // onTap reads the state at tap time, not at build time, so the action always matches
            // what the cell currently shows.
            item.onTap = () => Tap(award, def, item.state.value);
            return item;
        }

        /// <summary>
        /// States not listed here, such as Active, do nothing when tapped.
        /// </summary>
        private void Tap(AwardDef award, ItemDef def, KnifeState state) {
            switch (state) {
                case KnifeState.Revealed:
                    Activate(m_account, award);
                    // SetsScene passes null for this callback, and that null reaches this call
                    // when an owned item is activated.
                    m_onChoice.TryInvoke();
                    break;
                case KnifeState.LockedBuy:
                    // Example: with 40 gold and a price of 50, only the toast appears and nothing
                    // changes; with 50 gold, gold drops to 0 and the item is granted.
                    if (m_account.gold.value < def.price.amount) {
                        m_toast(Localization.Localize(Defines.LOCA.NOT_ENOUGH_GOLD));
                        break;
                    }
                    m_account.DecrementGold(def.price.amount);
                    m_account.AddAward(award);
                    m_analytics.BuyItem(def.key, def.rarity);
                    // Asks the owning scene to refresh its shown amounts after gold has been
                    // spent.
                    m_updateAmounts();
                    break;
                case KnifeState.LockedAdsBuy:
                    // The award is granted only if the ad future resolves; any failure shows a
                    // toast and grants nothing.
                    m_ads.ShowCollectionRewarded()
                        .Then(() => {
                            m_account.AddAward(award);
                            m_analytics.WatchCollectionRewardedAd(def.key, def.rarity);
                        })
                        .Catch(ex => m_toast(Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_DESC)));
                    break;
                case KnifeState.LockedRequirement:
                    m_toast(Localization.Localize(Defines.LOCA.COLLECTION_REQUIREMENT));
                    break;
            }
        }

        /// <summary>
        /// Any set entry type other than KNIFE or CHAR becomes a box award.
        /// </summary>
        private static AwardDef ItemAward(ItemSetTypeDef item) {
            switch (item.type) {
                case ItemSetType.KNIFE: return AwardDef.NewKnifeAward(item.key);
                case ItemSetType.CHAR: return AwardDef.NewCharacterAward(item.key);
                default: return AwardDef.NewBoxAward(item.key);
            }
        }
    }

    /// <summary>
    /// A mutable holder for an item cell; onTap is assigned after construction because it reads the
    /// model's own state.
    /// </summary>
    internal class CollectionItemModel : ICollectionKnifeViewModel {
        public string key { get; set; }
        public IAtom<Sprite> sprite { get; set; }
        public IAtom<string> rarity { get; set; }
        public IAtom<KnifeState> state { get; set; }
        public IAtom<string> price { get; set; }
        public IAtom<string> requirement { get; set; }
        public Action onTap { get; set; }
    }

    /// <summary>
    /// The reward cell of a set; both click methods forward to the actions that SetCells assigns.
    /// </summary>
    internal class CollectionBonusModel : ICollectionBonusViewModel {
        public string key { get; set; }
        public IAtom<bool> revealed { get; set; }
        public Action onGrab { get; set; }
        public Action onInfo { get; set; }

        public void OnGrabClick() { onGrab(); }

        public void OnInfoClick() { onInfo(); }
    }
}
