/*
 * A pack button: a cube animation whose frame reflects the completion percent, a title and percent
 * label to its right, and a lock clip on the cube while the pack is closed. A closed pack dims to
 * 0.35 alpha. Draw eases a hover outline and a press fill by stepping two alpha values on each
 * Draw call.
 */
using System;
using VelraRio;
using VelraRio.Controls;
using Light.Drawing;
using Light.Controls;
using Microsoft.Xna.Framework.Graphics;
namespace Light.Controls
{
	public class PackButton : SimpleButton
	{
		float percents_value = 0;

		CubeAnimation animation;
		SimpleText title, percents;


		MovieClip packLock;

		public string Title {
			get {
				return this.title.Text;
			}
			set {
				this.title.Text = value;
			}
		}

		public float Percents {
			get {
				return this.percents_value;
			}

			set {
				this.percents_value = value;
				this.percents.Text = this.percents_value + "%";
				// Divides the percent by the frame step, truncates, and uses at least frame 1. For
				// example, 45% with step 10 gives frame 4, and 0% gives frame 1.
				this.animation.CurrentFrame = Math.Max (1, (int)(this.percents_value / this.animation.PercentFramesStep));
			}
		}

		bool isPackOpened = false;
		public bool IsPackOpened {
			get {
				return this.isPackOpened;
			}

			set {
				this.isPackOpened = value;


				// Places the labels around the cube's vertical middle: the title 10 above it and
				// the percent 10 below.
				this.animation.Alpha = this.percents.Alpha = this.title.Alpha = this.isPackOpened ? 1 : 0.35f;

				this.title.Position.Y = this.animation.Position.Y + (this.animation.Height / 2) - 10;
				this.packLock.IsVisible = !this.isPackOpened;

				this.percents.Position.Y = this.animation.Position.Y + (this.animation.Height / 2) + 10;
			}
		}


		public Microsoft.Xna.Framework.Color CubeColor {
			get {
				return this.animation.FillColor;
			}

			set {
				this.animation.FillColor = value;
			}
		}

		public PackButton ()
		{
			this.animation = new CubeAnimation ();

			this.animation.Position.X = 12;
			this.animation.Position.Y = 10;
			this.animation.ScaleX = this.animation.ScaleY = 0.5f;



			this.title = new SimpleText () { Font = VelraRio.Fonts.OpenSans_Bold };

			this.title.ScaleX = this.title.ScaleY = 0.9f;

			this.percents = new SimpleText ();

			this.percents.ScaleX = this.percents.ScaleY = 0.8f;

			this.title.Registration = this.percents.Registration = Registration.LeftCenter;

			this.title.Position.X = this.percents.Position.X = this.animation.Position.X + this.animation.Width + 10;

			this.packLock = new MovieClip (Animations.PackLock);
			this.packLock.Registration = Registration.Center;
			// Centres the lock on the cube using only the cube's size.
			this.packLock.Position = new Microsoft.Xna.Framework.Vector2 (this.animation.Width / 2, this.animation.Height / 2);


			// Runs the setter once so the dimmed, locked layout is in place from the start.
			this.IsPackOpened = false;


			this.AddChild (this.animation);
			this.AddChild (this.title);
			this.AddChild (this.percents);


			this.animation.AddChild (this.packLock);


			// The padding doubles the cube's offset. With offset (12, 10) the button is 24 plus
			// the cube width plus 150 wide, and 20 plus the cube height tall.
			var padding = new Microsoft.Xna.Framework.Vector2 (this.animation.Position.X * 2, this.animation.Position.Y * 2);

			this.AnimationData.Width = padding.X + this.animation.Width + 150;
			this.AnimationData.Height = padding.Y + this.animation.Height;
		}

		public override void Update ()
		{
			base.Update ();
			this.animation.Update ();
			this.title.Update ();
			this.percents.Update ();
			this.packLock.Update ();
		}

		float easingOverAlpha = 0;

		float easingDownAlpha = 0;

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);

			// These step per Draw, not per Update, so fade speed follows the draw rate. Hover
			// reaches 1 in about 20 draws and press in about 13.
			easingOverAlpha += 0.052f * (this.IsOver ? 1 : -1);
			easingOverAlpha = Math.Min (1, Math.Max (0, easingOverAlpha));

			easingDownAlpha += 0.08f * (this.IsDown ? 1 : -1);
			easingDownAlpha = Math.Min (1, Math.Max (0, easingDownAlpha));



			// The outline and fill draw only while their state holds, so only the fade-in shows.
			// The falling value matters only if the state returns before it reaches 0.
			if (this.IsOver) {
				Primitives2D.DrawRectangle (
					spriteBatch,
					this.BoundingRectangle,
					Microsoft.Xna.Framework.Color.White * easingOverAlpha,
					2);
			}
			if (this.IsDown) {
				spriteBatch.Draw (
					Graphics.EmptyTexture,
					this.BoundingRectangle,
					Microsoft.Xna.Framework.Color.White * 0.15f * easingDownAlpha);
			}
			this.animation.Draw (spriteBatch);
			this.title.Draw (spriteBatch);
			this.percents.Draw (spriteBatch);

			this.packLock.Draw (spriteBatch);
		}
	}
}
