/*
 * Turns one roulette reward into display values for a roller item: a type key, a localized amount
 * text, a rarity key and an icon sprite. The reward atom starts empty and is set from outside, and
 * the four derived atoms read its current value. Rarity and icon come from looking up the reward's
 * awardKey in the item repository for knives, characters and boxes; the icon is then loaded
 * through the resources service.
 */
using Assets.game.views.roulette;
using Assets.game.model.shared.award;
using UnityEngine;
using DraneTro.Async;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using DraneTro.Localization;
using DraneTro.Unity;
using DraneTro.resources;

namespace Assets.game.scenes.roulette
{
    class RouletteRollerItemModel : IRouletteRollerItemModel
    {
        /// <summary>
        /// Both services are resolved from the Locator when an instance is created, so they must be
        /// registered before any roller item model is built.
        /// </summary>
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();

        public RouletteRollerItemModel()
        {
            reward = Atom.Value<AwardDef>(null);
            type = Atom.Func(() => AwardUtils.GetAwardTypeKey(this.reward.value.type));
            amount = Atom.Func(() => Localization.Localize(Defines.LOCA.ROULETTE_AMOUNT, "num", this.reward.value.amount) );
            itemRarity = Atom.Func<string>(() =>
            {
                var reward = this.reward.value;
                if (reward.type == AwardType.Knife)
                {
                    return ItemUtils.GetRarityKey(m_itemRepo.GetKnife(reward.awardKey).rarity);
                }
                else if (reward.type == AwardType.Character)
                {
                    return ItemUtils.GetRarityKey(m_itemRepo.GetCharacter(reward.awardKey).rarity);
                }
                else if (reward.type == AwardType.Box)
                {
                    return ItemUtils.GetRarityKey(m_itemRepo.GetBox(reward.awardKey).rarity);
                }

                // Reward types other than knife, character and box fall back to the "default"
                // rarity key; the sprite function below returns null for the same cases.
                return "default";
            });
            itemSprite = Atom.Func<Sprite>(() =>
            {
                var reward = this.reward.value;
                if (reward.type == AwardType.Knife)
                {
                    return m_resources.LoadSprite(m_itemRepo.GetKnife(reward.awardKey).icon);
                }
                else if (reward.type == AwardType.Character)
                {
                    return m_resources.LoadSprite(m_itemRepo.GetCharacter(reward.awardKey).icon);
                }
                else if (reward.type == AwardType.Box)
                {
                    return m_resources.LoadSprite(m_itemRepo.GetBox(reward.awardKey).icon);
                }

                return null;
            });
        }

        public Atom<AwardDef> reward { get; private set; }
        public IAtom<string> itemRarity { get; private set; }
        public IAtom<Sprite> itemSprite { get; private set; }
        public IAtom<string> amount { get; private set; }
        public IAtom<string> type { get; private set; }
    }

}
