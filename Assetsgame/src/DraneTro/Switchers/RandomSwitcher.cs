using System;

namespace DraneTro.Switchers
{
    /// <summary>
    /// Every item is equally likely.
    /// </summary>
    public class RandomSwitcher<T> : ISwitcher<T>
    {
        private readonly Random m_random = new Random();

        public T Switch(T[] items)
        {
            return items[m_random.Next(items.Length)];
        }
    }
}
