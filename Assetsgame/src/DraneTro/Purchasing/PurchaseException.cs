/*
 * An exception whose message names the product whose purchase failed.
 */
using System;

namespace DraneTro.Purchasing
{
    public class PurchaseException : Exception
    {
        public PurchaseException(string productId) : base("Purchase of " + productId + " failed")
        {
        }
    }
}
