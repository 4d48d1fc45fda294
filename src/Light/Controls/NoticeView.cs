/*
 * A notice panel with a wrapped label, a hint icon above it and an acknowledgement button below
 * it. Setting Text re-measures the label and moves the icon and button to hug its height. A quiet
 * tone plays when the view is created. Clicking the button unhooks its handler and reports Resume
 * through InvokeOnAction. Draw switches the sprite batch to the camera transform and back.
 */
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;

namespace Light.Controls
{
	public class NoticeView :  InterruptPanel
	{
		private TextBlock label;

		public string Text {
			get {
				return label.Text;
			}

			set {
				this.label.Text = value;
				// With the label at Y -20, label height 100 and button height 45, the button lands
				// at -20 + 50 + 45 + 50 = 125.
				this.closeButton.Position.Y = this.label.Position.Y + this.label.Height / 2 + this.closeButton.Height + 50;

				// Keeps a 14-unit gap above the label. With label height 100 and icon height 88,
				// the icon lands at -20 - 50 - 44 - 14 = -128.
				this.icon.Position.Y = this.label.Position.Y - this.label.Height / 2 - this.icon.Height / 2 - 14;
			}
		}

		StyledButton closeButton;

		MovieClip icon;
		public NoticeView ()
		{
			this.label = new VelraRio.Controls.TextBlock ();
			this.label.LineHeight = 38;
			this.label.MaxWidth = 400;
			this.label.ScaleX = this.label.ScaleY = 1;
			this.label.Registration = Registration.Center;
			this.label.Position = new Microsoft.Xna.Framework.Vector2 (0, -20);


			this.icon = new MovieClip (Animations.HintIcon);
			this.icon.Width = 88;
			this.icon.Registration = Registration.Center;
			this.icon.AnimationLoop = AnimationLoop.Trigger;
			this.icon.Position.X = 0;
			this.icon.Play ();


			this.closeButton = new StyledButton ();
			this.closeButton.AnimationData.Width = 180;
			this.closeButton.AnimationData.Height = 45;
			this.closeButton.Content.Text = LocalizedResources.I_understood.Localized;
			this.closeButton.Registration = Registration.Center;
			this.closeButton.Position.X = 0;

			this.closeButton.Click += this.CloseButton_Click;

			this.closeButton.Camera = this.label.Camera = this.Camera;

			Graphics.Sound [Sound.WavLibraryNet_ExitTone29].Play (0.1f, 0f, 0f);
			// Runs one Update so the children are positioned before the first Draw.
			Update ();
		}

		void CloseButton_Click (object sender, InputEventArgs eventArgs)
		{
			// Unsubscribing first means a second click cannot report Resume twice.
			this.closeButton.Click -= this.CloseButton_Click;
			InvokeOnAction (InterruptPanelAction.Resume);
		}

		public override void Update ()
		{
			base.Update ();
			this.label.Update ();
			this.icon.Update ();
			this.closeButton.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			// Reopens the batch with the camera transform, then plain again, so the caller must
			// have a batch open.
			spriteBatch.End ();
			spriteBatch.Begin (transformMatrix: this.Camera.GetTransformation (Graphics.GraphicsDevice));

			base.Draw (spriteBatch);

			label.Draw (spriteBatch);
			icon.Draw (spriteBatch);
			closeButton.Draw (spriteBatch);


			spriteBatch.End ();
			spriteBatch.Begin ();


		}
	}
}
