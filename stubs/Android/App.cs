// Stand-in for Xamarin.Android's Android.App types (Activity, dialogs) as this app's code calls
// them. It is the device's side: activities run in this process, and dialogs show on the terminal.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1 }

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public Type ParentActivity { get; set; }
	}

	public class Activity : Context
	{
		View content;

		/// <summary>The activity in front: the last one started that has not finished.</summary>
		public static Activity Front { get; private set; }
		public bool IsFinishing { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back)
				OnBackPressed();
			return true;
		}

		public virtual void OnBackPressed() { Finish(); }

		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

		public Window Window { get; } = new Window();
		public PackageManager PackageManager { get; } = new PackageManager();
		public Context ApplicationContext { get { return this; } }

		public void SetContentView(View view)
		{
			content = view;
			if (view is Microsoft.Xna.Framework.AndroidGameView gameView)
				gameView.Activity = this;
		}
		public void SetContentView(int layoutResID) { content = LayoutInflater.Inflate(layoutResID); }
		public void SetTheme(int resid) { }

		public T FindViewById<T>(int id) where T : View { return content?.Find(id) as T; }

		public void StartActivity(Intent intent) { Device.Show(intent); }

		public void StartActivity(Type type) { Launch((Activity)Activator.CreateInstance(type)); }

		public void RunOnUiThread(Action action) { action(); }

		public void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Console.WriteLine("[device] " + GetType().Name + " finished");
			stack.Remove(this);
			Front = stack.Count > 0 ? stack[stack.Count - 1] : null;
		}

		static readonly List<Activity> stack = new List<Activity>();

		/// <summary>The app's main (UI) thread: work posted to it runs on the next frame.</summary>
		public static readonly Looper MainLooper = new Looper();

		/// <summary>The device starts an activity: it comes to the front and runs OnCreate.</summary>
		public static void Launch(Activity activity)
		{
			if (SynchronizationContext.Current == null)
				SynchronizationContext.SetSynchronizationContext(MainLooper);
			stack.Add(activity);
			Front = activity;
			Console.WriteLine("[device] " + activity.GetType().Name + " started");
			activity.OnCreate(null);
			MainLooper.RunPending();
		}

		/// <summary>The device makes the activity visible (OnStart) or hides it (OnStop).</summary>
		public static void Start(Activity activity) { activity.OnStart(); }
		public static void Stop(Activity activity) { activity.OnStop(); }

		/// <summary>The device delivers the back key to the activity in front.</summary>
		public static void Back(Activity activity) { activity.OnKeyUp(Keycode.Back, new KeyEvent()); }

		/// <summary>The person presses Home/up in the action bar of the activity in front.</summary>
		public static void Up(Activity activity) { activity.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home)); }
	}

	public sealed class Looper : SynchronizationContext
	{
		readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

		public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }

		public void RunPending()
		{
			while (queue.TryDequeue(out var item))
				item.callback(item.state);
		}
	}

	public class Dialog
	{
		protected readonly List<string> texts = new List<string>();
		protected View view;

		public void SetContentView(View view) { this.view = view; }

		/// <summary>The texts of every dialog shown, latest last.</summary>
		public static readonly List<string> Shown = new List<string>();

		public void Show()
		{
			if (view != null)
				view.CollectTexts(texts);
			Shown.Add(string.Join(" | ", texts));
			Console.WriteLine("[dialog] " + Shown[Shown.Count - 1]);
		}

		public void Dismiss() { Console.WriteLine("[dialog] closed"); }
		public void Cancel() { Dismiss(); }
	}

	public class ProgressDialog : Dialog
	{
		public static ProgressDialog Show(Context context, string title, string message)
		{
			var dialog = new ProgressDialog();
			dialog.texts.Add(title);
			dialog.texts.Add(message);
			dialog.Show();
			return dialog;
		}
	}
}

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute { }
}

namespace Java.Lang
{
	public static class JavaSystem
	{
		public static void Exit(int status) { Environment.Exit(status); }
	}
}

namespace Java.Util
{
	public class Locale
	{
		readonly string name;
		Locale(string name) { this.name = name; }

		/// <summary>The device's language, from the LANG setting (for example ru_RU.UTF-8).</summary>
		public static Locale Default
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "en_US";
				return new Locale(lang.Split('.')[0]);
			}
		}

		public override string ToString() { return name; }
	}
}
