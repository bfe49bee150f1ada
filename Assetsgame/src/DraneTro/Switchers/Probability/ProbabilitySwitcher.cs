using System;

namespace DraneTro.Switchers.Probability
{
    /// <summary>
    /// Each item's chance is its probability over the sum of all, e.g. 1 and 3 give 25% and
    /// 75%.
    /// </summary>
    public class ProbabilitySwitcher<T> : ISwitcher<T> where T : IHasProbability
    {
        private readonly Random m_random = new Random();

        public T Switch(T[] items)
        {
            var sum = 0.0;
            foreach (var item in items)
            {
                sum += item.probability;
            }

            var point = m_random.NextDouble() * sum;
            foreach (var item in items)
            {
                point -= item.probability;
                if (point < 0.0)
                {
                    return item;
                }
            }
            // Reached when every probability is 0, or by rounding.
            return items[items.Length - 1];
        }
    }
}
