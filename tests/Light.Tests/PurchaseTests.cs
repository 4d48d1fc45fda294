/*
 * Tests the paid pack, which opens only after the in-app purchase of the paid levels.
 * CompleteFreePacks marks all three levels of packs 0 to 8 so that only the purchase stands
 * between the player and pack 9. One test takes the offer page and a purchase with billing
 * unavailable, which must log a ticket with the local web service and show an error dialog. The
 * other sets the billing plugin's IsPaid flag and calls the purchase code directly.
 */
using System.Linq;
using Android.App;
using Light.Pages;
using Plugin.InAppBilling;
using VelraRio;
using VelraRio.Controls;
using Xunit;
using Storage = Light.Shared.LocalStorage.Logic;
using PackButton = Light.Controls.PackButton;
using TextButton = Light.Pages.TextButton;
using StyledButton = Light.Controls.StyledButton;

namespace Light.Tests
{
	public class PurchaseTests
	{
		static PackButton[] OpenPacks()
		{
			var game = GameFixture.Game;
			var page = (PacksPage)ScreenManager.Navigate(typeof(PacksPage));
			GameFixture.Frames(60);
			return ProgressTests.Cubes(page);
		}

		/// <summary>
		/// Every level of packs 0 through 8 is marked completed, leaving pack 9, the paid one, as
		/// the only pack still locked.
		/// </summary>
		internal static void CompleteFreePacks()
		{
			GameFixture.FreshStorage();
			for (int pack = 0; pack < 9; pack++)
				for (int level = 0; level < 3; level++)
					Storage.MarkLevelCompleted(level, pack);
		}

		[Fact]
		public void LockedPaidPackOffersThePaidLevelsAndBuyingFailsUnpaid()
		{
			CompleteFreePacks();
			var service = ServerTests.StartService();
			try
			{
				// Sets the game's main activity before the buy flow is tapped.
				GameActivity.MainActivity = new GameActivity();
				GameFixture.Tap(OpenPacks()[9]);
				var offer = Assert.IsType<FreePacksCompletedPage>(ScreenManager.CurrentScreen);
				GameFixture.Frames(60);
				Assert.Contains("3", GameFixture.Field<TextBlock>(offer, "mainText_SecondLine").Text);

				GameFixture.Tap(GameFixture.Field<StyledButton>(offer, "buy"));
				// The purchase runs asynchronously, so the test waits for the ticket and then for
				// the error dialog.
				GameFixture.WaitFor(() => !service.Tickets.IsEmpty);
				Assert.Contains("BillingUnavailable", Assert.Single(service.Tickets)["content"]);
				GameFixture.WaitFor(() => Dialog.Shown.LastOrDefault() == LocalizedResources.ErrorOnPurchaseTitle.Localized);

				GameFixture.Tap(GameFixture.Field<TextButton>(offer, "menu"));
				Assert.IsType<PacksPage>(ScreenManager.CurrentScreen);
				Assert.False(OpenPacks()[9].IsPackOpened);
			}
			finally
			{
				// Stopping the service in finally frees it even when an assertion fails.
				service.Stop();
			}
		}

		[Fact]
		public void BoughtPaidLevelsOpenThePaidPack()
		{
			CompleteFreePacks();
			CrossInAppBilling.Current.IsPaid = true;
			try
			{
				var result = InAppPurchase.BuyPaidLevels().Result;
				Assert.True(result.IsSuccess);
				Assert.Null(result.Exception);
				Assert.True(OpenPacks()[9].IsPackOpened);
			}
			finally
			{
				// Reset in finally so later tests, and the purchase below, see billing as unpaid.
				CrossInAppBilling.Current.IsPaid = false;
			}
			var failed = InAppPurchase.BuyPaidLevels().Result;
			Assert.False(failed.IsSuccess);
			Assert.IsType<Plugin.InAppBilling.Abstractions.InAppBillingPurchaseException>(failed.Exception);
			// After the failed purchase the pack is expected locked again, even though the earlier
			// purchase succeeded.
			Assert.False(OpenPacks()[9].IsPackOpened);
		}
	}
}
