/*
 * Builds the level-completed overlay: a title that scales in, a lighthouse animation over a floor
 * clip, a row of menu, restart and next buttons, and a share control bound to the level and pack
 * indices. Each button click becomes an InterruptPanelAction through InvokeOnAction. Update
 * advances the lighthouse by half a frame per call and places the share control under the buttons.
 * Draw reopens the sprite batch with the panel camera's transform.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using Microsoft.Xna.Framework;

using VelraRio.Controls;

using Light.Drawing;

namespace Light.Controls
{
	public class LevelCompletedPanel : InterruptPanel
	{
		private VelraRio.Controls.Button restart = new VelraRio.Controls.Button (VelraRio.Animations.RestartButton) { Width = 74 };
		private VelraRio.Controls.Button menu = new VelraRio.Controls.Button (VelraRio.Animations.MenuButton) { Width = 74 };
		private VelraRio.Controls.Button next = new VelraRio.Controls.Button (VelraRio.Animations.NextButton) { Width = 74 };
		private VelraRio.Controls.TextBlock title = new TextBlock ();

		private Light.Drawing.LightHouseAnimation animation;
		private float animationCurrentFrame = 0;

		private VelraRio.MovieClip platform;

		private Share share;

		/// <summary>
		/// The constructor sets this to 1.3f, and each Update copies its value into the title's
		/// scale.
		/// </summary>
		private Progress titleScale = new Progress (0.160f);

		public LevelCompletedPanel (int level_index, int pack_index)
		{
			this.animation = new LightHouseAnimation ();
			this.animation.Registration = Registration.CenterDown;
			this.animation.Width = 70;

			this.platform = new MovieClip (VelraRio.Animations.Floor, 1);
			this.platform.Registration = Registration.Center;
			this.platform.ScaleX = this.platform.ScaleY = 1.1f;
			this.share = new Share () { LevelsIndex = level_index, PackIndex = pack_index };

			this.restart.Click += this.Restart_Click;
			this.menu.Click += this.Menu_Click;
			this.next.Click += this.Next_Click;

			this.title.Text = LocalizedResources.LevelCompleted.Localized;
			this.title.Font = VelraRio.Fonts.OpenSans_Bold;
			this.title.Registration = Registration.Center;

			this.restart.Registration = this.next.Registration = this.menu.Registration = Registration.Center;

			this.animation.Position = new Vector2 (0, 60);

			// The floor sits 18 units above the lighthouse's position.
			this.platform.Position = this.animation.Position + new Vector2 (0, -18);


			this.title.Position = new Vector2 (0, -130);

			// All three buttons share one row: title Y -130, plus 50, plus the animation height,
			// plus 60.
			this.restart.Position.Y =
				this.next.Position.Y = 
				this.menu.Position.Y = this.title.Position.Y + 50 + this.animation.Height + 60;


			this.restart.Position.X = 0;
			// Menu and next sit one button width (74) to either side of restart at X 0.
			this.menu.Position.X = this.restart.Position.X - this.restart.Width;
			this.next.Position.X = this.restart.Position.X + this.restart.Width;

			// Every child gets the panel's camera object, so they share one transform.
			this.share.Camera = this.animation.Camera = this.next.Camera = this.restart.Camera = this.menu.Camera = this.Camera;

			this.titleScale.Set (1.3f);
			// Runs one Update so the title scale, animation frame and share position are set
			// before the first Draw.
			Update ();
		}

		void Next_Click (object sender, InputEventArgs eventArgs)
		{
			this.InvokeOnAction (InterruptPanelAction.Next);
		}

		void Menu_Click (object sender, InputEventArgs eventArgs)
		{
			this.InvokeOnAction (InterruptPanelAction.Menu);
		}

		void Restart_Click (object sender, InputEventArgs eventArgs)
		{
			this.InvokeOnAction (InterruptPanelAction.Restart);
		}

		public override void Update ()
		{
			base.Update ();

			this.restart.Update ();
			this.menu.Update ();
			this.next.Update ();
			this.title.Update ();

			// The frame counter grows by 0.5 per Update, so the lighthouse moves one frame every
			// two updates.
			this.animationCurrentFrame += 0.5f;
			this.animation.CurrentFrame = this.animationCurrentFrame;
			this.animation.Update ();

			this.titleScale.Update ();
			this.title.ScaleX = this.title.ScaleY = titleScale.value;



			this.platform.Update ();

			// Puts share 4 units below the buttons, but caps it at half the window height in
			// unzoomed units minus 36. For example, height 800 at zoom 2 gives a cap of 164.
			this.share.Position.Y = Math.Min (this.next.Position.Y + this.next.Height + 4, Window.Height * (1f / CameraProperties.InitialZoom) / 2 - 36);
			this.share.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			// Ends the caller's batch and begins one with the camera transform. The final
			// End/Begin reopens a plain batch, so the caller must have one open.
			spriteBatch.End ();
			spriteBatch.Begin (transformMatrix: this.Camera.GetTransformation (Graphics.GraphicsDevice));

			base.Draw (spriteBatch);

			this.restart.Draw (spriteBatch);
			this.menu.Draw (spriteBatch);
			this.next.Draw (spriteBatch);

			this.share.Draw (spriteBatch);

			// Draws the floor before the lighthouse so the lighthouse overlaps it, and the title
			// last so it sits on top.
			this.platform.Draw (spriteBatch);
			this.animation.Draw (spriteBatch);

			this.title.Draw (spriteBatch);
			spriteBatch.End ();
			spriteBatch.Begin ();
		}
	}
}
