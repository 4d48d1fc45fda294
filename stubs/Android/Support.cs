// Stand-in for the Android Support libraries (Android.Support.V7.App, Android.Support.Design)
// as this app's code calls them: dialogs and bottom sheets show their texts on the terminal.
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Support.V7.App
{
	public class ActionBar
	{
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
		public void SetBackgroundDrawable(Drawable d) { }
	}

	public class AppCompatActivity : Activity
	{
		public ActionBar SupportActionBar { get; } = new ActionBar();
	}

	public class AlertDialog : Dialog
	{
		public class Builder
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context) { }

			public Builder SetView(View view) { dialog.SetContentView(view); return this; }
			public Builder SetCancelable(bool cancelable) { return this; }
			public Builder SetTitle(string title) { dialog.texts.Insert(0, title); return this; }
			public Builder SetMessage(string message) { dialog.texts.Add(message); return this; }
			public AlertDialog Create() { return dialog; }

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}
}

namespace Android.Support.Design.Widget
{
	public class BottomSheetDialog : Dialog
	{
		readonly FrameLayoutHost host;

		public BottomSheetDialog(Context context) { host = new FrameLayoutHost(context); }

		/// <summary>The sheet's content sits in the sheet's own frame, as on the device.</summary>
		public new void SetContentView(View view)
		{
			host.AddView(view);
			base.SetContentView(host);
		}

		class FrameLayoutHost : ViewGroup { public FrameLayoutHost(Context context) : base(context) { } }
	}

	public class BottomSheetBehavior
	{
		public const int StateExpanded = 3;

		public static BottomSheetBehavior From(View view) { return new BottomSheetBehavior(); }

		public int State { get; set; }
		public int PeekHeight { get; set; }
	}
}
