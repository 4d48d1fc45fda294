/*
 * Provides a stopwatch whose readings include a start offset, and a small badge showing a level's
 * remaining attempts. The badge hides itself and its text when the count is int.MaxValue. It
 * re-centres the number on every Update and draws a white arc whose sweep is progress times a full
 * circle.
 */
using VelraRio;
using VelraRio.Controls;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using System;
using System.Diagnostics;

using Rectangle = Microsoft.Xna.Framework.Rectangle;
using Microsoft.Xna.Framework.Media;

namespace Light.Pages
{
	public class MyStopwatch : Stopwatch
	{
		public TimeSpan StartOffset { get; set; }

		public MyStopwatch() : base()
		{

		}

		/// <summary>
		/// Hides rather than overrides the base property, so reads through a Stopwatch reference
		/// ignore StartOffset; an offset of 1.5 s plus 200 ms of running gives 1700.
		/// </summary>
		public new long ElapsedMilliseconds
		{
			get { return base.ElapsedMilliseconds + (long)StartOffset.TotalMilliseconds; }
		}

		public new long ElapsedTicks
		{
			get { return base.ElapsedTicks + StartOffset.Ticks; }
		}
	}


	public class PendingAttempts : MovieClip
	{

		public PendingAttempts() : base("AttemptsBackground", 1.0f)
		{
			Color = Color.OrangeRed;
			ScaleX = ScaleY = 0.5f;

			text = new TextBlock();
			text.Font = Fonts.OpenSans_Bold;
			AddChild (text);

			IsVisible = text.IsVisible = false;
		}


		TextBlock text;
		public void UpdateViews(int levelId)
		{
			int count = Shared.LocalStorage.Logic.GetLevelAvailableAttempts (levelId);
			text.Text = string.Format ("{0}", count);

			IsVisible = text.IsVisible = count != int.MaxValue;
		}

		float progress = 0.0f;
		public override void Update ()
		{
			base.Update ();

			text.Update ();
			text.Position = new Vector2 (Width / 2.0f - text.Width / 2.0f + 2, Height / 2.0f - text.Height / 2.0f);
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
			text.Draw (spriteBatch);


			Primitives2D.DrawArc (spriteBatch, RealPosition () + new Vector2 (this.Width / 2.0f, this.Height / 2.0f), this.Width / 2.0f - 3, 16, 0.0f, (float)(Math.PI * 2 * progress), Color.White, 5);
		}
	}
}
