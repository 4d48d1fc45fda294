/*
 * A pause overlay with menu and resume buttons side by side at the panel centre. Each click
 * reports Menu or Resume through InvokeOnAction. Draw swaps the sprite batch to the panel camera's
 * transform and back.
 */
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
namespace Light.Controls
{
	public class PausePanel : InterruptPanel
	{
		VelraRio.Controls.Button resume = new VelraRio.Controls.Button (VelraRio.Animations.ResumeButton) { Width = 74 };
		VelraRio.Controls.Button menu = new VelraRio.Controls.Button (VelraRio.Animations.MenuButton) { Width = 74 };

		public PausePanel ()
		{
			this.resume.Click += this.Resume_Click;
			this.menu.Click += this.Menu_Click;

			this.resume.Camera = this.menu.Camera = this.Camera;

			this.resume.Registration = this.menu.Registration = Registration.Center;

			this.resume.Position.Y = this.menu.Position.Y = 0;
			// With width 74 and centre registration, the buttons sit at -37 and 37, so their edges
			// meet at X 0.
			this.menu.Position.X = -this.menu.Width / 2;
			this.resume.Position.X = this.resume.Width / 2;

			Update ();
		}

		void Menu_Click (object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
			this.InvokeOnAction (InterruptPanelAction.Menu);
		}
		void Resume_Click (object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
			this.InvokeOnAction (InterruptPanelAction.Resume);
		}

		public override void Update ()
		{
			base.Update ();


			this.resume.Update ();
			this.menu.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			// The caller's batch must be open: it is ended, reopened with the camera transform,
			// then reopened plain for the caller.
			spriteBatch.End ();
			spriteBatch.Begin (transformMatrix: this.Camera.GetTransformation (Graphics.GraphicsDevice));


			base.Draw (spriteBatch);

			this.resume.Draw (spriteBatch);
			this.menu.Draw (spriteBatch);
			spriteBatch.End ();
			spriteBatch.Begin ();
		}
	}
}
