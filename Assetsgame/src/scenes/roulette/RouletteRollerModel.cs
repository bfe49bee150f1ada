/*
 * Feeds the roulette wheel view. Roll stores the won award and raises roll. Each roll start
 * rebuilds the samples from the current gold fee and every knife, character and box in ItemRepo.
 * GetRandomItem wraps a random sample and GetLastWinnedItem the won award, both in item models
 * taken from a pool that ReuseModel refills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.Unity;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// The wheel: Roll starts it on the won award; while it turns the view shows random awards of
    /// the kinds the roulette gives. Item models are pooled.
    /// </summary>
    class RouletteRollerModel : IRouletteRollerModel
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly Stack<RouletteRollerItemModel> m_pool = new Stack<RouletteRollerItemModel>();
        private readonly Random m_random = new Random();
        private readonly Action m_onRollEnd;
        private AwardDef[] m_samples;
        private AwardDef m_won;

        public RouletteRollerModel(Action onRollEnd)
        {
            m_onRollEnd = onRollEnd;
        }

        public event Action roll;

        public void Roll(AwardDef won)
        {
            m_won = won;
            roll.TryInvoke();
        }

        public IRouletteRollerItemModel GetLastWinnedItem()
        {
            return Take(m_won);
        }

        public IRouletteRollerItemModel GetRandomItem()
        {
            // m_samples stays null until OnRollBegin has run, so random items work only after a
            // roll begins; Next(n) gives 0 to n-1.
            return Take(m_samples[m_random.Next(m_samples.Length)]);
        }

        public void ReuseModel(IRouletteRollerItemModel model)
        {
            // The cast expects a model made by Take; a pooled model keeps its last award until
            // Take overwrites it.
            m_pool.Push((RouletteRollerItemModel)model);
        }

        /// <summary>
        /// Gold amounts follow the current fee, so the samples are taken anew for each roll.
        /// </summary>
        public void OnRollBegin()
        {
            var fee = m_account.spinGoldFee.value;
            // With a fee of 100 the gold samples are 50 and 200; integer division rounds an odd
            // fee down, so 5 gives 2 and 10.
            m_samples = new[] { AwardDef.NewGoldAward(fee / 2), AwardDef.NewGoldAward(fee * 2), AwardDef.NewTicketAward(1) }
                .Concat(m_itemRepo.knives.Select(d => AwardDef.NewKnifeAward(d.key)))
                .Concat(m_itemRepo.characters.Select(d => AwardDef.NewCharacterAward(d.key)))
                .Concat(m_itemRepo.boxes.Select(d => AwardDef.NewBoxAward(d.key)))
                .ToArray();
        }

        public void OnRollEnd()
        {
            m_onRollEnd();
        }

        private RouletteRollerItemModel Take(AwardDef reward)
        {
            var item = m_pool.Count > 0 ? m_pool.Pop() : new RouletteRollerItemModel();
            item.reward.value = reward;
            return item;
        }
    }
}
