// Stand-in for the subscription (licence) service that gates the HE edition. No licence server is
// reached: every check is refused, so ComposerHE opens no window.
using System;

namespace Quasario.SubscriptionServices
{
	public class ActivationService
	{
		public enum ProductType
		{
			ComposerHE
		}
	}

	public class Subscription
	{
		/// <summary>
		/// Always false: this stand-in verifies no subscription.
		/// </summary>
		public static bool VerifySubscription(ActivationService.ProductType product)
		{
			return false;
		}
	}
}
