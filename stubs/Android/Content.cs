// Stand-in for Xamarin.Android's Android.Content, Android.Net, Android.Content.PM and
// Android.Content.Res types that this app's code calls. Intents are shown on the terminal.
using System;
using System.Collections.Generic;

namespace Android.Content
{
	public class Context
	{
		/// <summary>The app's package name, as the manifest gives it.</summary>
		public string PackageName { get; } = "com.lighthouse.game";
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraText = "android.intent.extra.TEXT";

		public string Action { get; }
		public Android.Net.Uri Data { get; }
		public string Type { get; private set; }
		public string Title { get; private set; }
		public Intent Target { get; private set; }
		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

		public Intent SetType(string type) { Type = type; return this; }
		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }

		public static Intent CreateChooser(Intent target, string title)
		{
			return new Intent(ActionChooser) { Target = target, Title = title };
		}

		public override string ToString()
		{
			string text = Action;
			if (Title != null) text += " \"" + Title + "\"";
			if (Data != null) text += " " + Data;
			if (Type != null) text += " type=" + Type;
			foreach (var extra in Extras) text += " " + extra.Key + "=" + extra.Value;
			if (Target != null) text += " -> " + Target;
			return text;
		}
	}

	/// <summary>What the device does with an intent: it shows it on the terminal.</summary>
	public static class Device
	{
		/// <summary>Every intent the device was asked to show, latest last.</summary>
		public static readonly List<Intent> Shown = new List<Intent>();

		public static void Show(Intent intent)
		{
			// No app on this device handles the store's market: links.
			if (intent.Data != null && intent.Data.Scheme == "market")
				throw new ActivityNotFoundException("No activity found to handle " + intent);
			Shown.Add(intent);
			Console.WriteLine("[intent] " + intent);
		}
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Keyboard = 1, KeyboardHidden = 2, Orientation = 4, ScreenSize = 8 }
	public enum LaunchMode { Standard = 0, SingleInstance = 3 }
	public enum ScreenOrientation { Landscape = 0, Portrait = 1 }

	public class PackageManager
	{
		/// <summary>Apps installed on this device: Google Play Games only.</summary>
		public static readonly List<string> Installed = new List<string> { "com.google.android.play.games" };

		public Android.Content.Intent GetLaunchIntentForPackage(string packageName)
		{
			return Installed.Contains(packageName) ? new Android.Content.Intent("android.intent.action.MAIN") : null;
		}
	}
}

namespace Android.Content.Res
{
	public class ColorStateList
	{
		public ColorStateList(int[][] states, int[] colors) { }
	}

	public class DisplayMetrics
	{
		public float Density { get; } = 1f;
	}

	public class Resources
	{
		public static Resources System { get; } = new Resources();
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string text;
		Uri(string text) { this.text = text; }

		public static Uri Parse(string uriString) { return new Uri(uriString); }

		public string Scheme { get { int i = text.IndexOf(':'); return i < 0 ? null : text.Substring(0, i); } }

		public override string ToString() { return text; }
	}
}
