// Stand-in for Xamarin.Android's Android.Views, Android.Widget, Android.Graphics and Android.Text
// types that this app's code calls: plain views that hold their values, and toasts on the terminal.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android
{
	public static class Resource
	{
		public static class Attribute { public const int ProgressBarStyle = 16842871; }
		public static class Id { public const int Home = 16908332; }
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		Color(int argb) { this.argb = argb; }

		public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
		public static Color LightGray { get { return new Color(unchecked((int)0xFFD3D3D3)); } }
		public static Color Transparent { get { return new Color(0); } }

		public static explicit operator int(Color c) { return c.argb; }
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable { }
	public class ColorDrawable : Drawable { public ColorDrawable(Android.Graphics.Color color) { } }
	public class RippleDrawable : Drawable
	{
		public RippleDrawable(Android.Content.Res.ColorStateList color, Drawable content, Drawable mask) { }
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
}

namespace Android.Views
{
	[Flags]
	public enum GravityFlags { Center = 17, CenterHorizontal = 1, CenterVertical = 16, Bottom = 80 }
	public enum Keycode { Back = 4 }
	public enum StatusBarVisibility { Visible = 0 }
	[Flags]
	public enum SystemUiFlags { HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutFullscreen = 1024, ImmersiveSticky = 4096 }
	[Flags]
	public enum WindowManagerFlags { TranslucentStatus = 67108864 }

	public class KeyEvent { }

	public interface IMenuItem { int ItemId { get; } }

	public class MenuItem : IMenuItem
	{
		public MenuItem(int itemId) { ItemId = itemId; }
		public int ItemId { get; }
	}

	public class View
	{
		public View() { }
		public View(Context context) { }

		public int Id { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public bool Clickable { get; set; }
		public bool Focusable { get; set; }
		public StatusBarVisibility SystemUiVisibility { get; set; }
		public object Parent { get; internal set; }

		public event EventHandler Click;

		/// <summary>A person taps the view.</summary>
		public virtual void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }

		/// <summary>
		/// Padding is dropped in this stub, and so is SetPaddingRelative's below, unlike Android,
		/// which keeps it and lays the view out with it.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom) { }
		public void SetPaddingRelative(int start, int top, int end, int bottom) { }

		public virtual View Find(int id) { return Id == id ? this : null; }
		internal virtual void CollectTexts(List<string> texts) { }
	}

	public class ViewGroup : View
	{
		protected readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public void AddView(View child)
		{
			child.Parent = this;
			children.Add(child);
		}

		public void SetClipChildren(bool clipChildren) { }

		public override View Find(int id)
		{
			if (Id == id) return this;
			foreach (var child in children)
			{
				var found = child.Find(id);
				if (found != null) return found;
			}
			return null;
		}

		internal override void CollectTexts(List<string> texts)
		{
			foreach (var child in children)
				child.CollectTexts(texts);
		}

		public class LayoutParams
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			/// <summary>
			/// Width and height are dropped here, unlike Android's LayoutParams, which keeps them
			/// as Width and Height.
			/// </summary>
			public LayoutParams(int width, int height) { }
		}
	}

	public class Window
	{
		public View DecorView { get; } = new View();
		/// <summary>
		/// The flags are ignored here, unlike a window on the device, which applies them.
		/// </summary>
		public void AddFlags(WindowManagerFlags flags) { }
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum ToastLength { Short = 0, Long = 1 }

	public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public Orientation Orientation { get; set; }
		public void SetGravity(GravityFlags gravity) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context, object attrs, int defStyleAttr) : base(context) { }
	}

	public class TextView : View
	{
		string text = "";

		public TextView(Context context) : base(context) { }

		public string Text
		{
			get { return text; }
			set
			{
				text = value ?? "";
				TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs());
			}
		}

		public GravityFlags Gravity { get; set; }
		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

		public void SetTextColor(Android.Graphics.Color color) { }
		/// <summary>
		/// Color and size are ignored in this stub; on Android they change how the text is drawn.
		/// </summary>
		public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }

		internal override void CollectTexts(List<string> texts) { texts.Add(text); }
	}

	public class EditText : TextView { public EditText(Context context) : base(context) { } }

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }

		public bool Enabled { get; set; } = true;

		/// <summary>A disabled button ignores taps.</summary>
		public override void PerformClick()
		{
			if (Enabled)
				base.PerformClick();
		}
	}

	public class Toast
	{
		readonly string text;
		Toast(string text) { this.text = text; }

		/// <summary>Every toast shown, latest last.</summary>
		public static readonly List<string> Shown = new List<string>();

		public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }

		public void Show()
		{
			Shown.Add(text);
			Console.WriteLine("[toast] " + text);
		}
	}
}
