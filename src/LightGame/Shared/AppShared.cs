/*
 * Offers one lazily created, lock-guarded instance that builds native Android dialogs through
 * GameActivity.MainActivity. A non-cancelable please-wait overlay is created on the UI thread and
 * kept in the dialog field until HideProgressOverlay dismisses and clears it. Help shows a bottom
 * sheet whose options open the feedback screen or the store. OpenStore tries the market scheme and
 * falls back to a web store link. The ad callbacks only write to the console, except the
 * rewarded-video loaded one, which also records success and signals a static event.
 */
using System;
using System.Threading;
using Android.App;
using Android.Support.V7.App;
using Android.Content;
using Android.Widget;
using Color = Android.Graphics.Color;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Orientation = Android.Widget.Orientation;
using Android.Graphics;
using Android.Views;
using Android.Content.Res;
using Android.Support.Design.Widget;
using Android.Graphics.Drawables;
using Java.Lang;
using Light;


namespace LightGame.Shared
{
	public class AppShared
	{
		 /// <summary>
		 /// Private, so Instance is the only way to obtain the object.
		 /// </summary>
		 AppShared() { }

		 static AppShared instance = null;

		 public static AppShared Instance
		{
			get
			{
				// Locking on the type makes the null check and creation atomic, so concurrent
				// first calls still share one instance.
				lock (typeof(AppShared))
				{
					if (instance == null)
					{
						instance = new AppShared();
					}
					return instance;
				}
			}
		}
	
		 AlertDialog dialog;

		void Current_OnInterstitialClosed(object sender, EventArgs e)
		{
			Console.WriteLine("2OnInterstitialClosed");
		}

		void Current_OnInterstitialOpened(object sender, EventArgs e)
		{
			Console.WriteLine("2OnInterstitialOpened");
		}

		void Current_OnInterstitialLoaded(object sender, EventArgs e)
		{
			Console.WriteLine("2OnInterstitialLoaded");
		}

		void Current_OnRewardedVideoAdOpened(object sender, EventArgs e)
		{
			Console.WriteLine("2OnRewardedVideoAdOpened");
		}

		/// <summary>
		/// An AutoResetEvent releases one waiting thread per Set and then resets itself.
		/// </summary>
		static AutoResetEvent r = new AutoResetEvent(false);

		static bool? loadSuccess = null;
		void Current_OnRewardedVideoAdLoaded(object sender, EventArgs e)
		{
			Console.WriteLine("2OnRewardedVideoAdLoaded");

			loadSuccess = true;
			r.Set();
		}

		void Current_OnRewardedVideoAdLeftApplication(object sender, EventArgs e)
		{
			Console.WriteLine("2OnRewardedVideoAdLeftApplication");
		}

		void Current_OnRewardedVideoStarted(object sender, EventArgs e)
		{
			Console.WriteLine("2OnRewardedVideoStarted");
		}

		void MyAds_AdVOpened(object sender, EventArgs e)
		{
			Console.WriteLine("2MyAds_AdVOpened");
		}

		void MyAds_AdVImpression(object sender, EventArgs e)
		{
			Console.WriteLine("2MyAds_AdVImpression");
		}

		void MyAds_AdVClosed(object sender, EventArgs e)
		{
			Console.WriteLine("2MyAds_AdVClosed");
		}

		void MyAdsAdsClicked(object sender, EventArgs e)
		{
			Console.WriteLine("2MyAdsAdsClicked");
		}

		 void RunOnUiThread(Action action)
		{
			GameActivity.MainActivity.RunOnUiThread(() => { action(); });
		}

		 void ShowProgressOverlay()
		{

			// Only one overlay may exist: a second call before HideProgressOverlay has cleared
			// dialog throws.
			if (dialog != null)
				throw new InvalidOperationException();

			GameActivity activity = GameActivity.MainActivity;

			// All views are built and the dialog shown inside the posted UI-thread action, so
			// dialog is assigned only when that action runs.
			activity.RunOnUiThread(() =>
			{

				/// build new layout
				LinearLayout container = new LinearLayout(activity);
				container.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.WrapContent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);
				container.Orientation = Orientation.Horizontal;
				container.SetPadding(DpToPx(12), DpToPx(12), DpToPx(12), DpToPx(12));
				container.SetGravity(GravityFlags.CenterVertical);

				ProgressBar pb = new ProgressBar(activity, null, global::Android.Resource.Attribute.ProgressBarStyle);
				pb.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(DpToPx(36), DpToPx(36));
				container.AddView(pb);

				TextView tv = new TextView(activity);
				tv.SetTextColor(Color.Black);
				tv.Text = LocalizedResources.PleaseWait.Localized;
				tv.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 15);
				tv.SetPadding(DpToPx(12), DpToPx(2), DpToPx(8), DpToPx(2));
				container.AddView(tv);

				/// set new layout
				AlertDialog.Builder b = new AlertDialog.Builder(activity)
					.SetView(container)
					.SetCancelable(false);
				// SetCancelable(false) means Back or an outside touch cannot dismiss it; only
				// HideProgressOverlay does.
				dialog = b.Create();
				dialog.Show();
			});
		}

		/// <summary>
		/// Truncates toward zero: at density 1.5, 12 dp gives 18 px, while 5 dp gives 7.5 and
		/// returns 7.
		/// </summary>
		public static int DpToPx(int dp)
		{
			return (int)(dp * Resources.System.DisplayMetrics.Density);
		}

		static Android.Views.View BuildTitle(string text)
		{
			TextView tv = new TextView(GameActivity.MainActivity);
			tv.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);
			tv.SetTextColor(Color.LightGray);
			tv.Text = text;
			tv.SetPaddingRelative(DpToPx(24), DpToPx(12), DpToPx(24), DpToPx(12));
			tv.Gravity = GravityFlags.Center;
			return tv;
		}

		/// <summary>
		/// Same layout as BuildTitle, but with an explicit 15 sp text size.
		/// </summary>
		static Android.Views.View BuildText(string text)
		{
			TextView tv = new TextView(GameActivity.MainActivity);
			tv.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);
			tv.SetTextColor(Color.LightGray);
			tv.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 15);
			tv.Text = text;
			tv.SetPaddingRelative(DpToPx(24), DpToPx(12), DpToPx(24), DpToPx(12));
			tv.Gravity = GravityFlags.Center;
			return tv;
		}

		/// <summary>
		/// The frame, not the text, takes the click: the text view is made non-clickable and
		/// non-focusable so touches fall through, and the handler runs the action before dismissing
		/// the sheet.
		/// </summary>
		static View BuildOption(BottomSheetDialog dialog, string title, Action onClick)
		{
			GameActivity activity = GameActivity.MainActivity;

			FrameLayout lay = new FrameLayout(activity);
			lay.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);
			lay.Clickable = true;
			lay.Focusable = true;
			lay.SetClipChildren(true);
			lay.Click += (s, e) =>
			{
				onClick();
				dialog.Dismiss();
			};

			TextView tv = new TextView(activity);
			tv.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);
			tv.Text = title;
			tv.Clickable = false;
			tv.Focusable = false;
			tv.Gravity = GravityFlags.Center;
			tv.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 16);
			tv.SetTextColor(Color.Black);
			tv.SetPaddingRelative(DpToPx(24), DpToPx(16), DpToPx(24), DpToPx(16));
			lay.AddView(tv);

			return lay;
		}

		public static RippleDrawable GetBackgroundDrawable()
		{
			// A single empty state array matches every view state, so the ripple is always light
			// gray, with no content layer and no mask.
			return new RippleDrawable(new Android.Content.Res.ColorStateList(new int[][] { new int[]{} }, new int[] { (int)Color.LightGray }), null, null);
		}

		async System.Threading.Tasks.Task HideProgressOverlay()
		{
			// Task.Run only posts the dismissal, so the returned task can complete before the UI
			// thread has dismissed and cleared dialog; the null-conditional call makes hiding with
			// no overlay harmless.
			await System.Threading.Tasks.Task.Run(() =>
			{
				GameActivity.MainActivity.RunOnUiThread(() =>
				{
					dialog?.Dismiss();
					dialog = null;
				});
			});
		}


		public void Help()
		{
			GameActivity a = GameActivity.MainActivity;

			BottomSheetDialog d = new BottomSheetDialog(a);


			LinearLayout container = new LinearLayout(a);
			container.Orientation = Orientation.Vertical;
			container.AddView(BuildTitle(LocalizedResources.Help.Localized));
			container.AddView(BuildOption(d, LocalizedResources.SendFeedback.Localized, () =>
			{
				GameActivity.MainActivity.StartActivity(typeof(Light.NativeUI.FeedbackActivity));
			}));
			container.AddView(BuildOption(d, LocalizedResources.RateGame.Localized, () =>
			{
				OpenStore();
			}));

			d.SetContentView(container);

			// container.Parent exists only after SetContentView, which is why the behavior is
			// fetched here; the sheet opens expanded with a 500 dp peek height.
			BottomSheetBehavior behavior = BottomSheetBehavior.From((View)container.Parent);
			behavior.State = BottomSheetBehavior.StateExpanded;
			behavior.PeekHeight = DpToPx(500);

			d.Show();
		}

		public void OpenStore()
		{
			global::Android.Net.Uri uri = global::Android.Net.Uri.Parse("market://details?id=" + GameActivity.MainActivity.ApplicationContext.PackageName);
			Intent myAppLinkToMarket = new Intent(Intent.ActionView, uri);

			try
			{
				// Throws ActivityNotFoundException when nothing handles the market scheme, in
				// which case the web store page for the same package name is opened instead.
				GameActivity.MainActivity.StartActivity(myAppLinkToMarket);
			}
			catch (ActivityNotFoundException)
			{
				GameActivity.MainActivity.StartActivity(new Intent(Intent.ActionView,
				                  global::Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + GameActivity.MainActivity.ApplicationContext.PackageName)));
			}
		}
	}
}
