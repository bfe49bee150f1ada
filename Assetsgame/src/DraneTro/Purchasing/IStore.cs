using DraneTro.Async;

namespace DraneTro.Purchasing
{
    /// <summary>
    /// The platform's billing.
    /// </summary>
    public interface IStore
    {
        /// <summary>
        /// Successful purchases so far.
        /// </summary>
        int purchasesCount { get; }

        /// <summary>
        /// Completes once the product is paid; fails with a PurchaseException otherwise.
        /// </summary>
        Future Purchase(string productId);
    }
}
