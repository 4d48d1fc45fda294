/*
 * The paid levels as a store purchase: which purchases the player owns, and buying them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

namespace Light
{
	public class PurchaseResult
	{
		public bool IsSuccess { get; set; }
		public Exception Exception { get; set; }
	}

	public static class InAppPurchase
	{
		public const string PaidLevelsProductId = "paid_levels";

		/// <summary>
		/// Written only by the methods below, so it stays false until one of them has asked the
		/// store.
		/// </summary>
		public static bool IsPaidLevelsWasBought { get; private set; }

		/// <summary>
		/// Asks the store which purchases the player owns.
		/// </summary>
		public static async Task UpdatePurchases()
		{
			var billing = CrossInAppBilling.Current;
			// If the store connection fails, the method returns at once and the flag keeps its
			// value.
			if (!await billing.ConnectAsync())
				return;
			try
			{
				var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
				IsPaidLevelsWasBought = purchases.Any(x => x.ProductId == PaidLevelsProductId);
			}
			finally
			{
				await billing.DisconnectAsync();
			}
		}

		public static async Task<PurchaseResult> BuyPaidLevels()
		{
			var billing = CrossInAppBilling.Current;
			// Every path disconnects in finally, even a failed connect; a thrown exception comes
			// back in Exception with IsSuccess false.
			try
			{
				if (!await billing.ConnectAsync())
					return new PurchaseResult();
				var purchase = await billing.PurchaseAsync(PaidLevelsProductId, ItemType.InAppPurchase, "paid-levels");
				// A null purchase counts as not bought, so it also clears a flag set earlier.
				IsPaidLevelsWasBought = purchase != null;
				return new PurchaseResult { IsSuccess = purchase != null };
			}
			catch (Exception ex)
			{
				return new PurchaseResult { Exception = ex };
			}
			finally
			{
				await billing.DisconnectAsync();
			}
		}
	}
}
