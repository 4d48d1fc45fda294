/*
 * Tests the app's native Android screens through the stubs: each test drives the shared game from
 * GameFixture, reaches a native screen or intent by tapping game controls, then acts on that
 * screen with Terminal.Act. Outcomes are read from what the stubs record: Toast.Shown,
 * Device.Shown, and the tickets, tokens and statistics kept by the web service that
 * ServerTests.StartService starts. Because game, storage and server address are shared, most tests
 * first reset what they rely on: a fresh database, a new GameActivity.MainActivity, or
 * Server.HOST.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Widget;
using GooglePlay.Services.Helpers;
using Light.Controls;
using Light.NativeUI;
using Light.Pages;
using VelraRio;
using VelraRio.Controls;
using Xunit;
using Storage = Light.Shared.LocalStorage.Logic;
using Server = Light.API.Server;

namespace Light.Tests
{
	public class AndroidShellTests
	{
		/// <summary>
		/// A new GameActivity becomes the main activity before the main page opens, and 60 frames
		/// run before the help button is tapped; IsType fails the test unless that tap put a
		/// FeedbackActivity in front.
		/// </summary>
		static FeedbackActivity OpenFeedback()
		{
			var game = GameFixture.Game;
			GameActivity.MainActivity = new GameActivity();
			ScreenManager.Navigate(typeof(MainPage));
			GameFixture.Frames(60);
			GameFixture.Tap(GameFixture.Field<TextButton>(ScreenManager.CurrentScreen, "help"));
			return Assert.IsType<FeedbackActivity>(Activity.Front);
		}

		[Fact]
		public void HelpOpensTheFeedbackScreenThatSendsATicket()
		{
			GameFixture.FreshStorage();
			var service = ServerTests.StartService();
			try
			{
				var feedback = OpenFeedback();
				var send = feedback.FindViewById<Android.Widget.Button>(Resource.Id.sendButton);
				Assert.False(send.Enabled);
				Terminal.Act("type contactsTextView player@mail.example");
				// Contacts alone leave send disabled; it turns on only once the ticket text is
				// filled in as well.
				Assert.False(send.Enabled);
				Terminal.Act("type ticketContentTextView Too dark");
				Assert.True(send.Enabled);

				Terminal.Act("press sendButton");
				// Sending finishes off the test's thread, so the test polls up to ten seconds for
				// the success toast before reading the single ticket the service queued.
				GameFixture.WaitFor(() => Toast.Shown.LastOrDefault() == "Success");
				var ticket = Assert.Single(service.Tickets);
				Assert.Equal("player@mail.example", ticket["contacts"]);
				Assert.Equal("Too dark", ticket["content"]);
				Assert.Equal("Android, 1.0", ticket["version_info"]);
				// After a successful send the button is disabled again.
				Assert.False(send.Enabled);

				Terminal.Act("press vkButton");
				Assert.Equal("https://social.example/studio_page", Device.Shown.Last().Data.ToString());
				// The action bar's up finishes the feedback activity, and another activity takes
				// the front.
				Terminal.Act("up");
				Assert.True(feedback.IsFinishing);
				Assert.NotSame(feedback, Activity.Front);
			}
			finally
			{
				service.Stop();
			}
		}

		[Fact]
		public void FeedbackWithTheServiceDownShowsTheError()
		{
			// The server address points at a port from ServerTests.FreePort on which no service
			// was started, so sending the ticket ends in the error toast.
			Server.HOST = "http://127.0.0.1:" + ServerTests.FreePort() + "/";
			var feedback = OpenFeedback();
			Terminal.Act("type contactsTextView a");
			Terminal.Act("type ticketContentTextView b");
			Terminal.Act("press sendButton");
			GameFixture.WaitFor(() => Toast.Shown.LastOrDefault() == "Error!");
			// The back key finishes the feedback screen as up does.
			Terminal.Act("back");
			Assert.True(feedback.IsFinishing);
		}

		[Fact]
		public void ReviewOpensTheStoreWebPageWhenNoAppTakesMarketLinks()
		{
			GameFixture.FreshStorage();
			GameActivity.MainActivity = new GameActivity();
			var page = (PackCompletedPage)ScreenManager.Navigate(typeof(PackCompletedPage));
			GameFixture.Frames(60);
			GameFixture.Tap(GameFixture.Field<StyledButton>(page, "rateButton"));
			Assert.Equal("http://play.google.com/store/apps/details?id=com.lighthouse.game", Device.Shown.Last().Data.ToString());
		}

		[Fact]
		public void ShareSendsTheAddressWithLanguagePackAndLevel()
		{
			GameFixture.FreshStorage();
			GameActivity.MainActivity = new GameActivity();
			var panel = LevelTests.Complete(LevelTests.Open(1, 2));
			// Opening level (1, 2) and completing it is expected to give a shared link ending in
			// pack=2 and level=3.
			GameFixture.Tap(GameFixture.Field<VelraRio.Controls.Button>(GameFixture.Field<Share>(panel, "share"), "icon"));

			var chooser = Device.Shown.Last();
			// Sharing shows a chooser around a plain-text intent whose text carries the link.
			Assert.Equal(Intent.ActionChooser, chooser.Action);
			Assert.Equal("text/plain", chooser.Target.Type);
			Assert.EndsWith("?&lang=en&pack=2&level=3", chooser.Target.Extras[Intent.ExtraText]);
		}

		[Fact]
		public void SyncBringsProgressFromAnotherInstallOfThePlayer()
		{
			var service = ServerTests.StartService();
			var signedIn = new GameHelper(new GameActivity());
			// The player id is read when Initialize runs, so the variable is set just for the
			// first helper and cleared before the second, whose sign-in fails and leaves PlayerId
			// null.
			Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER_ID", "player-1");
			signedIn.Initialize();
			Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER_ID", null);
			var signedOut = new GameHelper(new GameActivity());
			signedOut.Initialize();
			try
			{
				GameFixture.FreshStorage();
				Storage.MarkLevelCompleted(2, 3);
				// With the progress only in local storage, this sync uploads it and reports
				// UpToDate.
				Assert.Equal(SyncStatus.UpToDate, DataSynchronization.TrySync(signedIn).Result);

				GameFixture.FreshStorage();
				// Without a player id the sync gives Error and leaves the fresh database empty.
				Assert.Equal(SyncStatus.Error, DataSynchronization.TrySync(signedOut).Result);
				Assert.False(Storage.IsLevelCompleted(2, 3));
				// On an empty database the sync pulls pack 2, level 3 from what the service kept
				// for player-1 and reports Synced; the sync after that finds nothing new.
				Assert.Equal(SyncStatus.Synced, DataSynchronization.TrySync(signedIn).Result);
				Assert.True(Storage.IsLevelCompleted(2, 3));
				Assert.Equal(SyncStatus.UpToDate, DataSynchronization.TrySync(signedIn).Result);
				Assert.Equal(2, service.Tokens.Count);
			}
			finally
			{
				service.Stop();
			}
			// With the service stopped, the sync reports Error instead of throwing.
			Assert.Equal(SyncStatus.Error, DataSynchronization.TrySync(signedIn).Result);
		}
	}
}
