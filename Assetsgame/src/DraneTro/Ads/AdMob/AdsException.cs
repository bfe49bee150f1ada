/*
 * Two exception types for the ads code, deriving from the standard invalid-operation and
 * cancellation exceptions.
 */
using System;

namespace DraneTro.Ads.AdMob
{
	public class AdsInvalidOperationException : InvalidOperationException
	{
		public AdsInvalidOperationException(string message) : base(message)
		{
		}
	}

	public class AdsCancelledExcepttion : OperationCanceledException
	{
		public AdsCancelledExcepttion(string message) : base(message)
		{
		}
	}
}
