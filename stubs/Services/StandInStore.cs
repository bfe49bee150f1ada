// Stand-in for the store billing behind DraneTro.Purchasing.IStore: it answers unpaid, so every
// purchase fails unless a test has set paying.
using DraneTro.Async;

namespace DraneTro.Purchasing
{
    public class StandInStore : IStore
    {
        /// <summary>
        /// Set by a test to make purchases succeed.
        /// </summary>
        public bool paying;

        public int purchasesCount { get; private set; }

        public Future Purchase(string productId)
        {
            var completer = new Completer();
            if (paying)
            {
                purchasesCount++;
                completer.Complete();
            }
            else
            {
                completer.CompleteException(new PurchaseException(productId));
            }
            return completer.future;
        }
    }
}
