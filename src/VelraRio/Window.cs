/*
 * The size of the game window, kept in step by the game, and the event raised when it changes.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
	public static class Window
	{
		public delegate void WindowsSizeChangedHandler(Rectangle bounds);

		public static event WindowsSizeChangedHandler WindowsSizeChanged;

		public static int Width { get; private set; }
		public static int Height { get; private set; }

		public static Vector2 Center
		{
			get { return new Vector2(Width / 2f, Height / 2f); }
		}

		/// <summary>
		/// Takes the window's new bounds; raises WindowsSizeChanged when the size differs.
		/// </summary>
		public static void SetBounds(Rectangle bounds)
		{
			if (bounds.Width == Width && bounds.Height == Height)
				return;

			Width = bounds.Width;
			Height = bounds.Height;
			WindowsSizeChanged?.Invoke(bounds);
		}
	}
}
