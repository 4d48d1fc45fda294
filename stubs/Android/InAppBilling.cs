// Stand-in for Plugin.InAppBilling: a store that answers unpaid. The player owns no purchase, and
// a purchase fails with InAppBillingPurchaseException. Only test code sets IsPaid.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling.Abstractions
{
	public enum ItemType { InAppPurchase, Subscription }

	public enum PurchaseError { BillingUnavailable, UserCancelled, ItemUnavailable, GeneralError }

	public class InAppBillingPurchase
	{
		public string ProductId { get; set; }
	}

	public class InAppBillingPurchaseException : System.Exception
	{
		public InAppBillingPurchaseException(PurchaseError error) : base("Purchase failed: " + error)
		{
			PurchaseError = error;
		}

		public PurchaseError PurchaseError { get; }
	}
}

namespace Plugin.InAppBilling
{
	public class InAppBilling
	{
		readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();

		/// <summary>Whether purchases go through and stay owned; false on this device.</summary>
		public bool IsPaid { get; set; }

		public Task<bool> ConnectAsync() { return Task.FromResult(true); }

		public Task DisconnectAsync() { return Task.CompletedTask; }

		public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
		{
			return Task.FromResult<IEnumerable<InAppBillingPurchase>>(IsPaid ? owned.ToArray() : new InAppBillingPurchase[0]);
		}

		public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
		{
			if (!IsPaid)
				throw new InAppBillingPurchaseException(PurchaseError.BillingUnavailable);
			var purchase = new InAppBillingPurchase { ProductId = productId };
			owned.Add(purchase);
			return Task.FromResult(purchase);
		}
	}

	public static class CrossInAppBilling
	{
		public static InAppBilling Current { get; } = new InAppBilling();
	}
}
