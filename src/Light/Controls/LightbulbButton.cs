/*
 * A level button drawn as a lightbulb animation over a floor clip, with a caption and a lock clip
 * as children. Pressing plays the bulb's coloring and glow clips backward and releasing plays them
 * forward. For a completed level both clips are instead held on the glower's last frame. Hovering
 * toggles the glow animation. The alpha, scale, registration and color setters forward to the bulb
 * so it follows the button's own settings.
 */
using VelraRio.Controls;
using Light.Drawing;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using Microsoft.Xna.Framework;

namespace Light.Controls
{
	public class LightbulbButton : SimpleButton
	{

		bool isLevelCompleted = false;
		bool isLevelLocked = false;
		public SimpleText Content;

		public override float Alpha {
			get {
				return base.Alpha;
			}
			set {
				// One chain sets the floor, the bulb and the base to the same alpha.
				this.platform.Alpha = this.Animation.Alpha = base.Alpha = value;
			}
		}

		public Microsoft.Xna.Framework.Color Color {
			get {
				return this.Animation.FillColor;
			}
			set {
				this.Animation.FillColor = value;
			}
		}

		public override float ScaleX {
			get {
				return base.ScaleX;
			}
			set {
				this.Animation.ScaleX = base.ScaleX = value;
			}
		}

		public override float ScaleY {
			get {
				return base.ScaleY;
			}
			set {
				this.Animation.ScaleY = base.ScaleY = value;
			}
		}

		public override Registration Registration {
			get {
				return base.Registration;
			}
			set {
				this.Animation.Registration = base.Registration = value;
			}
		}

		public bool IsLevelCompleted {
			get {
				return this.isLevelCompleted;
			}
			set {
				this.isLevelCompleted = value;

				// Stops both clips first so a running press animation cannot move the frame set
				// below.
				this.Animation.lightbulb_coloring.Stop ();
				this.Animation.lightbulb_glower.Stop ();

				if (this.isLevelCompleted) {
					// A completed level holds both clips on the glower's last frame; otherwise
					// both reset to frame 0.
					this.Animation.lightbulb_coloring.CurrentFrame = this.Animation.lightbulb_glower.CurrentFrame = this.Animation.lightbulb_glower.FrameCount - 1;
				} else {
					this.Animation.lightbulb_coloring.CurrentFrame = this.Animation.lightbulb_glower.CurrentFrame = 0;
				}
			}
		}


		public bool IsLevelLocked {
			get {
				return this.isLevelLocked;
			}

			set {
				// Locking shows the lock, disables input and dims to 0.3 alpha through the Alpha
				// setter, which also dims the floor and the bulb. Unlocking restores alpha 1.
				this.locked.IsVisible = this.isLevelLocked = value;

				this.IsEnabled = !value;
				this.Alpha = value ? 0.3f : 1;
			}
		}



		/// <summary>
		/// Field initializers run before the base constructor, so the bulb already exists if the
		/// overridden setters are reached during base construction.
		/// </summary>
		LightBulbAnimation Animation = new LightBulbAnimation ();

		public LightbulbButton ()
		{
			this.Animation.ScaleX = this.Animation.ScaleY = 0.7f;
			// The button's size is copied from the bulb after the bulb is scaled to 0.7.
			this.AnimationData.Width = this.Animation.Width;
			this.AnimationData.Height = this.Animation.Height;


			this.AddChild (this.Animation);


			this.Content = new SimpleText ();
			// Places the caption at half the button width, 16 units above the button's origin.
			this.Content.Position.X = this.Width / 2;
			this.Content.Position.Y = -16;
			this.Content.Registration = Registration.Center;

			this.AddChild (this.Content);

			this.Over += this.CubeButton_Over;
			this.Out += this.CubeButton_Out;
			this.Down += this.CubeButton_Down;
			this.Up += this.CubeButton_Up;

			// Gives the press and release clips an acceleration of 3.
			this.Animation.lightbulb_glower.AnimationAcceleration =
				this.Animation.lightbulb_coloring.AnimationAcceleration = 3.0f;

			this.platform = new MovieClip (Animations.Floor);
			this.platform.Registration = Registration.Center;
			this.platform.Position = new Microsoft.Xna.Framework.Vector2 (this.Animation.Width / 2, this.Animation.Height - 25);
			this.AddChild (this.platform);


			this.locked = new MovieClip (Animations.PackLock);
			this.locked.Registration = Registration.Center;
			this.locked.Position = new Microsoft.Xna.Framework.Vector2 (this.Animation.Width / 2, (this.Animation.Height / 2) - 16);
			this.AddChild (this.locked);


			// Set last, so the default fill goes through the bulb once every child exists.
			this.Color = Constants.LightbulbFillColor;
		}



		private MovieClip platform;

		private MovieClip locked;

		void CubeButton_Up (object sender, InputEventArgs eventArgs)
		{

			// A completed level keeps the bulb lit, so press and release leave the clips
			// untouched.
			if (this.IsLevelCompleted)
				return;
			
			this.Animation.lightbulb_coloring.AnimationDirection = this.Animation.lightbulb_glower.AnimationDirection = VelraRio.AnimationDirection.Directly;

			this.Animation.lightbulb_coloring.Play ();
			this.Animation.lightbulb_glower.Play ();
		}

		void CubeButton_Down (object sender, InputEventArgs eventArgs)
		{

			if (this.IsLevelCompleted)
				return;
			
			this.Animation.lightbulb_coloring.AnimationDirection = this.Animation.lightbulb_glower.AnimationDirection = VelraRio.AnimationDirection.Back;

			this.Animation.lightbulb_coloring.Play ();
			this.Animation.lightbulb_glower.Play ();
		}

		void CubeButton_Out (object sender, InputEventArgs eventArgs)
		{
			this.Animation.AnimateGlow = false;
		}

		public void CubeButton_Over (object sender, InputEventArgs eventArgs)
		{
			this.Animation.AnimateGlow = true;
		}

		public override void Update ()
		{
			base.Update ();

			this.Content.Update ();

			this.Animation.Update ();

			this.platform.Update ();

			this.locked.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{

			// Draws the floor first so the base and bulb overlap it, and the lock last so it sits
			// on top.
			this.platform.Draw (spriteBatch);
			base.Draw (spriteBatch);

			this.Content.Draw (spriteBatch);
			this.Animation.Draw (spriteBatch);

			this.locked.Draw (spriteBatch);
		}
	}
}
