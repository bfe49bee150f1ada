/*
 * Compares award definitions by type, amount and awardKey, with TypeAmountEquals as a looser check
 * that ignores the key.
 */
using Assets.game.model.shared.award;
using System.Collections.Generic;

namespace Assets.game.scenes.roulette
{
    class SpinRewardHumanComparer : IEqualityComparer<AwardDef>
    {
        public bool Equals(AwardDef x, AwardDef y)
        {
            // A null on either side gives false, even when both are null.
            if (x == null || y == null)
            {
                return false;
            }

            return x.type == y.type && x.amount == y.amount && x.awardKey == y.awardKey;
        }

        public bool TypeAmountEquals(AwardDef x, AwardDef y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            return x.type == y.type && x.amount == y.amount;
        }

        public int GetHashCode(AwardDef obj)
        {
            // The hash uses only type and amount, so awards differing just by key share a hash,
            // which fits both equality checks.
            return obj.type.GetHashCode() ^ (obj.amount.GetHashCode() << 2);
        }
    }
}
