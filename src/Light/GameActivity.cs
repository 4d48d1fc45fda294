/*
 * Serves as the Android launcher activity. It adjusts the default culture, publishes itself
 * through the static MainActivity field, builds the game object and shows that object's View. It
 * then starts statistics and the optional Play Games helper, and runs the game. The helper is
 * shared statically and tied to the activity's start, stop and activity-result callbacks; on its
 * first successful sign-in per process it triggers one data sync. Back presses go to the current
 * screen, or end the process from the main page.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Microsoft.Xna.Framework;

using VelraRio;
using Light.Shared.LocalStorage;

namespace Light
{
	[Activity (Label = "Light House"
		, ScreenOrientation= ScreenOrientation.Landscape
		, MainLauncher = true
		, Icon = "@drawable/icon"
		, Theme="@style/Theme.Splash"
	    , AlwaysRetainTaskState=true
		, LaunchMode=Android.Content.PM.LaunchMode.SingleInstance
		, ConfigurationChanges=
	    Android.Content.PM.ConfigChanges.KeyboardHidden |
		 Android.Content.PM.ConfigChanges.Keyboard
		 | Android.Content.PM.ConfigChanges.Orientation |
		 Android.Content.PM.ConfigChanges.ScreenSize
	 )]
	public class GameActivity : Microsoft.Xna.Framework.AndroidGameActivity
	{
		public static GameActivity MainActivity;
		protected override async void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
		
			try
			{
				// Only the exact strings th_th and th_TH match, and then both default thread
				// cultures become en-US; any exception from the lookup is swallowed so startup
				// goes on.
				string locale = Java.Util.Locale.Default.ToString();
				if (locale == "th_th" || locale == "th_TH")
				{
					System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
					System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
				}
			}
			catch {}

			// Static helpers such as ShareFacebook, StartFeedbackActivity and AppShared reach the
			// activity through this field, so it is assigned before the game is built and run.
			MainActivity = this;

			MainClass main_class = new MainClass ();

			SetContentView (main_class.Services.GetService<View> ());


			Light.DataServices.Statistics.SendAndForget();

			try
			{
				// Any failure here is swallowed and leaves helper null, which TrySync then reports
				// as SyncStatus.Error.
				InitializeServices();
			}
			catch {}

			main_class.Run ();
		}

		/// <summary>
		/// Static, so it outlives activity instances in the same process; only the first successful
		/// sign-in starts a sync.
		/// </summary>
		static bool IsFirstActivityShow = true;

		void InitializeServices()
		{
			// Play Games is for sync
			if (!IsAppInstalled("com.google.android.play.games"))
			{
				return;
			}

			helper = new GooglePlay.Services.Helpers.GameHelper(this);

			helper.GravityForPopups = GravityFlags.Bottom | GravityFlags.CenterHorizontal;

			helper.OnSignedIn += Helper_OnSignedIn;
			helper.OnSignInFailed += Helper_OnSignInFailed;

			helper.Initialize();
		}

		static GooglePlay.Services.Helpers.GameHelper helper;

		void Helper_OnSignInFailed (object sender, EventArgs e)
		{
		}

		async void Helper_OnSignedIn (object sender, EventArgs e)
		{
			// The flag is cleared before the await, so a sign-in raised while the sync runs does
			// not start a second one.
			if (IsFirstActivityShow)
			{
				IsFirstActivityShow = false;
				await GameActivity.TrySync();
			}
		}

		public static async System.Threading.Tasks.Task<SyncStatus> TrySync()
		{
			if (helper == null)
			{
				return SyncStatus.Error;
			}

			return await DataSynchronization.TrySync(helper);
		}

		public static void OpenStore()
		{
			LightGame.Shared.AppShared.Instance.OpenStore();
		}

		public static void StartFeedbackActivity()
		{
			MainActivity.StartActivity(typeof(Light.NativeUI.FeedbackActivity));
		}

		protected bool IsAppInstalled(string packageName)
		{
		        // GetLaunchIntentForPackage returns null when the package has no launchable
		        // activity, which counts as not installed.
		        if(PackageManager.GetLaunchIntentForPackage(packageName) != null)
		        {
		                return true;  
		        }
		        return false;  
		} 

		public static void ShareFacebook(int pack_index, int? level_index = null)
		{
			// Pack and level indices are zero-based and sent one-based: pack_index 0 with
			// level_index 4 adds &pack=1&level=5 after the language parameter.
			string url = "http://share.example/lighthouse/download.php?";
			url += string.Format("&lang={0}", ResourceReader.GetStringLocale());
			url += string.Format("&pack={0}", pack_index + 1);
			if (level_index != null)
				url += string.Format("&level={0}", level_index + 1);


			// Shares the link as plain text through a system chooser, so any app that accepts text
			// sends can receive it.
			var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
			intent.SetType ("text/plain");
			intent.PutExtra (Android.Content.Intent.ExtraText, url);
			GameActivity.MainActivity.StartActivity (Android.Content.Intent.CreateChooser (intent, LocalizedResources.ShareYourAchievement.Localized));
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Android.Content.Intent data)
		{

			if (helper != null)
				helper.OnActivityResult (requestCode, resultCode, data);
			
			base.OnActivityResult (requestCode, resultCode, data);

		}

		void DataSynchronization_SyncStarted ()
		{
		}

		#region IAdsListener implementation


		public void OnInterstitialLoaded(bool b)
		{
		}


		public void OnInterstitialFailedToLoad()
		{
		}


		public void OnInterstitialShown()
		{
		}


		public void OnInterstitialClosed()
		{
		}


		public void OnInterstitialClicked()
		{
		}


		#endregion

		public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back)
			{
				GoBack();
			}
			// Returns true for every key, so all key-up events are reported as handled.
			return true;
		}
		public override void OnBackPressed ()
		{
			GoBack();
		}

		void GoBack()
		{
			// On the main page the activity finishes and Exit(0) ends the whole process; any other
			// screen handles Back itself.
			if (ScreenManager.CurrentScreen.GetType() == typeof(Light.Pages.MainPage))
			{
				this.Finish ();
				Java.Lang.JavaSystem.Exit(0);
			}
			else
				ScreenManager.CurrentScreen.Back ();
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Immersive sticky fullscreen with hidden navigation is reapplied on every start.
			this.Window.DecorView.SystemUiVisibility =
					(StatusBarVisibility)(SystemUiFlags.ImmersiveSticky | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LayoutStable | SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation);

			// Start here and Stop in OnStop bracket the visible lifecycle, each skipped when no
			// helper was created.
			if (helper != null)
				helper.Start ();
		}

		protected override void OnStop()
		{
			base.OnStop();

			if (helper != null)
				helper.Stop ();
		}
		

	}
}
